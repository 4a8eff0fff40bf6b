/*
 * Stores a level, a drop id and a price, and converts them to and from a COctetsStream and a
 * readable string. Clone copies by writing this object to a new stream and reading it back into a
 * fresh instance, so Marshal and UnMarshal must keep the same field order.
 */
using OBBENOR;

public class LevelRewardsCfg : CData
{
	public ushort m_wLevel;
	public uint m_dwDropID;
	public uint m_dwPrice;
	public LevelRewardsCfg()
	{
		m_wLevel = 0;
		m_dwDropID = 0;
		m_dwPrice = 0;
	}
	public override void Clear()
	{
		m_wLevel = 0;
		m_dwDropID = 0;
		m_dwPrice = 0;
	}
	public override CData CreateData()
	{
		return new LevelRewardsCfg();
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
		// The order here is level, drop id, price, and UnMarshal below reads in that same
		// sequence.
		_os_.Marshal(m_wLevel);
		_os_.Marshal(m_dwDropID);
		_os_.Marshal(m_dwPrice);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_wLevel);
		_os_.UnMarshal(ref m_dwDropID);
		_os_.UnMarshal(ref m_dwPrice);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _os_ = (CStringBuilder)sb;
		_os_.Marshal("LevelRewardsCfg{");
		_os_.Marshal("m_wLevel = ");
		_os_.Marshal(m_wLevel);
		_os_.Marshal(", m_dwDropID = ");
		_os_.Marshal(m_dwDropID);
		_os_.Marshal(", m_dwPrice = ");
		_os_.Marshal(m_dwPrice);
		_os_.Marshal("}");
		return sb;
	}
}
