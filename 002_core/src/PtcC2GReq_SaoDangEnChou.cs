/*
 * Holds a request message, protocol number 428, that carries an EEnChouType, a level and a times
 * count. Marshal and UnMarshal write and read these three fields in one fixed order. Clone copies
 * the message by writing it to a new COctetsStream and reading it back. MarshalString renders the
 * same fields as text for display.
 */
using OBBENOR;

public class PtcC2GReq_SaoDangEnChou : CProtocol
{
	/// <summary>
	/// Must stay equal to the number passed to the base constructor; both are 428 here, and
	/// changing only one leaves them disagreeing.
	/// </summary>
	public const uint PROTOCOL_TYPE = 428u;

	public EEnChouType m_eEnChouType;

	public int m_nLevel;

	public int m_nTimes;

	public PtcC2GReq_SaoDangEnChou()
		: base(428u)
	{
		// These defaults match Clear, so a new instance and a cleared one hold the same values.
		m_eEnChouType = EEnChouType.EECT_YYL;
		m_nLevel = 0;
		m_nTimes = 0;
	}

	public override string GetName()
	{
		return "PtcC2GReq_SaoDangEnChou";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eEnChouType = EEnChouType.EECT_YYL;
		m_nLevel = 0;
		m_nTimes = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_SaoDangEnChou();
	}

	public override CData Clone()
	{
		// The copy is a round trip: this is marshaled into a fresh stream, then unmarshaled into a
		// blank instance from CreateData, so the clone holds only what Marshal writes.
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast throws InvalidCastException if any other IOctetsStream implementation is passed
		// in.
		COctetsStream cOctetsStream = (COctetsStream)os;
		// The write order is the wire layout (enum, level, times), and UnMarshal must read in
		// exactly this order.
		cOctetsStream.Marshal(m_eEnChouType);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_nLevel);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_nTimes);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eEnChouType);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_nLevel);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_nTimes);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)(object)cStringBuilder).Marshal("PtcC2GReq_SaoDangEnChou{");
		((IStringBuilder)(object)cStringBuilder).Marshal("m_eEnChouType = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_eEnChouType.ToString());
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_nLevel = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_nLevel);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_nTimes = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_nTimes);
		((IStringBuilder)(object)cStringBuilder).Marshal("}");
		return sb;
	}
}
