/*
 * Describes one level-keyed goods entry: a level, a drop id, a price and a minutes limit. It is
 * serialized through COctetsStream, and UnMarshal must read the four fields in exactly the order
 * Marshal writes them, because Clone copies by writing this object to a new stream and reading it
 * back into a fresh LevelGoodsCfg.
 */
using OBBENOR;

public class LevelGoodsCfg : CData
{
	public ushort m_wLevel;
	public uint m_dwDropID;
	public uint m_dwPrice;
	public uint m_dwLimitedMinutes;
	public LevelGoodsCfg()
	{
		m_wLevel = 0;
		m_dwDropID = 0;
		m_dwPrice = 0;
		m_dwLimitedMinutes = 0;
	}
	public override void Clear()
	{
		m_wLevel = 0;
		m_dwDropID = 0;
		m_dwPrice = 0;
		m_dwLimitedMinutes = 0;
	}
	public override CData CreateData()
	{
		return new LevelGoodsCfg();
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
		// m_wLevel is a ushort, so changing its type selects a different Marshal overload, which
		// UnMarshal must then match.
		_os_.Marshal(m_wLevel);
		_os_.Marshal(m_dwDropID);
		_os_.Marshal(m_dwPrice);
		_os_.Marshal(m_dwLimitedMinutes);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_wLevel);
		_os_.UnMarshal(ref m_dwDropID);
		_os_.UnMarshal(ref m_dwPrice);
		_os_.UnMarshal(ref m_dwLimitedMinutes);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _os_ = (CStringBuilder)sb;
		_os_.Marshal("LevelGoodsCfg{");
		_os_.Marshal("m_wLevel = ");
		_os_.Marshal(m_wLevel);
		_os_.Marshal(", m_dwDropID = ");
		_os_.Marshal(m_dwDropID);
		_os_.Marshal(", m_dwPrice = ");
		_os_.Marshal(m_dwPrice);
		_os_.Marshal(", m_dwLimitedMinutes = ");
		_os_.Marshal(m_dwLimitedMinutes);
		_os_.Marshal("}");
		return sb;
	}
}
