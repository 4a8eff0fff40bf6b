/*
 * Holds six numeric fields: a next value, a multiplier, an item id with a 16-bit count, and a
 * signed and an unsigned amount. It has no collections, so every member goes through the
 * IOctetsStream and IStringBuilder interfaces without casts, and the six fields are written and
 * read in declaration order.
 */
using OBBENOR;

public class NeidanVeinValueCfg : CData
{
    public uint m_dwNextVeinValue;
    public uint m_dwAttrMulti;
    public uint m_dwItemID;
    /// <summary>
    /// A ushort, so it holds counts from 0 to 65535 only; larger values do not fit this field.
    /// </summary>
    public ushort m_wItemCount;
    /// <summary>
    /// Signed, so it is the one field here that can hold a negative amount.
    /// </summary>
    public int m_nGold;
    public uint m_dwYuanbao;

    public NeidanVeinValueCfg()
    {
        m_dwNextVeinValue = 0u;
        m_dwAttrMulti = 0u;
        m_dwItemID = 0u;
        m_wItemCount = 0;
        m_nGold = 0;
        m_dwYuanbao = 0u;
    }

    public override void Clear()
    {
        m_dwNextVeinValue = 0u;
        m_dwAttrMulti = 0u;
        m_dwItemID = 0u;
        m_wItemCount = 0;
        m_nGold = 0;
        m_dwYuanbao = 0u;
    }

    public override CData CreateData()
    {
        return new NeidanVeinValueCfg();
    }

    public override CData Clone()
    {
        IOctetsStream stream = new COctetsStream();
        CData copy = CreateData();
        stream.Marshal(this);
        stream.UnMarshal(copy);
        return copy;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        os.Marshal(m_dwNextVeinValue);
        os.Marshal(m_dwAttrMulti);
        os.Marshal(m_dwItemID);
        os.Marshal(m_wItemCount);
        os.Marshal(m_nGold);
        os.Marshal(m_dwYuanbao);
        return os;
    }

    /// <summary>
    /// Must mirror Marshal field for field; reading the ushort or int out of turn would shift every
    /// later value.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_dwNextVeinValue);
        os.UnMarshal(ref m_dwAttrMulti);
        os.UnMarshal(ref m_dwItemID);
        os.UnMarshal(ref m_wItemCount);
        os.UnMarshal(ref m_nGold);
        os.UnMarshal(ref m_dwYuanbao);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("NeidanVeinValueCfg{");
        sb.Marshal("m_dwNextVeinValue = ");
        sb.Marshal(m_dwNextVeinValue);
        sb.Marshal(", m_dwAttrMulti = ");
        sb.Marshal(m_dwAttrMulti);
        sb.Marshal(", m_dwItemID = ");
        sb.Marshal(m_dwItemID);
        sb.Marshal(", m_wItemCount = ");
        sb.Marshal(m_wItemCount);
        sb.Marshal(", m_nGold = ");
        sb.Marshal(m_nGold);
        sb.Marshal(", m_dwYuanbao = ");
        sb.Marshal(m_dwYuanbao);
        sb.Marshal("}");
        return sb;
    }
}
