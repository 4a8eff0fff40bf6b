/*
 * Carries a 64-bit starting account ID and a 32-bit count. Marshal and UnMarshal move them through
 * a COctetsStream in that order, and Clone copies an instance by a round trip through a fresh
 * stream.
 */
using OBBENOR;

public class TianTiTopAccountArg : CData
{
    public ulong m_qwBeginAccountID;
    /// <summary>
    /// Unsigned, so it can't be negative; it is 0 after construction and after Clear.
    /// </summary>
    public uint m_dwCount;


    public TianTiTopAccountArg()
    {
        m_qwBeginAccountID = 0;
        m_dwCount = 0;
    }


    public override void Clear()
    {
        m_qwBeginAccountID = 0;
        m_dwCount = 0;
    }


    public override CData CreateData()
    {
        return new TianTiTopAccountArg();
    }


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
        // The account ID goes first, so UnMarshal must read it first as well, or both values come
        // back misplaced.
        oc.Marshal(m_qwBeginAccountID);
        oc.Marshal(m_dwCount);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oc = (COctetsStream)os;
        // Reads both fields by ref, in the order Marshal wrote them.
        oc.UnMarshal(ref m_qwBeginAccountID);
        oc.UnMarshal(ref m_dwCount);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("TianTiTopAccountArg{");
        osb.Marshal("m_qwBeginAccountID = ");
        osb.Marshal(m_qwBeginAccountID);
        osb.Marshal(", m_dwCount = ");
        osb.Marshal(m_dwCount);
        osb.Marshal("}");
        return sb;
    }
}
