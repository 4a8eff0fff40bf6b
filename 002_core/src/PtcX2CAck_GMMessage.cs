/*
 * Carries the outcome of a GM command: its type, the message text, a reason, a success flag and
 * returned text. Processing hands the type, message, flag and returned text to the core's
 * OnGMCmdAck. m_strReason is serialized and printed by MarshalString but is not passed on. The
 * constructor and Clear set the same defaults: the EGMMT_INVLAID type, empty strings and false.
 */
using OBBENOR;

public class PtcX2CAck_GMMessage : CProtocol
{
	public const uint PROTOCOL_TYPE = 144u;

	public EGMMessageType m_eGMMessageType;

	public string m_strMessage;

	public string m_strReason;

	public bool m_bResult;

	public string m_strReturnInfo;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = pNetworkCallBack as GameCore.CCore;
		// Both branches make the same call, so the result flag changes nothing here beyond being
		// passed through to OnGMCmdAck.
		if (m_bResult)
		{
			cCore.OnGMCmdAck(m_eGMMessageType, m_strMessage, m_bResult, m_strReturnInfo);
		}
		else
		{
			cCore.OnGMCmdAck(m_eGMMessageType, m_strMessage, m_bResult, m_strReturnInfo);
		}
	}

	public PtcX2CAck_GMMessage()
		: base(144u)
	{
		m_eGMMessageType = EGMMessageType.EGMMT_INVLAID;
		m_strMessage = "";
		m_strReason = "";
		m_bResult = false;
		m_strReturnInfo = "";
	}

	public override string GetName()
	{
		return "PtcX2CAck_GMMessage";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eGMMessageType = EGMMessageType.EGMMT_INVLAID;
		m_strMessage = "";
		m_strReason = "";
		m_bResult = false;
		m_strReturnInfo = "";
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcX2CAck_GMMessage();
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
		COctetsStream cOctetsStream = os as COctetsStream;
		// Field order here is the wire order: type, message, reason, result, returned text.
		// UnMarshal reads them back in that same sequence, and Clone depends on the two matching.
		cOctetsStream.Marshal(m_eGMMessageType);
		cOctetsStream.Marshal(m_strMessage);
		cOctetsStream.Marshal(m_strReason);
		cOctetsStream.Marshal(m_bResult);
		cOctetsStream.Marshal(m_strReturnInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = os as COctetsStream;
		cOctetsStream.UnMarshal(ref m_eGMMessageType);
		cOctetsStream.UnMarshal(ref m_strMessage);
		cOctetsStream.UnMarshal(ref m_strReason);
		cOctetsStream.UnMarshal(ref m_bResult);
		cOctetsStream.UnMarshal(ref m_strReturnInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = sb as CStringBuilder;
		cStringBuilder.Marshal("PtcX2CAck_GMMessage{");
		cStringBuilder.Marshal("m_eGMMessageType = ");
		// The enum is written by its ToString name, so the text shows the member name rather than
		// its number.
		cStringBuilder.Marshal(m_eGMMessageType.ToString());
		cStringBuilder.Marshal(", m_strMessage = ");
		cStringBuilder.Marshal(m_strMessage);
		cStringBuilder.Marshal(", m_strReason = ");
		cStringBuilder.Marshal(m_strReason);
		cStringBuilder.Marshal(", m_bResult = ");
		cStringBuilder.Marshal(m_bResult);
		cStringBuilder.Marshal(", m_strReturnInfo = ");
		cStringBuilder.Marshal(m_strReturnInfo);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
