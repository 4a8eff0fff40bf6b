/*
 * Carries one count from the server and writes it into the account's main data. Process overwrites
 * m_dwFreeShenDiaoMapSaoDangCount with the received value, so the last message processed decides
 * the stored count. Marshal and UnMarshal move the single uint, and Clone copies through a fresh
 * stream.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_FreeShenDiaoMapSaoDangCount : CProtocol
{
    public const uint PROTOCOL_TYPE = 1352;

    public uint m_dwCount;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore cCore = (CCore)pNetworkCallBack;
        // This replaces the stored count rather than adding to it. For example, a message carrying
        // 2 leaves 2 stored, whatever was there before, and a message carrying 0 stores 0.
        cCore.Account.AccountInfo.m_oAccountMainData.m_dwFreeShenDiaoMapSaoDangCount = m_dwCount;
    }

    public PtcG2CNtf_FreeShenDiaoMapSaoDangCount()
        : base(1352u)
    {
        // Zero is both the default here and the value Clear restores.
        m_dwCount = 0u;
    }

    public override string GetName()
    {
        return "PtcG2CNtf_FreeShenDiaoMapSaoDangCount";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwCount = 0u;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_FreeShenDiaoMapSaoDangCount();
    }

    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        cOctetsStream.Marshal(this);
        cOctetsStream.UnMarshal(cData);
        return cData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.Marshal(m_dwCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(ref m_dwCount);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcG2CNtf_FreeShenDiaoMapSaoDangCount{");
        cStringBuilder.Marshal("m_dwCount = ");
        cStringBuilder.Marshal(m_dwCount);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
