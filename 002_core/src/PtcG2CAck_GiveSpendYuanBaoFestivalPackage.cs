/*
 * Carries the reply to a spend-based festival package grant: an error code, a spend amount and a
 * begin time. Marshal writes the three fields in a fixed order and UnMarshal reads them in that
 * same order. Clone copies an instance by marshaling it into a new stream. On success, Process
 * adds the spend amount to the account's set of granted packages and stores the begin time. Unlike
 * the other grant replies, it refreshes no notice.
 */
using System.Diagnostics;
using OBBENOR;
public class PtcG2CAck_GiveSpendYuanBaoFestivalPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 787u;
    public ECliRetCode m_eErrCode;
    /// <summary>
    /// Used as the key added to the account's set of granted spend packages.
    /// </summary>
    public uint m_dwSpendYuanBao;
    public uint m_dwBeginTime;

    public PtcG2CAck_GiveSpendYuanBaoFestivalPackage() : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwSpendYuanBao = 0;
        m_dwBeginTime = 0;
    }

    public override string GetName() { return "PtcG2CAck_GiveSpendYuanBaoFestivalPackage"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwSpendYuanBao = 0;
        m_dwBeginTime = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_GiveSpendYuanBaoFestivalPackage();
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
        // Order is error code, spend amount, begin time; swapping the two uints here without doing
        // the same in UnMarshal would silently exchange their values.
        oStream.Marshal(m_eErrCode);
        ((IOctetsStream)oStream).Marshal(m_dwSpendYuanBao);
        ((IOctetsStream)oStream).Marshal(m_dwBeginTime);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_eErrCode);
        ((IOctetsStream)oStream).UnMarshal(ref m_dwSpendYuanBao);
        ((IOctetsStream)oStream).UnMarshal(ref m_dwBeginTime);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        ((IStringBuilder)os).Marshal("PtcG2CAck_GiveSpendYuanBaoFestivalPackage{");
        ((IStringBuilder)os).Marshal("m_eErrCode = ");
        ((IStringBuilder)os).Marshal(m_eErrCode.ToString());
        ((IStringBuilder)os).Marshal(", m_dwSpendYuanBao = ");
        ((IStringBuilder)os).Marshal(m_dwSpendYuanBao);
        ((IStringBuilder)os).Marshal(", m_dwBeginTime = ");
        ((IStringBuilder)os).Marshal(m_dwBeginTime);
        ((IStringBuilder)os).Marshal("}");

        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // A failure code leaves both the set and the stored time unchanged.
        if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            // The spend amount is added as one entry, so successive grants of 500 and 1000 leave
            // both values in the set.
            pCore.Account.AccountInfo.m_oAccountMainData.m_oSetHasGiveSpendYuanBaoPackage.Add(m_dwSpendYuanBao);
            // The begin time overwrites the stored one, so only the most recent successful grant's
            // time is kept.
            pCore.Account.AccountInfo.m_oAccountMainData.m_dwHasGiveSpendYuanBaoPackageTime = m_dwBeginTime;
        }
    }
}
