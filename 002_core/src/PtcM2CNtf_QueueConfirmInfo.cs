/*
 * Reports, for one queue and scene, how many roles have confirmed out of the total. The four
 * fields go onto the stream in a fixed order (queue ID, scene ID, confirmed count, total count),
 * and UnMarshal reads them back in that same order; reordering either side would misread every
 * field after the change. Process does nothing, and Clear zeroes all four fields just as the
 * constructor does.
 */
using System;
using OBBENOR;



public class PtcM2CNtf_QueueConfirmInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 298;
	public uint m_dwQueueID;
	public ulong m_qwSceneID;
	public uint m_dwConfirmRoleCount;
	public uint m_dwToTalRoleCount;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

	}

	public PtcM2CNtf_QueueConfirmInfo():base(298)
	{
		m_dwQueueID = 0;
		m_qwSceneID = 0;
		m_dwConfirmRoleCount = 0;
		m_dwToTalRoleCount = 0;
	}

	public override string GetName() { return "PtcM2CNtf_QueueConfirmInfo"; }
	public override ushort GetProfileLevel() { return 0; }

	public override void Clear()
	{
		m_dwQueueID = 0;
		m_qwSceneID = 0;
		m_dwConfirmRoleCount = 0;
		m_dwToTalRoleCount = 0;
	}

	public override bool IsCanCache() { return true; }

	public override CData CreateData() { return new PtcM2CNtf_QueueConfirmInfo(); }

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
		// Cast to UInt64 so the scene ID is written with the 64-bit overload, matching the ulong
		// read in UnMarshal.
		ros.Marshal((UInt64)m_qwSceneID);
		ros.Marshal(m_dwConfirmRoleCount);
		ros.Marshal(m_dwToTalRoleCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ros = (COctetsStream)os;
		ros.UnMarshal(ref m_dwQueueID);
		ros.UnMarshal(ref m_qwSceneID);
		ros.UnMarshal(ref m_dwConfirmRoleCount);
		ros.UnMarshal(ref m_dwToTalRoleCount);
		return os;
	}

	/// <summary>
	/// Builds a readable dump of each field's name and value, in the same order as the wire layout.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder rsb = (CStringBuilder)sb;
		rsb.Marshal("PtcM2CNtf_QueueConfirmInfo{");
		rsb.Marshal("m_dwQueueID = ");rsb.Marshal(m_dwQueueID);
		rsb.Marshal(", m_qwSceneID = ");rsb.Marshal(m_qwSceneID);
		rsb.Marshal(", m_dwConfirmRoleCount = ");rsb.Marshal(m_dwConfirmRoleCount);
		rsb.Marshal(", m_dwToTalRoleCount = ");rsb.Marshal(m_dwToTalRoleCount);
		rsb.Marshal("}");
		return sb;
	}
};
