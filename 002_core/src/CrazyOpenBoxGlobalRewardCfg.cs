/*
 * Holds an open-box count and a drop ID as a CData record that can be written to and read from a
 * COctetsStream, copied, and printed as text. Marshal and UnMarshal walk the two fields in the
 * same order. Clone reuses that round trip to produce an independent copy.
 */
using OBBENOR;

public class CrazyOpenBoxGlobalRewardCfg : CData
{
    public uint m_dwOpenBoxCount;
    public int m_nDropID;

    public CrazyOpenBoxGlobalRewardCfg()
    {
        m_dwOpenBoxCount = 0;
        m_nDropID = 0;
    }
    public override void Clear()
    {
        m_dwOpenBoxCount = 0;
        m_nDropID = 0;
    }
    public override CData CreateData()
    {
        return new CrazyOpenBoxGlobalRewardCfg();
    }
    public override CData Clone()
    {
        COctetsStream buff = new COctetsStream();
        CData targetObj = CreateData();
        // Clone writes this object into a fresh stream and reads it straight back into the new
        // instance from CreateData, so the copy shares no state with the original.
        buff.Marshal((CData)this);
        buff.UnMarshal(targetObj);

        return targetObj;		
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        buff.Marshal(m_dwOpenBoxCount);
        buff.Marshal(m_nDropID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        buff.UnMarshal(ref m_dwOpenBoxCount);
        buff.UnMarshal(ref m_nDropID);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder rt = (CStringBuilder)sb;
        rt.Marshal("CrazyOpenBoxGlobalRewardCfg{");
        rt.Marshal("m_dwOpenBoxCount = ");
        rt.Marshal(m_dwOpenBoxCount);
        rt.Marshal(", m_nDropID = ");
        rt.Marshal(m_nDropID);
        rt.Marshal("}");
        return sb;
    }
}
