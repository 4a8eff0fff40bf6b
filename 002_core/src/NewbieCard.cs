using OBBENOR;

/// <summary>
/// Per-player record of beginner card use, with total and today's counts and a use time. Clone
/// copies it by writing it to a fresh stream and reading it back into a new instance.
/// </summary>
public class NewbieCard : CData
{
    /* members*/	public ushort	m_wUsedCountTotal;
    /* members*/	public ushort	m_wUsedCountToday;
    /* members*/	public uint	m_dwUseTime;
    /* ctor    */	public NewbieCard()
    /* ctor    */	{
	        // Constructor and Clear must set the same defaults, so a cleared record equals a new
	        // one.
	        m_wUsedCountTotal = 0;
	        m_wUsedCountToday = 0;
	        m_dwUseTime = 0;
    /* ctor    */	}
    /* Clear   */	public override void Clear()
    /* Clear   */	{
	        m_wUsedCountTotal = 0;
	        m_wUsedCountToday = 0;
	        m_dwUseTime = 0;
    /* Clear   */	}
    /* Creat   */	public override CData CreateData()
    /* Creat   */	{
    /* Creat   */		return new NewbieCard();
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
	        // Write order is the wire layout and must match UnMarshal exactly, field for field and
	        // type for type. Reordering or retyping one field shifts every later read.
	        stream.Marshal(m_wUsedCountTotal);
	        stream.Marshal(m_wUsedCountToday);
	        stream.Marshal(m_dwUseTime);
    /* Marshal */		return os;
    /* Marshal */	}
    /* UnMarsha */	public override IOctetsStream UnMarshal(IOctetsStream os)
    /* UnMarsha */	{
    /* UnMarsha */		COctetsStream stream = (COctetsStream)os;
	        // Reads in the same order Marshal writes. A ushort read where a uint was written
	        // misaligns everything after it.
	        stream.UnMarshal(ref m_wUsedCountTotal);
	        stream.UnMarshal(ref m_wUsedCountToday);
	        stream.UnMarshal(ref m_dwUseTime);
    /* UnMarsha */		return os;
    /* UnMarsha */	}
    /* MarShalSt */	public override IStringBuilder MarshalString(IStringBuilder sb)
    /* MarShalSt */	{
    /* MarShalSt */		CStringBuilder stream = (CStringBuilder)sb;
    /* MarShalSt */		stream.Marshal("NewbieCard{");
    /* MarShalSt */		stream.Marshal("m_wUsedCountTotal = ");
    /* MarShalSt */		stream.Marshal(m_wUsedCountTotal);
    /* MarShalSt */		stream.Marshal(", m_wUsedCountToday = ");
    /* MarShalSt */		stream.Marshal(m_wUsedCountToday);
    /* MarShalSt */		stream.Marshal(", m_dwUseTime = ");
    /* MarShalSt */		stream.Marshal(m_dwUseTime);
    /* MarShalSt */		stream.Marshal("}");
    /* MarShalSt */		return sb;
    /* MarShalSt */	}
};
