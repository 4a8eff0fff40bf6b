/*
 * Server notice of a level change carrying the current and the previous level. Process writes the
 * current level into the account summary first. It raises the level-goods notice only when the
 * level actually changed and the goods check reports new goods between the two levels.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateShenLevel : CProtocol
{
	public	const	uint	PROTOCOL_TYPE = 1078;
	
	public	UInt16	m_wCurShenLevel;
	
	public	UInt16	m_wLastShenLevel;
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
        CCore ccore = (CCore)pNetworkCallBack;
        // Stored unconditionally, even when the level did not change.
        ccore.GetAccount().AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wShenLevel = m_wCurShenLevel;

        // Example: last 5 and current 7 calls HasNewLevelGoods(5, 7). Equal levels skip that
        // lookup entirely because && short-circuits.
        if ((m_wLastShenLevel != m_wCurShenLevel) && (ccore.Account.ShenLevelGoods.HasNewLevelGoods(m_wLastShenLevel, m_wCurShenLevel)))
        {
            ccore.NoticeProcessor.SetShenLevelGoodsNotice();
        }
		
	}
	
	public	PtcG2CNtf_UpdateShenLevel()
	:	base(PROTOCOL_TYPE)
	{
		m_wCurShenLevel	= 0;
		m_wLastShenLevel	= 0;
	}
	
	public override string GetName()
	{
		return "PtcG2CNtf_UpdateShenLevel";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	public override void Clear()
	{
		m_wCurShenLevel	= 0;
		m_wLastShenLevel	= 0;
	}
	
	/// <summary>
	/// Returns true here, while the theme shop and hero notices above do not override IsCanCache.
	/// </summary>
	public override bool IsCanCache()
    {
		return true;
	}
	
	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateShenLevel();
	}
	
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData cdata = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(cdata);
		return	cdata;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// Current level precedes last level on the wire, and UnMarshal must keep that order.
		oct.Marshal(m_wCurShenLevel);
		oct.Marshal(m_wLastShenLevel);
		return	os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_wCurShenLevel);
		oct.UnMarshal(ref m_wLastShenLevel);
		return	os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("PtcG2CNtf_UpdateShenLevel{");
		osb.Marshal("m_wCurShenLevel = ");
		osb.Marshal(m_wCurShenLevel);
		osb.Marshal(", m_wLastShenLevel = ");
		osb.Marshal(m_wLastShenLevel);
		osb.Marshal("}");
		return	sb;
	}
}
