/*
 * Groups an id with a map from int key to NeidanRefineCostCfg, so one instance holds one entry per
 * key. Each value is serialized inside the map by the COctetsStream dictionary overload, which is
 * why Marshal and UnMarshal cast the stream.
 */
using System.Collections.Generic;
using OBBENOR;

public class NeidanRefineCostCfgs : CData
{
    public uint m_dwCostID;
    /// <summary>
    /// Keys are unique and kept in ascending order; Clear empties this map but keeps the same
    /// instance.
    /// </summary>
    public SortedDictionary<int, NeidanRefineCostCfg> m_oAttrCost;

    public NeidanRefineCostCfgs()
    {
        m_dwCostID = 0u;
        m_oAttrCost = new SortedDictionary<int, NeidanRefineCostCfg>();
    }

    public override void Clear()
    {
        m_dwCostID = 0u;
        m_oAttrCost.Clear();
    }

    public override CData CreateData()
    {
        return new NeidanRefineCostCfgs();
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
        os.Marshal(m_dwCostID);
        stream.Marshal(m_oAttrCost);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref m_dwCostID);
        stream.UnMarshal(m_oAttrCost);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // The cast is needed only for the dictionary overload; the prefix and id go through the
        // interface.
        CStringBuilder builder = (CStringBuilder)sb;
        sb.Marshal("NeidanRefineCostCfgs{");
        sb.Marshal("m_dwCostID = ");
        sb.Marshal(m_dwCostID);
        sb.Marshal(", m_oAttrCost = ");
        builder.Marshal(m_oAttrCost);
        sb.Marshal("}");
        return sb;
    }
}
