/*
 * Carries the server's acknowledgement of a reply to a 2v2 PK team invite: the inviter and invitee
 * IDs, whether the invitee agreed, and a result code. The constructor and Clear set the same
 * defaults: zero, false and success. Marshal and UnMarshal move the four fields in the same order.
 * Clone copies the message by passing this instance through Marshal and a new instance through
 * UnMarshal, and MarshalString prints every field.
 */
using OBBENOR;
using GameCore;

public class PtcB2CAck_ReplyInvitePK2V2Team : CProtocol
{
	public new const uint PROTOCOL_TYPE = 1202u;

	public ulong m_qwInviterID;

	public ulong m_qwInviteeID;

	public bool m_bAgree;

	public ECliRetCode m_eResult;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)(object)pNetworkCallBack;
	}

	public PtcB2CAck_ReplyInvitePK2V2Team()
		: base(1202u)
	{
		m_qwInviterID = 0uL;
		m_qwInviteeID = 0uL;
		m_bAgree = false;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override string GetName()
	{
		return "PtcB2CAck_ReplyInvitePK2V2Team";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwInviterID = 0uL;
		m_qwInviteeID = 0uL;
		m_bAgree = false;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcB2CAck_ReplyInvitePK2V2Team();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal((CData)(object)this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream sm = (COctetsStream)(object)os;
		((IOctetsStream)sm).Marshal(m_qwInviterID);
		((IOctetsStream)sm).Marshal(m_qwInviteeID);
		((IOctetsStream)sm).Marshal(m_bAgree);
		// The wire order is inviter, invitee, agree flag, then result, and UnMarshal must read in
		// exactly this order.
		sm.Marshal(m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream sm = (COctetsStream)(object)os;
		((IOctetsStream)sm).UnMarshal(ref m_qwInviterID);
		((IOctetsStream)sm).UnMarshal(ref m_qwInviteeID);
		((IOctetsStream)sm).UnMarshal(ref m_bAgree);
		sm.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcB2CAck_ReplyInvitePK2V2Team{");
		((IStringBuilder)cStringBuilder).Marshal("m_qwInviterID = ");
		((IStringBuilder)cStringBuilder).Marshal(m_qwInviterID);
		((IStringBuilder)cStringBuilder).Marshal(", m_qwInviteeID = ");
		((IStringBuilder)cStringBuilder).Marshal(m_qwInviteeID);
		((IStringBuilder)cStringBuilder).Marshal(", m_bAgree = ");
		((IStringBuilder)cStringBuilder).Marshal(m_bAgree);
		((IStringBuilder)cStringBuilder).Marshal(", m_eResult = ");
		((IStringBuilder)cStringBuilder).Marshal(((object)m_eResult).ToString());
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
