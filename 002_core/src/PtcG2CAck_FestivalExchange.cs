/*
 * Holds the server's reply to a festival exchange, an error code and an item ID, and converts it
 * to and from a byte stream. Marshal writes the error code and then the item ID, and UnMarshal
 * reads them back in that order. Clone copies an instance by marshaling it into a new stream and
 * unmarshaling into a fresh object from CreateData. MarshalString renders both fields as a single
 * text summary.
 */
using OBBENOR;
public class PtcG2CAck_FestivalExchange : CProtocol
{
    public const uint PROTOCOL_TYPE = 674u;
    public ECliRetCode m_eErrCode;
    public uint m_dwItemID;

    public PtcG2CAck_FestivalExchange() : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwItemID = 0;
    }

    public override string GetName() { return "PtcG2CAck_FestivalExchange"; }
    public override ushort GetProfileLevel() { return 0; }
    /// <summary>
    /// Clear sets the same values as the constructor, so a cleared instance marshals exactly like a
    /// newly built one.
    /// </summary>
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwItemID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_FestivalExchange();
    }

    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData ret = CreateData();

        ((IOctetsStream)oStream).Marshal((CData)this);
        ((IOctetsStream)oStream).UnMarshal(ret);

        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        // Error code first, then the uint item ID; the order here and in UnMarshal must stay
        // identical.
        oStream.Marshal(m_eErrCode);
        ((IOctetsStream)oStream).Marshal(m_dwItemID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_eErrCode);
        ((IOctetsStream)oStream).UnMarshal(ref m_dwItemID);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        ((IStringBuilder)os).Marshal("PtcG2CAck_FestivalExchange{");
        ((IStringBuilder)os).Marshal("m_eErrCode = ");
        ((IStringBuilder)os).Marshal(m_eErrCode.ToString());
        ((IStringBuilder)os).Marshal(", m_dwItemID = ");
        ((IStringBuilder)os).Marshal(m_dwItemID);
        ((IStringBuilder)os).Marshal("}");

        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
    }
}
