/*
 * Carries a result code and a running total as protocol type 957, serialized through an octets
 * stream and printed as text for logs. The enum result goes through the concrete COctetsStream
 * overload and the total through the IOctetsStream interface, but both land in the same stream,
 * result first. Clone round-trips this object through a fresh stream into a new instance.
 */
using System;
using OBBENOR;
	
public class PtcM2CNtf_AddChallengeYuanBao : OBBENOR.CProtocol
{
	public ECliRetCode m_eResult;
	public UInt32 m_dwTotalYuanBao  ;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}

	public const uint PROTOCOL_TYPE = 957;

	public PtcM2CNtf_AddChallengeYuanBao() :
		base(957)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwTotalYuanBao = 0;
	}

	public override string GetName()
	{
		return "PtcM2CNtf_AddChallengeYuanBao";
	}

	public override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Resets both fields to the constructor values, success and a zero total.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwTotalYuanBao = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_AddChallengeYuanBao();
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
		COctetsStream roOs = (COctetsStream)os;
		roOs.Marshal(m_eResult);
		((OBBENOR.IOctetsStream)roOs).Marshal(m_dwTotalYuanBao);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream roOs = (COctetsStream)os;
		// Reads the result before the total, mirroring Marshal, since the stream carries no field
		// names.
		roOs.UnMarshal(ref m_eResult);
		((OBBENOR.IOctetsStream)roOs).UnMarshal(ref m_dwTotalYuanBao);
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder roSb = (CStringBuilder)sb;
		((OBBENOR.IStringBuilder)roSb).Marshal("PtcM2CNtf_AddChallengeYuanBao{");
		((OBBENOR.IStringBuilder)roSb).Marshal("m_eResult = ");
		((OBBENOR.IStringBuilder)roSb).Marshal(m_eResult.ToString());
		((OBBENOR.IStringBuilder)roSb).Marshal(", m_dwTotalYuanBao = ");
		((OBBENOR.IStringBuilder)roSb).Marshal(m_dwTotalYuanBao);
		((OBBENOR.IStringBuilder)roSb).Marshal("}");
		return sb;
	}
}
