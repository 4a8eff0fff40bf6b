/*
 * Carries one 16-bit reward counter as protocol 1112. On receipt, Process stores it on the current
 * account's main data through the core passed as the network callback. Marshal and UnMarshal
 * handle only that field, Clone copies through a stream round trip, and Clear zeroes it like the
 * constructor.
 */
using System;
using OBBENOR;
using GameCore;


public class PtcG2CNtf_ShenDiaoRewardCount : CProtocol
{
    public const uint PROTOCOL_TYPE = 1112;

    public UInt16 m_wShenDiaoRewardCount;

    override public void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore kCore = (CCore)pNetworkCallBack;
        
        // The stored count is replaced outright. For example, receiving 0 sets it to 0 rather than
        // leaving the old value.
        kCore.Account.AccountInfo.m_oAccountMainData.m_wShenDiaoRewardCount = m_wShenDiaoRewardCount;
    }

    public PtcG2CNtf_ShenDiaoRewardCount() : base(PROTOCOL_TYPE)
    {
        m_wShenDiaoRewardCount = 0;
    }

    override public string GetName()
    {
        return "PtcG2CNtf_ShenDiaoRewardCount";
    }

    override public UInt16 GetProfileLevel()
    {
        return 3;
    }

    override public void Clear()
    {
        m_wShenDiaoRewardCount = 0;
    }

    override public bool IsCanCache()
    {
        return true;
    }

    override public CData CreateData()
    {
        return new PtcG2CNtf_ShenDiaoRewardCount();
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
        // As an unsigned 16-bit value, the count can only range from 0 to 65535.
        kOS.Marshal(m_wShenDiaoRewardCount);

        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
        kOS.UnMarshal(ref m_wShenDiaoRewardCount);

        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder ksb = (CStringBuilder)sb;
        sb.Marshal("PtcG2CNtf_ShenDiaoRewardCount{");
        sb.Marshal("m_wShenDiaoRewardCount = ");
        sb.Marshal(m_wShenDiaoRewardCount);
        sb.Marshal("}");

        return sb;
    }

}
