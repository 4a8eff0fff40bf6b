/*
 * Updates the first-charge reward state: m_qwFirstChargeTotalReward, m_qwFirstChargeHasReward and
 * a sorted set of uint values. Process writes these three values into
 * m_oAccountSummary.m_oChargeInfo one field at a time and leaves the rest of that charge info as
 * it was. The set is allocated before Clear runs. Marshal and UnMarshal keep the order total,
 * has-reward, set, and Clone relies on that order when it copies through a scratch stream.
 */
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;

/// <summary>
///     <see cref="CParseProtocol::CreateProtocol" />
///     Version:            0.0.3.1
///     通知目前首次充值累积数值和领取数值
/// </summary>
public class PtcG2CNtf_ChargeRewardChange : CProtocol
{
    public const uint PROTOCOL_TYPE = 433;

    public ulong m_qwFirstChargeTotalReward;
    public ulong m_qwFirstChargeHasReward;
    public OBBENOR.SortedSet<uint> m_oSetFirstChargeRecord;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pGameCore = (CCore)pNetworkCallBack;

        // Only these three fields change, and the order of the assignments does not matter because
        // none of them reads another.
        pGameCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwFirstChargeHasReward = m_qwFirstChargeHasReward;
        pGameCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwFirstChargeTotalReward = m_qwFirstChargeTotalReward;
        pGameCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_oSetFirstChargeRecord = m_oSetFirstChargeRecord;
    }

    public PtcG2CNtf_ChargeRewardChange()
        : base(PROTOCOL_TYPE)
    {
        // The set is created before Clear, which calls Clear on it and would fail on a null
        // reference.
        m_oSetFirstChargeRecord = new OBBENOR.SortedSet<uint>();
        Clear();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_ChargeRewardChange";
    }

    public override void Clear()
    {
        m_qwFirstChargeTotalReward = 0;
        m_qwFirstChargeHasReward = 0;
        // Clearing the set, instead of replacing it, keeps the same instance for UnMarshal to
        // fill.
        m_oSetFirstChargeRecord.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_ChargeRewardChange();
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
        _os_.Marshal(m_qwFirstChargeTotalReward);
        _os_.Marshal(m_qwFirstChargeHasReward);
        _os_.Marshal(m_oSetFirstChargeRecord);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        // The two ulong values come first and the set comes last; Marshal writes them in this same
        // order.
        _os_.UnMarshal(ref m_qwFirstChargeTotalReward);
        _os_.UnMarshal(ref m_qwFirstChargeHasReward);
        _os_.UnMarshal(m_oSetFirstChargeRecord);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcG2CNtf_ChargeRewardChange{");
        _sb_.Marshal("m_qwFirstChargeTotalReward = ");
        _sb_.Marshal(m_qwFirstChargeTotalReward);
        _sb_.Marshal(", m_qwFirstChargeHasReward = ");
        _sb_.Marshal(m_qwFirstChargeHasReward);
        _sb_.Marshal(", m_oSetFirstChargeRecord = ");
        _sb_.Marshal(m_oSetFirstChargeRecord);
        _sb_.Marshal("}");
        return sb;
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }
}
