/*
 * Delivers a queue's enter-scene confirmation to whichever game-core processor handles that kind
 * of queue. UnMarshal fills the queue ID, the scene ID, the cross-server flag, the list of
 * RoleQueueData and the matched flag, in the same order Marshal writes them. Process then reads
 * the upper 16 bits of the queue ID to choose where the role list goes, and only the list is
 * passed on.
 */
using System;
using System.Collections.Generic;
using OBBENOR;



public class PtcM2CReq_QueueEnterSceneConfirm : CProtocol
{
	public const uint PROTOCOL_TYPE = 276;
	public uint m_dwQueueID;
	public ulong m_qwSceneID;
	public bool m_bIsCrossServer;
	public List<RoleQueueData> m_oVecRoleQueueData;
	public bool m_bMatchedRoleQueue;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
		// The high 16 bits select the handler. For example, queue ID 0x00030005 shifts to 3 and
		// goes to GetGuard()'s group update; 1 goes to TianTiProcessor and 4 to PK3V3Processor.
		// Any other value, such as 2, is dropped.
		if (m_dwQueueID >> 16 == 3) {
			pCore.GetGuard().UpdateMyGGroupInfoByQueueEnterSceneConfirm (m_oVecRoleQueueData);
		}
		if (m_dwQueueID >> 16 == 1) {
			pCore.TianTiProcessor.OnQueueEnterSceneConfirm (m_oVecRoleQueueData);
		}

		if (m_dwQueueID >> 16 == 4) {
			pCore.PK3V3Processor.OnQueueEnterSceneConfirm (m_oVecRoleQueueData);
		}
	}

	public PtcM2CReq_QueueEnterSceneConfirm():base(276)
	{
		m_dwQueueID = 0;
		m_qwSceneID = 0;
		m_bIsCrossServer = false;
		// The list is created once here; Clear empties it, and UnMarshal fills this existing list,
		// since it is passed without ref and so cannot be replaced.
		m_oVecRoleQueueData = new List<RoleQueueData>();
		m_bMatchedRoleQueue = false;
	}

	public override string GetName() { return "PtcM2CReq_QueueEnterSceneConfirm"; }
	public override ushort GetProfileLevel() { return 0; }

	public override void Clear()
	{
		m_dwQueueID = 0;
		m_qwSceneID = 0;
		m_bIsCrossServer = false;
		m_oVecRoleQueueData.Clear();
		m_bMatchedRoleQueue = false;
	}

	public override CData CreateData() { return new PtcM2CReq_QueueEnterSceneConfirm(); }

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
		ros.Marshal((UInt64)m_qwSceneID);
		ros.Marshal(m_bIsCrossServer);
		ros.Marshal(m_oVecRoleQueueData);
		ros.Marshal(m_bMatchedRoleQueue);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ros = (COctetsStream)os;
		ros.UnMarshal(ref m_dwQueueID);
		ros.UnMarshal(ref m_qwSceneID);
		ros.UnMarshal(ref m_bIsCrossServer);
		ros.UnMarshal(m_oVecRoleQueueData);
		ros.UnMarshal(ref m_bMatchedRoleQueue);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder rsb = (CStringBuilder)sb;
		rsb.Marshal("PtcM2CReq_QueueEnterSceneConfirm{");
		rsb.Marshal("m_dwQueueID = ");rsb.Marshal(m_dwQueueID);
		rsb.Marshal(", m_qwSceneID = ");rsb.Marshal(m_qwSceneID);
		rsb.Marshal(", m_bIsCrossServer = ");rsb.Marshal(m_bIsCrossServer);
		rsb.Marshal(", m_oVecRoleQueueData = ");rsb.Marshal(m_oVecRoleQueueData);
		rsb.Marshal(", m_bMatchedRoleQueue = ");rsb.Marshal(m_bMatchedRoleQueue);
		rsb.Marshal("}");
		return sb;
	}
};
