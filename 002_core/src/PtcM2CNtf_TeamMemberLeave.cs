/*
 * Updates the client's team state for one type when a member leaves, whether through quitting,
 * being kicked or disbanding. If the leaving role is the local account, the whole manager for that
 * type is cleared. Otherwise only that member is removed, with the reason that was sent.
 */
using System;
using GameCore;
using OBBENOR;

/// <summary>
/// 队伍成员离开 (解散或踢走每个成员)
/// </summary>
public class PtcM2CNtf_TeamMemberLeave : CProtocol
{
	// 协议
	public const uint PROTOCOL_TYPE = 257;
	public ETeamType m_eTeamType; // public Int 1 
	public ulong m_qwLeaveMemberRoleID; // uint64 1 
	public ELeaveTeamReason m_eReason; // Enum 1 

	/// <summary>
    /// 使用接口传入INetworkCallBack处理
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore core = (CCore)pNetworkCallBack;
		// The check against the local account decides the branch. If the ID equals the player's
		// own, everything is cleared and the method returns before LeaveTeam runs.
		if (m_qwLeaveMemberRoleID == core.Account.GetAccountID())
		{
			core.RelationProcessor.GetTeamInfoMgr(m_eTeamType).Clear();
			return; // 主角自己离队 向服务器请求过来
		}
		// Only the role ID and reason are passed; the message carries no team ID.
		core.RelationProcessor.GetTeamInfoMgr(m_eTeamType).LeaveTeam(m_qwLeaveMemberRoleID, m_eReason); // 有可能不在界面
    }

	#region Unity
    public PtcM2CNtf_TeamMemberLeave() : base(PROTOCOL_TYPE)
    {
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_qwLeaveMemberRoleID = 0;
		// The reason defaults to the normal-leave value, and Clear restores it.
		m_eReason = ELeaveTeamReason.ETLEAVE_NORMAL;
    }

    public override string GetName()
    {
		return "PtcM2CNtf_TeamMemberLeave";
    }

	public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
    {
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_qwLeaveMemberRoleID = 0;
		m_eReason = ELeaveTeamReason.ETLEAVE_NORMAL;
    }

	/// <summary>
	/// Returns true, as the fail-reason and invite messages do.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcM2CNtf_TeamMemberLeave();
	}

	public override CData Clone()
	{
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
		stream.Marshal(m_eTeamType);
		stream.Marshal(m_qwLeaveMemberRoleID);
		stream.Marshal(m_eReason);
		return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
		COctetsStream stream = (COctetsStream)os;
		// The field order type, role ID, reason must match Marshal.
		stream.UnMarshal(ref m_eTeamType);
		stream.UnMarshal(ref m_qwLeaveMemberRoleID);
		stream.UnMarshal(ref m_eReason);
		return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
		CStringBuilder csb = (CStringBuilder)sb;
		csb.Marshal("PtcM2CNtf_TeamMemberLeave{");
		csb.Marshal("m_eTeamType = ");
		csb.Marshal(m_eTeamType.ToString());
		csb.Marshal(", m_qwLeaveMemberRoleID = ");
		csb.Marshal(m_qwLeaveMemberRoleID);
		csb.Marshal(", m_eReason = ");
		csb.Marshal(m_eReason.ToString());
		csb.Marshal("}");
		return sb;
    }
    #endregion
}
