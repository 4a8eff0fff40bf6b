/*
 * Describes one vein entry by an id, a map from attribute to unsigned amount, and a map from
 * unsigned key to NeidanVeinValueCfg. Marshal and UnMarshal handle the id and then both maps in
 * declaration order, each map through COctetsStream, so the nested NeidanVeinValueCfg values are
 * encoded inside this record.
 */
using System.Collections.Generic;
using OBBENOR;

public class NeidanVeinCfg : CData
{
    public uint m_dwVeinID;
    public SortedDictionary<EAttribute, uint> m_oAttrOnce;
    public SortedDictionary<uint, NeidanVeinValueCfg> m_oCurrentVeinCfg;

    public NeidanVeinCfg()
    {
        m_dwVeinID = 0u;
        m_oAttrOnce = new SortedDictionary<EAttribute, uint>();
        m_oCurrentVeinCfg = new SortedDictionary<uint, NeidanVeinValueCfg>();
    }

    /// <summary>
    /// Empties both maps in place, keeping the instances the constructor made.
    /// </summary>
    public override void Clear()
    {
        m_dwVeinID = 0u;
        m_oAttrOnce.Clear();
        m_oCurrentVeinCfg.Clear();
    }

    public override CData CreateData()
    {
        return new NeidanVeinCfg();
    }

    public override CData Clone()
    {
        IOctetsStream stream = new COctetsStream();
        CData copy = CreateData();
        stream.Marshal(this);
        stream.UnMarshal(copy);
        return copy;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.Marshal(m_dwVeinID);
        stream.Marshal(m_oAttrOnce);
        stream.Marshal(m_oCurrentVeinCfg);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref m_dwVeinID);
        stream.UnMarshal(m_oAttrOnce);
        stream.UnMarshal(m_oCurrentVeinCfg);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // The builder cast is needed for both maps; everything else goes through the
        // IStringBuilder interface.
        CStringBuilder builder = (CStringBuilder)sb;
        sb.Marshal("NeidanVeinCfg{");
        sb.Marshal("m_dwVeinID = ");
        sb.Marshal(m_dwVeinID);
        sb.Marshal(", m_oAttrOnce = ");
        builder.Marshal(m_oAttrOnce);
        sb.Marshal(", m_oCurrentVeinCfg = ");
        builder.Marshal(m_oCurrentVeinCfg);
        sb.Marshal("}");
        return sb;
    }
}
