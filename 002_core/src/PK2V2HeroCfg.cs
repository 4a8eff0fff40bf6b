/*
 * Holds one hero entry as four ushorts and one uint: key, hero ID, group, weight and lib. Marshal
 * and UnMarshal walk the fields in the same order, Clone round-trips through a new stream into a
 * fresh instance, and MarshalString writes a labelled text dump of all five.
 */
using OBBENOR;

public class PK2V2HeroCfg : CData {
    public ushort m_wKeyID; //#唯一ID
    public ushort m_wHeroID; //#英雄ID
    public ushort m_wHeroGroup; //#英雄分组
    /// <summary>
    /// The weight is a uint among ushorts, so it takes a different overload in Marshal and
    /// UnMarshal; changing its type means changing both sides.
    /// </summary>
    public uint m_dwHeroWeight; //#英雄权重
    public ushort m_wHeroLib; //#英雄位库
    
    public PK2V2HeroCfg() {
        m_wKeyID = 0;
        m_wHeroID = 0;
        m_wHeroGroup = 0;
        m_dwHeroWeight = 0;
        m_wHeroLib = 0;
    }

    /// <summary>
    /// Mirrors the constructor so a reused instance keeps no values from its last load.
    /// </summary>
    public override void Clear() {
        m_wKeyID = 0;
        m_wHeroID = 0;
        m_wHeroGroup = 0;
        m_dwHeroWeight = 0;
        m_wHeroLib = 0;
    }

    public override CData CreateData() {
        return new PK2V2HeroCfg();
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

        // Wire order is key, hero ID, group, weight, lib; since four fields share the ushort type,
        // swapping two reads would load wrong values without any error.
        stream.Marshal(m_wKeyID);
        stream.Marshal(m_wHeroID);
        stream.Marshal(m_wHeroGroup);
        stream.Marshal(m_dwHeroWeight);
        stream.Marshal(m_wHeroLib);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_wKeyID);
        stream.UnMarshal(ref m_wHeroID);
        stream.UnMarshal(ref m_wHeroGroup);
        stream.UnMarshal(ref m_dwHeroWeight);
        stream.UnMarshal(ref m_wHeroLib);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder stream = (CStringBuilder)sb;

        stream.Marshal("PK2V2HeroCfg{");
        stream.Marshal("m_wKeyID = ");
        stream.Marshal(m_wKeyID);
        stream.Marshal(", m_wHeroID = ");
        stream.Marshal(m_wHeroID);
        stream.Marshal(", m_wHeroGroup = ");
        stream.Marshal(m_wHeroGroup);
        stream.Marshal(", m_dwHeroWeight = ");
        stream.Marshal(m_dwHeroWeight);
        stream.Marshal(", m_wHeroLib = ");
        stream.Marshal(m_wHeroLib);
        stream.Marshal("}");

        return sb;
    }
}
