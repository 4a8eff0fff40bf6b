/*
 * Holds a shop type ID, an item ID and a fixed position as one CData record. The constructor and
 * Clear zero all three fields. Marshal and UnMarshal write and read them to a COctetsStream in the
 * same order, Clone copies by a marshal round trip, and MarshalString renders a readable form.
 */
using OBBENOR;

public class SShopGoodsAbstractConf : CData
{
    public ushort m_wShopTypeID;
    public uint m_dwItemID;
    public byte m_btFixPosition;

    public SShopGoodsAbstractConf()
    {
        m_wShopTypeID = 0;
        m_dwItemID = 0;
        m_btFixPosition = 0;
    }

    public override void Clear()
    {
        m_wShopTypeID = 0;
        m_dwItemID = 0;
        m_btFixPosition = 0;
    }

    public override CData CreateData()
    {
        return new SShopGoodsAbstractConf();
    }

    /// <summary>
    /// Copies by writing this object into a fresh stream and reading it back into a new instance
    /// from CreateData, so the copy holds exactly what Marshal writes. Both stream methods cast to
    /// COctetsStream, so any other IOctetsStream implementation throws InvalidCastException.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.Marshal(m_wShopTypeID);
        _os.Marshal(m_dwItemID);
        _os.Marshal(m_btFixPosition);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_wShopTypeID);
        _os.UnMarshal(ref m_dwItemID);
        _os.UnMarshal(ref m_btFixPosition);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb = (CStringBuilder)sb;
        _sb.Marshal("SShopGoodsAbstractConf{");
        _sb.Marshal("m_wShopTypeID = ");
        _sb.Marshal(m_wShopTypeID);
        _sb.Marshal(", m_dwItemID = ");
        _sb.Marshal(m_dwItemID);
        _sb.Marshal(", m_btFixPosition = ");
        _sb.Marshal((int)m_btFixPosition);
        _sb.Marshal("}");
        return sb;
    }
}
