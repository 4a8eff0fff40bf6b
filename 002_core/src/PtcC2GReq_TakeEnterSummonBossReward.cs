/*
 * Defines request type 1247, whose payload is a single ulong mission ID that is zero by default
 * and after Clear. It serializes that one field through COctetsStream, copies itself by a marshal
 * and unmarshal round trip, and reports IsCanCache as true.
 */
using OBBENOR;




public class PtcC2GReq_TakeEnterSummonBossReward : CProtocol
{

    public const uint PROTOCOL_TYPE = 1247;
    public ulong m_qwMissionID;

	/// <summary>
	/// The base receives 1247 directly, so it must stay equal to PROTOCOL_TYPE.
	/// </summary>
	public
	PtcC2GReq_TakeEnterSummonBossReward()
		: base(1247)
	{
		m_qwMissionID = 0;
	}

	public override string
	GetName()
	{
		return "PtcC2GReq_TakeEnterSummonBossReward";
	}

	public override ushort
	GetProfileLevel()
	{
		return 0;
	}

	public override void
	Clear()
	{
		m_qwMissionID = 0;
	}

	public override bool
	IsCanCache()
	{
		return true;
	}

	public override CData
	CreateData()
	{
		return (CData) new PtcC2GReq_TakeEnterSummonBossReward();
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
		// This ulong is the whole body, and UnMarshal reads it back by ref into the same field.
		_os_.Marshal(this.m_qwMissionID);
		return os;
	}

	public override IOctetsStream
	UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.UnMarshal(ref this.m_qwMissionID);
		return os;
	}

	public override IStringBuilder
	MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sbl_ = (CStringBuilder) sb;
		_sbl_.Marshal("PtcC2GReq_TakeEnterSummonBossReward" + "{");
		_sbl_.Marshal("m_qwMissionID" + " = ");
		_sbl_.Marshal(this.m_qwMissionID);
		_sbl_.Marshal("}");
		return sb;
	}
}
