/*
 * Rebuilds the client's view of one team type from a full snapshot sent on joining. Processing
 * first clears the manager for that type. It then rebuilds only if m_bHasTeam is set: it creates
 * the team, applies the setting, adds members, then sets the leader and the name. On the wire the
 * snapshot comes before the type and the flag, so Marshal and UnMarshal must keep that order.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// 服务器返回队伍数据，用于刚入队
/// </summary>
public class PtcM2CNtf_TeamFullData : CProtocol
{
	// 协议
	public const uint PROTOCOL_TYPE = 256;
	public TeamData m_oTeamData; // user_type 
	public ETeamType m_eTeamType; // public Int 1 
	public bool m_bHasTeam; // bool 

	/// <summary>
    /// 使用接口传入INetworkCallBack处理
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore core = (CCore)pNetworkCallBack;
		// Clearing first removes any earlier team's members; when the flag is false, this empty
		// state is the final result.
		core.RelationProcessor.GetTeamInfoMgr(m_eTeamType).Clear();
		if (!m_bHasTeam)
			return; //没有队伍时以Clear为准
		// The team must exist under its ID before the setting, members, leader and name are
		// applied to that ID.
		core.RelationProcessor.GetTeamInfoMgr(m_eTeamType).CreateTeam(m_oTeamData.m_dwTeamID);
		core.RelationProcessor.GetTeamInfoMgr(m_eTeamType).SetTeamSetting(m_oTeamData.m_dwTeamID, m_oTeamData.m_oTeamSetting);
		// Each member's list index becomes its team position; for example, the third entry joins
		// at position 2. An empty list leaves the team with no members.
		for (int i = 0; i < m_oTeamData.m_oAllMemberInfo.Count; ++i)
		{
			core.RelationProcessor.GetTeamInfoMgr(m_eTeamType).JoinTeam(m_oTeamData.m_dwTeamID, m_oTeamData.m_oAllMemberInfo[i], (uint)i);
		}
		// The leader is set only after every member in the list has joined.
		core.RelationProcessor.GetTeamInfoMgr(m_eTeamType).SetLeader(m_oTeamData.m_dwTeamID, m_oTeamData.m_qwTeamLeaderID);
		core.RelationProcessor.GetTeamInfoMgr(m_eTeamType).SetTeamName(m_oTeamData.m_dwTeamID, m_oTeamData.m_strTeamName);
    }

	#region Unity
    public PtcM2CNtf_TeamFullData() : base(PROTOCOL_TYPE)
    {
		m_oTeamData = new TeamData();
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_bHasTeam = false;
    }

    public override string GetName()
    {
		return "PtcM2CNtf_TeamFullData";
    }

	public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
    {
		m_oTeamData.Clear();
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_bHasTeam = false;
    }

	public override CData CreateData()
	{
		return new PtcM2CNtf_TeamFullData();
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
		stream.Marshal(m_oTeamData);
		stream.Marshal(m_eTeamType);
		stream.Marshal(m_bHasTeam);
		return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
		COctetsStream stream = (COctetsStream)os;
		// The snapshot object is filled in place without ref, so it must be the instance made in
		// the constructor.
		stream.UnMarshal(m_oTeamData);
		stream.UnMarshal(ref m_eTeamType);
		stream.UnMarshal(ref m_bHasTeam);
		return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
		CStringBuilder csb = (CStringBuilder)sb;
		csb.Marshal("PtcM2CNtf_TeamFullData{");
		csb.Marshal("m_oTeamData = ");
		csb.Marshal(m_oTeamData);
		csb.Marshal(", m_eTeamType = ");
		csb.Marshal(m_eTeamType.ToString());
		csb.Marshal(", m_bHasTeam = ");
		csb.Marshal(m_bHasTeam);
		csb.Marshal("}");
		return sb;
    }
    #endregion
}
