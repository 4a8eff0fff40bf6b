/*
 * Carries two 64-bit IDs, m_qwAccountID and m_qwInviteeID, under protocol type 1097, both zero
 * until set. Marshal writes them in that order and UnMarshal reads them back the same way, so only
 * position tells them apart in the stream.
 */
using OBBENOR;
using System.Security.Cryptography;

public class PtcC2BReq_InviteMapCopyTeam : CProtocol
{
	public const uint PROTOCOL_TYPE = 1097;
	public ulong m_qwAccountID;
	public ulong m_qwInviteeID;

	public PtcC2BReq_InviteMapCopyTeam() : base(PROTOCOL_TYPE)
	{
		m_qwAccountID = (ulong)0;
		m_qwInviteeID = (ulong)0;
	}


	public override string GetName()
	{
		return "PtcC2BReq_InviteMapCopyTeam";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwAccountID = (ulong)0;
		m_qwInviteeID = (ulong)0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2BReq_InviteMapCopyTeam();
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
		// Both values are ulong, so swapping these two lines, or the two reads, would still
		// compile and read without error but exchange the IDs.
		oCOctetsStream.Marshal((ulong)m_qwAccountID);
		oCOctetsStream.Marshal((ulong)m_qwInviteeID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
		oCOctetsStream.UnMarshal(ref m_qwAccountID);
		oCOctetsStream.UnMarshal(ref m_qwInviteeID);
		return os;
	}
	/// <summary>
	/// Produces "PtcC2BReq_InviteMapCopyTeam{m_qwAccountID = …, m_qwInviteeID = …}".
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder oCStringBuilder = (CStringBuilder)sb;
		oCStringBuilder.Marshal("PtcC2BReq_InviteMapCopyTeam{");
		oCStringBuilder.Marshal("m_qwAccountID = ");
		oCStringBuilder.Marshal((ulong)m_qwAccountID);
		oCStringBuilder.Marshal(", m_qwInviteeID = ");
		oCStringBuilder.Marshal((ulong)m_qwInviteeID);
		oCStringBuilder.Marshal("}");
		return sb;
	}

}
