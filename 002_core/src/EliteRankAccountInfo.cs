/*
 * Holds a display name, a head image ID and a level, and moves the three values through a
 * COctetsStream in that order.
 */
using System;
using OBBENOR;

public class EliteRankAccountInfo : CData
{
    public string m_strName;
    public UInt32 m_dwHeadImageID;
    public UInt16 m_wLevel;

    public EliteRankAccountInfo()
    {
        // The name starts as an empty string rather than null, and Clear restores that value, so a
        // new or cleared instance never carries a null name into Marshal.
        m_strName = "";
        m_dwHeadImageID = 0;
        m_wLevel = 0;
    }

    public override void Clear()
    {
        m_strName = "";
        m_dwHeadImageID = 0;
        m_wLevel = 0;
    }

    public override CData CreateData()
    {
        return new EliteRankAccountInfo();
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
        tmp_os.Marshal(m_strName);
        tmp_os.Marshal(m_dwHeadImageID);
        tmp_os.Marshal(m_wLevel);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(ref m_strName);
        tmp_os.UnMarshal(ref m_dwHeadImageID);
        tmp_os.UnMarshal(ref m_wLevel);
        return os;
    }

    /// <summary>
    /// The text carries the name and level only; the head image ID goes to streams through Marshal
    /// but does not appear in this text.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmp_sb = (CStringBuilder)sb;
        tmp_sb.Marshal("EliteRankAccountInfo{");
        tmp_sb.Marshal("m_strName = ");
        tmp_sb.Marshal(m_strName);
        tmp_sb.Marshal(", m_wLevel = ");
        tmp_sb.Marshal(m_wLevel);
        tmp_sb.Marshal("}");
        return sb;
    }
}
