/*
 * Carries four unsigned counters from the server for a level-up notification and converts them to
 * and from a byte stream. Marshal writes them in a fixed order that UnMarshal reads back. Clone
 * copies an instance by running both methods over a fresh stream. Process casts the callback to
 * CCore and changes no state.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_DianJinLevelUp : CProtocol
{
    public const uint PROTOCOL_TYPE = 552;

    public uint m_dwOldDianJinLevel;

    public uint m_dwDianJinLevel;

    public uint m_dwTiLi;

    public uint m_dwGold;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // A callback that is not a CCore makes this cast throw InvalidCastException, while a null
        // callback casts to null without error.
        CCore cCore = (CCore)pNetworkCallBack;
    }

    /// <summary>
    /// The literal passed to the base constructor has to stay equal to PROTOCOL_TYPE.
    /// </summary>
    public PtcG2CNtf_DianJinLevelUp()
        : base(552u)
    {
        m_dwOldDianJinLevel = 0u;
        m_dwDianJinLevel = 0u;
        m_dwTiLi = 0u;
        m_dwGold = 0u;
    }

    public override string GetName()
    {
        return "PtcG2CNtf_DianJinLevelUp";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwOldDianJinLevel = 0u;
        m_dwDianJinLevel = 0u;
        m_dwTiLi = 0u;
        m_dwGold = 0u;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_DianJinLevelUp();
    }

    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        // The copy is built from the wire form, so it gets exactly the fields that Marshal writes
        // and UnMarshal reads.
        CData cData = CreateData();
        cOctetsStream.Marshal(this);
        cOctetsStream.UnMarshal(cData);
        return cData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        // The wire order is old level, new level, m_dwTiLi, m_dwGold. UnMarshal has to read the
        // same four in the same order, or each value lands in the wrong field.
        cOctetsStream.Marshal(m_dwOldDianJinLevel);
        cOctetsStream.Marshal(m_dwDianJinLevel);
        cOctetsStream.Marshal(m_dwTiLi);
        cOctetsStream.Marshal(m_dwGold);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(ref m_dwOldDianJinLevel);
        cOctetsStream.UnMarshal(ref m_dwDianJinLevel);
        cOctetsStream.UnMarshal(ref m_dwTiLi);
        cOctetsStream.UnMarshal(ref m_dwGold);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcG2CNtf_DianJinLevelUp{");
        cStringBuilder.Marshal("m_dwOldDianJinLevel = ");
        cStringBuilder.Marshal(m_dwOldDianJinLevel);
        cStringBuilder.Marshal(", m_dwDianJinLevel = ");
        cStringBuilder.Marshal(m_dwDianJinLevel);
        cStringBuilder.Marshal(", m_dwTiLi = ");
        cStringBuilder.Marshal(m_dwTiLi);
        cStringBuilder.Marshal(", m_dwGold = ");
        cStringBuilder.Marshal(m_dwGold);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
