/*
 * Pairs an item ID with a drop ID and carries both through the same marshal, unmarshal, clone and
 * text-dump pattern as the other data classes. The two uints are written and read in the same
 * order, so a Clone yields an instance with identical values.
 */
using OBBENOR;

public class ItemExchangeCfg : CData {
    public uint m_dwItemID; //#物品ID
    public uint m_dwDropID; //#掉落ID(总物品个数不超过256)
    
    public ItemExchangeCfg() {
        m_dwItemID = 0;
        m_dwDropID = 0;
    }

    public override void Clear() {
        m_dwItemID = 0;
        m_dwDropID = 0;
    }

    public override CData CreateData() {
        return new ItemExchangeCfg();
    }

    public override CData Clone() {
        COctetsStream stream = new COctetsStream();
        stream.Marshal(this);

        CData dest = CreateData();
        stream.UnMarshal(dest);

        return dest;
    }

    public override IOctetsStream Marshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        // Both fields are uint, so a reversed read would load the drop ID into the item ID without
        // any error.
        stream.Marshal(m_dwItemID);
        stream.Marshal(m_dwDropID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_dwItemID);
        stream.UnMarshal(ref m_dwDropID);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder stream = (CStringBuilder)sb;

        // Appended in sequence, the pieces form ItemExchangeCfg{m_dwItemID = 0, m_dwDropID = 0}
        // for a new instance.
        stream.Marshal("ItemExchangeCfg{");
        stream.Marshal("m_dwItemID = ");
        stream.Marshal(m_dwItemID);
        stream.Marshal(", m_dwDropID = ");
        stream.Marshal(m_dwDropID);
        stream.Marshal("}");

        return sb;
    }
}
