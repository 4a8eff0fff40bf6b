/*
 * Describes a daily pay reward setting: an ID, begin and end time strings, two uint values and a
 * list of DailyPayRewardItemCfg entries. Marshal and UnMarshal handle the scalar fields first and
 * the item list last, in matching order. Each list entry is itself a CData with its own
 * serialization. Clone goes through a fresh stream into a new instance, so the copy gets its own
 * list rather than sharing this one.
 */
using OBBENOR;
using System.Collections.Generic;

public class DailyPayRewardCfg : CData
{
    public uint m_dwID;
    public string m_strBeginTime;
    public string m_strEndTime;
    public uint m_dwDurationTime;
    public uint m_dwOnlineTime;
    public List<DailyPayRewardItemCfg> m_oRewardItems;

    public DailyPayRewardCfg()
    {
        m_dwID = 0;
        m_strBeginTime = "";
        m_strEndTime = "";
        m_dwDurationTime = 0;
        m_dwOnlineTime = 0;
        // The list is created here and never reassigned. Clear empties it in place, and UnMarshal
        // fills it through the reference rather than by ref, so it must already exist.
        m_oRewardItems = new List<DailyPayRewardItemCfg>();
    }
    public override void Clear()
    {
        m_dwID = 0;
        m_strBeginTime = "";
        m_strEndTime = "";
        m_dwDurationTime = 0;
        m_dwOnlineTime = 0;
        m_oRewardItems.Clear();
    }
    public override CData CreateData()
    {
        return new DailyPayRewardCfg();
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
        buff.Marshal(m_dwID);
        buff.Marshal(m_strBeginTime);
        buff.Marshal(m_strEndTime);
        buff.Marshal(m_dwDurationTime);
        buff.Marshal(m_dwOnlineTime);
        // The list goes last, after all scalar fields, in the same position UnMarshal reads it
        // from.
        buff.Marshal(m_oRewardItems);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        buff.UnMarshal(ref m_dwID);
        buff.UnMarshal(ref m_strBeginTime);
        buff.UnMarshal(ref m_strEndTime);
        buff.UnMarshal(ref m_dwDurationTime);
        buff.UnMarshal(ref m_dwOnlineTime);
        buff.UnMarshal(m_oRewardItems);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder rt = (CStringBuilder)sb;
        rt.Marshal("DailyPayRewardCfg{");
        rt.Marshal("m_dwID = ");
        rt.Marshal(m_dwID);
        rt.Marshal(", m_strBeginTime = ");
        rt.Marshal(m_strBeginTime);
        rt.Marshal(", m_strEndTime = ");
        rt.Marshal(m_strEndTime);
        rt.Marshal(", m_dwDurationTime = ");
        rt.Marshal(m_dwDurationTime);
        rt.Marshal(", m_dwOnlineTime = ");
        rt.Marshal(m_dwOnlineTime);
        rt.Marshal(", m_oRewardItems = ");
        rt.Marshal(m_oRewardItems);
        rt.Marshal("}");
        return sb;
    }
}
