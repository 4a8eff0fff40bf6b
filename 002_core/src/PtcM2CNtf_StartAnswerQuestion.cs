/*
 * Marks the start of the question round and carries no fields. Processing sets both the guild
 * processor's question-running flag and its notify flag to true. Its marshal methods write and
 * read nothing, so the payload is empty and any received instance behaves the same.
 */
using OBBENOR;

public class PtcM2CNtf_StartAnswerQuestion : CProtocol
{
	public const uint PROTOCOL_TYPE = 864u;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
		// Both flags are set here. The finished message clears only the running flag.
		cCore.GuildProcessor.SetQuestionRunning(true);
		cCore.GuildProcessor.SetNotifyQuestion(true);
	}

	public PtcM2CNtf_StartAnswerQuestion()
		: base(864u)
	{
	}

	public override string GetName()
	{
		return "PtcM2CNtf_StartAnswerQuestion";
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
		return new PtcM2CNtf_StartAnswerQuestion();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		// With nothing to marshal, the clone is just a new empty instance.
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _ = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _ = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcM2CNtf_StartAnswerQuestion{");
		cStringBuilder.Marshal("}");
		return sb;
	}
}
