using OBBENOR;

/// <summary>
/// Rank record holding a count, a set of reward IDs and a last rank. The SortedSet keeps the IDs
/// unique and ascending, so a duplicate ID is stored once.
/// </summary>
public class OneRankInfo : CData
{
    /* members*/	public uint	m_dwCount;
    /* members*/	public SortedSet<uint>	m_oRewardSet;
    /* members*/	public uint	m_dwLastRank;
    /* ctor    */	public OneRankInfo()
    /* ctor    */	{
	        m_dwCount = 0;
	        m_oRewardSet = new SortedSet<uint>();
	        m_dwLastRank = 0;
    /* ctor    */	}
    /* Clear   */	public override void Clear()
    /* Clear   */	{
	        m_dwCount = 0;
	        // Clear empties the existing set instead of replacing it, so any outside reference to
	        // the set stays attached.
	        m_oRewardSet.Clear();
	        m_dwLastRank = 0;
    /* Clear   */	}
    /* Creat   */	public override CData CreateData()
    /* Creat   */	{
    /* Creat   */		return new OneRankInfo();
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
	        stream.Marshal(m_dwCount);
	        stream.Marshal(m_oRewardSet);
	        stream.Marshal(m_dwLastRank);
    /* Marshal */		return os;
    /* Marshal */	}
    /* UnMarsha */	public override IOctetsStream UnMarshal(IOctetsStream os)
    /* UnMarsha */	{
    /* UnMarsha */		COctetsStream stream = (COctetsStream)os;
	        stream.UnMarshal(ref m_dwCount);
	        // The set is filled in place without ref, so the constructor must have created it
	        // first. Unmarshalling into a null set would fail.
	        stream.UnMarshal(m_oRewardSet);
	        stream.UnMarshal(ref m_dwLastRank);
    /* UnMarsha */		return os;
    /* UnMarsha */	}
    /* MarShalSt */	public override IStringBuilder MarshalString(IStringBuilder sb)
    /* MarShalSt */	{
    /* MarShalSt */		CStringBuilder stream = (CStringBuilder)sb;
    /* MarShalSt */		stream.Marshal("OneRankInfo{");
    /* MarShalSt */		stream.Marshal("m_dwCount = ");
    /* MarShalSt */		stream.Marshal(m_dwCount);
    /* MarShalSt */		stream.Marshal(", m_oRewardSet = ");
    /* MarShalSt */		stream.Marshal(m_oRewardSet);
    /* MarShalSt */		stream.Marshal(", m_dwLastRank = ");
    /* MarShalSt */		stream.Marshal(m_dwLastRank);
    /* MarShalSt */		stream.Marshal("}");
    /* MarShalSt */		return sb;
    /* MarShalSt */	}
};
