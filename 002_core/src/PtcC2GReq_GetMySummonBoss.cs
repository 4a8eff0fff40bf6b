/*
 * Defines request type 1256, whose only payload is one bool, m_bIsHistory, written and read as a
 * single field. Clone copies it through a fresh stream, and IsCanCache reports true.
 */
using OBBENOR;




public class PtcC2GReq_GetMySummonBoss : CProtocol
{

    public const uint PROTOCOL_TYPE = 1256;
    public bool m_bIsHistory;

	/// <summary>
	/// Passes 1256 as a literal, so keep it equal to PROTOCOL_TYPE whenever either one changes.
	/// </summary>
	public
	PtcC2GReq_GetMySummonBoss()
		: base(1256)
	{
		m_bIsHistory = false;
	}

	public override string
	GetName()
	{
		return "PtcC2GReq_GetMySummonBoss";
	}

	public override ushort
	GetProfileLevel()
	{
		return 0;
	}

	public override void
	Clear()
	{
		// Resets m_bIsHistory to false, the same value a new instance starts with.
		m_bIsHistory = false;
	}

	public override bool
	IsCanCache()
	{
		return true;
	}

	public override CData
	CreateData()
	{
		return (CData) new PtcC2GReq_GetMySummonBoss();
	}

	public override CData
	Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override IOctetsStream
	Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.Marshal(this.m_bIsHistory);
		return os;
	}

	public override IOctetsStream
	UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.UnMarshal(ref this.m_bIsHistory);
		return os;
	}

	public override IStringBuilder
	MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sbl_ = (CStringBuilder) sb;
		_sbl_.Marshal("PtcC2GReq_GetMySummonBoss" + "{");
		_sbl_.Marshal("m_bIsHistory" + " = ");
		_sbl_.Marshal(this.m_bIsHistory);
		_sbl_.Marshal("}");
		return sb;
	}
}
