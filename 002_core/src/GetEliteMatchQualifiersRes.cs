/*
 * Holds two lists, one of registrations and one of qualifiers, and serializes them through a
 * COctetsStream, registrations first. Clone copies by writing and rereading both lists.
 */
using System.Collections.Generic;
using OBBENOR;

public class GetEliteMatchQualifiersRes : CData
{
    public List<EliteMatchRegisterInfo> m_oRegisters;
    public List<EliteMatchQualifierInfo> m_oQualifiers;

    public GetEliteMatchQualifiersRes()
    {
        m_oRegisters = new List<EliteMatchRegisterInfo>();
        m_oQualifiers = new List<EliteMatchQualifierInfo>();
    }

    /// <summary>
    /// Empties both lists in place; the list objects themselves are kept for later reads.
    /// </summary>
    public override void Clear()
    {
        m_oRegisters.Clear();
        m_oQualifiers.Clear();
    }

    public override CData CreateData()
    {
        return new GetEliteMatchQualifiersRes();
    }

    public override CData Clone()
    {
        COctetsStream tmp_os = new COctetsStream();
        CData tmp_data = CreateData();
        tmp_os.Marshal(this);
        tmp_os.UnMarshal(tmp_data);
        return tmp_data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.Marshal(m_oRegisters);
        tmp_os.Marshal(m_oQualifiers);
        return os;
    }

    /// <summary>
    /// Reads the lists in the order Marshal wrote them; if the writer used a different order, the
    /// qualifier entries would be parsed with the register layout.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(m_oRegisters);
        tmp_os.UnMarshal(m_oQualifiers);
        return os;
    }

    /// <summary>
    /// Gives text of the form GetEliteMatchQualifiersRes{m_oRegisters = ..., m_oQualifiers = ...}.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmp_sb = (CStringBuilder)sb;
        tmp_sb.Marshal("GetEliteMatchQualifiersRes{");
        tmp_sb.Marshal("m_oRegisters = ");
        tmp_sb.Marshal(m_oRegisters);
        tmp_sb.Marshal(", m_oQualifiers = ");
        tmp_sb.Marshal(m_oQualifiers);
        tmp_sb.Marshal("}");
        return sb;
    }
}
