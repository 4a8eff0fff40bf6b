/*
 * Updates the stored 2v2 pick snapshot when a new pick stage starts, rather than carrying a full
 * snapshot. Process writes the stage, remaining time, server time and the list of accounts now
 * picking into the processor's CurBPStatus. It then empties that snapshot's already-picked list
 * and resets the selection through SetPK2v2SelectHero. It needs CurBPStatus to have been set
 * earlier, as ReadyPick2V2Hero does, because a null there would throw. The wire form is two uints,
 * an account list, then one uint.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcB2CNtf_StartPick2V2Hero : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 1434u;

	public uint m_dwPickStage;

	public uint m_dwPickLeftTime;

	public List<ulong> m_oPickAccountID;

	public uint m_dwServerTime;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)(object)pNetworkCallBack;
		cCore.m_pPK2V2Processor.CurBPStatus.m_dwPickStage = m_dwPickStage;
		cCore.m_pPK2V2Processor.CurBPStatus.m_dwPickLeftTime = m_dwPickLeftTime;
		// This assigns the message's own list object, not a copy, so the snapshot and this message
		// share it, and a later Clear on this message would also empty the snapshot's list.
		cCore.m_pPK2V2Processor.CurBPStatus.m_oStartPickAccountID = m_oPickAccountID;
		cCore.m_pPK2V2Processor.CurBPStatus.m_oAlreadyPickAccountID.Clear();
		cCore.m_pPK2V2Processor.CurBPStatus.m_dwServerTime = m_dwServerTime;
		// Passes account id 0 and position 0 to the same method that Select2V2Hero calls with
		// received values.
		cCore.m_pPK2V2Processor.SetPK2v2SelectHero(0uL, 0);
	}

	public PtcB2CNtf_StartPick2V2Hero()
		: base(1434u)
	{
		m_dwPickStage = 0u;
		m_dwPickLeftTime = 0u;
		m_oPickAccountID = new List<ulong>();
		m_dwServerTime = 0u;
	}

	public override string GetName()
	{
		return "PtcB2CNtf_StartPick2V2Hero";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_dwPickStage = 0u;
		m_dwPickLeftTime = 0u;
		m_oPickAccountID.Clear();
		m_dwServerTime = 0u;
	}

	public override CData CreateData()
	{
		return new PtcB2CNtf_StartPick2V2Hero();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream obj = (COctetsStream)os;
		((IOctetsStream)obj).Marshal(m_dwPickStage);
		((IOctetsStream)obj).Marshal(m_dwPickLeftTime);
		obj.Marshal(m_oPickAccountID);
		((IOctetsStream)obj).Marshal(m_dwServerTime);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream obj = (COctetsStream)os;
		((IOctetsStream)obj).UnMarshal(ref m_dwPickStage);
		((IOctetsStream)obj).UnMarshal(ref m_dwPickLeftTime);
		obj.UnMarshal(m_oPickAccountID);
		((IOctetsStream)obj).UnMarshal(ref m_dwServerTime);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder obj = (CStringBuilder)sb;
		((IStringBuilder)obj).Marshal("PtcB2CNtf_StartPick2V2Hero{");
		((IStringBuilder)obj).Marshal("m_dwPickStage = ");
		((IStringBuilder)obj).Marshal(m_dwPickStage);
		((IStringBuilder)obj).Marshal(", m_dwPickLeftTime = ");
		((IStringBuilder)obj).Marshal(m_dwPickLeftTime);
		((IStringBuilder)obj).Marshal(", m_oPickAccountID = ");
		obj.Marshal(m_oPickAccountID);
		((IStringBuilder)obj).Marshal(", m_dwServerTime = ");
		((IStringBuilder)obj).Marshal(m_dwServerTime);
		((IStringBuilder)obj).Marshal("}");
		return sb;
	}
}
