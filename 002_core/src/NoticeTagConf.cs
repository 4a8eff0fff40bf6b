/*
 * Holds a tag number and two ENoticeType values and converts them to and from a COctetsStream.
 * Clone makes its copy by marshaling this object into a new stream and unmarshaling into the fresh
 * instance that CreateData returns, so any field left out of Marshal or UnMarshal is lost in the
 * copy. Marshal and UnMarshal must handle the fields in the same order, and Clear must reset them
 * to the constructor's values.
 */
using OBBENOR;

public class NoticeTagConf : CData
{
    /* members*/	public ushort	m_wTagID;
    /* members*/	public ENoticeType	m_eNoticeType;
    /* members*/	public ENoticeType	m_eParentNoticeType;
    /* ctor    */	public NoticeTagConf()
    /* ctor    */	{
	        m_wTagID = 0;
	        // Both enum fields start at NOTICE_TYPE_ROOT, and Clear sets the same defaults, so a
	        // cleared object matches a newly built one.
	        m_eNoticeType = ENoticeType.NOTICE_TYPE_ROOT;
	        m_eParentNoticeType = ENoticeType.NOTICE_TYPE_ROOT;
    /* ctor    */	}
    /* Clear   */	public override void Clear()
    /* Clear   */	{
	        m_wTagID = 0;
	        m_eNoticeType = ENoticeType.NOTICE_TYPE_ROOT;
	        m_eParentNoticeType = ENoticeType.NOTICE_TYPE_ROOT;
    /* Clear   */	}
    /* Creat   */	public override CData CreateData()
    /* Creat   */	{
    /* Creat   */		return new NoticeTagConf();
    /* Creat   */	}
    /* Clone   */	public override CData Clone()
    /* Clone   */	{
    /* Clone   */		COctetsStream os = new COctetsStream();
    /* Clone   */		CData data = CreateData();
    /* Clone   */		os.Marshal(this);
    /* Clone   */		os.UnMarshal(data);
    /* Clone   */		return data;	
    /* Clone   */	}
    /* Marshal */	public override IOctetsStream Marshal(IOctetsStream os)
    /* Marshal */	{
    /* Marshal */		COctetsStream stream = (COctetsStream)os;
	        // The write order is tag, notice type, parent type, and UnMarshal reads back in
	        // exactly this order. Reordering only one side shifts every later field.
	        stream.Marshal(m_wTagID);
	        stream.Marshal(m_eNoticeType);
	        stream.Marshal(m_eParentNoticeType);
    /* Marshal */		return os;
    /* Marshal */	}
    /* UnMarsha */	public override IOctetsStream UnMarshal(IOctetsStream os)
    /* UnMarsha */	{
    /* UnMarsha */		COctetsStream stream = (COctetsStream)os;
	        stream.UnMarshal(ref m_wTagID);
	        stream.UnMarshal(ref m_eNoticeType);
	        stream.UnMarshal(ref m_eParentNoticeType);
    /* UnMarsha */		return os;
    /* UnMarsha */	}
    /* MarShalSt */	public override IStringBuilder MarshalString(IStringBuilder sb)
    /* MarShalSt */	{
    /* MarShalSt */		CStringBuilder stream = (CStringBuilder)sb;
    /* MarShalSt */		stream.Marshal("NoticeTagConf{");
    /* MarShalSt */		stream.Marshal("m_wTagID = ");
    /* MarShalSt */		stream.Marshal(m_wTagID);
    /* MarShalSt */		stream.Marshal(", m_eNoticeType = ");
    /* MarShalSt */		stream.Marshal(m_eNoticeType.ToString());
    /* MarShalSt */		stream.Marshal(", m_eParentNoticeType = ");
    /* MarShalSt */		stream.Marshal(m_eParentNoticeType.ToString());
    /* MarShalSt */		stream.Marshal("}");
    /* MarShalSt */		return sb;
    /* MarShalSt */	}
};
