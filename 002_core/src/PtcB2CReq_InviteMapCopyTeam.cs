/*
 * Carries an inviter's ID and name, a 32-bit team ID and a 16-bit queue config ID as protocol
 * 1098. The fields travel in one fixed order through Marshal and UnMarshal, and Clone copies an
 * instance by running it through both. The constructor and Clear share the same defaults.
 */
using System;
using OBBENOR;
using GameCore;


public class PtcB2CReq_InviteMapCopyTeam : CProtocol
{
    public const uint PROTOCOL_TYPE = 1098;

    public UInt64 m_qwInviterID;
    public string m_strInviterName;
    public UInt32 m_dwTeamID;
    public UInt16 m_wQueueCfgID;

    override public void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public PtcB2CReq_InviteMapCopyTeam() : base(PROTOCOL_TYPE)
    {
        m_qwInviterID = 0;
        // The name starts as an empty string rather than null, here and in Clear. A fresh or
        // cleared instance therefore hands Marshal and MarshalString a string object.
        m_strInviterName = "";
        m_dwTeamID = 0;
        m_wQueueCfgID = 0;
    }

    override public string GetName()
    {
        return "PtcB2CReq_InviteMapCopyTeam";
    }

    override public UInt16 GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_qwInviterID = 0;
        m_strInviterName = "";
        m_dwTeamID = 0;
        m_wQueueCfgID = 0;
    }

    override public bool IsCanCache()
    {
        return true;
    }

    override public CData CreateData()
    {
        return new PtcB2CReq_InviteMapCopyTeam();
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
        kOS.Marshal(m_qwInviterID);
        // On the wire the string sits between the two IDs, and UnMarshal reads it in that same
        // slot. Any reordering must be made in both methods together, or every later field is
        // misread.
        kOS.Marshal(m_strInviterName);
        kOS.Marshal(m_dwTeamID);
        kOS.Marshal(m_wQueueCfgID);

        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
        // Fields are read back in Marshal's order: inviter ID, name, team ID, then queue config
        // ID.
        kOS.UnMarshal(ref m_qwInviterID);
        kOS.UnMarshal(ref m_strInviterName);
        kOS.UnMarshal(ref m_dwTeamID);
        kOS.UnMarshal(ref m_wQueueCfgID);

        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder ksb = (CStringBuilder)sb;
        sb.Marshal("PtcB2CReq_InviteMapCopyTeam{");
        sb.Marshal("m_qwInviterID = ");
        sb.Marshal(m_qwInviterID);
        sb.Marshal(", m_strInviterName = ");
        sb.Marshal(m_strInviterName);
        sb.Marshal(", m_dwTeamID = ");
        sb.Marshal(m_dwTeamID);
        sb.Marshal(", m_wQueueCfgID = ");
        sb.Marshal(m_wQueueCfgID);
        sb.Marshal("}");

        return sb;
    }

}
