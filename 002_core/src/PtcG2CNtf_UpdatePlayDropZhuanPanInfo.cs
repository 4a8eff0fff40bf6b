/*
 * Updates three values on the account's main data from the server: a common ZhuanPan count, a
 * bonus ZhuanPan count and a list of bonus ZhuanPan indexes. On the wire the order is common
 * count, bonus count, then the index list. Marshal and UnMarshal must keep that order, or every
 * field after the first mismatch is read from the wrong bytes. Clone relies on the same pair by
 * round-tripping through a fresh COctetsStream.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdatePlayDropZhuanPanInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 1027;
    public UInt32 m_dwDropCommonZhuanPanCount;
    public UInt32 m_dwDropBonusZhuanPanCount;
    public List<ushort> m_oVecDropBonusZhuanPanIndex;
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // The two counts are uint values and are copied on assignment, unlike the list below.
        pCore.Account.AccountInfo.m_oAccountMainData.m_dwDropBonusZhuanPanCount = m_dwDropBonusZhuanPanCount;
        pCore.Account.AccountInfo.m_oAccountMainData.m_dwDropCommonZhuanPanCount = m_dwDropCommonZhuanPanCount;
        // The list is handed over by reference, so the account and this object share one instance.
        // Clearing this object afterwards empties the account's list as well.
        pCore.Account.AccountInfo.m_oAccountMainData.m_oVecDropBonusZhuanPanIndex = m_oVecDropBonusZhuanPanIndex;
    }
    public PtcG2CNtf_UpdatePlayDropZhuanPanInfo()
        : base(PROTOCOL_TYPE)
    {
        m_dwDropCommonZhuanPanCount = 0;
        m_dwDropBonusZhuanPanCount = 0;
        // Allocated here so Clear and UnMarshal find a list after construction; both counts start
        // at zero.
        m_oVecDropBonusZhuanPanIndex = new List<ushort>();
    }
    public override string GetName()
    {
        return "PtcG2CNtf_UpdatePlayDropZhuanPanInfo";
    }
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override void Clear()
    {
        m_dwDropCommonZhuanPanCount = 0;
        m_dwDropBonusZhuanPanCount = 0;
        m_oVecDropBonusZhuanPanIndex.Clear();
    }
    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdatePlayDropZhuanPanInfo();
    }
    public override CData Clone()
    {
        IOctetsStream os = new COctetsStream();
        os.Marshal(this);
        CData oData = CreateData();
        os.UnMarshal(oData);

        return oData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_dwDropCommonZhuanPanCount);
        oos.Marshal(m_dwDropBonusZhuanPanCount);
        oos.Marshal(m_oVecDropBonusZhuanPanIndex);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref m_dwDropCommonZhuanPanCount);
        oos.UnMarshal(ref m_dwDropBonusZhuanPanCount);
        oos.UnMarshal(m_oVecDropBonusZhuanPanIndex);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("PtcG2CNtf_UpdatePlayDropZhuanPanInfo{");
        osb.Marshal("m_dwDropCommonZhuanPanCount = ");
        osb.Marshal(m_dwDropCommonZhuanPanCount);
        osb.Marshal(", m_dwDropBonusZhuanPanCount = ");
        osb.Marshal(m_dwDropBonusZhuanPanCount);
        osb.Marshal(", m_oVecDropBonusZhuanPanIndex = ");
        osb.Marshal(m_oVecDropBonusZhuanPanIndex);
        osb.Marshal("}");

        return sb;
    }
}
