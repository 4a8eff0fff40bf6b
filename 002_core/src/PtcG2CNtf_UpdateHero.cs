/*
 * Applies a server notice that one hero's data has changed. Process first records the template ID
 * for first-acquisition tracking and stores the full hero info on the account. It then updates
 * notices for that template: it inserts the hero, refreshes its hero notice and removes any
 * hero-calling notice entry. The wire body is only the hero info object.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateHero : CProtocol
{
	
	public	const	uint	PROTOCOL_TYPE = 119;
	
	public	HeroInfo	m_oHeroInfo;
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
        CCore ccore = (CCore)pNetworkCallBack;

        // Every follow-up call except the account update keys on m_dwTemplateID alone, not on the
        // whole hero info.
        ccore.Account.HeroDevelop.UpdateFirstGetHero(m_oHeroInfo.m_dwTemplateID);
		ccore.Account.UpdateHeroInfo(m_oHeroInfo);
        ccore.NoticeProcessor.InsertHero(m_oHeroInfo.m_dwTemplateID);
        ccore.NoticeProcessor.UpdateHeroNotice(m_oHeroInfo.m_dwTemplateID, true);
        ccore.NoticeProcessor.RemoveNode(ENoticeType.NOTICE_TYPE_HERO_CALLING, m_oHeroInfo.m_dwTemplateID);
	}
	
	public	PtcG2CNtf_UpdateHero()
	:	base(PROTOCOL_TYPE)
	{
		m_oHeroInfo		= new HeroInfo();
	}
	
	public override string GetName()
	{
		return "PtcG2CNtf_UpdateHero";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	public override void Clear()
	{
		m_oHeroInfo.Clear();
	}
	
	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateHero();
	}
	
	public override CData Clone()
	{
		// Deep-copies through a marshal and unmarshal round trip into a new instance.
		COctetsStream os = new COctetsStream();
		CData cdata = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(cdata);
		return	cdata;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_oHeroInfo);
		return	os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(m_oHeroInfo);
		return	os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("PtcG2CNtf_UpdateHero{");
		osb.Marshal("m_oHeroInfo = ");
		osb.Marshal(m_oHeroInfo);
		osb.Marshal("}");
		return	sb;
	}
}
