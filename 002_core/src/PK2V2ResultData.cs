/*
 * Holds a PK2V2 result record and moves it through the OBBENOR framework. The record has ushort
 * season and round counters, win-streak counts, a hero-change count, two flags, two uint time
 * values, a map from uint hero id to ushort, and a list of uint hero ids. Reset, copy, binary
 * serialization and the text dump all walk the same thirteen fields. The map and list are
 * allocated in the constructor and then reused. They are emptied by Clear and filled in place by
 * UnMarshal. Clone therefore gives a new record with its own collections.
 */
using OBBENOR;
using System.Collections.Generic;

public class PK2V2ResultData : CData
{
    /// <summary>
    /// These counters are ushort, so each one holds at most 65535.
    /// </summary>
    public ushort m_wSeasonAllCount;
    public ushort m_wSeasonWinCount;
    public ushort m_wRoundAllCount;
    public ushort m_wRoundWinCount;
    public ushort m_wSeasonMaxWinStreakCount;
    public ushort m_wSeasonCurWinStreakCount;
    public ushort m_wRoundChangeHeroCount;
    public bool m_bRoundBaoBoxGot;
    public uint m_dwSeasonStartTime;
    public bool m_bHasGiveRankReward;
    /// <summary>
    /// SortedDictionary enumerates in ascending key order, whatever the insertion order. For
    /// example, keys inserted as 30, 10, 20 enumerate as 10, 20, 30. Each key appears only once.
    /// </summary>
    public SortedDictionary<uint,ushort> m_oFrequentUsedHeroIDs;
    /// <summary>
    /// A plain list keeps insertion order and may hold duplicate ids, unlike the keys of the map
    /// above.
    /// </summary>
    public List<uint> m_oTopFrequentUsedHeroIDs;
    public uint m_dwTimestamp;

    public PK2V2ResultData()
    {
        m_wSeasonAllCount = 0;
        m_wSeasonWinCount = 0;
        m_wRoundAllCount = 0;
        m_wRoundWinCount = 0;
        m_wSeasonMaxWinStreakCount = 0;
        m_wSeasonCurWinStreakCount = 0;
        m_wRoundChangeHeroCount = 0;
        m_bRoundBaoBoxGot = false;
        m_dwSeasonStartTime = 0;
        m_bHasGiveRankReward = false;
        m_oFrequentUsedHeroIDs = new SortedDictionary<uint, ushort>();
        m_oTopFrequentUsedHeroIDs = new List<uint>();
        m_dwTimestamp = 0;
    }

    public override void Clear()
    {
        m_wSeasonAllCount = 0;
        m_wSeasonWinCount = 0;
        m_wRoundAllCount = 0;
        m_wRoundWinCount = 0;
        m_wSeasonMaxWinStreakCount = 0;
        m_wSeasonCurWinStreakCount = 0;
        m_wRoundChangeHeroCount = 0;
        m_bRoundBaoBoxGot = false;
        m_dwSeasonStartTime = 0;
        m_bHasGiveRankReward = false;
        // Both collections are emptied in place rather than replaced, because UnMarshal fills them
        // through these same references.
        m_oFrequentUsedHeroIDs.Clear();
        m_oTopFrequentUsedHeroIDs.Clear();
        m_dwTimestamp = 0;
    }

    public override CData CreateData()
    {
        return new PK2V2ResultData();
    }

    public override CData Clone()
    {
        // The new instance from CreateData allocates its own map and list, so the clone does not
        // share collections with this record.
        COctetsStream os = new COctetsStream();
        OBBENOR.CData msg = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(msg);

        return msg;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // All thirteen fields go out in declaration order: ten scalars, then the map, the list and
        // finally the timestamp. UnMarshal must mirror this field for field, since any mismatch
        // misreads everything after it. The cast throws InvalidCastException for another stream
        // type.
        COctetsStream key = (COctetsStream)os;
        key.Marshal(m_wSeasonAllCount);
        key.Marshal(m_wSeasonWinCount);
        key.Marshal(m_wRoundAllCount);
        key.Marshal(m_wRoundWinCount);
        key.Marshal(m_wSeasonMaxWinStreakCount);
        key.Marshal(m_wSeasonCurWinStreakCount);
        key.Marshal(m_wRoundChangeHeroCount);
        key.Marshal(m_bRoundBaoBoxGot);
        key.Marshal(m_dwSeasonStartTime);
        key.Marshal(m_bHasGiveRankReward);
        key.Marshal(m_oFrequentUsedHeroIDs);
        key.Marshal(m_oTopFrequentUsedHeroIDs);
        key.Marshal(m_dwTimestamp);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream key = (COctetsStream)os;
        key.UnMarshal(ref m_wSeasonAllCount);
        key.UnMarshal(ref m_wSeasonWinCount);
        key.UnMarshal(ref m_wRoundAllCount);
        key.UnMarshal(ref m_wRoundWinCount);
        key.UnMarshal(ref m_wSeasonMaxWinStreakCount);
        key.UnMarshal(ref m_wSeasonCurWinStreakCount);
        key.UnMarshal(ref m_wRoundChangeHeroCount);
        key.UnMarshal(ref m_bRoundBaoBoxGot);
        key.UnMarshal(ref m_dwSeasonStartTime);
        key.UnMarshal(ref m_bHasGiveRankReward);
        // Both collections are passed without ref, so they are filled in place. They must be
        // non-null, which the constructor guarantees.
        key.UnMarshal(m_oFrequentUsedHeroIDs);
        key.UnMarshal(m_oTopFrequentUsedHeroIDs);
        key.UnMarshal(ref m_dwTimestamp);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder key = (CStringBuilder)sb;
        key.Marshal("PK2V2ResultData{");
        key.Marshal("m_wSeasonAllCount = ");
        key.Marshal(m_wSeasonAllCount);
        key.Marshal(", m_wSeasonWinCount = ");
        key.Marshal(m_wSeasonWinCount);
        key.Marshal(", m_wRoundAllCount = ");
        key.Marshal(m_wRoundAllCount);
        key.Marshal(", m_wRoundWinCount = ");
        key.Marshal(m_wRoundWinCount);
        key.Marshal(", m_wSeasonMaxWinStreakCount = ");
        key.Marshal(m_wSeasonMaxWinStreakCount);
        key.Marshal(", m_wSeasonCurWinStreakCount = ");
        key.Marshal(m_wSeasonCurWinStreakCount);
        key.Marshal(", m_wRoundChangeHeroCount = ");
        key.Marshal(m_wRoundChangeHeroCount);
        key.Marshal(", m_bRoundBaoBoxGot = ");
        key.Marshal(m_bRoundBaoBoxGot);
        key.Marshal(", m_dwSeasonStartTime = ");
        key.Marshal(m_dwSeasonStartTime);
        key.Marshal(", m_bHasGiveRankReward = ");
        key.Marshal(m_bHasGiveRankReward);
        key.Marshal(", m_oFrequentUsedHeroIDs = ");
        // The map and list are handed to the builder whole, so their text form depends on
        // CStringBuilder's overloads for these collection types.
        key.Marshal(m_oFrequentUsedHeroIDs);
        key.Marshal(", m_oTopFrequentUsedHeroIDs = ");
        key.Marshal(m_oTopFrequentUsedHeroIDs);
        key.Marshal(", m_dwTimestamp = ");
        key.Marshal(m_dwTimestamp);
        key.Marshal("}");
        return sb;
    }
}
