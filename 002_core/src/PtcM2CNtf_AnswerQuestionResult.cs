/*
 * Holds an account ID and a flag for whether that account's answer was right. Process only casts
 * the callback to the core type and discards the result, so receiving this message changes no
 * client state here. The two fields still serialize in a fixed order.
 */
using OBBENOR;

public class PtcM2CNtf_AnswerQuestionResult : CProtocol
{
	public const uint PROTOCOL_TYPE = 918u;

	public ulong m_qwAccountID;

	public bool m_bIsRight;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// The cast still throws InvalidCastException if the callback is not a GameCore.CCore.
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public PtcM2CNtf_AnswerQuestionResult()
		: base(918u)
	{
		m_qwAccountID = 0uL;
		m_bIsRight = false;
	}

	public override string GetName()
	{
		return "PtcM2CNtf_AnswerQuestionResult";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0uL;
		m_bIsRight = false;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_AnswerQuestionResult();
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
		COctetsStream obj = (COctetsStream)os;
		obj.Marshal(m_qwAccountID);
		// The flag follows the 64-bit ID. UnMarshal reads them in the same order, and swapping
		// either side misreads both.
		obj.Marshal(m_bIsRight);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream obj = (COctetsStream)os;
		obj.UnMarshal(ref m_qwAccountID);
		obj.UnMarshal(ref m_bIsRight);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcM2CNtf_AnswerQuestionResult{");
		cStringBuilder.Marshal("m_qwAccountID = ");
		cStringBuilder.Marshal(m_qwAccountID);
		cStringBuilder.Marshal(", m_bIsRight = ");
		cStringBuilder.Marshal(m_bIsRight);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
