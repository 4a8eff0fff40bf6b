/*
 * Delivers the login reply: Process unpacks the nested LoginRes and passes its return code,
 * account info, server start time, login server time and UTC offset in seconds to the core as
 * separate arguments.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// Reply to PtcC2RReq_Login: the result code, the account and the server clock, handed to CCore.OnLoginAccount.
/// </summary>
public class PtcR2CAck_Login : CProtocol
{
    public const uint PROTOCOL_TYPE = 320;

    /// <summary>
    /// Created with the message and reused; Clear and UnMarshal act on this same instance.
    /// </summary>
    public LoginRes m_oLoginRes;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // A local alias only; every argument below comes from the same LoginRes that UnMarshal
        // filled.
        LoginRes oRes = m_oLoginRes;
        ((CCore)pNetworkCallBack).OnLoginAccount(oRes.m_eCliRetCode, oRes.m_oAccountInfo, oRes.m_dwStartServerTime, oRes.m_dwLoginServerTime, oRes.m_nUtcOffsetSecond);
    }

    public PtcR2CAck_Login()
        : base(320u)
    {
        m_oLoginRes = new LoginRes();
    }

    public override string GetName()
    {
        return "PtcR2CAck_Login";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_oLoginRes.Clear();
    }

    public override CData CreateData()
    {
        return new PtcR2CAck_Login();
    }

    /// <summary>
    /// Copies through a temporary stream, so the copy gets its own LoginRes.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        cOctetsStream.Marshal(this);
        cOctetsStream.UnMarshal(cData);
        return cData;
    }

    /// <summary>
    /// The whole reply travels as one nested LoginRes; its own marshal code sets the field layout.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.Marshal(m_oLoginRes);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(m_oLoginRes);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcR2CAck_Login{");
        cStringBuilder.Marshal("m_oLoginRes = ");
        cStringBuilder.Marshal(m_oLoginRes);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
