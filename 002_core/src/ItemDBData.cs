/*
 * Stores one owned-item record as an item ID, a count and a list of uint serials. Marshal and
 * UnMarshal handle the three fields in one fixed order, and Clone copies by writing to a fresh
 * stream and reading into a new instance from CreateData.
 */
using System.Collections.Generic; //#list
using OBBENOR;

public class ItemDBData : CData {
    public uint m_dwItemID; //#道具编号(物品编号|英雄ID) #物品编号=[1000000至9999999] #英雄ID=[10000至999999]
    public uint m_dwItemNum; //#道具数量
    public List<uint> m_oGUIDs; //#流水序号表(放入时，进行压底取值)
    
    public ItemDBData() {
        m_dwItemID = 0;
        m_dwItemNum = 0;
        // The list is created once here; Clear empties it in place, so the same List instance
        // lives as long as the object and outside references to it see the reset.
        m_oGUIDs = new List<uint>();
    }

    public override void Clear() {
        m_dwItemID = 0;
        m_dwItemNum = 0;
        m_oGUIDs.Clear();
    }

    public override CData CreateData() {
        return new ItemDBData();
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

        stream.Marshal(m_dwItemID);
        stream.Marshal(m_dwItemNum);
        stream.Marshal(m_oGUIDs);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_dwItemID);
        stream.UnMarshal(ref m_dwItemNum);
        // Passed without ref, so the stream can only work on the existing list, never replace it;
        // the constructor's allocation is therefore required.
        stream.UnMarshal(m_oGUIDs);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder stream = (CStringBuilder)sb;

        stream.Marshal("ItemDBData{");
        stream.Marshal("m_dwItemID = ");
        stream.Marshal(m_dwItemID);
        stream.Marshal(", m_dwItemNum = ");
        stream.Marshal(m_dwItemNum);
        stream.Marshal(", m_oGUIDs = ");
        stream.Marshal(m_oGUIDs);
        stream.Marshal("}");

        return sb;
    }
}
