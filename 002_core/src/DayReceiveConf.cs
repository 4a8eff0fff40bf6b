/*
 * Ties a day number to an item ID, an item count and a Yuanbao amount, stored as a CData record.
 * Marshal and UnMarshal move the four fields through a COctetsStream in the same order. Clone
 * copies through that round trip, and MarshalString prints the fields as name = value pairs.
 */
using OBBENOR;

public class DayReceiveConf : CData
{
    public ushort m_wDay;
    public uint m_dwItemID;
    /// <summary>
    /// The item count is ushort while the ID and Yuanbao are uint, so a count above 65535 cannot be
    /// stored.
    /// </summary>
    public ushort m_wItemCount;
    public uint m_dwYuanbao;

    public DayReceiveConf()
    {
        m_wDay = 0;
        m_dwItemID = 0;
        m_wItemCount = 0;
        m_dwYuanbao = 0;
    }
    public override void Clear()
    {
        m_wDay = 0;
        m_dwItemID = 0;
        m_wItemCount = 0;
        m_dwYuanbao = 0;
    }
    public override CData CreateData()
    {
        return new DayReceiveConf();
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
        buff.Marshal(m_wDay);
        buff.Marshal(m_dwItemID);
        buff.Marshal(m_wItemCount);
        buff.Marshal(m_dwYuanbao);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        // Reads mirror the type sequence Marshal writes: ushort, uint, ushort, uint.
        buff.UnMarshal(ref m_wDay);
        buff.UnMarshal(ref m_dwItemID);
        buff.UnMarshal(ref m_wItemCount);
        buff.UnMarshal(ref m_dwYuanbao);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder rt = (CStringBuilder)sb;
        rt.Marshal("DayReceiveConf{");
        rt.Marshal("m_wDay = ");
        rt.Marshal(m_wDay);
        rt.Marshal(", m_dwItemID = ");
        rt.Marshal(m_dwItemID);
        rt.Marshal(", m_wItemCount = ");
        rt.Marshal(m_wItemCount);
        rt.Marshal(", m_dwYuanbao = ");
        rt.Marshal(m_dwYuanbao);
        rt.Marshal("}");
        return sb;
    }
}
