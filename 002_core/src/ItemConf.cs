/*
 * Holds one item's settings in memory and moves them to and from an octet stream. Marshal writes
 * the twelve fields in declaration order, and UnMarshal reads them back in that same order, so the
 * two lists must change together. Clone relies on that pairing: it marshals this object into a
 * fresh stream and unmarshals the bytes into a new instance from CreateData. The constructor and
 * Clear set identical defaults, and MarshalString builds a labelled text dump of every field.
 */
using OBBENOR;

public class ItemConf : CData {
    public uint m_dwItemID; //#道具编号(物品编号|英雄ID) #物品编号=[1000000至9999999] #英雄ID=[10000至999999]
    public EItemType m_eItemType; //#道具类型
    public EHeroType m_eHeroType; //#英雄类型(道具类型为英雄碎片时有效)
    public string m_strItemName; //#物品名称
    public byte m_btQuality; //#品质等级
    public uint m_dwQualityIconID; //#品质图标ID
    public uint m_dwSellPrice; //#出售价格(物品依照品质自动贴上售价,并存为复制)
    public ushort m_wShowWeight; //#展示权重(客户端运用传统权重方式展示)
    public uint m_dwLossParam; //#损耗参数(批量更新过期道具时,先计算期限,再乘这个伤害值作为毫秒)
    public uint m_dwIconID; //#物品图标ID
    public string m_strTag; //#标签(可以用来标识物品信息)
    public string m_strDescription; //#文字描述
    
    /// <summary>
    /// Strings start as empty rather than null, so Marshal and MarshalString are given a string
    /// even before anything is loaded.
    /// </summary>
    public ItemConf() {
        m_dwItemID = 0;
        m_eItemType = EItemType.ITEMTYPE_NONE;
        m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_strItemName = "";
        m_btQuality = 0;
        m_dwQualityIconID = 0;
        m_dwSellPrice = 0;
        m_wShowWeight = 0;
        m_dwLossParam = 0;
        m_dwIconID = 0;
        m_strTag = "";
        m_strDescription = "";
    }

    /// <summary>
    /// Resets every field to the constructor's defaults, so a cleared instance matches a new one,
    /// with EHERO_TYPE_INVALIDE as the hero type.
    /// </summary>
    public override void Clear() {
        m_dwItemID = 0;
        m_eItemType = EItemType.ITEMTYPE_NONE;
        m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_strItemName = "";
        m_btQuality = 0;
        m_dwQualityIconID = 0;
        m_dwSellPrice = 0;
        m_wShowWeight = 0;
        m_dwLossParam = 0;
        m_dwIconID = 0;
        m_strTag = "";
        m_strDescription = "";
    }

    public override CData CreateData() {
        return new ItemConf();
    }

    /// <summary>
    /// Copies by round trip, so any field left out of Marshal or UnMarshal keeps its default in the
    /// copy instead of being copied.
    /// </summary>
    public override CData Clone() {
        COctetsStream stream = new COctetsStream();
        stream.Marshal(this);

        CData dest = CreateData();
        stream.UnMarshal(dest);

        return dest;
    }

    /// <summary>
    /// The cast requires os to be a COctetsStream; any other IOctetsStream implementation throws
    /// InvalidCastException here. The write order below is the layout UnMarshal reads.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.Marshal(m_dwItemID);
        stream.Marshal(m_eItemType);
        stream.Marshal(m_eHeroType);
        stream.Marshal(m_strItemName);
        stream.Marshal(m_btQuality);
        stream.Marshal(m_dwQualityIconID);
        stream.Marshal(m_dwSellPrice);
        stream.Marshal(m_wShowWeight);
        stream.Marshal(m_dwLossParam);
        stream.Marshal(m_dwIconID);
        stream.Marshal(m_strTag);
        stream.Marshal(m_strDescription);

        return os;
    }

    /// <summary>
    /// Reads fields in exactly the order Marshal wrote them; swapping two same-typed reads, e.g.
    /// sell price and icon ID, would load one field's bytes into the other without any error.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_dwItemID);
        stream.UnMarshal(ref m_eItemType);
        stream.UnMarshal(ref m_eHeroType);
        stream.UnMarshal(ref m_strItemName);
        stream.UnMarshal(ref m_btQuality);
        stream.UnMarshal(ref m_dwQualityIconID);
        stream.UnMarshal(ref m_dwSellPrice);
        stream.UnMarshal(ref m_wShowWeight);
        stream.UnMarshal(ref m_dwLossParam);
        stream.UnMarshal(ref m_dwIconID);
        stream.UnMarshal(ref m_strTag);
        stream.UnMarshal(ref m_strDescription);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder stream = (CStringBuilder)sb;

        stream.Marshal("ItemConf{");
        stream.Marshal("m_dwItemID = ");
        stream.Marshal(m_dwItemID);
        stream.Marshal(", m_eItemType = ");
        // Enums are printed by name through ToString, e.g. ITEMTYPE_NONE for a fresh instance; a
        // value with no named member prints as its number.
        stream.Marshal(m_eItemType.ToString());
        stream.Marshal(", m_eHeroType = ");
        stream.Marshal(m_eHeroType.ToString());
        stream.Marshal(", m_strItemName = ");
        stream.Marshal(m_strItemName);
        stream.Marshal(", m_btQuality = ");
        // The byte is widened to int so it goes through the int overload rather than the byte one.
        stream.Marshal((int)m_btQuality);
        stream.Marshal(", m_dwQualityIconID = ");
        stream.Marshal(m_dwQualityIconID);
        stream.Marshal(", m_dwSellPrice = ");
        stream.Marshal(m_dwSellPrice);
        stream.Marshal(", m_wShowWeight = ");
        stream.Marshal(m_wShowWeight);
        stream.Marshal(", m_dwLossParam = ");
        stream.Marshal(m_dwLossParam);
        stream.Marshal(", m_dwIconID = ");
        stream.Marshal(m_dwIconID);
        stream.Marshal(", m_strTag = ");
        stream.Marshal(m_strTag);
        stream.Marshal(", m_strDescription = ");
        stream.Marshal(m_strDescription);
        stream.Marshal("}");

        return sb;
    }

}
