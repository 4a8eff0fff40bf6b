/*
 * Carries a single ECliRetCode result, defaulting to ECRC_SUCCESS on construction and Clear, and
 * moves it through a COctetsStream or into text.
 */
using GameCore;
using OBBENOR;

public class PtcB2CAck_InvitePK2V2Team : CProtocol
{

    public const uint PROTOCOL_TYPE = 1455;

    /// <summary>
    /// Starts as ECRC_SUCCESS, so an instance that is never unmarshalled reads as success.
    /// </summary>
    public ECliRetCode m_eResult;






    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {


        // The callback is cast to CCore and then dropped, so receiving this reply changes no
        // client state.
        CCore core = (CCore)pNetworkCallBack;

    }

    public PtcB2CAck_InvitePK2V2Team()
        : base(PROTOCOL_TYPE)
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override string GetName()
    {
        return "PtcB2CAck_InvitePK2V2Team";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcB2CAck_InvitePK2V2Team();
    }

    /// <summary>
    /// The copy is made by marshalling into a new stream and unmarshalling into a new instance, so
    /// Clone picks up any field added to both Marshal and UnMarshal.
    /// </summary>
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

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_eResult);

        return os;
    }

    /// <summary>
    /// A fresh instance prints as "PtcB2CAck_InvitePK2V2Team{m_eResult = ECRC_SUCCESS}".
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal(@"PtcB2CAck_InvitePK2V2Team{");
        o.Marshal(@"m_eResult = ");
        o.Marshal(this.m_eResult.ToString());

        o.Marshal(@"}");
        return sb;
    }

}
