/*
 * Tracks a sorted set of ushort levels plus a reset time and serializes both in that order. Clone
 * round-trips the object through a new COctetsStream into an instance from CreateData.
 */
using System.Collections.Generic;
using OBBENOR;

public class LevelGoodsInfo : CData
{
	public OBBENOR.SortedSet<ushort> m_oBoughtLevels;
	public uint m_dwResetTime;
	public LevelGoodsInfo()
	{
		m_oBoughtLevels = new OBBENOR.SortedSet<ushort>();
		m_dwResetTime = 0;
	}
	public override void Clear()
	{
		// Empties the existing set rather than replacing it, so any code holding a reference to
		// m_oBoughtLevels sees it emptied.
		m_oBoughtLevels.Clear();
		m_dwResetTime = 0;
	}
	public override CData CreateData()
	{
		return new LevelGoodsInfo();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_oBoughtLevels);
		_os_.Marshal(m_dwResetTime);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// The set is passed without ref, so UnMarshal fills the instance created in the
		// constructor.
		_os_.UnMarshal(m_oBoughtLevels);
		_os_.UnMarshal(ref m_dwResetTime);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _os_ = (CStringBuilder)sb;
		_os_.Marshal("LevelGoodsInfo{");
		_os_.Marshal("m_oBoughtLevels = ");
		_os_.Marshal(m_oBoughtLevels);
		_os_.Marshal(", m_dwResetTime = ");
		_os_.Marshal(m_dwResetTime);
		_os_.Marshal("}");
		return sb;
	}
}
