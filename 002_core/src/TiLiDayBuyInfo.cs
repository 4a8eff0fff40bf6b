/*
 * Holds eight unsigned daily counters as one serializable record. The constructor and Clear both
 * set every counter to zero. Marshal and UnMarshal write and read the counters on a COctetsStream
 * in one fixed order. Clone copies a record by writing it to a scratch stream and reading it back
 * into a fresh instance from CreateData, and MarshalString renders the counters as text.
 */
using OBBENOR;

public class TiLiDayBuyInfo : CData
{
    public uint m_dwTiLiCount;						// 已购买体力次数
    public uint m_dwYiYuanTiLiCount;				// 已获得的体力次数

    public uint m_dwTaskGotExp;						// 已获得日常任务经验次数
    public uint m_dwTaskGotShenExp;					// 已获得日常任务神经验次数
    public uint m_dwTaskAllExp;						// 总的日常任务经验次数
    public uint m_dwTaskAllShenExp;					// 总的日常任务神经验次数
    public uint m_dwTaskCanBuyExp;					// 可购买日常任务经验次数
    public uint m_dwTaskCanBuyShenExp;				// 可购买日常任务神经验次数

    /// <summary>
    /// Starts every counter at zero, the same state Clear restores, so a new record and a reused,
    /// cleared one begin alike.
    /// </summary>
    public TiLiDayBuyInfo()
    {
        m_dwTiLiCount = 0;
        m_dwYiYuanTiLiCount = 0;
        m_dwTaskGotExp = 0;
        m_dwTaskGotShenExp = 0;
        m_dwTaskAllExp = 0;
        m_dwTaskAllShenExp = 0;
        m_dwTaskCanBuyExp = 0;
        m_dwTaskCanBuyShenExp = 0;
    }

    public override void Clear()
    {
        m_dwTiLiCount = 0;
        m_dwYiYuanTiLiCount = 0;
        m_dwTaskGotExp = 0;
        m_dwTaskGotShenExp = 0;
        m_dwTaskAllExp = 0;
        m_dwTaskAllShenExp = 0;
        m_dwTaskCanBuyExp = 0;
        m_dwTaskCanBuyShenExp = 0;
    }

    public override CData CreateData()
    {
        return new TiLiDayBuyInfo();
    }

    /// <summary>
    /// Copies by a round trip rather than field by field. The new object gets whatever UnMarshal
    /// reads back, so a field added to Marshal but not UnMarshal, or the other way round, shows up
    /// here as wrong or shifted values.
    /// </summary>
    public override CData Clone()
    {
        CData oKey = CreateData();
        COctetsStream oTmpData = new COctetsStream();
        oTmpData.Marshal(this);
        oTmpData.UnMarshal(oKey);
        return oKey;
    }

    /// <summary>
    /// Writes the counters in declaration order, and only values are passed, with no field names.
    /// UnMarshal must therefore read them in this same order and with the same uint types.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_dwTiLiCount);
        o.Marshal(m_dwYiYuanTiLiCount);
        o.Marshal(m_dwTaskGotExp);
        o.Marshal(m_dwTaskGotShenExp);
        o.Marshal(m_dwTaskAllExp);
        o.Marshal(m_dwTaskAllShenExp);
        o.Marshal(m_dwTaskCanBuyExp);
        o.Marshal(m_dwTaskCanBuyShenExp);

        return os;
    }
    /// <summary>
    /// Overwrites each counter in place through ref, in the order Marshal wrote them. The cast
    /// expects a COctetsStream, and any other IOctetsStream throws InvalidCastException.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_dwTiLiCount);
        o.UnMarshal(ref m_dwYiYuanTiLiCount);
        o.UnMarshal(ref m_dwTaskGotExp);
        o.UnMarshal(ref m_dwTaskGotShenExp);
        o.UnMarshal(ref m_dwTaskAllExp);
        o.UnMarshal(ref m_dwTaskAllShenExp);
        o.UnMarshal(ref m_dwTaskCanBuyExp);
        o.UnMarshal(ref m_dwTaskCanBuyShenExp);

        return os;
    }
    /// <summary>
    /// Produces text such as TiLiDayBuyInfo{m_dwTiLiCount = 0, m_dwYiYuanTiLiCount = 0, ...}. Each
    /// label carries its own leading comma, so no separator is left after the last field.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("TiLiDayBuyInfo{");
        o.Marshal("m_dwTiLiCount = ");
        o.Marshal(m_dwTiLiCount);
        o.Marshal(", m_dwYiYuanTiLiCount = ");
        o.Marshal(m_dwYiYuanTiLiCount);
        o.Marshal(", m_dwTaskGotExp = ");
        o.Marshal(m_dwTaskGotExp);
        o.Marshal(", m_dwTaskGotShenExp = ");
        o.Marshal(m_dwTaskGotShenExp);
        o.Marshal(", m_dwTaskAllExp = ");
        o.Marshal(m_dwTaskAllExp);
        o.Marshal(", m_dwTaskAllShenExp = ");
        o.Marshal(m_dwTaskAllShenExp);
        o.Marshal(", m_dwTaskCanBuyExp = ");
        o.Marshal(m_dwTaskCanBuyExp);
        o.Marshal(", m_dwTaskCanBuyShenExp = ");
        o.Marshal(m_dwTaskCanBuyShenExp);
        o.Marshal("}");
        return sb;
    }
}
