/*
 * Holds one record of PK2V2 tuning values and moves it through the shared CData contract. The
 * constructor and Clear zero every field. Marshal and UnMarshal write and read the fields in one
 * fixed order through a COctetsStream. Clone round-trips the record through a fresh stream, and
 * MarshalString renders it as text for logs. The number after the colon in each field comment is
 * never applied by this code: every field starts at zero and gets a real value only from
 * UnMarshal.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Derives from CData so it can be created, cleared, cloned and serialized through the same virtual
/// methods as the other records. This class assigns the list, map and vector fields only in the
/// constructor, so each instance keeps its own collection objects for its whole life.
/// </summary>
public class GlobalPK2V2Cfg : CData
{
    public uint m_dwID; //pk2v2配置项id:0
    public float m_fWinFactor; //胜利得分因子:1.0
    public uint m_dwWinThreshold; //胜利得分阈值:100
    public float m_fWinStreakFactor; //连胜得分因子:0.5
    public uint m_dwWinStreakThreshold; //连胜得分阈值:10
    public float m_fLoseStreakFactor; //连败得分因子:0.5
    public uint m_dwLoseStreakThreshold; //连败扣分阈值:10
    /// <summary>
    /// Nothing here checks that factors 2, 3 and 4 rise in order or that factor 1 sits above them.
    /// Any such ordering is left to whatever code reads these values.
    /// </summary>
    public float m_fTolerateFactor1; //容忍度因子1, 时间/单次容忍匹配时间 < 系数一:0.88
    public float m_fTolerateFactor2; //容忍度因子2, 时间/单次容忍匹配时间 >= 系数2:0.2
    public float m_fTolerateFactor3; //容忍度因子3, 时间/单次容忍匹配时间 >= 系数3:0.4
    public float m_fTolerateFactor4; //容忍度因子4, 时间/单次容忍匹配时间 >= 系数4:0.6
    public uint m_dwInitMatchScore; //初始匹配得分:90
    public uint m_dwBattleDelta; //胜负差距分值:60
    public uint m_dwBattleFirstDelta; //对战时,固定差距分值:150
    public uint m_dwBattleIntervalTime; //对战时,每多少秒增加差距50:60
    /// <summary>
    /// Both maximum match times are whole seconds in a uint, so they cannot hold a negative limit.
    /// The largest value they can hold is 4294967295.
    /// </summary>
    public uint m_dwMaxMatchSingleTime; //最大匹配单人战时间,秒:86400
    public uint m_dwMaxMatchDoubleTime; //最大匹配双人战时间,秒:86400
    public uint m_dwQueueMatchedAckTime; //匹配成功后，确认时间，秒:60
    /// <summary>
    /// Each entry is kept as a raw string, so any parsing of the time range happens outside this
    /// class. The list is empty after construction or Clear.
    /// </summary>
    public List<string> m_oEveryDayOpenTime; //开启时间段:13:00:00-13:05:00
    public uint m_dwMaxDaiBiCountToday; //每天最大参加次数:30
    /// <summary>
    /// SortedDictionary keeps its uint keys in ascending numeric order, so anything that enumerates
    /// this map sees the entries sorted by key whatever order they were loaded in. The map holds at
    /// most one rate for each key.
    /// </summary>
    public SortedDictionary<uint, double> m_oFailDecreaseScoreRate; //战斗失败后在【双败表】中配置的跌分几率:50:0:0:1:1.0
    /// <summary>
    /// These four score settings are signed ints rather than uint, so a configuration can hold
    /// negative values here. Nothing in this class checks that m_nMinWinScore is not above
    /// m_nMaxWinScore.
    /// </summary>
    public int m_nWinScoreDivXiShu; //胜场积分除法系数:30
    public int m_nWinScoreAddXiShu; //胜场积分增加系数:9734
    public int m_nMinWinScore; //最小胜场积分:10
    public int m_nMaxWinScore; //最大胜场积分:100
    public uint m_dwInitScore; //段位分初始化积分:2500
    public uint m_dwLevelLimit; //玩家等级限制:1
    public uint m_dwRankRewardPlayerCount; //发奖励的人数:10
    public uint m_dwMaxTolerateNum; //最大积累关注数量:50
    public uint m_dwPK2V2MapID; //双排挑战赛所在地图ID:42
    public uint m_dwBuffNpcID; //buff-npcid:0
    /// <summary>
    /// UnMarshal fills this vector in place and Clear resets it through its own Clear. Both of
    /// those paths need the field to stay non-null.
    /// </summary>
    public FloatVector3 m_oBuffNpcPos; //buff-npcid-座标:0.0:0.0:0.0
    public float m_fTwoTeamFactor; //组队系数:1.0

    public GlobalPK2V2Cfg()
    {
        // Scalars start at zero and the list, map and vector start empty. They must be created
        // here because UnMarshal and Clear work on the existing instances rather than allocating
        // new ones.
        m_dwID = 0U;
        m_fWinFactor = 0.0F;
        m_dwWinThreshold = 0U;
        m_fWinStreakFactor = 0.0F;
        m_dwWinStreakThreshold = 0U;
        m_fLoseStreakFactor = 0.0F;
        m_dwLoseStreakThreshold = 0U;
        m_fTolerateFactor1 = 0.0F;
        m_fTolerateFactor2 = 0.0F;
        m_fTolerateFactor3 = 0.0F;
        m_fTolerateFactor4 = 0.0F;
        m_dwInitMatchScore = 0U;
        m_dwBattleDelta = 0U;
        m_dwBattleFirstDelta = 0U;
        m_dwBattleIntervalTime = 0U;
        m_dwMaxMatchSingleTime = 0U;
        m_dwMaxMatchDoubleTime = 0U;
        m_dwQueueMatchedAckTime = 0U;
        m_oEveryDayOpenTime = new List<string>();
        m_dwMaxDaiBiCountToday = 0U;
        m_oFailDecreaseScoreRate = new SortedDictionary<uint, double>();
        m_nWinScoreDivXiShu = 0;
        m_nWinScoreAddXiShu = 0;
        m_nMinWinScore = 0;
        m_nMaxWinScore = 0;
        m_dwInitScore = 0U;
        m_dwLevelLimit = 0U;
        m_dwRankRewardPlayerCount = 0U;
        m_dwMaxTolerateNum = 0U;
        m_dwPK2V2MapID = 0U;
        m_dwBuffNpcID = 0U;
        m_oBuffNpcPos = new FloatVector3();
        m_fTwoTeamFactor = 0.0F;
    }

    /// <summary>
    /// Resets the record in place so it can be reused. Scalars go to zero, the list and map are
    /// emptied, and the vector is cleared through its own Clear. Any reference held elsewhere to
    /// these objects stays valid but now sees empty contents.
    /// </summary>
    public override void Clear()
    {
        m_dwID = 0;
        m_fWinFactor = 0;
        m_dwWinThreshold = 0;
        m_fWinStreakFactor = 0;
        m_dwWinStreakThreshold = 0;
        m_fLoseStreakFactor = 0;
        m_dwLoseStreakThreshold = 0;
        m_fTolerateFactor1 = 0;
        m_fTolerateFactor2 = 0;
        m_fTolerateFactor3 = 0;
        m_fTolerateFactor4 = 0;
        m_dwInitMatchScore = 0;
        m_dwBattleDelta = 0;
        m_dwBattleFirstDelta = 0;
        m_dwBattleIntervalTime = 0;
        m_dwMaxMatchSingleTime = 0;
        m_dwMaxMatchDoubleTime = 0;
        m_dwQueueMatchedAckTime = 0;
        m_oEveryDayOpenTime.Clear();
        m_dwMaxDaiBiCountToday = 0;
        m_oFailDecreaseScoreRate.Clear();
        m_nWinScoreDivXiShu = 0;
        m_nWinScoreAddXiShu = 0;
        m_nMinWinScore = 0;
        m_nMaxWinScore = 0;
        m_dwInitScore = 0;
        m_dwLevelLimit = 0;
        m_dwRankRewardPlayerCount = 0;
        m_dwMaxTolerateNum = 0;
        m_dwPK2V2MapID = 0;
        m_dwBuffNpcID = 0;
        m_oBuffNpcPos.Clear();
        m_fTwoTeamFactor = 0;
    }

    // override
    public override CData CreateData()
    {
        // Returns a blank instance of the same type. Clone relies on this so that the copy gets
        // its own list, map and vector from the constructor.
        return new GlobalPK2V2Cfg();
    }

    /// <summary>
    /// Copies by serializing this record into a new stream and reading it back into a blank
    /// instance. The copy therefore matches the source only in the fields that both Marshal and
    /// UnMarshal carry.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        // Marshal must run before UnMarshal, because the second call reads the bytes that the
        // first one wrote into the same stream.
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    // codec
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast means only a COctetsStream works here. Passing any other IOctetsStream
        // implementation makes the cast throw InvalidCastException.
        COctetsStream os2 = (COctetsStream)os;
        // This sequence is the byte layout. A new field must go at the same position here and in
        // UnMarshal, or every later field is read from the wrong place. For example, swapping
        // m_dwWinThreshold and m_fWinStreakFactor in just one method would load each value into
        // the other's slot.
        os2.Marshal(m_dwID);
        os2.Marshal(m_fWinFactor);
        os2.Marshal(m_dwWinThreshold);
        os2.Marshal(m_fWinStreakFactor);
        os2.Marshal(m_dwWinStreakThreshold);
        os2.Marshal(m_fLoseStreakFactor);
        os2.Marshal(m_dwLoseStreakThreshold);
        os2.Marshal(m_fTolerateFactor1);
        os2.Marshal(m_fTolerateFactor2);
        os2.Marshal(m_fTolerateFactor3);
        os2.Marshal(m_fTolerateFactor4);
        os2.Marshal(m_dwInitMatchScore);
        os2.Marshal(m_dwBattleDelta);
        os2.Marshal(m_dwBattleFirstDelta);
        os2.Marshal(m_dwBattleIntervalTime);
        os2.Marshal(m_dwMaxMatchSingleTime);
        os2.Marshal(m_dwMaxMatchDoubleTime);
        os2.Marshal(m_dwQueueMatchedAckTime);
        os2.Marshal(m_oEveryDayOpenTime);
        os2.Marshal(m_dwMaxDaiBiCountToday);
        os2.Marshal(m_oFailDecreaseScoreRate);
        os2.Marshal(m_nWinScoreDivXiShu);
        os2.Marshal(m_nWinScoreAddXiShu);
        os2.Marshal(m_nMinWinScore);
        os2.Marshal(m_nMaxWinScore);
        os2.Marshal(m_dwInitScore);
        os2.Marshal(m_dwLevelLimit);
        os2.Marshal(m_dwRankRewardPlayerCount);
        os2.Marshal(m_dwMaxTolerateNum);
        os2.Marshal(m_dwPK2V2MapID);
        os2.Marshal(m_dwBuffNpcID);
        os2.Marshal(m_oBuffNpcPos);
        os2.Marshal(m_fTwoTeamFactor);
        return os;
    }

    /// <summary>
    /// Reads the fields in exactly the Marshal order. Scalars are passed by ref and overwritten,
    /// while the list, map and vector are passed as existing objects and filled in place.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os2 = (COctetsStream)os;
        os2.UnMarshal(ref m_dwID);
        os2.UnMarshal(ref m_fWinFactor);
        os2.UnMarshal(ref m_dwWinThreshold);
        os2.UnMarshal(ref m_fWinStreakFactor);
        os2.UnMarshal(ref m_dwWinStreakThreshold);
        os2.UnMarshal(ref m_fLoseStreakFactor);
        os2.UnMarshal(ref m_dwLoseStreakThreshold);
        os2.UnMarshal(ref m_fTolerateFactor1);
        os2.UnMarshal(ref m_fTolerateFactor2);
        os2.UnMarshal(ref m_fTolerateFactor3);
        os2.UnMarshal(ref m_fTolerateFactor4);
        os2.UnMarshal(ref m_dwInitMatchScore);
        os2.UnMarshal(ref m_dwBattleDelta);
        os2.UnMarshal(ref m_dwBattleFirstDelta);
        os2.UnMarshal(ref m_dwBattleIntervalTime);
        os2.UnMarshal(ref m_dwMaxMatchSingleTime);
        os2.UnMarshal(ref m_dwMaxMatchDoubleTime);
        os2.UnMarshal(ref m_dwQueueMatchedAckTime);
        // This call has no ref, so the list must already exist; the constructor makes sure it
        // does.
        os2.UnMarshal(m_oEveryDayOpenTime);
        os2.UnMarshal(ref m_dwMaxDaiBiCountToday);
        os2.UnMarshal(m_oFailDecreaseScoreRate);
        os2.UnMarshal(ref m_nWinScoreDivXiShu);
        os2.UnMarshal(ref m_nWinScoreAddXiShu);
        os2.UnMarshal(ref m_nMinWinScore);
        os2.UnMarshal(ref m_nMaxWinScore);
        os2.UnMarshal(ref m_dwInitScore);
        os2.UnMarshal(ref m_dwLevelLimit);
        os2.UnMarshal(ref m_dwRankRewardPlayerCount);
        os2.UnMarshal(ref m_dwMaxTolerateNum);
        os2.UnMarshal(ref m_dwPK2V2MapID);
        os2.UnMarshal(ref m_dwBuffNpcID);
        os2.UnMarshal(m_oBuffNpcPos);
        os2.UnMarshal(ref m_fTwoTeamFactor);
        return os;
    }

    /// <summary>
    /// Appends a readable form such as GlobalPK2V2Cfg{m_dwID = ..., m_fWinFactor = ..., ...} to the
    /// builder. It is separate from the binary codec, so changing it does not affect the wire
    /// layout.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder sb2 = (CStringBuilder)sb;
        sb2.Marshal("GlobalPK2V2Cfg{");
        sb2.Marshal("m_dwID = ");
        sb2.Marshal(m_dwID);
        sb2.Marshal(", m_fWinFactor = ");
        sb2.Marshal(m_fWinFactor);
        sb2.Marshal(", m_dwWinThreshold = ");
        sb2.Marshal(m_dwWinThreshold);
        sb2.Marshal(", m_fWinStreakFactor = ");
        sb2.Marshal(m_fWinStreakFactor);
        sb2.Marshal(", m_dwWinStreakThreshold = ");
        sb2.Marshal(m_dwWinStreakThreshold);
        sb2.Marshal(", m_fLoseStreakFactor = ");
        sb2.Marshal(m_fLoseStreakFactor);
        sb2.Marshal(", m_dwLoseStreakThreshold = ");
        sb2.Marshal(m_dwLoseStreakThreshold);
        sb2.Marshal(", m_fTolerateFactor1 = ");
        sb2.Marshal(m_fTolerateFactor1);
        sb2.Marshal(", m_fTolerateFactor2 = ");
        sb2.Marshal(m_fTolerateFactor2);
        sb2.Marshal(", m_fTolerateFactor3 = ");
        sb2.Marshal(m_fTolerateFactor3);
        sb2.Marshal(", m_fTolerateFactor4 = ");
        sb2.Marshal(m_fTolerateFactor4);
        sb2.Marshal(", m_dwInitMatchScore = ");
        sb2.Marshal(m_dwInitMatchScore);
        sb2.Marshal(", m_dwBattleDelta = ");
        sb2.Marshal(m_dwBattleDelta);
        sb2.Marshal(", m_dwBattleFirstDelta = ");
        sb2.Marshal(m_dwBattleFirstDelta);
        sb2.Marshal(", m_dwBattleIntervalTime = ");
        sb2.Marshal(m_dwBattleIntervalTime);
        sb2.Marshal(", m_dwMaxMatchSingleTime = ");
        sb2.Marshal(m_dwMaxMatchSingleTime);
        sb2.Marshal(", m_dwMaxMatchDoubleTime = ");
        sb2.Marshal(m_dwMaxMatchDoubleTime);
        sb2.Marshal(", m_dwQueueMatchedAckTime = ");
        sb2.Marshal(m_dwQueueMatchedAckTime);
        sb2.Marshal(", m_oEveryDayOpenTime = ");
        sb2.Marshal(m_oEveryDayOpenTime);
        sb2.Marshal(", m_dwMaxDaiBiCountToday = ");
        sb2.Marshal(m_dwMaxDaiBiCountToday);
        sb2.Marshal(", m_oFailDecreaseScoreRate = ");
        sb2.Marshal(m_oFailDecreaseScoreRate);
        sb2.Marshal(", m_nWinScoreDivXiShu = ");
        sb2.Marshal(m_nWinScoreDivXiShu);
        sb2.Marshal(", m_nWinScoreAddXiShu = ");
        sb2.Marshal(m_nWinScoreAddXiShu);
        sb2.Marshal(", m_nMinWinScore = ");
        sb2.Marshal(m_nMinWinScore);
        sb2.Marshal(", m_nMaxWinScore = ");
        sb2.Marshal(m_nMaxWinScore);
        sb2.Marshal(", m_dwInitScore = ");
        sb2.Marshal(m_dwInitScore);
        sb2.Marshal(", m_dwLevelLimit = ");
        sb2.Marshal(m_dwLevelLimit);
        sb2.Marshal(", m_dwRankRewardPlayerCount = ");
        sb2.Marshal(m_dwRankRewardPlayerCount);
        sb2.Marshal(", m_dwMaxTolerateNum = ");
        sb2.Marshal(m_dwMaxTolerateNum);
        sb2.Marshal(", m_dwPK2V2MapID = ");
        sb2.Marshal(m_dwPK2V2MapID);
        sb2.Marshal(", m_dwBuffNpcID = ");
        sb2.Marshal(m_dwBuffNpcID);
        sb2.Marshal(", m_oBuffNpcPos = ");
        sb2.Marshal(m_oBuffNpcPos);
        sb2.Marshal(", m_fTwoTeamFactor = ");
        sb2.Marshal(m_fTwoTeamFactor);
        sb2.Marshal("}");
        // Returns the same builder it was given, so a caller can keep appending after the closing
        // brace.
        return sb2;
    }
}
