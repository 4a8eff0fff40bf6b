/*
 * Carries a reply with an ECliRetCode result, a team type number and the 64-bit id of the kicked
 * account, in that wire order. Construction and Clear set the result to ECRC_SUCCESS and both
 * numbers to 0. Process casts the callback to CCore and does nothing else, so no field reaches
 * client state through this class.
 */
using GameCore;
using OBBENOR;

public class PtcB2CAck_KickOutPK2V2Team : CProtocol
{

    public const uint PROTOCOL_TYPE = 1196;

    public ECliRetCode m_eResult;

    public ushort m_wTeamType;

    public ulong m_qwKickOutAccountID;






    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {


        CCore core = (CCore)pNetworkCallBack;

    }

    public PtcB2CAck_KickOutPK2V2Team()
        : base(PROTOCOL_TYPE)
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;

        m_wTeamType = 0;

        m_qwKickOutAccountID = 0;
    }

    public override string GetName()
    {
        return "PtcB2CAck_KickOutPK2V2Team";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;

        m_wTeamType = 0;

        m_qwKickOutAccountID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcB2CAck_KickOutPK2V2Team();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_eResult);

        o.Marshal(m_wTeamType);

        o.Marshal(m_qwKickOutAccountID);

        return os;
    }

    /// <summary>
    /// Reads the result, then the team type, then the account id, matching Marshal; a mismatch
    /// would leave each field holding bytes meant for another field.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_eResult);

        o.UnMarshal(ref m_wTeamType);

        o.UnMarshal(ref m_qwKickOutAccountID);

        return os;
    }

    /// <summary>
    /// A fresh instance prints "PtcB2CAck_KickOutPK2V2Team{m_eResult = ECRC_SUCCESS, m_wTeamType =
    /// ", then its team type, then ", m_qwKickOutAccountID = " and the id, then "}".
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal(@"PtcB2CAck_KickOutPK2V2Team{");
        o.Marshal(@"m_eResult = ");
        o.Marshal(this.m_eResult.ToString());
        o.Marshal(@", m_wTeamType = ");
        o.Marshal(this.m_wTeamType);
        o.Marshal(@", m_qwKickOutAccountID = ");
        o.Marshal(this.m_qwKickOutAccountID);

        o.Marshal(@"}");
        return sb;
    }

}
