/*
 * Stores one shop's saved state: a last automatic update time, a list of ShopGoodsData entries and
 * a refresh count. Marshal writes the time, then the goods list, then the count. UnMarshal reads
 * them back in that order into the list instance the constructor created, which Clear empties
 * instead of replacing.
 */
using System.Collections.Generic;
using OBBENOR;

public class ShopTypeDBData : CData
{
    public uint m_dwLastAutoUpdateTime;
    public List<ShopGoodsData> m_oShopGoods;
    public ushort m_wRefreshCount;

    public ShopTypeDBData()
    {
        m_dwLastAutoUpdateTime = 0;
        m_oShopGoods = new List<ShopGoodsData>();
        m_wRefreshCount = 0;
    }

    public override void Clear()
    {
        m_dwLastAutoUpdateTime = 0;
        m_oShopGoods.Clear();
        m_wRefreshCount = 0;
    }

    public override CData CreateData()
    {
        return new ShopTypeDBData();
    }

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
        _os.Marshal(m_dwLastAutoUpdateTime);
        // The goods list sits between the two scalars on the stream, so the refresh count can be
        // read only after every goods entry has been consumed.
        _os.Marshal(m_oShopGoods);
        _os.Marshal(m_wRefreshCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_dwLastAutoUpdateTime);
        _os.UnMarshal(m_oShopGoods);
        _os.UnMarshal(ref m_wRefreshCount);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb = (CStringBuilder)sb;
        _sb.Marshal("ShopTypeDBData{");
        _sb.Marshal("m_dwLastAutoUpdateTime = ");
        _sb.Marshal(m_dwLastAutoUpdateTime);
        _sb.Marshal(", m_oShopGoods = ");
        _sb.Marshal(m_oShopGoods);
        _sb.Marshal(", m_wRefreshCount = ");
        _sb.Marshal(m_wRefreshCount);
        _sb.Marshal("}");
        return sb;
    }
}
