/*
 * Carries one ulong guild ID as protocol 959, with no other fields. Both the constructor and Clear
 * leave the ID at 0.
 */
using OBBENOR;
public class PtcC2MReq_ChallengeGuild : CProtocol
{
	/// <summary>
	/// Must match the base(959u) literal in the constructor.
	/// </summary>
	public const uint PROTOCOL_TYPE = 959;

	public ulong m_qwGuildID;

	public PtcC2MReq_ChallengeGuild() : base(959u)
	{
		m_qwGuildID = 0uL;
	}

	public override string GetName()
	{
		return "PtcC2MReq_ChallengeGuild";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwGuildID = 0uL;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MReq_ChallengeGuild();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		// The whole body is this one value, so Marshal and UnMarshal have no field order to keep
		// in step.
		cOctetsStream.Marshal(m_qwGuildID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwGuildID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2MReq_ChallengeGuild{");
		cStringBuilder.Marshal("m_qwGuildID = ");
		cStringBuilder.Marshal(m_qwGuildID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
