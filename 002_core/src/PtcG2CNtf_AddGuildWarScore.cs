/*
 * Carries a unit ID and a score as protocol type 1029, with a marshal, unmarshal and text path
 * like the other protocol classes here. Clone copies by marshalling into a new stream and
 * unmarshalling into a fresh instance from CreateData, so the copy holds only what Marshal and
 * UnMarshal carry.
 */
using System;
using OBBENOR;
	
public class PtcG2CNtf_AddGuildWarScore : OBBENOR.CProtocol
{
	public UInt32 m_dwUnitID;
	public UInt32 m_dwScore  ;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}

	public const uint PROTOCOL_TYPE = 1029;

	public PtcG2CNtf_AddGuildWarScore() :
		base(1029)
	{
		m_dwUnitID = 0;
		m_dwScore = 0;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_AddGuildWarScore";
	}

	public override UInt16 GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_dwUnitID = 0;
		m_dwScore = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CNtf_AddGuildWarScore();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData data = CreateData();
		((OBBENOR.IOctetsStream)os).Marshal(this);
		((OBBENOR.IOctetsStream)os).UnMarshal(data);
		return data;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		// Field order on the wire is unit ID, then score; UnMarshal must read in that same order,
		// or the two 32-bit values swap.
		COctetsStream roOs = (COctetsStream)os;
		((OBBENOR.IOctetsStream)roOs).Marshal(m_dwUnitID);
		((OBBENOR.IOctetsStream)roOs).Marshal(m_dwScore);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream roOs = (COctetsStream)os;
		((OBBENOR.IOctetsStream)roOs).UnMarshal(ref m_dwUnitID);
		((OBBENOR.IOctetsStream)roOs).UnMarshal(ref m_dwScore);
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		// For unit 7 with score 250 the text is PtcG2CNtf_AddGuildWarScore{m_dwUnitID = 7,
		// m_dwScore = 250}.
		CStringBuilder roSb = (CStringBuilder)sb;
		((OBBENOR.IStringBuilder)roSb).Marshal("PtcG2CNtf_AddGuildWarScore{");
		((OBBENOR.IStringBuilder)roSb).Marshal("m_dwUnitID = ");
		((OBBENOR.IStringBuilder)roSb).Marshal(m_dwUnitID);
		((OBBENOR.IStringBuilder)roSb).Marshal(", m_dwScore = ");
		((OBBENOR.IStringBuilder)roSb).Marshal(m_dwScore);
		((OBBENOR.IStringBuilder)roSb).Marshal("}");
		return sb;
	}
}
