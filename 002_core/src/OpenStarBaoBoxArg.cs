using OBBENOR;

/// <summary>
/// Request arguments to open a star chest: a chapter, a difficulty and an index.
/// </summary>
public class OpenStarBaoBoxArg : CData
{
    /* members*/	public ushort	m_wChapterID;
    /* members*/	public ushort	m_wDifficult;
    /* members*/	public uint	m_dwIndex;
    /* ctor    */	public OpenStarBaoBoxArg()
    /* ctor    */	{
	        m_wChapterID = 0;
	        m_wDifficult = 0;
	        m_dwIndex = 0;
    /* ctor    */	}
    /* Clear   */	public override void Clear()
    /* Clear   */	{
	        m_wChapterID = 0;
	        m_wDifficult = 0;
	        m_dwIndex = 0;
    /* Clear   */	}
    /* Creat   */	public override CData CreateData()
    /* Creat   */	{
    /* Creat   */		return new OpenStarBaoBoxArg();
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
	        // The chapter and difficulty are ushorts and the index is a uint. Changing any of
	        // these widths changes the request layout.
	        stream.Marshal(m_wChapterID);
	        stream.Marshal(m_wDifficult);
	        stream.Marshal(m_dwIndex);
    /* Marshal */		return os;
    /* Marshal */	}
    /* UnMarsha */	public override IOctetsStream UnMarshal(IOctetsStream os)
    /* UnMarsha */	{
    /* UnMarsha */		COctetsStream stream = (COctetsStream)os;
	        // Same order as Marshal. Swapping the chapter and difficulty reads would compile and
	        // silently switch the two values.
	        stream.UnMarshal(ref m_wChapterID);
	        stream.UnMarshal(ref m_wDifficult);
	        stream.UnMarshal(ref m_dwIndex);
    /* UnMarsha */		return os;
    /* UnMarsha */	}
    /* MarShalSt */	public override IStringBuilder MarshalString(IStringBuilder sb)
    /* MarShalSt */	{
    /* MarShalSt */		CStringBuilder stream = (CStringBuilder)sb;
    /* MarShalSt */		stream.Marshal("OpenStarBaoBoxArg{");
    /* MarShalSt */		stream.Marshal("m_wChapterID = ");
    /* MarShalSt */		stream.Marshal(m_wChapterID);
    /* MarShalSt */		stream.Marshal(", m_wDifficult = ");
    /* MarShalSt */		stream.Marshal(m_wDifficult);
    /* MarShalSt */		stream.Marshal(", m_dwIndex = ");
    /* MarShalSt */		stream.Marshal(m_dwIndex);
    /* MarShalSt */		stream.Marshal("}");
    /* MarShalSt */		return sb;
    /* MarShalSt */	}
};
