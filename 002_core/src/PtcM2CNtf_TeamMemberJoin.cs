/*
 * Adds one member to the local player's team of a given type when the server reports a join, which
 * can be the player's own join. The team is found from the local account ID, not from a team ID in
 * the message. The member is placed at the position that was sent, and the member's ID and name
 * are added to the account's name list.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// 队伍成员加入<br/>
/// 可以是自己加入
/// </summary>
public class PtcM2CNtf_TeamMemberJoin : CProtocol
{
	// 协议
	public const uint PROTOCOL_TYPE = 255;
	public ETeamType m_eTeamType; // public Int 1 
	public TeamMemberData m_oMemberInfo; // user_type 
	public uint m_dwTeamPos; // uint32 1 

	/// <summary>
    /// 使用接口传入INetworkCallBack处理
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore core = (CCore)pNetworkCallBack;
		// The lookup uses the local account ID, so this message always targets whichever team the
		// player is currently in for that type.
		CTeamInfo teamInfo = core.RelationProcessor.GetTeamInfoMgr(m_eTeamType).GetTeamInfoByRoleID(core.Account.GetAccountID());
		// A null result means the player has no team of this type, for example because it was
		// disbanded before this message arrived. In that case both the join and the name record
		// are skipped.
		if (null == teamInfo)
		{
			return; // 队伍可以已经被解散
		}
		core.RelationProcessor.GetTeamInfoMgr(m_eTeamType).JoinTeam(teamInfo.GetTeamID(), m_oMemberInfo, m_dwTeamPos);
		// The name is recorded only after a team was found and the join was applied.
		core.Account.AddAccountNameList(m_oMemberInfo.m_qwRoleID, m_oMemberInfo.m_strRoleName);
    }

	#region Unity
    public PtcM2CNtf_TeamMemberJoin() : base(PROTOCOL_TYPE)
    {
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_oMemberInfo = new TeamMemberData();
		m_dwTeamPos = 0;
    }

    public override string GetName()
    {
		return "PtcM2CNtf_TeamMemberJoin";
    }

	public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
    {
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_oMemberInfo.Clear();
		m_dwTeamPos = 0;
    }

	public override CData CreateData()
	{
		return new PtcM2CNtf_TeamMemberJoin();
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
		// The wire order is type, member, position; UnMarshal reads the member in place and the
		// other two by ref.
		stream.Marshal(m_eTeamType);
		stream.Marshal(m_oMemberInfo);
		stream.Marshal(m_dwTeamPos);
		return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eTeamType);
		stream.UnMarshal(m_oMemberInfo);
		stream.UnMarshal(ref m_dwTeamPos);
		return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
		CStringBuilder csb = (CStringBuilder)sb;
		csb.Marshal("PtcM2CNtf_TeamMemberJoin{");
		csb.Marshal("m_eTeamType = ");
		csb.Marshal(m_eTeamType.ToString());
		csb.Marshal(", m_oMemberInfo = ");
		csb.Marshal(m_oMemberInfo);
		csb.Marshal(", m_dwTeamPos = ");
		csb.Marshal(m_dwTeamPos);
		csb.Marshal("}");
		return sb;
    }
    #endregion
}
