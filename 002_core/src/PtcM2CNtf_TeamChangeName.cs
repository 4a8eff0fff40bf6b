/*
 * Carries a team name and a team type as protocol 249. Process renames the local copy of the
 * current account's team of that type. It finds the team through the manager for the given type
 * and hands the team's ID and the new name to that manager, skipping the update when the account
 * has no such team. Marshal and UnMarshal keep the name before the type, and Clear restores the
 * constructor's defaults.
 */
using System;
using OBBENOR;
using GameCore;


public class PtcM2CNtf_TeamChangeName : CProtocol
{
    public const uint PROTOCOL_TYPE = 249;

    public string m_strTeamName;
    public ETeamType m_eTeamType;

    override public void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // The team is located by the local account's ID, so only the receiver's own team of
        // m_eTeamType is renamed.
        CTeamInfo kTeam = pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).GetTeamInfoByRoleID(pCore.Account.GetAccountID());
        if (null == kTeam)
        {
            return;
        }
        // The name is passed on exactly as received, so an empty string in the message is
        // forwarded as an empty string.
        pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).SetTeamName(kTeam.GetTeamID(), m_strTeamName);
    }

    public PtcM2CNtf_TeamChangeName() : base(PROTOCOL_TYPE)
    {
        m_strTeamName = "";
        m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
    }

    override public string GetName()
    {
        return "PtcM2CNtf_TeamChangeName";
    }

    override public UInt16 GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_strTeamName = "";
        m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
    }

    override public bool IsCanCache()
    {
        return true;
    }

    override public CData CreateData()
    {
        return new PtcM2CNtf_TeamChangeName();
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
        // The name goes before the type on the wire, matching the read order in UnMarshal.
        kOS.Marshal(m_strTeamName);
		kOS.Marshal(m_eTeamType);

        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
        kOS.UnMarshal(ref m_strTeamName);
		kOS.UnMarshal(ref m_eTeamType);

        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder ksb = (CStringBuilder)sb;
        sb.Marshal("PtcM2CNtf_TeamChangeName{");
        sb.Marshal("m_strTeamName = ");
        sb.Marshal(m_strTeamName);
        sb.Marshal(", m_eTeamType = ");
		sb.Marshal(m_eTeamType.ToString());
        sb.Marshal("}");

        return sb;
    }

}
