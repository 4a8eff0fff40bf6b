/*
 * Records a current chapter ID and an index within that chapter as two ushort values, wrapped as a
 * CData so they can go through a COctetsStream, be cloned and be printed. The constructor and
 * Clear both reset the values to zero.
 */
using OBBENOR;

public class CurChapterInfo : CData
{
    public ushort m_wCurChapterID;
    public ushort m_wCurrentIndexInChapter;

    public CurChapterInfo()
    {
        m_wCurChapterID = 0;
        m_wCurrentIndexInChapter = 0;
    }
    public override void Clear()
    {
        m_wCurChapterID = 0;
        m_wCurrentIndexInChapter = 0;
    }
    public override CData CreateData()
    {
        return new CurChapterInfo();
    }
    public override CData Clone()
    {
        // Clone round-trips through a new stream, so the copy is a separate object holding the
        // same two values.
        COctetsStream buff = new COctetsStream();
        CData targetObj = CreateData();
        buff.Marshal((CData)this);
        buff.UnMarshal(targetObj);

        return targetObj;		
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        buff.Marshal(m_wCurChapterID);
        buff.Marshal(m_wCurrentIndexInChapter);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        // Chapter ID is read before the index, matching Marshal. Both fields are ushort, so
        // swapping these reads would silently exchange the values.
        buff.UnMarshal(ref m_wCurChapterID);
        buff.UnMarshal(ref m_wCurrentIndexInChapter);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder rt = (CStringBuilder)sb;
        rt.Marshal("CurChapterInfo{");
        rt.Marshal("m_wCurChapterID = ");
        rt.Marshal(m_wCurChapterID);
        rt.Marshal(", m_wCurrentIndexInChapter = ");
        rt.Marshal(m_wCurrentIndexInChapter);
        rt.Marshal("}");
        return sb;
    }
}
