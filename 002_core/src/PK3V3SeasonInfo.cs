/*
 * Tracks one account's season standing: the m_dwPK3V3Nian and season counters, game sequence
 * numbers, current and best score, win and loss counts, and whether the global and local rank
 * rewards were given. It also holds a flag plus a start time for a match whose outcome is unknown.
 * As in the sibling records, the constructor and Clear set the same zero and false defaults.
 * Marshal and UnMarshal share one field order, and Clone round-trips through a COctetsStream.
 */
using OBBENOR;
public class PK3V3SeasonInfo : CData {
    // Attributes.
    public uint m_dwPK3V3Nian;
    public uint m_dwPK3V3Season;
    public uint m_dwPK3V3GameSeq;
    public uint m_dwWinPK3V3GameSeq;
    public uint m_dwPK3V3Score;
    public uint m_dwMaxPK3V3Score;
    /// <summary>
    /// The two rank rewards have separate flags, so one can be marked as given without the other.
    /// </summary>
    public bool m_bHasGiveGlobalRankReward;
    public bool m_bHasGiveLocalRankReward;
    public uint m_dwFailCount;
    public uint m_dwWinCount;
    public bool m_bIsNoFinish; // 没有收到过应答或者发送请求超时最终导致结果未知
    /// <summary>
    /// Read together with m_bIsNoFinish; the constructor and Clear reset both, to false and 0.
    /// </summary>
    public uint m_dwLastPKStartTime; // 结果未知的战场开始时间
    public uint m_dwTimestamp;

    // Members.
    public PK3V3SeasonInfo() {
        m_dwPK3V3Nian = 0;
        m_dwPK3V3Season = 0;
        m_dwPK3V3GameSeq = 0;
        m_dwWinPK3V3GameSeq = 0;
        m_dwPK3V3Score = 0;
        m_dwMaxPK3V3Score = 0;
        m_bHasGiveGlobalRankReward = false;
        m_bHasGiveLocalRankReward = false;
        m_dwFailCount = 0;
        m_dwWinCount = 0;
        m_bIsNoFinish = false;
        m_dwLastPKStartTime = 0;
        m_dwTimestamp = 0;
    }

    public override void Clear() {
        m_dwPK3V3Nian = 0;
        m_dwPK3V3Season = 0;
        m_dwPK3V3GameSeq = 0;
        m_dwWinPK3V3GameSeq = 0;
        m_dwPK3V3Score = 0;
        m_dwMaxPK3V3Score = 0;
        m_bHasGiveGlobalRankReward = false;
        m_bHasGiveLocalRankReward = false;
        m_dwFailCount = 0;
        m_dwWinCount = 0;
        m_bIsNoFinish = false;
        m_dwLastPKStartTime = 0;
        m_dwTimestamp = 0;
    }

    public override CData CreateData() {
        return new PK3V3SeasonInfo();
    }

    public override CData Clone() {
        var os = new COctetsStream();
        var value = CreateData();
        os.Marshal(this);
        os.UnMarshal(value);
        return value;
    }

    public override IOctetsStream Marshal(IOctetsStream os_) {
        var os = (COctetsStream)os_;
        os.Marshal(m_dwPK3V3Nian);
        os.Marshal(m_dwPK3V3Season);
        os.Marshal(m_dwPK3V3GameSeq);
        os.Marshal(m_dwWinPK3V3GameSeq);
        os.Marshal(m_dwPK3V3Score);
        os.Marshal(m_dwMaxPK3V3Score);
        // Bools sit in the stream between uint fields, so their encoded size shifts the offset of
        // every later field; keep Marshal and UnMarshal in step.
        os.Marshal(m_bHasGiveGlobalRankReward);
        os.Marshal(m_bHasGiveLocalRankReward);
        os.Marshal(m_dwFailCount);
        os.Marshal(m_dwWinCount);
        os.Marshal(m_bIsNoFinish);
        os.Marshal(m_dwLastPKStartTime);
        os.Marshal(m_dwTimestamp);
        return os_;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_) {
        var os = (COctetsStream)os_;
        os.UnMarshal(ref m_dwPK3V3Nian);
        os.UnMarshal(ref m_dwPK3V3Season);
        os.UnMarshal(ref m_dwPK3V3GameSeq);
        os.UnMarshal(ref m_dwWinPK3V3GameSeq);
        os.UnMarshal(ref m_dwPK3V3Score);
        os.UnMarshal(ref m_dwMaxPK3V3Score);
        os.UnMarshal(ref m_bHasGiveGlobalRankReward);
        os.UnMarshal(ref m_bHasGiveLocalRankReward);
        os.UnMarshal(ref m_dwFailCount);
        os.UnMarshal(ref m_dwWinCount);
        os.UnMarshal(ref m_bIsNoFinish);
        os.UnMarshal(ref m_dwLastPKStartTime);
        os.UnMarshal(ref m_dwTimestamp);
        return os_;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb_) {
        var sb = (CStringBuilder)(sb_);
        // Only m_bIsNoFinish, m_dwLastPKStartTime and m_dwTimestamp appear in this text; the
        // scores, counts and reward flags are not printed.
        sb.Marshal("PK3V3SeasonInfo{");
        sb.Marshal("m_bIsNoFinish = ");
        sb.Marshal(m_bIsNoFinish);
        sb.Marshal(", m_dwLastPKStartTime = ");
        sb.Marshal(m_dwLastPKStartTime);
        sb.Marshal(", m_dwTimestamp = ");
        sb.Marshal(m_dwTimestamp);
        sb.Marshal("}");
        return sb_;
    }
};
