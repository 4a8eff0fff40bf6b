/*
 * Applies partial updates for a list of team members to the manager of one team type, one entry at
 * a time. Only partial data is sent, so the message refreshes existing members rather than
 * building a team. The list is created once, emptied by Clear and filled by UnMarshal.
 */
using System.Collections.Generic;
using GameCore;
using OBBENOR;

/// <summary>
/// 更新队伍成员信息: 如休闲功能各种开放 等级等
/// </summary>
public class PtcM2CNtf_UpdateTeamMember : CProtocol
{
	// 协议
	public const uint PROTOCOL_TYPE = 250;
	public ETeamType m_eTeamType; // public Int 1 
	public List<TeamMemberParticalData> m_oTeamMembers; // user_type list 

	/// <summary>
    /// 使用接口传入INetworkCallBack处理
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		CCore core = (CCore)pNetworkCallBack;
		// An empty list makes Process do nothing. Entries are applied in list order, so if one
		// member appears twice, the later entry is applied last.
		for (int i = 0; i < m_oTeamMembers.Count; ++i)
		{
			// The manager is looked up again for each entry; m_eTeamType stays the same for the
			// whole loop.
			core.RelationProcessor.GetTeamInfoMgr(m_eTeamType).UpdateTeamMemberParticalData(m_oTeamMembers[i]);
		}
    }

	#region Unity
    public PtcM2CNtf_UpdateTeamMember() : base(PROTOCOL_TYPE)
    {
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		// The list is created once here; Clear empties it and UnMarshal is given this same
		// instance.
		m_oTeamMembers = new List<TeamMemberParticalData>();
    }

    public override string GetName()
    {
		return "PtcM2CNtf_UpdateTeamMember";
    }

	public override ushort GetProfileLevel()
	{
		// Returns 3, where every other message in this document returns 0.
		return 3;
	}

    public override void Clear()
    {
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_oTeamMembers.Clear();
    }

	public override CData CreateData()
	{
		return new PtcM2CNtf_UpdateTeamMember();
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
		stream.Marshal(m_oTeamMembers);
		return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eTeamType);
		// The existing list instance is passed without ref to be filled.
		stream.UnMarshal(m_oTeamMembers);
		return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
		CStringBuilder csb = (CStringBuilder)sb;
		csb.Marshal("PtcM2CNtf_UpdateTeamMember{");
		csb.Marshal("m_eTeamType = ");
		csb.Marshal(m_eTeamType.ToString());
		csb.Marshal(", m_oTeamMembers = ");
		csb.Marshal(m_oTeamMembers);
		csb.Marshal("}");
		return sb;
    }
    #endregion
}
