/*
 * Carries one row of five numeric values and moves it through a COctetsStream in a fixed order.
 * Clone builds a copy by marshaling this object into a new stream and unmarshaling it into the
 * instance CreateData returns, so the copy is only as complete as Marshal and UnMarshal are. A
 * list of these sits inside OnlineRewardsMap and is marshaled along with it.
 */
using OBBENOR;

public class OnlineRewardsCfg : CData
{
    /* members*/	public ushort	m_wMinute;
    /* members*/	public uint	m_dwGold;
    /* members*/	public uint	m_dwYuanBao;
    /* members*/	public uint	m_dwItemID;
    /* members*/	public ushort	m_wItemCount;
    /* ctor    */	public OnlineRewardsCfg()
    /* ctor    */	{
	        m_wMinute = 0;
	        m_dwGold = 0;
	        m_dwYuanBao = 0;
	        m_dwItemID = 0;
	        m_wItemCount = 0;
    /* ctor    */	}
    /* Clear   */	public override void Clear()
    /* Clear   */	{
	        // Clear sets every field to zero, the same values the constructor sets, so a cleared
	        // object produces the same bytes as a new one.
	        m_wMinute = 0;
	        m_dwGold = 0;
	        m_dwYuanBao = 0;
	        m_dwItemID = 0;
	        m_wItemCount = 0;
    /* Clear   */	}
    /* Creat   */	public override CData CreateData()
    /* Creat   */	{
    /* Creat   */		return new OnlineRewardsCfg();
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
	        // Fields are written as ushort, uint, uint, uint, ushort. UnMarshal must read the same
	        // types in the same order, because a width mismatch misaligns every field after it.
	        stream.Marshal(m_wMinute);
	        stream.Marshal(m_dwGold);
	        stream.Marshal(m_dwYuanBao);
	        stream.Marshal(m_dwItemID);
	        stream.Marshal(m_wItemCount);
    /* Marshal */		return os;
    /* Marshal */	}
    /* UnMarsha */	public override IOctetsStream UnMarshal(IOctetsStream os)
    /* UnMarsha */	{
    /* UnMarsha */		COctetsStream stream = (COctetsStream)os;
	        stream.UnMarshal(ref m_wMinute);
	        stream.UnMarshal(ref m_dwGold);
	        stream.UnMarshal(ref m_dwYuanBao);
	        stream.UnMarshal(ref m_dwItemID);
	        stream.UnMarshal(ref m_wItemCount);
    /* UnMarsha */		return os;
    /* UnMarsha */	}
    /* MarShalSt */	public override IStringBuilder MarshalString(IStringBuilder sb)
    /* MarShalSt */	{
    /* MarShalSt */		CStringBuilder stream = (CStringBuilder)sb;
    /* MarShalSt */		stream.Marshal("OnlineRewardsCfg{");
    /* MarShalSt */		stream.Marshal("m_wMinute = ");
    /* MarShalSt */		stream.Marshal(m_wMinute);
    /* MarShalSt */		stream.Marshal(", m_dwGold = ");
    /* MarShalSt */		stream.Marshal(m_dwGold);
    /* MarShalSt */		stream.Marshal(", m_dwYuanBao = ");
    /* MarShalSt */		stream.Marshal(m_dwYuanBao);
    /* MarShalSt */		stream.Marshal(", m_dwItemID = ");
    /* MarShalSt */		stream.Marshal(m_dwItemID);
    /* MarShalSt */		stream.Marshal(", m_wItemCount = ");
    /* MarShalSt */		stream.Marshal(m_wItemCount);
    /* MarShalSt */		stream.Marshal("}");
    /* MarShalSt */		return sb;
    /* MarShalSt */	}
};
