/*
 * Wraps a sorted map from uint keys to ItemDBData records and serialises the whole map as one
 * value. Clone round-trips it through a fresh stream into a new instance, and MarshalString nests
 * the records' own dumps.
 */
using System.Collections.Generic; //#SortedDictionary
using OBBENOR;

public class ItemTypeDBData : CData {
    /// <summary>
    /// SortedDictionary keeps keys in ascending order, so entries added as 30, 10, 20 enumerate as
    /// 10, 20, 30.
    /// </summary>
    public SortedDictionary<uint, ItemDBData> m_oItems; //#表[物品编号, 道具数量为1]或[英雄ID, 道具数量为英雄碎片数量]
    
    public ItemTypeDBData() {
        m_oItems = new SortedDictionary<uint, ItemDBData>();
    }

    public override void Clear() {
        m_oItems.Clear();
    }

    public override CData CreateData() {
        return new ItemTypeDBData();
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

        stream.Marshal(m_oItems);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        // Passed without ref, so the stream works on this existing map; the constructor's
        // allocation is required.
        stream.UnMarshal(m_oItems);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder stream = (CStringBuilder)sb;

        stream.Marshal("ItemTypeDBData{");
        stream.Marshal("m_oItems = ");
        stream.Marshal(m_oItems);
        stream.Marshal("}");

        return sb;
    }
}
