/*
 * Carries one text message as protocol type 822. The receive handler is empty, so the class only
 * moves the string across the link. Marshal and UnMarshal write and read that single string, Clone
 * copies an instance through a fresh stream, and the constructor and Clear both reset the text to
 * empty.
 */
using OBBENOR;

/// <summary>
/// x->c
/// </summary>
public class PtcX2CNtf_DebugErrorMessage : CProtocol
{
	public const uint PROTOCOL_TYPE = 822;

	public string m_strMessage;
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
	}
	
	public PtcX2CNtf_DebugErrorMessage() : base(PROTOCOL_TYPE)
	{
		m_strMessage = "";
	}
	
	public override string GetName()
	{
		return "PtcX2CNtf_DebugErrorMessage";
	}

	public override ushort GetProfileLevel()
	{
        return 0;
	}

	public override void Clear()
	{
		m_strMessage = "";
	}
	
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override CData CreateData()
	{
		return new PtcX2CNtf_DebugErrorMessage();
	}
	
	/// <summary>
	/// Copies by marshalling into a new stream and unmarshalling into a blank instance, so any
	/// field Marshal does not write comes back at its default.
	/// </summary>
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
		oct.Marshal(m_strMessage);
		return os;
	}
	
	/// <summary>
	/// Reads must mirror the order Marshal writes.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_strMessage);
		return os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder strb = (CStringBuilder)sb;
		strb.Marshal("PtcX2CNtf_DebugErrorMessage{");
		strb.Marshal("m_strMessage = ");
		strb.Marshal(m_strMessage);

		strb.Marshal("}");
		return sb;
	}
}
