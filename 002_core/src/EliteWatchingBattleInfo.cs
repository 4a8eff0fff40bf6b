/*
 * Collects a key string, a nested EliteWatchingBattleRankInfo and five maps keyed by 64-bit IDs:
 * three counter maps, one map to lists of values and one map to names. All seven fields go through
 * a COctetsStream in declaration order, with the nested rank object written in place as the second
 * field. Clone copies by writing and rereading them. Clear resets the nested object and empties
 * each map in place.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class EliteWatchingBattleInfo : CData
{
    public string m_strKeyString;
    /// <summary>
    /// Created in the constructor, and Clear and UnMarshal both operate on this same instance, so
    /// the field has to stay non-null.
    /// </summary>
    public EliteWatchingBattleRankInfo m_oRankInfo;
    public SortedDictionary<UInt64, UInt32> m_oFlowerGot;
    public SortedDictionary<UInt64, UInt32> m_oFlowerCanBuy;
    public SortedDictionary<UInt64, UInt32> m_oFlowerUsed;
    /// <summary>
    /// Each key maps to its own list, so one key can hold several values, including repeated ones.
    /// </summary>
    public SortedDictionary<UInt64, List<UInt32>> m_oBaoBoxGot;
    public SortedDictionary<UInt64, string> m_oNameInfo;

    public EliteWatchingBattleInfo()
    {
        m_strKeyString = "";
        m_oRankInfo = new EliteWatchingBattleRankInfo();
        m_oFlowerGot = new SortedDictionary<ulong, uint>();
        m_oFlowerCanBuy = new SortedDictionary<ulong, uint>();
        m_oFlowerUsed = new SortedDictionary<ulong, uint>();
        m_oBaoBoxGot = new SortedDictionary<ulong, List<uint>>();
        m_oNameInfo = new SortedDictionary<ulong, string>();
    }

    public override void Clear()
    {
        m_strKeyString = "";
        m_oRankInfo.Clear();
        m_oFlowerGot.Clear();
        m_oFlowerCanBuy.Clear();
        m_oFlowerUsed.Clear();
        m_oBaoBoxGot.Clear();
        m_oNameInfo.Clear();
    }

    public override CData CreateData()
    {
        return new EliteWatchingBattleInfo();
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
    /// The nested rank info is written inside this record, after the key string and before the
    /// maps, and UnMarshal must keep the same seven-step order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.Marshal(m_strKeyString);
        tmp_os.Marshal(m_oRankInfo);
        tmp_os.Marshal(m_oFlowerGot);
        tmp_os.Marshal(m_oFlowerCanBuy);
        tmp_os.Marshal(m_oFlowerUsed);
        tmp_os.Marshal(m_oBaoBoxGot);
        tmp_os.Marshal(m_oNameInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(ref m_strKeyString);
        tmp_os.UnMarshal(m_oRankInfo);
        tmp_os.UnMarshal(m_oFlowerGot);
        tmp_os.UnMarshal(m_oFlowerCanBuy);
        tmp_os.UnMarshal(m_oFlowerUsed);
        tmp_os.UnMarshal(m_oBaoBoxGot);
        tmp_os.UnMarshal(m_oNameInfo);
        return os;
    }

    /// <summary>
    /// Each field appears as name = value, in the same order in which the fields are marshaled.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmp_sb = (CStringBuilder)sb;
        tmp_sb.Marshal("EliteWatchingBattleInfo{");
        tmp_sb.Marshal("m_strKeyString = ");
        tmp_sb.Marshal(m_strKeyString);
        tmp_sb.Marshal(", m_oRankInfo = ");
        tmp_sb.Marshal(m_oRankInfo);
        tmp_sb.Marshal(", m_oFlowerGot = ");
        tmp_sb.Marshal(m_oFlowerGot);
        tmp_sb.Marshal(", m_oFlowerCanBuy = ");
        tmp_sb.Marshal(m_oFlowerCanBuy);
        tmp_sb.Marshal(", m_oFlowerUsed = ");
        tmp_sb.Marshal(m_oFlowerUsed);
        tmp_sb.Marshal(", m_oBaoBoxGot = ");
        tmp_sb.Marshal(m_oBaoBoxGot);
        tmp_sb.Marshal(", m_oNameInfo = ");
        tmp_sb.Marshal(m_oNameInfo);
        tmp_sb.Marshal("}");
        return sb;
    }
}
