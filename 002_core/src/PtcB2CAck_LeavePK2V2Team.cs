/*
 * Carries the server's answer to a request to leave a 2v2 PK team: a result code and a leave
 * reason. On receipt, Process only casts the callback to CCore. Marshal and UnMarshal move the two
 * fields in one fixed order. Clone reuses that pair to copy the message through a fresh stream,
 * and MarshalString turns the same fields into readable text.
 */
using OBBENOR;
using GameCore;

public class PtcB2CAck_LeavePK2V2Team : CProtocol
{
	/// <summary>
	/// Kept equal to the value passed to base(1143u) in the constructor.
	/// </summary>
	public new const uint PROTOCOL_TYPE = 1143u;

	public ECliRetCode m_eResult;

	public ELeaveTeamReason m_eReason;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)(object)pNetworkCallBack;
	}

	public PtcB2CAck_LeavePK2V2Team()
		: base(1143u)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_eReason = ELeaveTeamReason.ETLEAVE_NORMAL;
	}

	public override string GetName()
	{
		return "PtcB2CAck_LeavePK2V2Team";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Resets to the same defaults as the constructor, so a reused instance looks freshly
		// built.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_eReason = ELeaveTeamReason.ETLEAVE_NORMAL;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcB2CAck_LeavePK2V2Team();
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
		// The result goes before the reason, and UnMarshal reads them in this same order, so any
		// reordering must be made in both methods.
		sm.Marshal(m_eResult);
		sm.Marshal(m_eReason);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream sm = (COctetsStream)(object)os;
		sm.UnMarshal(ref m_eResult);
		sm.UnMarshal(ref m_eReason);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcB2CAck_LeavePK2V2Team{");
		((IStringBuilder)cStringBuilder).Marshal("m_eResult = ");
		((IStringBuilder)cStringBuilder).Marshal(((object)m_eResult).ToString());
		((IStringBuilder)cStringBuilder).Marshal(", m_eReason = ");
		((IStringBuilder)cStringBuilder).Marshal(((object)m_eReason).ToString());
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
