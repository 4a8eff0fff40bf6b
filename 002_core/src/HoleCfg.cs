/*
 * Holds one configuration record of seven numeric fields, keyed by a layer byte and a hole byte,
 * and moves it to and from a COctetsStream. Marshal and UnMarshal write and read the fields in the
 * same fixed order. Clone relies on that pairing: it serializes this object into a fresh stream
 * and reads the bytes back into a new instance from CreateData.
 */
using OBBENOR;

public class HoleCfg : CData
{
	public byte m_btLayer;
	public byte m_btHole;
	public uint m_dwFrameCount;
	public uint m_dwCommonCount;
	public uint m_dwGold;
	public uint m_dwAttrPacketID;
	public uint m_dwAward;
	/// <summary>
	/// The constructor and Clear set the same zero defaults, so a cleared instance matches a new
	/// one.
	/// </summary>
	public HoleCfg()
	{
		m_btLayer = 0;
		m_btHole = 0;
		m_dwFrameCount = 0;
		m_dwCommonCount = 0;
		m_dwGold = 0;
		m_dwAttrPacketID = 0;
		m_dwAward = 0;
	}
	public override void Clear()
	{
		m_btLayer = 0;
		m_btHole = 0;
		m_dwFrameCount = 0;
		m_dwCommonCount = 0;
		m_dwGold = 0;
		m_dwAttrPacketID = 0;
		m_dwAward = 0;
	}
	public override CData CreateData()
	{
		return new HoleCfg();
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
		// The cast throws InvalidCastException if another IOctetsStream implementation is passed
		// in, and the field order here must stay identical to UnMarshal.
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_btLayer);
		_os_.Marshal(m_btHole);
		_os_.Marshal(m_dwFrameCount);
		_os_.Marshal(m_dwCommonCount);
		_os_.Marshal(m_dwGold);
		_os_.Marshal(m_dwAttrPacketID);
		_os_.Marshal(m_dwAward);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_btLayer);
		_os_.UnMarshal(ref m_btHole);
		_os_.UnMarshal(ref m_dwFrameCount);
		_os_.UnMarshal(ref m_dwCommonCount);
		_os_.UnMarshal(ref m_dwGold);
		_os_.UnMarshal(ref m_dwAttrPacketID);
		_os_.UnMarshal(ref m_dwAward);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _os_ = (CStringBuilder)sb;
		_os_.Marshal("HoleCfg{");
		_os_.Marshal("m_btLayer = ");
		// Casting the byte to int makes the text form use the integer overload of Marshal.
		_os_.Marshal((int)m_btLayer);
		_os_.Marshal(", m_btHole = ");
		_os_.Marshal((int)m_btHole);
		_os_.Marshal(", m_dwFrameCount = ");
		_os_.Marshal(m_dwFrameCount);
		_os_.Marshal(", m_dwCommonCount = ");
		_os_.Marshal(m_dwCommonCount);
		_os_.Marshal(", m_dwGold = ");
		_os_.Marshal(m_dwGold);
		_os_.Marshal(", m_dwAttrPacketID = ");
		_os_.Marshal(m_dwAttrPacketID);
		_os_.Marshal(", m_dwAward = ");
		_os_.Marshal(m_dwAward);
		_os_.Marshal("}");
		return sb;
	}
}
