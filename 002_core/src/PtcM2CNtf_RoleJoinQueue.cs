/*
 * Notifies that a role has joined a queue, carrying the applying role's ID, the queue ID and three
 * enums for the item type and the join and apply reasons. Marshal and UnMarshal handle the five
 * fields in one fixed order, which both ends of the stream must share. Process ignores the packet;
 * the constructor and Clear set the same defaults of zero IDs, EQIT_ROLE, EJQR_LEADER_APPLY and
 * EAQR_FIRST.
 */
using OBBENOR;



public class PtcM2CNtf_RoleJoinQueue : CProtocol
{
	public const uint PROTOCOL_TYPE = 292;
	public ulong m_qwApplyRoleID;
	public uint m_dwQueueID;
	public EQueueItemType m_eQueueItemType;
	public EJoinQueueReason m_eJoinQueueReason;
	public EApplyQueueReason m_eApplyQueueReason;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

	}

	public PtcM2CNtf_RoleJoinQueue():base(292)
	{
		m_qwApplyRoleID = 0;
		m_dwQueueID = 0;
		m_eQueueItemType = EQueueItemType.EQIT_ROLE;
		m_eJoinQueueReason = EJoinQueueReason.EJQR_LEADER_APPLY;
		m_eApplyQueueReason = (EApplyQueueReason.EAQR_FIRST);
	}

	public override string GetName() { return "PtcM2CNtf_RoleJoinQueue"; }
	public override ushort GetProfileLevel() { return 0; }

	/// <summary>
	/// Must reset to exactly the constructor's values; a field added later needs an entry in both
	/// places.
	/// </summary>
	public override void Clear()
	{
		m_qwApplyRoleID = 0;
		m_dwQueueID = 0;
		m_eQueueItemType = EQueueItemType.EQIT_ROLE;
		m_eJoinQueueReason = EJoinQueueReason.EJQR_LEADER_APPLY;
		m_eApplyQueueReason = (EApplyQueueReason.EAQR_FIRST);
	}

	public override bool IsCanCache() { return true; }

	public override CData CreateData() { return new PtcM2CNtf_RoleJoinQueue(); }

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
		ros.Marshal(m_qwApplyRoleID);
		ros.Marshal(m_dwQueueID);
		ros.Marshal(m_eQueueItemType);
		ros.Marshal(m_eJoinQueueReason);
		ros.Marshal(m_eApplyQueueReason);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ros = (COctetsStream)os;
		ros.UnMarshal(ref m_qwApplyRoleID);
		ros.UnMarshal(ref m_dwQueueID);
		ros.UnMarshal(ref m_eQueueItemType);
		ros.UnMarshal(ref m_eJoinQueueReason);
		ros.UnMarshal(ref m_eApplyQueueReason);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder rsb = (CStringBuilder)sb;
		rsb.Marshal("PtcM2CNtf_RoleJoinQueue{");
		rsb.Marshal("m_qwApplyRoleID = ");rsb.Marshal(m_qwApplyRoleID);
		rsb.Marshal(", m_dwQueueID = ");rsb.Marshal(m_dwQueueID);
		// Enum fields are written by name through ToString, so the dump shows, for example,
		// EQIT_ROLE rather than its number.
		rsb.Marshal(", m_eQueueItemType = ");rsb.Marshal(m_eQueueItemType.ToString());
		rsb.Marshal(", m_eJoinQueueReason = ");rsb.Marshal(m_eJoinQueueReason.ToString());
		rsb.Marshal(", m_eApplyQueueReason = ");rsb.Marshal(m_eApplyQueueReason.ToString());
		rsb.Marshal("}");
		return sb;
	}
};
