/*
 * Carries the account's charge ranking data and stores it in the account summary when handled.
 * Process puts the decoded ChargeRankInfo into m_oAccountSummary.m_oChargeRankInfo, replacing what
 * was held there. The field is created in the constructor and filled by UnMarshal, and Clone gives
 * a serialized copy.
 */
using System;
using GameCore;
using OBBENOR;

/// <summary>
///     <see cref="CParseProtocol::CreateProtocol" />
///     Version:            0.0.3.1
///     通知自己充值信息
/// </summary>
public class PtcG2CNtf_ChargeRankInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 1514;

    public ChargeRankInfo m_oChargeInfo;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pGameCore = (CCore)pNetworkCallBack;
        // The whole ChargeRankInfo is assigned at once, so every field in the summary takes the
        // received value, including any that were left at their defaults.
        pGameCore.Account.AccountInfo.m_oAccountSummary.m_oChargeRankInfo = m_oChargeInfo;
    }

    public PtcG2CNtf_ChargeRankInfo()
        : base(PROTOCOL_TYPE)
    {
        // The object must exist before Clear or UnMarshal touch it; this constructor does not call
        // Clear.
        m_oChargeInfo = new ChargeRankInfo();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_ChargeRankInfo";
    }

    public override void Clear()
    {
        m_oChargeInfo.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_ChargeRankInfo();
    }

    public override CData Clone()
    {
        COctetsStream copyOs = new COctetsStream();

        CData clone = CreateData();

        copyOs.Marshal(this);

        copyOs.UnMarshal(clone);

        return clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.Marshal(m_oChargeInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.UnMarshal(m_oChargeInfo);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcG2CNtf_ChargeRankInfo{");
        _sb_.Marshal("m_oChargeInfo = ");
        _sb_.Marshal(m_oChargeInfo);
        _sb_.Marshal("}");
        return sb;
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }
}
