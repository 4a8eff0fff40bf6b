/*
 * Carries an error code and its text as protocol type 267 and hands them to the game core when
 * received. Process wraps both into a PrintErrCodeMessage and posts it on the core singleton's
 * message dispatcher. Marshal writes the code and then the text, and UnMarshal must read them in
 * that same order. Clone copies through a stream round trip, and Clear matches the constructor's
 * defaults.
 */
using OBBENOR;

using GameCore;
/// <summary>
/// x->c
/// </summary>
public class PtcX2CNtf_ErrorMessage : CProtocol
{
	public const uint PROTOCOL_TYPE = 267;

	public ECliRetCode m_eErrorNo;
	public string m_strErrorMessage;
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
        PrintErrCodeMessage message = new PrintErrCodeMessage(m_eErrorNo,m_strErrorMessage);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(message);
	}
	
	public PtcX2CNtf_ErrorMessage() : base(PROTOCOL_TYPE)
	{
		// ECRC_SUCCESS is the default, so a cleared or unfilled instance carries no error code.
		m_eErrorNo = ECliRetCode.ECRC_SUCCESS;
		m_strErrorMessage = "";
	}
	
	public override string GetName()
	{
		return "PtcX2CNtf_ErrorMessage";
	}

	public override ushort GetProfileLevel()
	{
        return 0;
	}

	public override void Clear()
	{
		m_eErrorNo = ECliRetCode.ECRC_SUCCESS;
		m_strErrorMessage = "";
	}
	
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override CData CreateData()
	{
		return new PtcX2CNtf_ErrorMessage();
	}
	
	public override CData Clone()
	{
		COctetsStream osMsg = new COctetsStream();
		CData clone = CreateData();
		osMsg.Marshal(this);
		osMsg.UnMarshal(clone);
		return clone;
	}	
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_eErrorNo);
		oct.Marshal(m_strErrorMessage);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
        oct.UnMarshal(ref m_eErrorNo);
        oct.UnMarshal(ref m_strErrorMessage);
		return os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder strb = (CStringBuilder)sb;
		strb.Marshal("PtcX2CNtf_ErrorMessage{");
		strb.Marshal("m_eErrorNo = ");
		// The code is logged by its enum name, not its number.
		strb.Marshal(m_eErrorNo.ToString());
		strb.Marshal(", m_strErrorMessage = ");
		strb.Marshal(m_strErrorMessage);
		strb.Marshal("}");
		return sb;
	}
}
