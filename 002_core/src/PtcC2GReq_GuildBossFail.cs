/*
 * PtcC2GReq_GuildBossFail is protocol type 796 and has no fields. Marshal and UnMarshal move no
 * data, and Clear has nothing to reset. Clone therefore returns a new empty instance.
 */
using OBBENOR;

public class PtcC2GReq_GuildBossFail : CProtocol
{
	public const uint PROTOCOL_TYPE = 796u;

	public PtcC2GReq_GuildBossFail()
		: base(796u)
	{
	}

	public override string GetName()
	{
		return "PtcC2GReq_GuildBossFail";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_GuildBossFail();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// Nothing is written. The cast keeps the same stream-type check as the other protocol
		// types.
		_ = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		_ = (COctetsStream)os;
		return os;
	}

	/// <summary>
	/// The text form is only PtcC2GReq_GuildBossFail{}.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GReq_GuildBossFail{");
		cStringBuilder.Marshal("}");
		return sb;
	}
}
