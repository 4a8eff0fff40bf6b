/*
 * Pairs an item id and a name with two 16-bit ids, and serializes them in the order id, name, then
 * the two ushort fields. Every member goes through the plain IOctetsStream and IStringBuilder
 * interfaces, so unlike the collection-bearing types here no cast to a concrete stream is made.
 */
using OBBENOR;

public class NeidanMaterialsCfg : CData
{
    public uint m_dwItemID;
    public string m_strName;
    public ushort m_wShopID;
    public ushort m_wGoodID;

    public NeidanMaterialsCfg()
    {
        m_dwItemID = 0u;
        // The name starts as an empty string, not null, and Clear resets it the same way, so a
        // freshly made or cleared instance never marshals a null string.
        m_strName = "";
        m_wShopID = 0;
        m_wGoodID = 0;
    }

    public override void Clear()
    {
        m_dwItemID = 0u;
        m_strName = "";
        m_wShopID = 0;
        m_wGoodID = 0;
    }

    public override CData CreateData()
    {
        return new NeidanMaterialsCfg();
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
        os.Marshal(m_dwItemID);
        os.Marshal(m_strName);
        os.Marshal(m_wShopID);
        os.Marshal(m_wGoodID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_dwItemID);
        os.UnMarshal(ref m_strName);
        os.UnMarshal(ref m_wShopID);
        os.UnMarshal(ref m_wGoodID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("NeidanMaterialsCfg{");
        sb.Marshal("m_dwItemID = ");
        sb.Marshal(m_dwItemID);
        sb.Marshal(", m_strName = ");
        sb.Marshal(m_strName);
        sb.Marshal(", m_wShopID = ");
        sb.Marshal(m_wShopID);
        sb.Marshal(", m_wGoodID = ");
        sb.Marshal(m_wGoodID);
        sb.Marshal("}");
        return sb;
    }
}
