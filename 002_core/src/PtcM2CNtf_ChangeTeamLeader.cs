/*
 * Carries a team type, a new leader's ID and the reason for the change as protocol 252. Process
 * picks the team manager for the given type and finds the team containing the current account. It
 * then asks that manager to switch the team's leader, and does nothing when the account is in no
 * team of that type. Marshal and UnMarshal keep the three fields in one order, and Clear restores
 * the constructor's defaults.
 */
using System;
using OBBENOR;
using GameCore;


public class PtcM2CNtf_ChangeTeamLeader : CProtocol
{
    public const uint PROTOCOL_TYPE = 252;

    public ETeamType m_eTeamType; //队伍类型
    public UInt64 m_qwLeaderID; //队长id
    public ETeamChangeLeaderReason m_eTeamChangeLeaderReason; //队长是如何变化的

    override public void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // The team is looked up by the local account's ID, not by m_qwLeaderID. The message
        // therefore only affects the receiver's own team of m_eTeamType.
        CTeamInfo kTeam = pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).GetTeamInfoByRoleID(pCore.Account.GetAccountID());
        // If the account has no team of that type, the notice is dropped and nothing changes.
        if (null == kTeam)
        {
            return;
        }
        // The manager is fetched again with the same team type as the lookup above. ChangeLeader
        // is keyed by the team ID found there and also receives the reason.
        pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).ChangeLeader(kTeam.GetTeamID(), m_qwLeaderID, m_eTeamChangeLeaderReason);//通知对应的队伍管理器调整队长
    }

    public PtcM2CNtf_ChangeTeamLeader() : base(PROTOCOL_TYPE)
    {
        m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
        m_qwLeaderID = 0;
        m_eTeamChangeLeaderReason = ETeamChangeLeaderReason.ETCLR_LEADER_LEAVE;
    }

    override public string GetName()
    {
        return "PtcM2CNtf_ChangeTeamLeader";
    }

    override public UInt16 GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
        m_qwLeaderID = 0;
        m_eTeamChangeLeaderReason = ETeamChangeLeaderReason.ETCLR_LEADER_LEAVE;
    }

    override public bool IsCanCache()
    {
        return true;
    }

    override public CData CreateData()
    {
        return new PtcM2CNtf_ChangeTeamLeader();
    }

    override public CData Clone()
    {
        COctetsStream kOStream = new COctetsStream();

        CData kData = this.CreateData();
        kOStream.Marshal(this);
        kOStream.UnMarshal(kData);

        return kData;
    }

    override public IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
		// Team type, leader ID and reason go out in this order, and UnMarshal reads them back in
		// the same order. The two methods must always change together.
		kOS.Marshal(m_eTeamType);
        kOS.Marshal(m_qwLeaderID);
		kOS.Marshal(m_eTeamChangeLeaderReason);

        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
		kOS.UnMarshal(ref m_eTeamType);
        kOS.UnMarshal(ref m_qwLeaderID);
		kOS.UnMarshal(ref m_eTeamChangeLeaderReason);

        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder ksb = (CStringBuilder)sb;
        sb.Marshal("PtcM2CNtf_ChangeTeamLeader{");
        sb.Marshal("m_eTeamType = ");
		sb.Marshal(m_eTeamType.ToString());
        sb.Marshal(", m_qwLeaderID = ");
        sb.Marshal(m_qwLeaderID);
        sb.Marshal(", m_eTeamChangeLeaderReason = ");
		sb.Marshal(m_eTeamChangeLeaderReason.ToString());
        sb.Marshal("}");

        return sb;
    }

}
