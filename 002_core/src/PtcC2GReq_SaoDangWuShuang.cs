/*
 * Holds a request message, protocol number 496, that carries an EWuShuangType, a level and a times
 * count. It has the same shape as the 428 request, with a different enum and number. Marshal and
 * UnMarshal share one field order. Clone round-trips the message through a new COctetsStream to
 * build an independent copy. MarshalString prints the enum by name and the integers as values.
 */
using OBBENOR;

public class PtcC2GReq_SaoDangWuShuang : CProtocol
{
	/// <summary>
	/// Must match the base constructor argument of 496, or the two numbers the message reports will
	/// differ.
	/// </summary>
	public const uint PROTOCOL_TYPE = 496u;

	public EWuShuangType m_eWuShuangType;

	public int m_nLevel;

	public int m_nTimes;

	public PtcC2GReq_SaoDangWuShuang()
		: base(496u)
	{
		// These are the same defaults that Clear restores.
		m_eWuShuangType = EWuShuangType.EWST_YCHG;
		m_nLevel = 0;
		m_nTimes = 0;
	}

	public override string GetName()
	{
		return "PtcC2GReq_SaoDangWuShuang";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eWuShuangType = EWuShuangType.EWST_YCHG;
		m_nLevel = 0;
		m_nTimes = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_SaoDangWuShuang();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		// CreateData supplies the blank target, so the clone's type follows CreateData rather than
		// the runtime type of this.
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// Each field is written in order (enum, m_nLevel, m_nTimes). Reordering these lines
		// without also reordering UnMarshal makes the fields read back shifted.
		cOctetsStream.Marshal(m_eWuShuangType);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_nLevel);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_nTimes);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eWuShuangType);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_nLevel);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_nTimes);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)(object)cStringBuilder).Marshal("PtcC2GReq_SaoDangWuShuang{");
		((IStringBuilder)(object)cStringBuilder).Marshal("m_eWuShuangType = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_eWuShuangType.ToString());
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_nLevel = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_nLevel);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_nTimes = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_nTimes);
		((IStringBuilder)(object)cStringBuilder).Marshal("}");
		return sb;
	}
}
