/*
 * Holds statistics keyed by 64-bit IDs: a guild map from one ID to a list of IDs, four UInt32
 * counter maps and a map to EliteRankAccountInfo records. The fields go through a COctetsStream in
 * declaration order, and EliteWatchingBattleInfo writes this object as its second field. Clone
 * copies by writing to and rereading from a scratch stream.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class EliteWatchingBattleRankInfo : CData
{
    public string m_strKeyString;
    /// <summary>
    /// One key maps to a whole list of IDs, so a list may be empty or repeat values; nothing here
    /// checks either case.
    /// </summary>
    public SortedDictionary<UInt64, List<UInt64>> m_oGuildInfo;
    public SortedDictionary<UInt64, UInt32> m_oHurt;
    /// <summary>
    /// Values are UInt32 counts, so each one ranges from 0 to 4,294,967,295.
    /// </summary>
    public SortedDictionary<UInt64, UInt32> m_oKill;
    public SortedDictionary<UInt64, UInt32> m_oFlightGot;
    public SortedDictionary<UInt64, UInt32> m_oSupport;
    /// <summary>
    /// Each value is an EliteRankAccountInfo, whose own layout is name, head image ID, then level.
    /// </summary>
    public SortedDictionary<UInt64, EliteRankAccountInfo> m_oSimpleAccountInfos;

    public EliteWatchingBattleRankInfo()
    {
        m_strKeyString = "";
        m_oGuildInfo = new SortedDictionary<ulong, List<ulong>>();
        m_oHurt = new SortedDictionary<ulong, uint>();
        m_oKill = new SortedDictionary<ulong, uint>();
        m_oFlightGot = new SortedDictionary<ulong, uint>();
        m_oSupport = new SortedDictionary<ulong, uint>();
        m_oSimpleAccountInfos = new SortedDictionary<ulong, EliteRankAccountInfo>();
    }

    /// <summary>
    /// Empties every map in place and resets the key string; the dictionaries themselves are kept,
    /// so UnMarshal can refill them.
    /// </summary>
    public override void Clear()
    {
        m_strKeyString = "";
        m_oGuildInfo.Clear();
        m_oHurt.Clear();
        m_oKill.Clear();
        m_oFlightGot.Clear();
        m_oSupport.Clear();
        m_oSimpleAccountInfos.Clear();
    }

    public override CData CreateData()
    {
        return new EliteWatchingBattleRankInfo();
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
        tmp_os.Marshal(m_strKeyString);
        tmp_os.Marshal(m_oGuildInfo);
        tmp_os.Marshal(m_oHurt);
        tmp_os.Marshal(m_oKill);
        tmp_os.Marshal(m_oFlightGot);
        tmp_os.Marshal(m_oSupport);
        tmp_os.Marshal(m_oSimpleAccountInfos);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(ref m_strKeyString);
        tmp_os.UnMarshal(m_oGuildInfo);
        tmp_os.UnMarshal(m_oHurt);
        tmp_os.UnMarshal(m_oKill);
        tmp_os.UnMarshal(m_oFlightGot);
        tmp_os.UnMarshal(m_oSupport);
        tmp_os.UnMarshal(m_oSimpleAccountInfos);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmp_sb = (CStringBuilder)sb;
        tmp_sb.Marshal("EliteWatchingBattleRankInfo{");
        tmp_sb.Marshal("m_strKeyString = ");
        tmp_sb.Marshal(m_strKeyString);
        tmp_sb.Marshal(", m_oGuildInfo = ");
        tmp_sb.Marshal(m_oGuildInfo);
        tmp_sb.Marshal(", m_oHurt = ");
        tmp_sb.Marshal(m_oHurt);
        tmp_sb.Marshal(", m_oKill = ");
        tmp_sb.Marshal(m_oKill);
        tmp_sb.Marshal(", m_oFlightGot = ");
        tmp_sb.Marshal(m_oFlightGot);
        tmp_sb.Marshal(", m_oSupport = ");
        tmp_sb.Marshal(m_oSupport);
        tmp_sb.Marshal(", m_oSimpleAccountInfos = ");
        tmp_sb.Marshal(m_oSimpleAccountInfos);
        tmp_sb.Marshal("}");
        return sb;
    }
}
