/*
 * Carries a reply with a queue config id and an ECliRetCode result, writing them to a
 * COctetsStream, reading them back and printing them. Marshal and UnMarshal handle the id first
 * and the result second. That order is the wire layout, so both methods must change together.
 */
using GameCore;
using OBBENOR;

public class PtcB2CAck_CreatePK2V2Team : CProtocol
{

    public const uint PROTOCOL_TYPE = 1175;

    public ushort m_wQueueCfgID;

    public ECliRetCode m_eResult;






    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {


        // The callback is cast to CCore and nothing more happens; neither field is read here.
        CCore core = (CCore)pNetworkCallBack;

    }

    public PtcB2CAck_CreatePK2V2Team()
        : base(PROTOCOL_TYPE)
    {
        m_wQueueCfgID = 0;

        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override string GetName()
    {
        return "PtcB2CAck_CreatePK2V2Team";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Resets to the constructor's values, id 0 and ECRC_SUCCESS, so a reused instance does not
    /// carry the previous reply's fields.
    /// </summary>
    public override void Clear()
    {
        m_wQueueCfgID = 0;

        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcB2CAck_CreatePK2V2Team();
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

        o.Marshal(m_wQueueCfgID);

        o.Marshal(m_eResult);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_wQueueCfgID);

        o.UnMarshal(ref m_eResult);

        return os;
    }

    /// <summary>
    /// For a fresh instance with id 0, the text begins "PtcB2CAck_CreatePK2V2Team{m_wQueueCfgID = "
    /// and ends ", m_eResult = ECRC_SUCCESS}".
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal(@"PtcB2CAck_CreatePK2V2Team{");
        o.Marshal(@"m_wQueueCfgID = ");
        o.Marshal(this.m_wQueueCfgID);
        o.Marshal(@", m_eResult = ");
        o.Marshal(this.m_eResult.ToString());

        o.Marshal(@"}");
        return sb;
    }

}
