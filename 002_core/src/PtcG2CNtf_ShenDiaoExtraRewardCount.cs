/*
 * Carries two 16-bit counters as protocol 1111. On receipt, Process copies both onto the current
 * account's main data, reached through the core passed in as the network callback. Marshal and
 * UnMarshal handle the two counters in the same order, Clone copies through a stream round trip,
 * and Clear zeroes both as the constructor does.
 */
using System;
using OBBENOR;
using GameCore;


public class PtcG2CNtf_ShenDiaoExtraRewardCount : CProtocol
{
    public const uint PROTOCOL_TYPE = 1111;

    public UInt16 m_wShenDiaoExtraRewardCount;
    public UInt16 m_wBuyShenDiaoExtraRewardCount;

    override public void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        // The callback is cast to CCore to reach the account. A callback of any other type makes
        // this cast throw InvalidCastException.
        CCore kCore = (CCore)pNetworkCallBack;

        // The received values replace the stored ones rather than adding to them. For example,
        // with 2 and 1 on the wire, the two main-data fields become 2 and 1 whatever they held
        // before.
        kCore.Account.AccountInfo.m_oAccountMainData.m_wShenDiaoExtraRewardCount = m_wShenDiaoExtraRewardCount;
        kCore.Account.AccountInfo.m_oAccountMainData.m_wBuyShenDiaoExtraRewardCount = m_wBuyShenDiaoExtraRewardCount;
    }

    public PtcG2CNtf_ShenDiaoExtraRewardCount() : base(PROTOCOL_TYPE)
    {
        m_wShenDiaoExtraRewardCount = 0;
        m_wBuyShenDiaoExtraRewardCount = 0;
    }

    override public string GetName()
    {
        return "PtcG2CNtf_ShenDiaoExtraRewardCount";
    }

    override public UInt16 GetProfileLevel()
    {
        return 3;
    }

    override public void Clear()
    {
        m_wShenDiaoExtraRewardCount = 0;
        m_wBuyShenDiaoExtraRewardCount = 0;
    }

    override public bool IsCanCache()
    {
        return true;
    }

    override public CData CreateData()
    {
        return new PtcG2CNtf_ShenDiaoExtraRewardCount();
    }

    override public CData Clone()
    {
        COctetsStream kOStream = new COctetsStream();

        CData kData = this.CreateData();
        kOStream.Marshal(this);
        kOStream.UnMarshal(kData);

        return kData;
    }

    override public IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
        // The extra-reward count goes before the bought count. Swapping them here but not in
        // UnMarshal would swap the two values in the account data.
        kOS.Marshal(m_wShenDiaoExtraRewardCount);
        kOS.Marshal(m_wBuyShenDiaoExtraRewardCount);

        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
        kOS.UnMarshal(ref m_wShenDiaoExtraRewardCount);
        kOS.UnMarshal(ref m_wBuyShenDiaoExtraRewardCount);
        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder ksb = (CStringBuilder)sb;
        sb.Marshal("PtcG2CNtf_ShenDiaoExtraRewardCount{");
        sb.Marshal("m_wShenDiaoExtraRewardCount = ");
        sb.Marshal(m_wShenDiaoExtraRewardCount);
        sb.Marshal(", m_wBuyShenDiaoExtraRewardCount = ");
        sb.Marshal(m_wBuyShenDiaoExtraRewardCount);
        sb.Marshal("}");

        return sb;
    }

}
