/*
 * Holds a sorted set of uint ids and serializes it as a single value. Clone round-trips it through
 * a scratch COctetsStream into a new instance, and Clear empties the same set.
 */
using OBBENOR;

public class UnlockFeatureInfo : CData
{
    /// <summary>
    /// As a set, it leaves its contents unchanged when an id already present is added again, and it
    /// enumerates ids in ascending order.
    /// </summary>
    public SortedSet<uint> m_oGivenIDs;				// 已经发放奖励的记录

    public UnlockFeatureInfo()
    {
        m_oGivenIDs = new SortedSet<uint>();
    }

    public override void Clear()
    {
        m_oGivenIDs.Clear();
    }

    public override CData CreateData()
    {
        return new UnlockFeatureInfo();
    }

    public override CData Clone()
    {
        CData oKey = CreateData();
        COctetsStream oTmpData = new COctetsStream();
        oTmpData.Marshal(this);
        oTmpData.UnMarshal(oKey);
        return oKey;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_oGivenIDs);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(m_oGivenIDs);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("UnlockFeatureInfo{");
        o.Marshal("m_oGivenIDs = ");
        o.Marshal(m_oGivenIDs);
        o.Marshal("}");
        return sb;
    }
}
