/*
 * Carries the reply to a forever-card package grant: an error code and the time of the last grant.
 * Marshal writes the two fields in a fixed order and UnMarshal reads them back in that order,
 * while Clone reuses both to copy an instance. Process passes the time to the account and
 * refreshes the month-card notice. It does this only when the code is ECRC_SUCCESS, so on failure
 * the client state stays unchanged.
 */
using System.Diagnostics;
using OBBENOR;
public class PtcG2CAck_GiveForeverCardPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 547u;
    public ECliRetCode m_eErrCode;
    /// <summary>
    /// A uint timestamp, filled only by UnMarshal and reset to 0 by Clear.
    /// </summary>
    public uint m_dwLastGaveForeverCardPackageTime;

    public PtcG2CAck_GiveForeverCardPackage() : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwLastGaveForeverCardPackageTime = 0;
    }

    public override string GetName() { return "PtcG2CAck_GiveForeverCardPackage"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwLastGaveForeverCardPackageTime = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_GiveForeverCardPackage();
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
        // Error code first, then the uint time; any change here must be matched in UnMarshal.
        oStream.Marshal(m_eErrCode);
        ((IOctetsStream)oStream).Marshal(m_dwLastGaveForeverCardPackageTime);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_eErrCode);
        ((IOctetsStream)oStream).UnMarshal(ref m_dwLastGaveForeverCardPackageTime);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        ((IStringBuilder)os).Marshal("PtcG2CAck_GiveForeverCardPackage{");
        ((IStringBuilder)os).Marshal("m_eErrCode = ");
        ((IStringBuilder)os).Marshal(m_eErrCode.ToString());
        ((IStringBuilder)os).Marshal(", m_dwLastGaveForeverCardPackageTime = ");
        ((IStringBuilder)os).Marshal(m_dwLastGaveForeverCardPackageTime);
        ((IStringBuilder)os).Marshal("}");

        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // Failure codes skip both calls, so the stored grant time keeps its earlier value.
        if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            pCore.Account.OnGiveForeverCardPackage(m_dwLastGaveForeverCardPackageTime);
            // The month-card notice is refreshed here as well, so this grant and the month-card
            // grant update the same notice.
            pCore.NoticeProcessor.UpdateMonthCardNotice();
        }
    }
}
