/*
 * Holds a notice with a result code, a forbid time, and the account name and VIP level of whoever
 * set it, and turns it to and from the byte stream and a debug string. Process does nothing with
 * the fields beyond casting the callback to CCore. It is the only CProtocol class in this document
 * that overrides IsCanCache.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_ForbidTalkByPlayer : CProtocol
{
	public const uint PROTOCOL_TYPE = 900u;

	public ECliRetCode m_eResult;
	public uint m_dwForbidTime;
	public string m_strForbidByAccountName;
	public byte m_btForbidByVipLevel;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		_ = (CCore)pNetworkCallBack;
	}

	public PtcM2CNtf_ForbidTalkByPlayer()
		: base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwForbidTime = 0u;
		// An empty string rather than null gives a new object a string to write.
		m_strForbidByAccountName = "";
		m_btForbidByVipLevel = 0;
	}

	public override string GetName()
	{
		return "PtcM2CNtf_ForbidTalkByPlayer";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwForbidTime = 0u;
		m_strForbidByAccountName = "";
		m_btForbidByVipLevel = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_ForbidTalkByPlayer();
	}

	public override CData Clone()
	{
		COctetsStream oOs = new COctetsStream();
		CData oArg = CreateData();
		oOs.Marshal(this);
		oOs.UnMarshal(oArg);
		return oArg;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream OS = (COctetsStream)os;
		OS.Marshal(m_eResult);
		OS.Marshal(m_dwForbidTime);
		OS.Marshal(m_strForbidByAccountName);
		OS.Marshal(m_btForbidByVipLevel);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream OS = (COctetsStream)os;
		OS.UnMarshal(ref m_eResult);
		OS.UnMarshal(ref m_dwForbidTime);
		// Strings are read by ref because UnMarshal has to replace the field with a new string,
		// unlike list fields, which are filled in place.
		OS.UnMarshal(ref m_strForbidByAccountName);
		OS.UnMarshal(ref m_btForbidByVipLevel);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder SB = (CStringBuilder)sb;
		SB.Marshal("PtcM2CNtf_ForbidTalkByPlayer{");
		SB.Marshal("m_eResult = ");
		SB.Marshal(m_eResult.ToString());
		SB.Marshal(", m_dwForbidTime = ");
		SB.Marshal(m_dwForbidTime);
		SB.Marshal(", m_strForbidByAccountName = ");
		SB.Marshal(m_strForbidByAccountName);
		SB.Marshal(", m_btForbidByVipLevel = ");
		// The cast to int selects the int overload of Marshal for the byte level.
		SB.Marshal((int)m_btForbidByVipLevel);
		SB.Marshal("}");
		return sb;
	}
}
