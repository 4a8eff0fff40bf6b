/*
 * Holds a year, month and day as three ushort fields in a CData record that can be serialized,
 * cloned and printed. No calendar rules apply: any ushort values are accepted. The default and
 * cleared state is all zeros, which is not a real calendar date.
 */
using OBBENOR;

public class Date : CData
{
    public ushort m_wYear;
    public ushort m_wMonth;
    public ushort m_wDay;

    public Date()
    {
        m_wYear = 0;
        m_wMonth = 0;
        m_wDay = 0;
    }
    public override void Clear()
    {
        m_wYear = 0;
        m_wMonth = 0;
        m_wDay = 0;
    }
    public override CData CreateData()
    {
        return new Date();
    }
    public override CData Clone()
    {
        COctetsStream buff = new COctetsStream();
        CData targetObj = CreateData();
        buff.Marshal((CData)this);
        buff.UnMarshal(targetObj);

        return targetObj;		
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        buff.Marshal(m_wYear);
        buff.Marshal(m_wMonth);
        buff.Marshal(m_wDay);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        // Year, month and day are read in the order Marshal writes them. All three share one type,
        // so a misordering would go unnoticed.
        buff.UnMarshal(ref m_wYear);
        buff.UnMarshal(ref m_wMonth);
        buff.UnMarshal(ref m_wDay);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder rt = (CStringBuilder)sb;
        rt.Marshal("Date{");
        rt.Marshal("m_wYear = ");
        rt.Marshal(m_wYear);
        rt.Marshal(", m_wMonth = ");
        rt.Marshal(m_wMonth);
        rt.Marshal(", m_wDay = ");
        rt.Marshal(m_wDay);
        rt.Marshal("}");
        return sb;
    }
}
