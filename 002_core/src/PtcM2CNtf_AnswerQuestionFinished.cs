/*
 * Signals the end of the question round. Processing only turns the guild processor's
 * question-running flag off. It also carries m_dwGainTiLi, which is serialized and printed but not
 * read by Process.
 */
using OBBENOR;

public class PtcM2CNtf_AnswerQuestionFinished : CProtocol
{
	public const uint PROTOCOL_TYPE = 843u;

	public uint m_dwGainTiLi;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
		// The start message sets this flag to true. This one clears it but leaves the notify flag
		// that start set.
		cCore.GuildProcessor.SetQuestionRunning(false);
	}

	public PtcM2CNtf_AnswerQuestionFinished()
		: base(843u)
	{
		m_dwGainTiLi = 0u;
	}

	public override string GetName()
	{
		return "PtcM2CNtf_AnswerQuestionFinished";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_dwGainTiLi = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_AnswerQuestionFinished();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		// Round-trips through a new stream, so the single field is copied by value into the fresh
		// instance.
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream obj = (COctetsStream)os;
		obj.Marshal(m_dwGainTiLi);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream obj = (COctetsStream)os;
		obj.UnMarshal(ref m_dwGainTiLi);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcM2CNtf_AnswerQuestionFinished{");
		cStringBuilder.Marshal("m_dwGainTiLi = ");
		cStringBuilder.Marshal(m_dwGainTiLi);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
