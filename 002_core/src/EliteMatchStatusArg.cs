/*
 * Carries a division number and a match type and moves them through a COctetsStream, division
 * first.
 */
using System;
using OBBENOR;

public class EliteMatchStatusArg : CData
{
    public UInt16 m_wDivision;
    public EEliteMatchType m_eMatchType;

    /// <summary>
    /// Defaults are zero and Group1, and Clear sets the same values, so a new instance and a
    /// cleared one marshal identically.
    /// </summary>
    public EliteMatchStatusArg()
    {
        m_wDivision = 0;
        m_eMatchType = EEliteMatchType.Group1;
    }

    public override void Clear()
    {
        m_wDivision = 0;
        m_eMatchType = EEliteMatchType.Group1;
    }

    public override CData CreateData()
    {
        return new EliteMatchStatusArg();
    }

    public override CData Clone()
    {
        COctetsStream tmp_os = new COctetsStream();
        CData tmp_data = CreateData();
        tmp_os.Marshal(this);
        tmp_os.UnMarshal(tmp_data);
        return tmp_data;
    }

    /// <summary>
    /// The two fields are written in the order UnMarshal reads them; swapping the order on either
    /// side alone would misread both values.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.Marshal(m_wDivision);
        tmp_os.Marshal(m_eMatchType);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(ref m_wDivision);
        tmp_os.UnMarshal(ref m_eMatchType);
        return os;
    }

    /// <summary>
    /// Prints the match type by enum name, for example EliteMatchStatusArg{m_wDivision = 3,
    /// m_eMatchType = Group1}.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmp_sb = (CStringBuilder)sb;
        tmp_sb.Marshal("EliteMatchStatusArg{");
        tmp_sb.Marshal("m_wDivision = ");
        tmp_sb.Marshal(m_wDivision);
        tmp_sb.Marshal(", m_eMatchType = ");
        tmp_sb.Marshal(m_eMatchType.ToString());
        tmp_sb.Marshal("}");
        return sb;
    }
}
