/*
 * Replaces the account's per-map-type AI state table with the one sent by the server. Process
 * assigns this message's SortedDictionary, keyed by EMapType with one byte per entry, to the
 * account main data. The map is marshalled whole and emptied by Clear.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcG2CNtf_UpdateAiState : CProtocol
{
	public const uint PROTOCOL_TYPE = 452u;

	public SortedDictionary<EMapType, byte> m_oMapAiState;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var pCore = (GameCore.CCore)pNetworkCallBack;
		// Assigns the reference, not a copy, so the account and this message share one dictionary,
		// and a later Clear on this instance would also empty the account's table.
		pCore.Account.AccountInfo.m_oAccountMainData.m_oMapAiState=this.m_oMapAiState;
	}

	public PtcG2CNtf_UpdateAiState()
		: base(452u)
	{
		m_oMapAiState = new SortedDictionary<EMapType, byte>();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_UpdateAiState";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_oMapAiState.Clear();
	}

	public override CData CreateData()
	{
		return (CData)(object)new PtcG2CNtf_UpdateAiState();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_oMapAiState);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(m_oMapAiState);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_UpdateAiState{");
		((IStringBuilder)cStringBuilder).Marshal("m_oMapAiState = ");
		cStringBuilder.Marshal(m_oMapAiState);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
