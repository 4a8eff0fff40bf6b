/*
 * Defines request type 1242, carrying one ESummonBossDifficulty value that defaults to, and resets
 * to, ESBD_SIMPLE. Marshal and UnMarshal move that single enum through COctetsStream, Clone copies
 * via a fresh stream, and IsCanCache returns true.
 */
using OBBENOR;




public class PtcC2GReq_StartSummonBossMap : CProtocol
{

    public const uint PROTOCOL_TYPE = 1242;
    public ESummonBossDifficulty m_eDifficulty;

	/// <summary>
	/// The base receives 1242 as a literal, so it must match PROTOCOL_TYPE.
	/// </summary>
	public
	PtcC2GReq_StartSummonBossMap()
		: base(1242)
	{
		m_eDifficulty = ESummonBossDifficulty.ESBD_SIMPLE;
	}

	public override string
	GetName()
	{
		return "PtcC2GReq_StartSummonBossMap";
	}

	public override ushort
	GetProfileLevel()
	{
		return 0;
	}

	public override void
	Clear()
	{
		m_eDifficulty = ESummonBossDifficulty.ESBD_SIMPLE;
	}

	public override bool
	IsCanCache()
	{
		return true;
	}

	public override CData
	CreateData()
	{
		return (CData) new PtcC2GReq_StartSummonBossMap();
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
		_os_.Marshal(this.m_eDifficulty);
		return os;
	}

	public override IOctetsStream
	UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.UnMarshal(ref this.m_eDifficulty);
		return os;
	}

	public override IStringBuilder
	MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sbl_ = (CStringBuilder) sb;
		_sbl_.Marshal("PtcC2GReq_StartSummonBossMap" + "{");
		_sbl_.Marshal("m_eDifficulty" + " = ");
		// ToString prints the member name, such as ESBD_SIMPLE, rather than the underlying number.
		_sbl_.Marshal(this.m_eDifficulty.ToString());
		_sbl_.Marshal("}");
		return sb;
	}
}
