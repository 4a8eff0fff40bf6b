/*
 * Holds eleven fields: nine uint values and two bool flags, ending with a timestamp. Marshal and
 * UnMarshal move all eleven through a COctetsStream in declaration order. Clone copies an instance
 * by writing it to a fresh stream and reading it into a new object from CreateData. MarshalString
 * is narrower than the wire format and renders only m_dwTimestamp.
 */
using OBBENOR;

public class TianTiSeasonInfo : CData
{
    public uint m_dwTianTiNian;
    public uint m_dwTianTiSeason;
    public uint m_dwTianTiGameSeq;
    public uint m_dwWinTianTiGameSeq;
    public uint m_dwTianTiScore;
    public uint m_dwMaxTianTiScore;
    /// <summary>
    /// Both flags start false, in the constructor and after Clear.
    /// </summary>
    public bool m_bHasGiveGlobalRankReward;
    public bool m_bHasGiveLocalRankReward;
    public uint m_dwFailCount;
    public uint m_dwWinCount;
    public uint m_dwTimestamp;


    public TianTiSeasonInfo()
    {
        m_dwTianTiNian = 0;
        m_dwTianTiSeason = 0;
        m_dwTianTiGameSeq = 0;
        m_dwWinTianTiGameSeq = 0;
        m_dwTianTiScore = 0;
        m_dwMaxTianTiScore = 0;
        m_bHasGiveGlobalRankReward = false;
        m_bHasGiveLocalRankReward = false;
        m_dwFailCount = 0;
        m_dwWinCount = 0;
        m_dwTimestamp = 0;
    }


    public override void Clear()
    {
        m_dwTianTiNian = 0;
        m_dwTianTiSeason = 0;
        m_dwTianTiGameSeq = 0;
        m_dwWinTianTiGameSeq = 0;
        m_dwTianTiScore = 0;
        m_dwMaxTianTiScore = 0;
        m_bHasGiveGlobalRankReward = false;
        m_bHasGiveLocalRankReward = false;
        m_dwFailCount = 0;
        m_dwWinCount = 0;
        m_dwTimestamp = 0;
    }


    public override CData CreateData()
    {
        return new TianTiSeasonInfo();
    }


    /// <summary>
    /// The copy carries all eleven marshaled fields, including both flags, even though
    /// MarshalString shows only one of them.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oc = new COctetsStream();
        CData other = CreateData();
        oc.Marshal(this);
        oc.UnMarshal(other);
        return other;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oc = (COctetsStream)os;
        oc.Marshal(m_dwTianTiNian);
        oc.Marshal(m_dwTianTiSeason);
        oc.Marshal(m_dwTianTiGameSeq);
        oc.Marshal(m_dwWinTianTiGameSeq);
        oc.Marshal(m_dwTianTiScore);
        oc.Marshal(m_dwMaxTianTiScore);
        // On the wire, the bools sit between the score fields and the counts. UnMarshal reads them
        // at the same position, so moving them in one method only would misalign every later
        // field.
        oc.Marshal(m_bHasGiveGlobalRankReward);
        oc.Marshal(m_bHasGiveLocalRankReward);
        oc.Marshal(m_dwFailCount);
        oc.Marshal(m_dwWinCount);
        oc.Marshal(m_dwTimestamp);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oc = (COctetsStream)os;
        oc.UnMarshal(ref m_dwTianTiNian);
        oc.UnMarshal(ref m_dwTianTiSeason);
        oc.UnMarshal(ref m_dwTianTiGameSeq);
        oc.UnMarshal(ref m_dwWinTianTiGameSeq);
        oc.UnMarshal(ref m_dwTianTiScore);
        oc.UnMarshal(ref m_dwMaxTianTiScore);
        // Read by ref into the bool fields, at the position Marshal wrote them.
        oc.UnMarshal(ref m_bHasGiveGlobalRankReward);
        oc.UnMarshal(ref m_bHasGiveLocalRankReward);
        oc.UnMarshal(ref m_dwFailCount);
        oc.UnMarshal(ref m_dwWinCount);
        oc.UnMarshal(ref m_dwTimestamp);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("TianTiSeasonInfo{");
        // Only the timestamp is rendered; the other ten fields don't appear in the text, so
        // comparing two instances by this string can't tell them apart when only those fields
        // differ.
        osb.Marshal("m_dwTimestamp = ");
        osb.Marshal(m_dwTimestamp);
        osb.Marshal("}");
        return sb;
    }
}
