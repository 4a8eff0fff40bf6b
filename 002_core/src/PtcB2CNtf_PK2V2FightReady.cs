/*
 * Announces the 2v2 fight-ready countdown. The message holds a ready time and a server time, and
 * Process writes both straight into the processor's current BP status. Both values are unsigned
 * 32-bit and travel ready time first and server time second, in Marshal, UnMarshal and
 * MarshalString alike. Clone reuses that order to copy the message.
 */
using OBBENOR;
using GameCore;

public class PtcB2CNtf_PK2V2FightReady : CProtocol
{
	public new const uint PROTOCOL_TYPE = 1433u;

	public uint m_dwReadyTime;

	public uint m_dwServerTime;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)(object)pNetworkCallBack;
		// m_dwReadyTime is stored in m_dwFightReadyLeftTime. Each notice overwrites both status
		// fields without comparing them to earlier values, and the cast above throws
		// InvalidCastException if the callback is not a CCore.
		cCore.m_pPK2V2Processor.CurBPStatus.m_dwFightReadyLeftTime = m_dwReadyTime;
		cCore.m_pPK2V2Processor.CurBPStatus.m_dwServerTime = m_dwServerTime;
	}

	public PtcB2CNtf_PK2V2FightReady()
		: base(1433u)
	{
		m_dwReadyTime = 0u;
		m_dwServerTime = 0u;
	}

	public override string GetName()
	{
		return "PtcB2CNtf_PK2V2FightReady";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Zeroes both times, matching the constructor defaults.
		m_dwReadyTime = 0u;
		m_dwServerTime = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcB2CNtf_PK2V2FightReady();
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
		((IOctetsStream)sm).Marshal(m_dwReadyTime);
		((IOctetsStream)sm).Marshal(m_dwServerTime);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream sm = (COctetsStream)(object)os;
		((IOctetsStream)sm).UnMarshal(ref m_dwReadyTime);
		((IOctetsStream)sm).UnMarshal(ref m_dwServerTime);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcB2CNtf_PK2V2FightReady{");
		((IStringBuilder)cStringBuilder).Marshal("m_dwReadyTime = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwReadyTime);
		((IStringBuilder)cStringBuilder).Marshal(", m_dwServerTime = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwServerTime);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
