/*
 * Carries a RankInfo from the stream to the game core. UnMarshal fills the RankInfo object that
 * the constructor creates, and Process wraps that object in a GetRankInfoMessage and posts it to
 * the core's message dispatcher. Clone passes the packet through a fresh COctetsStream into a new
 * instance made by CreateData.
 */
using OBBENOR;



public class PtcM2CNtf_GetRankInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 344;
	public RankInfo m_oRankInfo;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
        GameCore.GetRankInfoMessage m = new GameCore.GetRankInfoMessage(m_oRankInfo);
        GameCore.CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(m);
	}

	public PtcM2CNtf_GetRankInfo():base(344)
	{
		m_oRankInfo = new RankInfo();
	}

	public override string GetName() { return "PtcM2CNtf_GetRankInfo"; }
	public override ushort GetProfileLevel() { return 0; }

	public override void Clear()
	{
		m_oRankInfo.Clear();
	}

	public override CData CreateData() { return new PtcM2CNtf_GetRankInfo(); }

	/// <summary>
	/// Copies by serializing this packet and deserializing into a new one, so the clone fills its
	/// own RankInfo instead of sharing this one.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream ros = (COctetsStream)os;
		ros.Marshal(m_oRankInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ros = (COctetsStream)os;
		ros.UnMarshal(m_oRankInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder rsb = (CStringBuilder)sb;
		rsb.Marshal("PtcM2CNtf_GetRankInfo{");
		rsb.Marshal("m_oRankInfo = ");rsb.Marshal(m_oRankInfo);
		rsb.Marshal("}");
		return sb;
	}
};
