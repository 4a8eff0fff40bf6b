/*
 * Wraps a single sorted set of ushort levels and serializes only that set. Clone writes the object
 * to a new COctetsStream and reads it back into a fresh LevelRewardsInfo, whose set comes from its
 * own constructor.
 */
using System.Collections.Generic;
using OBBENOR;

public class LevelRewardsInfo : CData
{
	public OBBENOR.SortedSet<ushort> m_oBoughtLevels;
	public LevelRewardsInfo()
	{
		m_oBoughtLevels = new OBBENOR.SortedSet<ushort>();
	}
	public override void Clear()
	{
		m_oBoughtLevels.Clear();
	}
	public override CData CreateData()
	{
		return new LevelRewardsInfo();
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
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// Reads into the existing set instead of assigning a new one.
		_os_.UnMarshal(m_oBoughtLevels);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _os_ = (CStringBuilder)sb;
		_os_.Marshal("LevelRewardsInfo{");
		_os_.Marshal("m_oBoughtLevels = ");
		_os_.Marshal(m_oBoughtLevels);
		_os_.Marshal("}");
		return sb;
	}
}
