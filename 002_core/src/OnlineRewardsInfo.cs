/*
 * Holds four counter and time values and serializes them to a COctetsStream. Clone makes an
 * independent copy through a marshal and unmarshal round trip into a new instance from CreateData,
 * rather than by copying fields. Every field is a value type, so the copy shares nothing with the
 * source.
 */
using OBBENOR;

public class OnlineRewardsInfo : CData
{
    /* members*/	public ushort	m_wLastReceivedIndex;
    /* members*/	public uint	m_dwLastOnlineSecond;
    /* members*/	public ushort	m_wOnlineDayCount;
    /* members*/	public uint	m_dwTodayFirstLoginTime;
    /* ctor    */	public OnlineRewardsInfo()
    /* ctor    */	{
	        // All four fields start at zero, and Clear sets the same zeros, so a fresh object and
	        // a cleared one serialize identically.
	        m_wLastReceivedIndex = 0;
	        m_dwLastOnlineSecond = 0;
	        m_wOnlineDayCount = 0;
	        m_dwTodayFirstLoginTime = 0;
    /* ctor    */	}
    /* Clear   */	public override void Clear()
    /* Clear   */	{
	        m_wLastReceivedIndex = 0;
	        m_dwLastOnlineSecond = 0;
	        m_wOnlineDayCount = 0;
	        m_dwTodayFirstLoginTime = 0;
    /* Clear   */	}
    /* Creat   */	public override CData CreateData()
    /* Creat   */	{
    /* Creat   */		return new OnlineRewardsInfo();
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
	        // The order written is ushort, uint, ushort, uint, and UnMarshal reads in this exact
	        // order. A new field must go into both methods at the same position, and also into
	        // Clear, the constructor and MarshalString.
	        stream.Marshal(m_wLastReceivedIndex);
	        stream.Marshal(m_dwLastOnlineSecond);
	        stream.Marshal(m_wOnlineDayCount);
	        stream.Marshal(m_dwTodayFirstLoginTime);
    /* Marshal */		return os;
    /* Marshal */	}
    /* UnMarsha */	public override IOctetsStream UnMarshal(IOctetsStream os)
    /* UnMarsha */	{
    /* UnMarsha */		COctetsStream stream = (COctetsStream)os;
	        stream.UnMarshal(ref m_wLastReceivedIndex);
	        stream.UnMarshal(ref m_dwLastOnlineSecond);
	        stream.UnMarshal(ref m_wOnlineDayCount);
	        stream.UnMarshal(ref m_dwTodayFirstLoginTime);
    /* UnMarsha */		return os;
    /* UnMarsha */	}
    /* MarShalSt */	public override IStringBuilder MarshalString(IStringBuilder sb)
    /* MarShalSt */	{
    /* MarShalSt */		CStringBuilder stream = (CStringBuilder)sb;
    /* MarShalSt */		stream.Marshal("OnlineRewardsInfo{");
    /* MarShalSt */		stream.Marshal("m_wLastReceivedIndex = ");
    /* MarShalSt */		stream.Marshal(m_wLastReceivedIndex);
    /* MarShalSt */		stream.Marshal(", m_dwLastOnlineSecond = ");
    /* MarShalSt */		stream.Marshal(m_dwLastOnlineSecond);
    /* MarShalSt */		stream.Marshal(", m_wOnlineDayCount = ");
    /* MarShalSt */		stream.Marshal(m_wOnlineDayCount);
    /* MarShalSt */		stream.Marshal(", m_dwTodayFirstLoginTime = ");
    /* MarShalSt */		stream.Marshal(m_dwTodayFirstLoginTime);
    /* MarShalSt */		stream.Marshal("}");
    /* MarShalSt */		return sb;
    /* MarShalSt */	}
};
