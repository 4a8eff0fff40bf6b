/*
 * Notifies that an account left a queue, giving the account ID, the queue ID, the leave reason and
 * the queue item type. Marshal writes the four fields, and UnMarshal reads them, in the same
 * order: account ID, queue ID, reason, item type. Process does nothing with the received packet,
 * and both the constructor and Clear set zero IDs with ELQR_QUEUE_SUCCESS and EQIT_ROLE.
 */
using OBBENOR;



public class PtcM2CNtf_RoleLeaveQueue : CProtocol
{
	public const uint PROTOCOL_TYPE = 294;
	public ulong m_qwAccountID;
	public uint m_dwQueueID;
	public ELeaveQueueReason m_eLeaveQueueReason;
	public EQueueItemType m_eQueueItemType;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

	}

	public PtcM2CNtf_RoleLeaveQueue():base(294)
	{
		m_qwAccountID = 0;
		m_dwQueueID = 0;
		m_eLeaveQueueReason = ELeaveQueueReason.ELQR_QUEUE_SUCCESS;
		m_eQueueItemType = EQueueItemType.EQIT_ROLE;
	}

	public override string GetName() { return "PtcM2CNtf_RoleLeaveQueue"; }
	public override ushort GetProfileLevel() { return 0; }

	public override void Clear()
	{
		m_qwAccountID = 0;
		m_dwQueueID = 0;
		m_eLeaveQueueReason = ELeaveQueueReason.ELQR_QUEUE_SUCCESS;
		m_eQueueItemType = EQueueItemType.EQIT_ROLE;
	}

	public override bool IsCanCache() { return true; }

	public override CData CreateData() { return new PtcM2CNtf_RoleLeaveQueue(); }

	/// <summary>
	/// Copies by marshaling into a fresh stream and unmarshaling into a new instance from
	/// CreateData, so it depends on Marshal and UnMarshal staying in step.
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
		ros.Marshal(m_qwAccountID);
		ros.Marshal(m_dwQueueID);
		// The reason is written before the item type; UnMarshal reads them in that order too, and
		// the two must stay matched.
		ros.Marshal(m_eLeaveQueueReason);
		ros.Marshal(m_eQueueItemType);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ros = (COctetsStream)os;
		ros.UnMarshal(ref m_qwAccountID);
		ros.UnMarshal(ref m_dwQueueID);
		ros.UnMarshal(ref m_eLeaveQueueReason);
		ros.UnMarshal(ref m_eQueueItemType);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder rsb = (CStringBuilder)sb;
		rsb.Marshal("PtcM2CNtf_RoleLeaveQueue{");
		rsb.Marshal("m_qwAccountID = ");rsb.Marshal(m_qwAccountID);
		rsb.Marshal(", m_dwQueueID = ");rsb.Marshal(m_dwQueueID);
		rsb.Marshal(", m_eLeaveQueueReason = ");rsb.Marshal(m_eLeaveQueueReason.ToString());
		rsb.Marshal(", m_eQueueItemType = ");rsb.Marshal(m_eQueueItemType.ToString());
		rsb.Marshal("}");
		return sb;
	}
};
