/*
 * Holds one goods entry as three ushort values: goods ID, item count and buy count. It moves them
 * to and from a COctetsStream in that fixed order. The constructor and Clear set all three to
 * zero, Clone copies through a stream round trip, and MarshalString prints them.
 */
using OBBENOR;

public class ShopGoodsData : CData
{
    public ushort m_wGoodsID;
    public ushort m_wItemCount;
    public ushort m_wBuyCount;

    public ShopGoodsData()
    {
        m_wGoodsID = 0;
        m_wItemCount = 0;
        m_wBuyCount = 0;
    }

    public override void Clear()
    {
        m_wGoodsID = 0;
        m_wItemCount = 0;
        m_wBuyCount = 0;
    }

    public override CData CreateData()
    {
        return new ShopGoodsData();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    /// <summary>
    /// ShopTypeDBData marshals a list of this type, so changing this order or field set also
    /// changes that record's stream layout.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.Marshal(m_wGoodsID);
        _os.Marshal(m_wItemCount);
        _os.Marshal(m_wBuyCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_wGoodsID);
        _os.UnMarshal(ref m_wItemCount);
        _os.UnMarshal(ref m_wBuyCount);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb = (CStringBuilder)sb;
        _sb.Marshal("ShopGoodsData{");
        _sb.Marshal("m_wGoodsID = ");
        _sb.Marshal(m_wGoodsID);
        _sb.Marshal(", m_wItemCount = ");
        _sb.Marshal(m_wItemCount);
        _sb.Marshal(", m_wBuyCount = ");
        _sb.Marshal(m_wBuyCount);
        _sb.Marshal("}");
        return sb;
    }
}
