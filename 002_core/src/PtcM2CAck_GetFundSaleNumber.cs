/// <summary>
/// 协议ID:565
/// Server->Client :
/// struct PtcM2CAck_GetFundSaleNumber
/// {
///     ECliRetCode m_eResult; //结果码
///     uint32 m_dwFundSaleNumber; //基金销售数量
/// }
/// </summary>
using GameCore;

/// <summary>
/// Server-to-client answer giving a result code and a fund sale count, which Process folds into the
/// account's total fund number.
/// </summary>
public class PtcM2CAck_GetFundSaleNumber : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 565;

    public ECliRetCode m_eResult;
    public uint m_dwFundSaleNumber;

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // The account total only grows here. With a stored total of 120, a packet saying 100
        // leaves it at 120, one saying 150 raises it to 150, and an equal value changes nothing.
        if (pCore.Account.m_dwTotalFundNumber < m_dwFundSaleNumber)
        {
            pCore.Account.m_dwTotalFundNumber = m_dwFundSaleNumber;
        }
        // The growth-play notice is refreshed on every packet, even when the total did not change.
        // It runs after the assignment, so it sees the new count.
        pCore.NoticeProcessor.UpdateGrowthPlayNotice();
    }

    public PtcM2CAck_GetFundSaleNumber() : base(PROTOCOL_TYPE)
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwFundSaleNumber = 0;
    }

    public override string GetName()
    {
        return "PtcM2CAck_GetFundSaleNumber";
    }

    public override ushort GetProfileLevel()
    {
        return 3;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwFundSaleNumber = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CAck_GetFundSaleNumber();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        // Clone copies through the stream, so it carries only what Marshal and UnMarshal handle.
        OBBENOR.CData pkt = CreateData();

        os.Marshal(this);
        os.UnMarshal(pkt);

        return pkt;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        // The order is result then sale count, and UnMarshal reads them in the same order.
        ostream.Marshal(m_eResult);
        ostream.Marshal(m_dwFundSaleNumber);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        ostream.UnMarshal(ref this.m_eResult);
        ostream.UnMarshal(ref this.m_dwFundSaleNumber);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder strBuild = (CStringBuilder)sb;

        strBuild.Marshal("PtcM2CAck_GetFundSaleNumber{");

        strBuild.Marshal("m_eResult = ");
        {
            // Example output: PtcM2CAck_GetFundSaleNumber{m_eResult = ECRC_SUCCESS,
            // m_dwFundSaleNumber = 150}.
            strBuild.Marshal(m_eResult.ToString());
        }
        strBuild.Marshal(", m_dwFundSaleNumber = ");
        strBuild.Marshal(m_dwFundSaleNumber);

        strBuild.Marshal("}");

        return sb;
    }
}
