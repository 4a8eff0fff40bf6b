/*
 * Delivers the player's pending invitations as a list of MissionDetail entries. The list is
 * created once in the constructor, and Marshal, UnMarshal and MarshalString all pass it whole to
 * the stream or builder. Clear empties the list instead of replacing it.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcM2CNtf_GetMyInvite : CProtocol
{
	public const uint PROTOCOL_TYPE = 1260u;

	/// <summary>
	/// 我的邀请
	/// </summary>
	public List<MissionDetail> m_oInviteMission;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public PtcM2CNtf_GetMyInvite() : base(1260u)
	{
		// Because UnMarshal fills this list object rather than assigning a new one, it must exist
		// before any message is read.
		m_oInviteMission = new List<MissionDetail>();
	}

	public override string GetName()
	{
		return "PtcM2CNtf_GetMyInvite";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Emptying the list keeps the same instance, so the reference is unchanged after Clear.
		m_oInviteMission.Clear();
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_GetMyInvite();
	}

	public override CData Clone()
	{
		COctetsStream oOctsTmp = new COctetsStream();

		CData oData = CreateData();

		oOctsTmp.Marshal(this);
		oOctsTmp.UnMarshal(oData);

		return oData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		// The list is the message's only field, so its encoding is the entire body.
		osTmp.Marshal(m_oInviteMission);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.UnMarshal(m_oInviteMission);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbTmp = (CStringBuilder)sb;

		sbTmp.Marshal("PtcM2CNtf_GetMyInvite{");
		sbTmp.Marshal("m_oInviteMission = ");
		sbTmp.Marshal(m_oInviteMission);
		sbTmp.Marshal("}");
		return sb;
	}

}
