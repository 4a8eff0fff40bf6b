/*
 * Server notice that replaces one hero team for a given map type. Process passes both fields
 * straight to the account. The map type defaults to EMT_HOME at construction and after Clear, so a
 * reused instance starts from the home map.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateHeroTeam : CProtocol
{
	public	const	uint	PROTOCOL_TYPE = 120;
	
	public	EMapType 		m_eMapType;
	public	HeroTeamInfo	m_oChangedHeroTeamInfo;
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
        CCore ccore = (CCore)pNetworkCallBack;
        ccore.Account.UpdateHeroTeamInfo(m_eMapType, m_oChangedHeroTeamInfo);	
	}
	
	public	PtcG2CNtf_UpdateHeroTeam()
	:	base(PROTOCOL_TYPE)
	{
		// Home map is the default until UnMarshal overwrites it.
		m_eMapType	= EMapType.EMT_HOME;
		m_oChangedHeroTeamInfo	= new HeroTeamInfo();
	}
	
	public override string GetName()
	{
		return "PtcG2CNtf_UpdateHeroTeam";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	public override void Clear()
	{
		m_eMapType	= EMapType.EMT_HOME;
		m_oChangedHeroTeamInfo.Clear();
	}
	
	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateHeroTeam();
	}
	
	public override CData Clone()
	{
		// Copies by marshalling this message and unmarshalling it into a fresh instance.
		COctetsStream os = new COctetsStream();
		CData cdata = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(cdata);
		return	cdata;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// The map type goes on the wire before the team info, and UnMarshal reads the two in that
		// order.
		oct.Marshal(m_eMapType);
		oct.Marshal(m_oChangedHeroTeamInfo);
		return	os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_eMapType);
		oct.UnMarshal(m_oChangedHeroTeamInfo);
		return	os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("PtcG2CNtf_UpdateHeroTeam{");
		osb.Marshal("m_eMapType = ");
		osb.Marshal(m_eMapType.ToString());
		osb.Marshal(", m_oChangedHeroTeamInfo = ");
		osb.Marshal(m_oChangedHeroTeamInfo);
		osb.Marshal("}");
		return	sb;
	}
}
