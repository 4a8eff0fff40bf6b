/*
 * Carries a scene ID and a list of queue team entries, and on processing hands that list to the
 * client's scene state. Marshal and UnMarshal write and read the two fields in the same order, ID
 * first and then list. Clone reuses that pair: it marshals this object into a new stream and
 * unmarshals the bytes into a fresh instance.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcG2CNtf_QueueTeamInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 1331u;

	public ulong m_qwSceneID;

	public List<CQueueTeamInfo> m_oQueueTeam;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
		// The scene now holds a reference to this message's own list object. m_qwSceneID is not
		// read here.
		cCore.Scene.m_oVecQueueTeamInfo = m_oQueueTeam;
	}

	public PtcG2CNtf_QueueTeamInfo()
		: base(1331u)
	{
		m_qwSceneID = 0uL;
		m_oQueueTeam = new List<CQueueTeamInfo>();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_QueueTeamInfo";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwSceneID = 0uL;
		// Empties the existing list object in place rather than assigning a new one.
		m_oQueueTeam.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_QueueTeamInfo();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		// The field order in Marshal must match UnMarshal, or the copy reads values into the wrong
		// fields.
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_qwSceneID);
		cOctetsStream.Marshal(m_oQueueTeam);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwSceneID);
		cOctetsStream.UnMarshal(m_oQueueTeam);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_QueueTeamInfo{");
		cStringBuilder.Marshal("m_qwSceneID = ");
		cStringBuilder.Marshal(m_qwSceneID);
		cStringBuilder.Marshal(", m_oQueueTeam = ");
		cStringBuilder.Marshal(m_oQueueTeam);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
