/*
 * Describes one question: an ID, description text, two answer options, a difficulty, the right
 * answer and an elapsed-seconds count. On processing, the whole message object is handed to the
 * guild processor as the current question. All seven fields are serialized in one fixed order.
 * UnMarshal must read them in exactly that order, because each value is read from where the
 * previous one stopped. Clear resets every field to the same defaults the constructor sets.
 */
using OBBENOR;

public class PtcM2CNtf_NewQuestion : CProtocol
{
	public const uint PROTOCOL_TYPE = 874u;

	public ushort m_wQuestionID;

	public string m_strDescription;

	public string m_strAnswerA;

	public string m_strAnswerB;

	public EQuestionDifficult m_eDifficult;

	public string m_strRightAnswer;

	public uint m_dwElapseSeconds;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
		// The message instance itself is passed, not a copy of its fields. The processor therefore
		// sees whatever this object holds afterwards. Clone produces an independent copy when one
		// is needed.
		cCore.GuildProcessor.SetCurrentQuestion(this);
	}

	public PtcM2CNtf_NewQuestion()
		: base(874u)
	{
		m_wQuestionID = 0;
		m_strDescription = "";
		m_strAnswerA = "";
		m_strAnswerB = "";
		// Difficulty starts at the simple level, and every string starts empty rather than null.
		m_eDifficult = EQuestionDifficult.QUESTION_SIMPLE;
		m_strRightAnswer = "";
		m_dwElapseSeconds = 0u;
	}

	public override string GetName()
	{
		return "PtcM2CNtf_NewQuestion";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_wQuestionID = 0;
		m_strDescription = "";
		m_strAnswerA = "";
		m_strAnswerB = "";
		m_eDifficult = EQuestionDifficult.QUESTION_SIMPLE;
		m_strRightAnswer = "";
		m_dwElapseSeconds = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_NewQuestion();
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
		cOctetsStream.Marshal(m_wQuestionID);
		cOctetsStream.Marshal(m_strDescription);
		cOctetsStream.Marshal(m_strAnswerA);
		cOctetsStream.Marshal(m_strAnswerB);
		// Moving any line here without the matching change in UnMarshal shifts every later field,
		// for example the right answer would be read as the difficulty.
		cOctetsStream.Marshal(m_eDifficult);
		cOctetsStream.Marshal(m_strRightAnswer);
		cOctetsStream.Marshal(m_dwElapseSeconds);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_wQuestionID);
		cOctetsStream.UnMarshal(ref m_strDescription);
		cOctetsStream.UnMarshal(ref m_strAnswerA);
		cOctetsStream.UnMarshal(ref m_strAnswerB);
		cOctetsStream.UnMarshal(ref m_eDifficult);
		cOctetsStream.UnMarshal(ref m_strRightAnswer);
		cOctetsStream.UnMarshal(ref m_dwElapseSeconds);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcM2CNtf_NewQuestion{");
		cStringBuilder.Marshal("m_wQuestionID = ");
		cStringBuilder.Marshal(m_wQuestionID);
		cStringBuilder.Marshal(", m_strDescription = ");
		cStringBuilder.Marshal(m_strDescription);
		cStringBuilder.Marshal(", m_strAnswerA = ");
		cStringBuilder.Marshal(m_strAnswerA);
		cStringBuilder.Marshal(", m_strAnswerB = ");
		cStringBuilder.Marshal(m_strAnswerB);
		cStringBuilder.Marshal(", m_eDifficult = ");
		// The difficulty is printed by its enum name, such as QUESTION_SIMPLE, rather than by its
		// number.
		cStringBuilder.Marshal(m_eDifficult.ToString());
		cStringBuilder.Marshal(", m_strRightAnswer = ");
		cStringBuilder.Marshal(m_strRightAnswer);
		cStringBuilder.Marshal(", m_dwElapseSeconds = ");
		cStringBuilder.Marshal(m_dwElapseSeconds);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
