/*
 * Holds the mail settings for one elite match type, keyed by result type, and carries them through
 * a COctetsStream. Marshal and UnMarshal handle the match type first and the map second. Clone
 * copies by running both over a scratch stream.
 */
using System.Collections.Generic;
using OBBENOR;

public class EliteMatchRewardCfg : CData
{
    public EEliteMatchType m_eMatchType;
    /// <summary>
    /// A SortedDictionary, so it holds at most one mail entry per result type and enumerates its
    /// entries in key order.
    /// </summary>
    public SortedDictionary<EEliteMatchResultType, EliteMatchMailCfg> m_oMailCfg;

    public EliteMatchRewardCfg()
    {
        m_eMatchType = EEliteMatchType.Group1;
        m_oMailCfg = new SortedDictionary<EEliteMatchResultType, EliteMatchMailCfg>();
    }

    /// <summary>
    /// Empties the map in place, so the same dictionary instance is reused by a later UnMarshal.
    /// </summary>
    public override void Clear()
    {
        m_eMatchType = EEliteMatchType.Group1;
        m_oMailCfg.Clear();
    }

    public override CData CreateData()
    {
        return new EliteMatchRewardCfg();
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
        tmp_os.Marshal(m_eMatchType);
        tmp_os.Marshal(m_oMailCfg);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(ref m_eMatchType);
        tmp_os.UnMarshal(m_oMailCfg);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmp_sb = (CStringBuilder)sb;
        tmp_sb.Marshal("EliteMatchRewardCfg{");
        tmp_sb.Marshal("m_eMatchType = ");
        tmp_sb.Marshal(m_eMatchType.ToString());
        tmp_sb.Marshal(", m_oMailCfg = ");
        tmp_sb.Marshal(m_oMailCfg);
        tmp_sb.Marshal("}");
        return sb;
    }
}
