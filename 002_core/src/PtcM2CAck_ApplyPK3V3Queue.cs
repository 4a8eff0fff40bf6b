/// <summary>
/// 申请排队
/// Sever->Client:
///
/// struct PtcM2CAck_ApplyPK3V3Queue
/// {
/// 	ECliRetCode m_eCliRetCode;
/// }
/// </summary>
using GameCore;

/// <summary>
/// Server-to-client reply to a 3v3 PK queue application, holding only a result code.
/// </summary>
public class PtcM2CAck_ApplyPK3V3Queue : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 927;

    public ECliRetCode m_eCliRetCode; //错误码

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public PtcM2CAck_ApplyPK3V3Queue() : base(PROTOCOL_TYPE)
    {
        // ECRC_SUCCESS is the default both here and in Clear, so a packet that has not been read
        // from a stream holds success.
        m_eCliRetCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override string GetName()
    {
        return "PtcM2CAck_ApplyPK3V3Queue";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_eCliRetCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CAck_ApplyPK3V3Queue();
    }

    public override OBBENOR.CData Clone()
    {
        // Clone round-trips this packet through a new stream into a CreateData instance, copying
        // exactly what Marshal writes.
        COctetsStream os = new COctetsStream();
        OBBENOR.CData pkt = CreateData();

        os.Marshal(this);
        os.UnMarshal(pkt);

        return pkt;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        // The result code is the only field on the wire, so the packet body is just this one
        // value.
        ostream.Marshal(m_eCliRetCode);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        ostream.UnMarshal(ref this.m_eCliRetCode);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder strBuild = (CStringBuilder)sb;

        strBuild.Marshal("PtcM2CAck_ApplyPK3V3Queue{");

        strBuild.Marshal("m_eCliRetCode = ");
        {
            // The enum is printed by name through ToString, giving m_eCliRetCode = ECRC_SUCCESS
            // for a default packet; a value with no named member prints as its number.
            strBuild.Marshal(m_eCliRetCode.ToString());
        }

        strBuild.Marshal("}");

        return sb;
    }
}
