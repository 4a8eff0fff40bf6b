/*
 * Reports the status of one 2v2 hero to the client: account ID, hero ID, a status enum and a
 * signed position. Process forwards the hero ID, status and position to SetPK2V2HeroStatus. The
 * account ID is carried on the wire and printed by MarshalString but is not passed to the
 * processor. The constructor and Clear share the defaults 0, 0, EVHS_NORMAL and 0, and Clone
 * copies the message by marshalling into a fresh stream and unmarshalling into a new instance.
 */
using OBBENOR;
using GameCore;

public class PtcB2CNtf_PK2V2HeroStatus : CProtocol
{
	public new const uint PROTOCOL_TYPE = 1435u;

	public ulong m_qwAccountID;

	public uint m_dwHeroID;

	public E2V2HeroStatus m_eHeroStatus;

	public int m_nPosition;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)(object)pNetworkCallBack;
		cCore.m_pPK2V2Processor.SetPK2V2HeroStatus(m_dwHeroID, m_eHeroStatus, m_nPosition);
	}

	public PtcB2CNtf_PK2V2HeroStatus()
		: base(1435u)
	{
		m_qwAccountID = 0uL;
		m_dwHeroID = 0u;
		m_eHeroStatus = E2V2HeroStatus.EVHS_NORMAL;
		// m_nPosition is a signed int, so unlike the two IDs it can hold negative values.
		m_nPosition = 0;
	}

	public override string GetName()
	{
		return "PtcB2CNtf_PK2V2HeroStatus";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0uL;
		m_dwHeroID = 0u;
		m_eHeroStatus = E2V2HeroStatus.EVHS_NORMAL;
		m_nPosition = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcB2CNtf_PK2V2HeroStatus();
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
		// The wire order is account ID, hero ID, status, then position, and UnMarshal reads them
		// back in the same order, so both methods must change together.
		COctetsStream sm = (COctetsStream)(object)os;
		((IOctetsStream)sm).Marshal(m_qwAccountID);
		((IOctetsStream)sm).Marshal(m_dwHeroID);
		// The enum goes through COctetsStream's own overload, while the plain integers around it
		// go through IOctetsStream.
		sm.Marshal(m_eHeroStatus);
		((IOctetsStream)sm).Marshal(m_nPosition);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream sm = (COctetsStream)(object)os;
		((IOctetsStream)sm).UnMarshal(ref m_qwAccountID);
		((IOctetsStream)sm).UnMarshal(ref m_dwHeroID);
		sm.UnMarshal(ref m_eHeroStatus);
		((IOctetsStream)sm).UnMarshal(ref m_nPosition);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcB2CNtf_PK2V2HeroStatus{");
		((IStringBuilder)cStringBuilder).Marshal("m_qwAccountID = ");
		((IStringBuilder)cStringBuilder).Marshal(m_qwAccountID);
		((IStringBuilder)cStringBuilder).Marshal(", m_dwHeroID = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwHeroID);
		((IStringBuilder)cStringBuilder).Marshal(", m_eHeroStatus = ");
		((IStringBuilder)cStringBuilder).Marshal(((object)m_eHeroStatus).ToString());
		((IStringBuilder)cStringBuilder).Marshal(", m_nPosition = ");
		((IStringBuilder)cStringBuilder).Marshal(m_nPosition);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
