/*
 * Carries a team invitation. It holds the team type as a raw 16-bit number, the inviter's role ID
 * and name, head image and frame IDs, a 2v2 PK score and the team ID. All seven fields are plain
 * values that Marshal writes and UnMarshal reads in one fixed order. Process has an empty body,
 * and IsCanCache returns true.
 */
using System;
using GameCore;
using OBBENOR;

/// <summary>
/// 邀请入队
/// </summary>
public class PtcM2CNtf_TeamSendInvite : CProtocol
{
	// 协议
	public const uint PROTOCOL_TYPE = 253;
	/// <summary>
	/// This team type is a ushort, not the ETeamType used by the other team messages, so it is
	/// serialized and printed as a number.
	/// </summary>
	public ushort m_wTeamType; // uint16 1 
	public ulong m_qwInviterRoleID; // uint64 1 
	public string m_strInviterRoleName; // String 1 
	public ulong m_qwHeadImageID; // uint64 1 
	public uint m_dwHeadFrameID; // uint32 1 
	public uint m_dwPK2V2Score; // uint32 1 
	public uint m_dwTeamID; // uint32 1 

	/// <summary>
    /// 使用接口传入INetworkCallBack处理
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
    }

	#region Unity
    public PtcM2CNtf_TeamSendInvite() : base(PROTOCOL_TYPE)
    {
		// Every field starts at zero or an empty string. Clear repeats these values, so a new
		// field needs a reset in both places.
		m_wTeamType = 0;
		m_qwInviterRoleID = 0;
		m_strInviterRoleName = "";
		m_qwHeadImageID = 0;
		m_dwHeadFrameID = 0;
		m_dwPK2V2Score = 0;
		m_dwTeamID = 0;
    }

    public override string GetName()
    {
		return "PtcM2CNtf_TeamSendInvite";
    }

	public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
    {
		m_wTeamType = 0;
		m_qwInviterRoleID = 0;
		m_strInviterRoleName = "";
		m_qwHeadImageID = 0;
		m_dwHeadFrameID = 0;
		m_dwPK2V2Score = 0;
		m_dwTeamID = 0;
    }

	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcM2CNtf_TeamSendInvite();
	}

	public override CData Clone()
	{
		// The round trip copies all seven plain fields into a new instance.
		COctetsStream stream = new COctetsStream();
		CData clone = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(clone);
		return clone;
	}
	#endregion

    #region Marshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
		COctetsStream stream = (COctetsStream)os;
		// The wire order is type, inviter ID, name, head image, head frame, score, team ID.
		// UnMarshal must read exactly this sequence, or every later field shifts.
		stream.Marshal(m_wTeamType);
		stream.Marshal(m_qwInviterRoleID);
		stream.Marshal(m_strInviterRoleName);
		stream.Marshal(m_qwHeadImageID);
		stream.Marshal(m_dwHeadFrameID);
		stream.Marshal(m_dwPK2V2Score);
		stream.Marshal(m_dwTeamID);
		return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
		COctetsStream stream = (COctetsStream)os;
		// Each field is read by ref into this instance, following the same sequence as Marshal.
		stream.UnMarshal(ref m_wTeamType);
		stream.UnMarshal(ref m_qwInviterRoleID);
		stream.UnMarshal(ref m_strInviterRoleName);
		stream.UnMarshal(ref m_qwHeadImageID);
		stream.UnMarshal(ref m_dwHeadFrameID);
		stream.UnMarshal(ref m_dwPK2V2Score);
		stream.UnMarshal(ref m_dwTeamID);
		return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
		CStringBuilder csb = (CStringBuilder)sb;
		csb.Marshal("PtcM2CNtf_TeamSendInvite{");
		csb.Marshal("m_wTeamType = ");
		// Printed as a number, without ToString, because the field is not an enum.
		csb.Marshal(m_wTeamType);
		csb.Marshal(", m_qwInviterRoleID = ");
		csb.Marshal(m_qwInviterRoleID);
		csb.Marshal(", m_strInviterRoleName = ");
		csb.Marshal(m_strInviterRoleName);
		csb.Marshal(", m_qwHeadImageID = ");
		csb.Marshal(m_qwHeadImageID);
		csb.Marshal(", m_dwHeadFrameID = ");
		csb.Marshal(m_dwHeadFrameID);
		csb.Marshal(", m_dwPK2V2Score = ");
		csb.Marshal(m_dwPK2V2Score);
		csb.Marshal(", m_dwTeamID = ");
		csb.Marshal(m_dwTeamID);
		csb.Marshal("}");
		return sb;
    }
    #endregion
}
