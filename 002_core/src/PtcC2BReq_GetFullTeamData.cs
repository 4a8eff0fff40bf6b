/*
 * Carries a 64-bit account ID and an ETeamType under protocol type 1100. The enum is
 * ETT_NORMAL_TEAM after construction and after Clear. Both fields go out account ID first and come
 * back in that order.
 */
using OBBENOR;
using System.Security.Cryptography;

public class PtcC2BReq_GetFullTeamData : CProtocol
{
	public const uint PROTOCOL_TYPE = 1100;
	public ulong m_qwAccountID;
	public ETeamType m_eTeamType;

	public PtcC2BReq_GetFullTeamData() : base(PROTOCOL_TYPE)
	{
		m_qwAccountID = (ulong)0;
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
	}


	public override string GetName()
	{
		return "PtcC2BReq_GetFullTeamData";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwAccountID = (ulong)0;
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2BReq_GetFullTeamData();
	}
	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData oData = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(oData);
		return oData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
		oCOctetsStream.Marshal((ulong)m_qwAccountID);
		// The enum takes the ETeamType overload; how it is encoded is left to COctetsStream.
		oCOctetsStream.Marshal((ETeamType)m_eTeamType);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
		oCOctetsStream.UnMarshal(ref m_qwAccountID);
		oCOctetsStream.UnMarshal(ref m_eTeamType);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder oCStringBuilder = (CStringBuilder)sb;
		oCStringBuilder.Marshal("PtcC2BReq_GetFullTeamData{");
		oCStringBuilder.Marshal("m_qwAccountID = ");
		oCStringBuilder.Marshal((ulong)m_qwAccountID);
		oCStringBuilder.Marshal(", m_eTeamType = ");
		// ToString writes the member's name, e.g. "ETT_NORMAL_TEAM" for a fresh message; a value
		// with no named member prints as its number.
		oCStringBuilder.Marshal(m_eTeamType.ToString());
		oCStringBuilder.Marshal("}");
		return sb;
	}

}
