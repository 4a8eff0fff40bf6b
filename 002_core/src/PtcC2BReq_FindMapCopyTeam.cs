/*
 * Carries a ushort queue config ID and a 64-bit account ID under protocol type 1116. Marshal
 * writes the queue ID first and the account ID second, and UnMarshal reads them in that same
 * order.
 */
using OBBENOR;
using System.Security.Cryptography;

public class PtcC2BReq_FindMapCopyTeam : CProtocol
{
	public const uint PROTOCOL_TYPE = 1116;
	public ushort m_wQueueCfgID;
	public ulong m_qwAccountID;

	public PtcC2BReq_FindMapCopyTeam() : base(PROTOCOL_TYPE)
	{
		m_wQueueCfgID = (ushort)0;
		m_qwAccountID = (ulong)0;
	}


	public override string GetName()
	{
		return "PtcC2BReq_FindMapCopyTeam";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Restores the constructor's zeros; the protocol type given to the base is not touched.
	/// </summary>
	public override void Clear()
	{
		m_wQueueCfgID = (ushort)0;
		m_qwAccountID = (ulong)0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2BReq_FindMapCopyTeam();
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
		// The queue ID leads here, while GetFullTeamData and InviteMapCopyTeam put the account ID
		// first. Moving one of these lines without the matching read would misalign both values.
		oCOctetsStream.Marshal((ushort)m_wQueueCfgID);
		oCOctetsStream.Marshal((ulong)m_qwAccountID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
		// The ref reads write straight into the fields, in the order Marshal wrote them.
		oCOctetsStream.UnMarshal(ref m_wQueueCfgID);
		oCOctetsStream.UnMarshal(ref m_qwAccountID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder oCStringBuilder = (CStringBuilder)sb;
		oCStringBuilder.Marshal("PtcC2BReq_FindMapCopyTeam{");
		oCStringBuilder.Marshal("m_wQueueCfgID = ");
		oCStringBuilder.Marshal(m_wQueueCfgID);
		oCStringBuilder.Marshal(", m_qwAccountID = ");
		oCStringBuilder.Marshal((ulong)m_qwAccountID);
		oCStringBuilder.Marshal("}");
		return sb;
	}

}
