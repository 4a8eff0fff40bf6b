/*
 * Holds two numeric fields, a 16-bit m_wTiLi and a 32-bit m_dwLastUpdateTime. Marshal writes them
 * to a COctetsStream in that order, and UnMarshal reads them back in the same order. Clone chains
 * the two to copy an instance, and MarshalString renders the same pair as text.
 */
using OBBENOR;

public class TiLi : CData
{
    /// <summary>
    /// A ushort, so it holds 0 to 65535; the constructor and Clear both set it to 0.
    /// </summary>
    public ushort m_wTiLi;
    public uint m_dwLastUpdateTime;


    public TiLi()
    {
        m_wTiLi = 0;
        m_dwLastUpdateTime = 0;
    }


    public override void Clear()
    {
        m_wTiLi = 0;
        m_dwLastUpdateTime = 0;
    }


    public override CData CreateData()
    {
        return new TiLi();
    }


    /// <summary>
    /// Copies by round trip: an instance holding 5 and 100 is written to a fresh stream and read
    /// into a new TiLi from CreateData, which then holds 5 and 100 as a separate object.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oc = new COctetsStream();
        CData other = CreateData();
        oc.Marshal(this);
        oc.UnMarshal(other);
        return other;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oc = (COctetsStream)os;
        oc.Marshal(m_wTiLi);
        oc.Marshal(m_dwLastUpdateTime);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oc = (COctetsStream)os;
        // Reads in exactly Marshal's order; reordering either method alone would swap bytes
        // between the two fields.
        oc.UnMarshal(ref m_wTiLi);
        oc.UnMarshal(ref m_dwLastUpdateTime);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("TiLi{");
        osb.Marshal("m_wTiLi = ");
        osb.Marshal(m_wTiLi);
        osb.Marshal(", m_dwLastUpdateTime = ");
        osb.Marshal(m_dwLastUpdateTime);
        osb.Marshal("}");
        return sb;
    }
}
