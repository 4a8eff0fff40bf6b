/*
 * Small serializable record of an index, a level and an inlaid GUID value. Marshal and UnMarshal
 * stream them as int, ushort, then uint in that order, Clone copies through a stream round trip,
 * and MarshalString prints them.
 */
using OBBENOR;
public class AcupointData : CData {
    public int m_nIndex;
    public ushort m_wLevel;
    public uint m_dwInlaidGuid;
    public AcupointData() {
        m_nIndex = 0;
        m_wLevel = 0;
        m_dwInlaidGuid = 0;
    }
    public override void Clear() {
        m_nIndex = 0;
        m_wLevel = 0;
        m_dwInlaidGuid = 0;
    }
    public override CData CreateData() {
        return new AcupointData();
    }
    /// <summary>
    /// Serializes into a new COctetsStream and reads back into a CreateData instance, so all three
    /// values are copied into a separate object.
    /// </summary>
    public override CData Clone() {
        COctetsStream oc = new COctetsStream();
        CData o = CreateData();
        oc.Marshal(this);
        oc.UnMarshal(o);
        return o;
    }
    public override IOctetsStream Marshal(IOctetsStream os) {
        COctetsStream o = (COctetsStream)os;
        o.Marshal(m_nIndex);
        o.Marshal(m_wLevel);
        o.Marshal(m_dwInlaidGuid);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream o = (COctetsStream)os;
        o.UnMarshal(ref m_nIndex);
        o.UnMarshal(ref m_wLevel);
        o.UnMarshal(ref m_dwInlaidGuid);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("AcupointData{");
        o.Marshal("m_nIndex = ");
        o.Marshal(m_nIndex);
        o.Marshal(", m_wLevel = ");
        o.Marshal(m_wLevel);
        o.Marshal(", m_dwInlaidGuid = ");
        o.Marshal(m_dwInlaidGuid);
        o.Marshal("}");
        return sb;
    }
}
