/*
 * Carries a queue ID and a result code: Marshal writes m_dwQueueID then m_eResult, and UnMarshal
 * reads them back in that same order, so the two methods must change together. Process does
 * nothing with a received packet, and Clear restores the constructor's defaults of queue ID 0 and
 * ECRC_SUCCESS.
 */
using OBBENOR;



public class PtcM2CNtf_GuildRequeue : CProtocol
{
	public const uint PROTOCOL_TYPE = 341;
	public uint m_dwQueueID;
	public ECliRetCode m_eResult;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

	}

	public PtcM2CNtf_GuildRequeue():base(341)
	{
		m_dwQueueID = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override string GetName() { return "PtcM2CNtf_GuildRequeue"; }
	public override ushort GetProfileLevel() { return 0; }

	public override void Clear()
	{
		m_dwQueueID = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	/// <summary>
	/// Reported as cacheable; Clear resets both fields to the constructor's values, so a reused
	/// instance starts from the same state as a new one.
	/// </summary>
	public override bool IsCanCache() { return true; }

	public override CData CreateData() { return new PtcM2CNtf_GuildRequeue(); }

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
		ros.Marshal(m_dwQueueID);
		ros.Marshal(m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ros = (COctetsStream)os;
		ros.UnMarshal(ref m_dwQueueID);
		ros.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder rsb = (CStringBuilder)sb;
		rsb.Marshal("PtcM2CNtf_GuildRequeue{");
		rsb.Marshal("m_dwQueueID = ");rsb.Marshal(m_dwQueueID);
		rsb.Marshal(", m_eResult = ");rsb.Marshal(m_eResult.ToString());
		rsb.Marshal("}");
		return sb;
	}
};
