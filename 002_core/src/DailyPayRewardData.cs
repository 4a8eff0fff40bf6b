/*
 * Keeps a start time, a start level and a flag for whether the reward was taken, as a CData record
 * serialized field by field to a COctetsStream and printed by MarshalString. The constructor and
 * Clear set the same zero and false defaults, so a cleared record looks the same as a new one.
 */
using OBBENOR;

public class DailyPayRewardData : CData
{
    public uint m_dwStartTime;
    public uint m_dwStartLevel;
    public bool m_bHasGotReward;

    public DailyPayRewardData()
    {
        m_dwStartTime = 0;
        m_dwStartLevel = 0;
        m_bHasGotReward = false;
    }
    public override void Clear()
    {
        m_dwStartTime = 0;
        m_dwStartLevel = 0;
        m_bHasGotReward = false;
    }
    public override CData CreateData()
    {
        return new DailyPayRewardData();
    }
    public override CData Clone()
    {
        COctetsStream buff = new COctetsStream();
        CData targetObj = CreateData();
        buff.Marshal((CData)this);
        buff.UnMarshal(targetObj);

        return targetObj;		
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        buff.Marshal(m_dwStartTime);
        buff.Marshal(m_dwStartLevel);
        // The bool flag is written last and UnMarshal reads it last too. A new field must be added
        // at the same spot in both methods.
        buff.Marshal(m_bHasGotReward);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        buff.UnMarshal(ref m_dwStartTime);
        buff.UnMarshal(ref m_dwStartLevel);
        buff.UnMarshal(ref m_bHasGotReward);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder rt = (CStringBuilder)sb;
        rt.Marshal("DailyPayRewardData{");
        rt.Marshal("m_dwStartTime = ");
        rt.Marshal(m_dwStartTime);
        rt.Marshal(", m_dwStartLevel = ");
        rt.Marshal(m_dwStartLevel);
        rt.Marshal(", m_bHasGotReward = ");
        rt.Marshal(m_bHasGotReward);
        rt.Marshal("}");
        return sb;
    }
}
