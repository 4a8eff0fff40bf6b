/*
 * Carries a campaign mission status update for one map and, when processed, hands the map ID and
 * status to the core's campaign processor. Marshal writes both fields and UnMarshal reads them
 * back in the same order. Clone reuses that pair to build a copy. Clear resets both fields so the
 * instance can be reused.
 */
using OBBENOR;

public class PtcG2CNtf_ChangeCampaignMissionStatus : CProtocol
{
	public PtcG2CNtf_ChangeCampaignMissionStatus() : base(135u)
	{
		this.m_wMapID = 0;
		this.m_oCampaignMissionStatus = new CampaignMissionStatus();
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// The callback is cast straight to GameCore.CCore, so any other INetworkCallBack
		// implementation throws InvalidCastException here.
		GameCore.CampaignProcessor campaign = ((GameCore.CCore)pNetworkCallBack).GetCampaign();
		campaign.OnChangeCampaignMissionStatus(this.m_wMapID, this.m_oCampaignMissionStatus);
	}

	public override string GetName()
	{
		return "PtcG2CNtf_ChangeCampaignMissionStatus";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		this.m_wMapID = 0;
		// The status object is cleared in place rather than replaced, so the instance made in the
		// constructor is kept.
		this.m_oCampaignMissionStatus.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_ChangeCampaignMissionStatus();
	}

	public override CData Clone()
	{
		COctetsStream coctetsStream = new COctetsStream();
		// The copy is built by writing this into a fresh stream and reading it back into a new
		// instance, so it holds exactly what Marshal writes.
		CData cdata = this.CreateData();
		((IOctetsStream)coctetsStream).Marshal(this);
		((IOctetsStream)coctetsStream).UnMarshal(cdata);
		return cdata;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The map ID is written first and the status second; UnMarshal must read in the same
		// order, so the two methods have to change together.
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).Marshal(this.m_wMapID);
		((IOctetsStream)coctetsStream).Marshal(this.m_oCampaignMissionStatus);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_wMapID);
		((IOctetsStream)coctetsStream).UnMarshal(this.m_oCampaignMissionStatus);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		 CStringBuilder stringBuilder = (CStringBuilder)sb;
		((IStringBuilder)stringBuilder).Marshal("PtcG2CNtf_ChangeCampaignMissionStatus{");
		((IStringBuilder)stringBuilder).Marshal("m_wMapID = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_wMapID);
		((IStringBuilder)stringBuilder).Marshal(", m_oCampaignMissionStatus = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_oCampaignMissionStatus);
		((IStringBuilder)stringBuilder).Marshal("}");
		return sb;
	}

	public const uint PROTOCOL_TYPE = 135u;

	public ushort m_wMapID;

	public CampaignMissionStatus m_oCampaignMissionStatus;
}
