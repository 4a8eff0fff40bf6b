/*
 * Holds one decomposition rule as a source item ID, a target item ID and a target count,
 * serialised as two uints followed by a ushort. UnMarshal must read the three fields in the order
 * Marshal writes them, and Clone depends on that pairing by round-tripping through a new stream
 * into a fresh instance.
 */
using OBBENOR;

public class ItemDecomposeCfg : CData {
    public uint m_dwSrcItemID; //#源物品ID
    public uint m_dwDstItemID; //#目标物品ID
    /// <summary>
    /// As a ushort, the count ranges from 0 to 65535; a value such as 70000 cannot be stored here.
    /// </summary>
    public ushort m_wDstItemCount; //#目标物品数量
    
    public ItemDecomposeCfg() {
        m_dwSrcItemID = 0;
        m_dwDstItemID = 0;
        m_wDstItemCount = 0;
    }

    public override void Clear() {
        m_dwSrcItemID = 0;
        m_dwDstItemID = 0;
        m_wDstItemCount = 0;
    }

    public override CData CreateData() {
        return new ItemDecomposeCfg();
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

        // Layout is source ID, target ID, count; reordering the two uints would not fail but would
        // swap source and target on read.
        stream.Marshal(m_dwSrcItemID);
        stream.Marshal(m_dwDstItemID);
        stream.Marshal(m_wDstItemCount);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_dwSrcItemID);
        stream.UnMarshal(ref m_dwDstItemID);
        stream.UnMarshal(ref m_wDstItemCount);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder stream = (CStringBuilder)sb;

        stream.Marshal("ItemDecomposeCfg{");
        stream.Marshal("m_dwSrcItemID = ");
        stream.Marshal(m_dwSrcItemID);
        stream.Marshal(", m_dwDstItemID = ");
        stream.Marshal(m_dwDstItemID);
        stream.Marshal(", m_wDstItemCount = ");
        stream.Marshal(m_wDstItemCount);
        stream.Marshal("}");

        return sb;
    }
}
