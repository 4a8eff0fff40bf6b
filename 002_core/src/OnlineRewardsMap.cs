using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// All online reward steps for one day number. The list keeps the order it is written in, which the
/// step index in OnlineRewardsInfo can refer to.
/// </summary>
public class OnlineRewardsMap : CData
{
    /* members*/	public ushort	m_wDay;
    /* members*/	public List<OnlineRewardsCfg>	m_oOnlineRewardsCfg;
    /* ctor    */	public OnlineRewardsMap()
    /* ctor    */	{
	        m_wDay = 0;
	        m_oOnlineRewardsCfg = new List<OnlineRewardsCfg>();
    /* ctor    */	}
    /* Clear   */	public override void Clear()
    /* Clear   */	{
	        m_wDay = 0;
	        // Clear keeps the same list instance and only empties it.
	        m_oOnlineRewardsCfg.Clear();
    /* Clear   */	}
    /* Creat   */	public override CData CreateData()
    /* Creat   */	{
    /* Creat   */		return new OnlineRewardsMap();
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
	        stream.Marshal(m_wDay);
	        // The list is written through the stream's list overload, and each element uses
	        // OnlineRewardsCfg's own Marshal.
	        stream.Marshal(m_oOnlineRewardsCfg);
    /* Marshal */		return os;
    /* Marshal */	}
    /* UnMarsha */	public override IOctetsStream UnMarshal(IOctetsStream os)
    /* UnMarsha */	{
    /* UnMarsha */		COctetsStream stream = (COctetsStream)os;
	        stream.UnMarshal(ref m_wDay);
	        // Fills the list the constructor created, with no ref. A null list here would fail.
	        stream.UnMarshal(m_oOnlineRewardsCfg);
    /* UnMarsha */		return os;
    /* UnMarsha */	}
    /* MarShalSt */	public override IStringBuilder MarshalString(IStringBuilder sb)
    /* MarShalSt */	{
    /* MarShalSt */		CStringBuilder stream = (CStringBuilder)sb;
    /* MarShalSt */		stream.Marshal("OnlineRewardsMap{");
    /* MarShalSt */		stream.Marshal("m_wDay = ");
    /* MarShalSt */		stream.Marshal(m_wDay);
    /* MarShalSt */		stream.Marshal(", m_oOnlineRewardsCfg = ");
    /* MarShalSt */		stream.Marshal(m_oOnlineRewardsCfg);
    /* MarShalSt */		stream.Marshal("}");
    /* MarShalSt */		return sb;
    /* MarShalSt */	}
};
