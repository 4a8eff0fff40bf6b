/*
 * Defines request type 1285, which has no fields. Marshal and UnMarshal neither write nor read
 * anything, so the body is empty and Clone yields a blank instance.
 */
using OBBENOR;




public class PtcC2GReq_ShowSummonBossNew : CProtocol
{

    public const uint PROTOCOL_TYPE = 1285;

	public
	PtcC2GReq_ShowSummonBossNew()
		: base(1285)
	{
	}

	public override string
	GetName()
	{
		return "PtcC2GReq_ShowSummonBossNew";
	}

	public override ushort
	GetProfileLevel()
	{
		// Returns 3, where the other requests in this set return 0.
		return 3;
	}

	public override void
	Clear()
	{
	}

	public override bool
	IsCanCache()
	{
		return true;
	}

	public override CData
	CreateData()
	{
		return (CData) new PtcC2GReq_ShowSummonBossNew();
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
		return os;
	}

	public override IOctetsStream
	UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		return os;
	}

	public override IStringBuilder
	MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sbl_ = (CStringBuilder) sb;
		// Prints only the type name followed by empty braces.
		_sbl_.Marshal("PtcC2GReq_ShowSummonBossNew" + "{");
		_sbl_.Marshal("}");
		return sb;
	}
}
