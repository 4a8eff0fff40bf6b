/*
 * Carries the reply to a cumulative-charge package grant: an error code, a charge sequence and an
 * index. The three fields are serialized in a fixed order, and Clone copies an instance through a
 * stream round trip. On success, Process passes the sequence and the index to the account. It then
 * refreshes both accumulative-recharge notices, one after the other. On failure no state changes.
 */
using System.Diagnostics;
using OBBENOR;
public class PtcG2CAck_GiveSumChargePackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 541u;
    public ECliRetCode m_eErrCode;
    /// <summary>
    /// Passed to the account as the first argument, ahead of the index.
    /// </summary>
    public uint m_dwSumChargeSeq;
    public uint m_dwIndex;

    public PtcG2CAck_GiveSumChargePackage() : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwSumChargeSeq = 0;
        m_dwIndex = 0;
    }

    public override string GetName() { return "PtcG2CAck_GiveSumChargePackage"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwSumChargeSeq = 0;
        m_dwIndex = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_GiveSumChargePackage();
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
        // Order is error code, sequence, index; UnMarshal must match it, or the two uints swap
        // places.
        oStream.Marshal(m_eErrCode);
        ((IOctetsStream)oStream).Marshal(m_dwSumChargeSeq);
        ((IOctetsStream)oStream).Marshal(m_dwIndex);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_eErrCode);
        ((IOctetsStream)oStream).UnMarshal(ref m_dwSumChargeSeq);
        ((IOctetsStream)oStream).UnMarshal(ref m_dwIndex);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        ((IStringBuilder)os).Marshal("PtcG2CAck_GiveSumChargePackage{");
        ((IStringBuilder)os).Marshal("m_eErrCode = ");
        ((IStringBuilder)os).Marshal(m_eErrCode.ToString());
        ((IStringBuilder)os).Marshal(", m_dwSumChargeSeq = ");
        ((IStringBuilder)os).Marshal(m_dwSumChargeSeq);
        ((IStringBuilder)os).Marshal(", m_dwIndex = ");
        ((IStringBuilder)os).Marshal(m_dwIndex);
        ((IStringBuilder)os).Marshal("}");

        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // Only ECRC_SUCCESS updates the account and the notices.
        if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            // The sequence comes before the index here, in the same order the fields are read from
            // the stream.
            pCore.Account.OnGiveSumChargePackage(m_dwSumChargeSeq,m_dwIndex);
            pCore.NoticeProcessor.UpdateAccumulativeRechargeNotice();
            // Both notices are refreshed after the account update, so each one is refreshed after
            // the new grant has been recorded.
            pCore.NoticeProcessor.UpdateAccumulativeRechargeNotice2();
        }
    }
}
