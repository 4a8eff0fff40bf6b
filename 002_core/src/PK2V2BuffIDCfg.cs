/*
 * Holds one buff entry: a ushort key, a list of ushort buff IDs, a type, a group and a uint
 * weight. Marshal writes these five values in declaration order with the list second, and
 * UnMarshal reads them in the same order, passing the existing list rather than replacing it.
 * Clone round-trips through a new stream into a fresh instance, and Clear resets the scalars and
 * empties the list in place.
 */
using System.Collections.Generic; //#list
using OBBENOR;

public class PK2V2BuffIDCfg : CData {
    public ushort m_wKeyID; //#BuffID
    public List<ushort> m_oBuffIDs; //#等级Buff表[1:相同 2:不叠意]
    public ushort m_wBuffType; //#类型
    public ushort m_wBuffGroup; //#Buff分组
    public uint m_dwBuffWeight; //#Buff分组权重
    
    public PK2V2BuffIDCfg() {
        m_wKeyID = 0;
        // The list is allocated once here; Clear and UnMarshal both work on this same instance.
        m_oBuffIDs = new List<ushort>();
        m_wBuffType = 0;
        m_wBuffGroup = 0;
        m_dwBuffWeight = 0;
    }

    public override void Clear() {
        m_wKeyID = 0;
        m_oBuffIDs.Clear();
        m_wBuffType = 0;
        m_wBuffGroup = 0;
        m_dwBuffWeight = 0;
    }

    public override CData CreateData() {
        return new PK2V2BuffIDCfg();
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

        stream.Marshal(m_wKeyID);
        // The list sits between ushort fields, so it must be read back at exactly this point or
        // the type, group and weight after it would be misread.
        stream.Marshal(m_oBuffIDs);
        stream.Marshal(m_wBuffType);
        stream.Marshal(m_wBuffGroup);
        stream.Marshal(m_dwBuffWeight);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_wKeyID);
        // No ref here, unlike the scalar reads, so the stream can only work on the list the
        // constructor created.
        stream.UnMarshal(m_oBuffIDs);
        stream.UnMarshal(ref m_wBuffType);
        stream.UnMarshal(ref m_wBuffGroup);
        stream.UnMarshal(ref m_dwBuffWeight);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder stream = (CStringBuilder)sb;

        stream.Marshal("PK2V2BuffIDCfg{");
        stream.Marshal("m_wKeyID = ");
        stream.Marshal(m_wKeyID);
        stream.Marshal(", m_oBuffIDs = ");
        stream.Marshal(m_oBuffIDs);
        stream.Marshal(", m_wBuffType = ");
        stream.Marshal(m_wBuffType);
        stream.Marshal(", m_wBuffGroup = ");
        stream.Marshal(m_wBuffGroup);
        stream.Marshal(", m_dwBuffWeight = ");
        stream.Marshal(m_dwBuffWeight);
        stream.Marshal("}");

        return sb;
    }
}
