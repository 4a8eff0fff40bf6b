/*
 * Updates the account's record of the last TianTi reward: a uint time value and a uint count.
 * Process copies both straight into the account's main data. Marshal writes the time and then the
 * count, and UnMarshal reads them back in that order. Clone relies on that pairing to copy an
 * instance through a temporary stream. Clear zeroes both fields.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_TianTiRewardCountInfo : CProtocol
{
    // -- Constructor
    public PtcG2CNtf_TianTiRewardCountInfo() : base(PtcG2CNtf_TianTiRewardCountInfo.PROTOCOL_TYPE)
    {
        m_dwTianTiLastRewardTime = 0;
        m_dwTianTiLastRewardCount = 0;
    }

    // -- Implementation
    public override string GetName()
    {
        return "PtcG2CNtf_TianTiRewardCountInfo";
    }

    // -- Properties
    public const uint PROTOCOL_TYPE = 926;

    /// <summary>
    /// The unit and starting point of this value are set by the server; nothing here interprets it.
    /// </summary>
    public uint m_dwTianTiLastRewardTime;
    public uint m_dwTianTiLastRewardCount;

    #region override
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // Both fields are replaced from the same message, so after this handler runs the account's
        // time and count come from one update.
        pCore.Account.AccountInfo.m_oAccountMainData.m_dwTianTiLastRewardTime = m_dwTianTiLastRewardTime;
        pCore.Account.AccountInfo.m_oAccountMainData.m_dwTianTiLastRewardCount = m_dwTianTiLastRewardCount;
    }
    
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    
    public override void Clear()
    {
        m_dwTianTiLastRewardTime = 0;
        m_dwTianTiLastRewardCount = 0;
    }
    
    public override bool IsCanCache()
    {
        return true;
    }


    public override CData CreateData()
    {
        return new PtcG2CNtf_TianTiRewardCountInfo();
    }


    public override CData Clone()
    {
        // This copy is only correct while Marshal and UnMarshal cover the same two fields in the
        // same order.
        COctetsStream pOs = new COctetsStream();
        CData pData = CreateData();

        pOs.Marshal(this);
        pOs.UnMarshal(pData);

        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        // The time is written before the count. UnMarshal must keep this order, or the two values
        // are swapped on decode.
        pOs.Marshal(m_dwTianTiLastRewardTime);
        pOs.Marshal(m_dwTianTiLastRewardCount);
        return pOs;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        pOs.UnMarshal(ref m_dwTianTiLastRewardTime);
        pOs.UnMarshal(ref m_dwTianTiLastRewardCount);
        return pOs;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder pSb = (CStringBuilder)sb;
        pSb.Marshal("PtcG2CNtf_TianTiRewardCountInfo{");
        pSb.Marshal("m_dwTianTiLastRewardTime = ");
        pSb.Marshal(m_dwTianTiLastRewardTime);
        pSb.Marshal(", m_dwTianTiLastRewardCount = ");
        pSb.Marshal(m_dwTianTiLastRewardCount);
        pSb.Marshal("}");
        return sb;
    }
    #endregion
}
