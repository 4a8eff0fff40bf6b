/*
 * Carries a one-field reply holding an ECliRetCode result, converting it to and from a
 * COctetsStream and to a readable string. The constructor and Clear both set the result to
 * ECRC_SUCCESS, so a new or recycled instance reads as success until UnMarshal overwrites it.
 */
using GameCore;
using OBBENOR;

public class PtcB2CAck_ApplyPK2V2Queue : CProtocol
{

    public const uint PROTOCOL_TYPE = 1145;

    public ECliRetCode m_eCliRetCode;






    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {


        // Process only casts the callback to CCore, and a callback that is not a CCore makes the
        // cast throw; it reads no field and changes no state.
        CCore core = (CCore)pNetworkCallBack;

    }

    public PtcB2CAck_ApplyPK2V2Queue()
        : base(PROTOCOL_TYPE)
    {
        m_eCliRetCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override string GetName()
    {
        return "PtcB2CAck_ApplyPK2V2Queue";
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

    public override CData CreateData()
    {
        return new PtcB2CAck_ApplyPK2V2Queue();
    }

    /// <summary>
    /// Clone writes this instance into a new stream and reads it back into a fresh object from
    /// CreateData, so the copy holds exactly what Marshal writes.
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

        o.Marshal(m_eCliRetCode);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_eCliRetCode);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal(@"PtcB2CAck_ApplyPK2V2Queue{");
        o.Marshal(@"m_eCliRetCode = ");
        o.Marshal(this.m_eCliRetCode.ToString());

        o.Marshal(@"}");
        return sb;
    }

}
