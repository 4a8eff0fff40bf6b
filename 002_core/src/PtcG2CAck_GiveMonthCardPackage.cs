/*
 * Carries the reply to a month-card package grant: an error code and the time of the last grant.
 * The two fields are serialized in a fixed order, and Clone copies an instance by marshaling it
 * and reading the result back. On success, Process hands the time to the account and then
 * refreshes the month-card notice. On failure neither call is made, so the account and the notice
 * stay as they were.
 */
using System.Diagnostics;
using OBBENOR;
public class PtcG2CAck_GiveMonthCardPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 544u;
    public ECliRetCode m_eErrCode;
    /// <summary>
    /// A uint timestamp, filled by UnMarshal and reset to 0 by Clear and by the constructor.
    /// </summary>
    public uint m_dwLastGaveMonthCardPackageTime;

    public PtcG2CAck_GiveMonthCardPackage() : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwLastGaveMonthCardPackageTime = 0;
    }

    public override string GetName() { return "PtcG2CAck_GiveMonthCardPackage"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwLastGaveMonthCardPackageTime = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_GiveMonthCardPackage();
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
        // Error code first, then the uint time; UnMarshal reads them in the same order.
        oStream.Marshal(m_eErrCode);
        ((IOctetsStream)oStream).Marshal(m_dwLastGaveMonthCardPackageTime);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_eErrCode);
        ((IOctetsStream)oStream).UnMarshal(ref m_dwLastGaveMonthCardPackageTime);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        ((IStringBuilder)os).Marshal("PtcG2CAck_GiveMonthCardPackage{");
        ((IStringBuilder)os).Marshal("m_eErrCode = ");
        ((IStringBuilder)os).Marshal(m_eErrCode.ToString());
        ((IStringBuilder)os).Marshal(", m_dwLastGaveMonthCardPackageTime = ");
        ((IStringBuilder)os).Marshal(m_dwLastGaveMonthCardPackageTime);
        ((IStringBuilder)os).Marshal("}");

        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // Only ECRC_SUCCESS reaches the account update below.
        if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            pCore.Account.OnGiveMonthCardPackage(m_dwLastGaveMonthCardPackageTime);
            // Runs after the account update, so the notice is refreshed after the new time has
            // been stored.
            pCore.NoticeProcessor.UpdateMonthCardNotice();
        }
    }
}
