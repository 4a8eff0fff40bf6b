/*
 * Describes a boss entry for serialization: an account ID, icon, level, kill count, name, a list
 * of HeroInfo records, the account IDs in m_oKilledAccountID, and VIP level, win count, fighting
 * grade, rank and head-frame ID. Marshal and UnMarshal handle all twelve fields in declaration
 * order. Clone copies through a COctetsStream round trip into a CreateData instance, and Clear
 * resets the values while keeping the collection objects.
 */
using System.Collections.Generic;
using OBBENOR;
public class BossInfo : CData {
    public ulong m_qwAccountID;
    public uint m_dwBossIconID;
    public ushort m_wBossLevel;
    /// <summary>
    /// Stored separately; no code here keeps it equal to the number of IDs in m_oKilledAccountID.
    /// </summary>
    public uint m_dwKillCount;
    public string m_strBossName;
    /// <summary>
    /// Created once in the constructor, then emptied by Clear and filled in place by UnMarshal, so
    /// it must stay non-null.
    /// </summary>
    public List<HeroInfo> m_oHerosInfo;
    /// <summary>
    /// This is the engine's own SortedSet, not the System.Collections.Generic one, so stream
    /// support depends on OBBENOR. An account ID appears at most once.
    /// </summary>
    public OBBENOR.SortedSet<ulong> m_oKilledAccountID;
    public byte m_btVipLevel;
    public ushort m_wWinCount;
    public uint m_dwFightingGrade;
    public uint m_dwRank;
    public uint m_dwBossHeadFrameID;
    public BossInfo() {
        m_qwAccountID = 0;
        m_dwBossIconID = 0;
        m_wBossLevel = 0;
        m_dwKillCount = 0;
        m_strBossName = "";
        m_oHerosInfo = new List<HeroInfo>();
        m_oKilledAccountID = new OBBENOR.SortedSet<ulong>();
        m_btVipLevel = 0;
        m_wWinCount = 0;
        m_dwFightingGrade = 0;
        m_dwRank = 0;
        m_dwBossHeadFrameID = 0;
    }
    public override void Clear() {
        m_qwAccountID = 0;
        m_dwBossIconID = 0;
        m_wBossLevel = 0;
        m_dwKillCount = 0;
        m_strBossName = "";
        m_oHerosInfo.Clear();
        m_oKilledAccountID.Clear();
        m_btVipLevel = 0;
        m_wWinCount = 0;
        m_dwFightingGrade = 0;
        m_dwRank = 0;
        m_dwBossHeadFrameID = 0;
    }
    public override CData CreateData() {
        return new BossInfo();
    }
    /// <summary>
    /// Because the copy is rebuilt from the stream, its hero list and killed-account set are new
    /// instances that are not shared with this object.
    /// </summary>
    public override CData Clone() {
        COctetsStream oc = new COctetsStream();
        CData o = CreateData();
        oc.Marshal(this);
        oc.UnMarshal(o);
        return o;
    }
    /// <summary>
    /// The order of writes is the layout UnMarshal expects. The set sits between the hero list and
    /// the VIP byte, so moving any field breaks every later one.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os) {
        COctetsStream o = (COctetsStream)os;
        o.Marshal(m_qwAccountID);
        o.Marshal(m_dwBossIconID);
        o.Marshal(m_wBossLevel);
        o.Marshal(m_dwKillCount);
        o.Marshal(m_strBossName);
        o.Marshal(m_oHerosInfo);
        o.Marshal(m_oKilledAccountID);
        o.Marshal(m_btVipLevel);
        o.Marshal(m_wWinCount);
        o.Marshal(m_dwFightingGrade);
        o.Marshal(m_dwRank);
        o.Marshal(m_dwBossHeadFrameID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream o = (COctetsStream)os;
        o.UnMarshal(ref m_qwAccountID);
        o.UnMarshal(ref m_dwBossIconID);
        o.UnMarshal(ref m_wBossLevel);
        o.UnMarshal(ref m_dwKillCount);
        o.UnMarshal(ref m_strBossName);
        o.UnMarshal(m_oHerosInfo);
        o.UnMarshal(m_oKilledAccountID);
        o.UnMarshal(ref m_btVipLevel);
        o.UnMarshal(ref m_wWinCount);
        o.UnMarshal(ref m_dwFightingGrade);
        o.UnMarshal(ref m_dwRank);
        o.UnMarshal(ref m_dwBossHeadFrameID);
        return os;
    }
    /// <summary>
    /// m_btVipLevel is cast so the int overload prints it as a number. The hero list and the set
    /// are passed whole and formatted by CStringBuilder.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("BossInfo{");
        o.Marshal("m_qwAccountID = ");
        o.Marshal(m_qwAccountID);
        o.Marshal(", m_dwBossIconID = ");
        o.Marshal(m_dwBossIconID);
        o.Marshal(", m_wBossLevel = ");
        o.Marshal(m_wBossLevel);
        o.Marshal(", m_dwKillCount = ");
        o.Marshal(m_dwKillCount);
        o.Marshal(", m_strBossName = ");
        o.Marshal(m_strBossName);
        o.Marshal(", m_oHerosInfo = ");
        o.Marshal(m_oHerosInfo);
        o.Marshal(", m_oKilledAccountID = ");
        o.Marshal(m_oKilledAccountID);
        o.Marshal(", m_btVipLevel = ");
        o.Marshal((int)m_btVipLevel);
        o.Marshal(", m_wWinCount = ");
        o.Marshal(m_wWinCount);
        o.Marshal(", m_dwFightingGrade = ");
        o.Marshal(m_dwFightingGrade);
        o.Marshal(", m_dwRank = ");
        o.Marshal(m_dwRank);
        o.Marshal(", m_dwBossHeadFrameID = ");
        o.Marshal(m_dwBossHeadFrameID);
        o.Marshal("}");
        return sb;
    }
}
