/*
 * Describes one shop goods entry: its shop type, level, item and item count, buy count, goods and
 * currency types, weights, two cost lists, a fixed position, a daily limit and attached goods. The
 * constructor creates the three lists once, and Clear empties them in place, so the same list
 * objects last as long as the record. Marshal and UnMarshal walk all fifteen fields in one shared
 * order. Clone relies on that order by marshalling into a fresh stream and reading back into a
 * CreateData instance.
 */
using System.Collections.Generic;
using OBBENOR;

public class SShopGoodsConf : CData
{
    public ushort m_wGoodsID;
    public ushort m_wShopTypeID;
    public ushort m_wLevel;
    public uint m_dwItemID;
    public ushort m_wItemCount;
    public ushort m_wBuyCount;
    public EGoodsType m_eGoodsType;
    public ushort m_wWeight;
    public EShopCurrencyType m_eShopCurrencyType;
    public List<uint> m_oCurrencyCost;
    public List<uint> m_oOriginalCurrencyCost;
    public byte m_btFixPosition;
    public ushort m_wShowWeight;
    public uint m_dwDayLimit;
    public List<AttachGoods> m_oAttachGoods;

    public SShopGoodsConf()
    {
        m_wGoodsID = 0;
        m_wShopTypeID = 0;
        m_wLevel = 0;
        m_dwItemID = 0;
        m_wItemCount = 0;
        m_wBuyCount = 0;
        m_eGoodsType = EGoodsType.GOODSTYPE_NONE;
        m_wWeight = 0;
        m_eShopCurrencyType = EShopCurrencyType.CURRENCYTYPE_NONE;
        m_oCurrencyCost = new List<uint>();
        m_oOriginalCurrencyCost = new List<uint>();
        m_btFixPosition = 0;
        m_wShowWeight = 0;
        m_dwDayLimit = 0;
        m_oAttachGoods = new List<AttachGoods>();
    }

    public override void Clear()
    {
        m_wGoodsID = 0;
        m_wShopTypeID = 0;
        m_wLevel = 0;
        m_dwItemID = 0;
        m_wItemCount = 0;
        m_wBuyCount = 0;
        m_eGoodsType = EGoodsType.GOODSTYPE_NONE;
        m_wWeight = 0;
        m_eShopCurrencyType = EShopCurrencyType.CURRENCYTYPE_NONE;
        // The lists are emptied rather than replaced, so any code holding a reference to one of
        // them sees it become empty.
        m_oCurrencyCost.Clear();
        m_oOriginalCurrencyCost.Clear();
        m_btFixPosition = 0;
        m_wShowWeight = 0;
        m_dwDayLimit = 0;
        m_oAttachGoods.Clear();
    }

    public override CData CreateData()
    {
        return new SShopGoodsConf();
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
    /// The field order here is the wire format. UnMarshal must read the same fields in the same
    /// order, so a new field has to go at the same position in both methods, or every later field
    /// is read from the wrong bytes.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.Marshal(m_wGoodsID);
        _os.Marshal(m_wShopTypeID);
        _os.Marshal(m_wLevel);
        _os.Marshal(m_dwItemID);
        _os.Marshal(m_wItemCount);
        _os.Marshal(m_wBuyCount);
        _os.Marshal(m_eGoodsType);
        _os.Marshal(m_wWeight);
        _os.Marshal(m_eShopCurrencyType);
        _os.Marshal(m_oCurrencyCost);
        _os.Marshal(m_oOriginalCurrencyCost);
        _os.Marshal(m_btFixPosition);
        _os.Marshal(m_wShowWeight);
        _os.Marshal(m_dwDayLimit);
        _os.Marshal(m_oAttachGoods);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_wGoodsID);
        _os.UnMarshal(ref m_wShopTypeID);
        _os.UnMarshal(ref m_wLevel);
        _os.UnMarshal(ref m_dwItemID);
        _os.UnMarshal(ref m_wItemCount);
        _os.UnMarshal(ref m_wBuyCount);
        _os.UnMarshal(ref m_eGoodsType);
        _os.UnMarshal(ref m_wWeight);
        _os.UnMarshal(ref m_eShopCurrencyType);
        // These lists are filled through the instances the constructor created rather than being
        // reassigned, which is why the constructor must create them before any read.
        _os.UnMarshal(m_oCurrencyCost);
        _os.UnMarshal(m_oOriginalCurrencyCost);
        _os.UnMarshal(ref m_btFixPosition);
        _os.UnMarshal(ref m_wShowWeight);
        _os.UnMarshal(ref m_dwDayLimit);
        _os.UnMarshal(m_oAttachGoods);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb = (CStringBuilder)sb;
        _sb.Marshal("SShopGoodsConf{");
        _sb.Marshal("m_wGoodsID = ");
        _sb.Marshal(m_wGoodsID);
        _sb.Marshal(", m_wShopTypeID = ");
        _sb.Marshal(m_wShopTypeID);
        _sb.Marshal(", m_wLevel = ");
        _sb.Marshal(m_wLevel);
        _sb.Marshal(", m_dwItemID = ");
        _sb.Marshal(m_dwItemID);
        _sb.Marshal(", m_wItemCount = ");
        _sb.Marshal(m_wItemCount);
        _sb.Marshal(", m_wBuyCount = ");
        _sb.Marshal(m_wBuyCount);
        _sb.Marshal(", m_eGoodsType = ");
        // Enums are rendered by ToString, which gives the member name, or the number when the
        // value matches no member.
        _sb.Marshal(m_eGoodsType.ToString());
        _sb.Marshal(", m_wWeight = ");
        _sb.Marshal(m_wWeight);
        _sb.Marshal(", m_eShopCurrencyType = ");
        _sb.Marshal(m_eShopCurrencyType.ToString());
        _sb.Marshal(", m_oCurrencyCost = ");
        _sb.Marshal(m_oCurrencyCost);
        _sb.Marshal(", m_oOriginalCurrencyCost = ");
        _sb.Marshal(m_oOriginalCurrencyCost);
        _sb.Marshal(", m_btFixPosition = ");
        // The byte is widened to int before it is appended.
        _sb.Marshal((int)m_btFixPosition);
        _sb.Marshal(", m_wShowWeight = ");
        _sb.Marshal(m_wShowWeight);
        _sb.Marshal(", m_dwDayLimit = ");
        _sb.Marshal(m_dwDayLimit);
        _sb.Marshal(", m_oAttachGoods = ");
        _sb.Marshal(m_oAttachGoods);
        _sb.Marshal("}");
        return sb;
    }
}
