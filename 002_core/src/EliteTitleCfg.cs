/*
 * Pairs a numeric ID with a title string and serializes them through a COctetsStream, ID first.
 * Clone rebuilds a copy from those two written values.
 */
using System;
using OBBENOR;

public class EliteTitleCfg : CData
{
    public UInt16 m_wID;
    public string m_strTitle;

    /// <summary>
    /// Both values default to zero and an empty string, and Clear puts them back to those values.
    /// </summary>
    public EliteTitleCfg()
    {
        m_wID = 0;
        m_strTitle = "";
    }

    public override void Clear()
    {
        m_wID = 0;
        m_strTitle = "";
    }

    public override CData CreateData()
    {
        return new EliteTitleCfg();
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
    /// The cast limits the stream to COctetsStream; any other IOctetsStream implementation raises
    /// InvalidCastException here and in UnMarshal.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.Marshal(m_wID);
        tmp_os.Marshal(m_strTitle);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(ref m_wID);
        tmp_os.UnMarshal(ref m_strTitle);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmp_sb = (CStringBuilder)sb;
        tmp_sb.Marshal("EliteTitleCfg{");
        tmp_sb.Marshal("m_wID = ");
        tmp_sb.Marshal(m_wID);
        tmp_sb.Marshal(", m_strTitle = ");
        tmp_sb.Marshal(m_strTitle);
        tmp_sb.Marshal("}");
        return sb;
    }
}
