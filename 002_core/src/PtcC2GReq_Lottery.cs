/*
 * Carries a single ELotteryType value as protocol 192, serializes only that value, and clones
 * itself through a COctetsStream round trip.
 */
using OBBENOR;

public class PtcC2GReq_Lottery : CProtocol
{
	/// <summary>
	/// Must equal the 192u passed to the base constructor below, since the two are written as
	/// separate literals.
	/// </summary>
	public const uint PROTOCOL_TYPE = 192;

	public PtcC2GReq_Lottery()
		: base(192u)
	{
		// New instances and cleared instances both hold ELT_LOTTERY_NONE.
		m_eLotteryType = ELotteryType.ELT_LOTTERY_NONE;
	}

	public override string GetName()
	{
		return "PtcC2GReq_Lottery";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	public override void Clear()
	{
		m_eLotteryType = ELotteryType.ELT_LOTTERY_NONE;
	}
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{ 
		PtcC2GReq_Lottery data = new PtcC2GReq_Lottery();
		return data; 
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
		COctetsStream ocs = (COctetsStream)os;
		ocs.Marshal(m_eLotteryType);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ocs = (COctetsStream)os;
		ocs.UnMarshal(ref m_eLotteryType);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_Lottery{");
		csb.Marshal("m_eLotteryType = ");
		// Prints the enum by name, so a fresh instance gives "PtcC2GReq_Lottery{m_eLotteryType =
		// ELT_LOTTERY_NONE}".
		csb.Marshal(m_eLotteryType.ToString());
		csb.Marshal("}");
		return sb;
	}

	public ELotteryType m_eLotteryType;
};
