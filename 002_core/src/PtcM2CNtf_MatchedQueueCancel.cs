/*
 * Carries a single 64-bit scene ID: Marshal writes it and UnMarshal reads it back into
 * m_qwSceneID, while Process ignores the received packet. The constructor and Clear both set the
 * ID to zero, so a fresh instance and a cleared one serialize identically.
 */
using System;
using OBBENOR;



public class PtcM2CNtf_MatchedQueueCancel : CProtocol
{
	public const uint PROTOCOL_TYPE = 340;
	public ulong m_qwSceneID;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

	}

	public PtcM2CNtf_MatchedQueueCancel():base(340)
	{
		m_qwSceneID = 0;
	}

	public override string GetName() { return "PtcM2CNtf_MatchedQueueCancel"; }
	public override ushort GetProfileLevel() { return 0; }

	public override void Clear()
	{
		m_qwSceneID = 0;
	}

	public override bool IsCanCache() { return true; }

	public override CData CreateData() { return new PtcM2CNtf_MatchedQueueCancel(); }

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
		// The UInt64 cast picks the 64-bit Marshal overload; ulong and UInt64 are the same type,
		// so this matches the ulong that UnMarshal reads.
		ros.Marshal((UInt64)m_qwSceneID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ros = (COctetsStream)os;
		ros.UnMarshal(ref m_qwSceneID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder rsb = (CStringBuilder)sb;
		rsb.Marshal("PtcM2CNtf_MatchedQueueCancel{");
		rsb.Marshal("m_qwSceneID = ");rsb.Marshal(m_qwSceneID);
		rsb.Marshal("}");
		return sb;
	}
};
