/*
 * Groups a level number, a list of ItemChangeInfo, a list of strings, a signed and an unsigned
 * amount, a maximum and a one-byte level into one record. The fields travel through the stream in
 * declaration order. The scalar fields use the IOctetsStream interface, while the two lists need
 * the cast to COctetsStream.
 */
using System.Collections.Generic;
using OBBENOR;

public class NeidanLevelCfg : CData
{
    public uint m_dwLevel;
    public List<ItemChangeInfo> m_oItems;
    public List<string> m_oItemsDesc;
    /// <summary>
    /// Signed, unlike the unsigned amount beside it, so it can hold negative values; it is
    /// marshalled through the int overload.
    /// </summary>
    public int m_nGold;
    public uint m_dwYuanbao;
    public uint m_dwVeinValueMax;
    public byte m_btQualityLevel;

    public NeidanLevelCfg()
    {
        m_dwLevel = 0u;
        m_oItems = new List<ItemChangeInfo>();
        m_oItemsDesc = new List<string>();
        m_nGold = 0;
        m_dwYuanbao = 0u;
        m_dwVeinValueMax = 0u;
        m_btQualityLevel = 0;
    }

    /// <summary>
    /// Resets every field to its constructor default but empties the existing lists in place rather
    /// than replacing them, so references held elsewhere to m_oItems or m_oItemsDesc see the
    /// cleared state.
    /// </summary>
    public override void Clear()
    {
        m_dwLevel = 0u;
        m_oItems.Clear();
        m_oItemsDesc.Clear();
        m_nGold = 0;
        m_dwYuanbao = 0u;
        m_dwVeinValueMax = 0u;
        m_btQualityLevel = 0;
    }

    public override CData CreateData()
    {
        return new NeidanLevelCfg();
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
        COctetsStream stream = (COctetsStream)os;
        os.Marshal(m_dwLevel);
        stream.Marshal(m_oItems);
        stream.Marshal(m_oItemsDesc);
        os.Marshal(m_nGold);
        os.Marshal(m_dwYuanbao);
        os.Marshal(m_dwVeinValueMax);
        os.Marshal(m_btQualityLevel);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref m_dwLevel);
        stream.UnMarshal(m_oItems);
        stream.UnMarshal(m_oItemsDesc);
        os.UnMarshal(ref m_nGold);
        os.UnMarshal(ref m_dwYuanbao);
        os.UnMarshal(ref m_dwVeinValueMax);
        os.UnMarshal(ref m_btQualityLevel);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = (CStringBuilder)sb;
        sb.Marshal("NeidanLevelCfg{");
        sb.Marshal("m_dwLevel = ");
        sb.Marshal(m_dwLevel);
        sb.Marshal(", m_oItems = ");
        builder.Marshal(m_oItems);
        sb.Marshal(", m_oItemsDesc = ");
        builder.Marshal(m_oItemsDesc);
        sb.Marshal(", m_nGold = ");
        sb.Marshal(m_nGold);
        sb.Marshal(", m_dwYuanbao = ");
        sb.Marshal(m_dwYuanbao);
        sb.Marshal(", m_dwVeinValueMax = ");
        sb.Marshal(m_dwVeinValueMax);
        sb.Marshal(", m_btQualityLevel = ");
        // The byte is widened to int so the text shows it as a number through the int overload.
        sb.Marshal((int)m_btQualityLevel);
        sb.Marshal("}");
        return sb;
    }
}
