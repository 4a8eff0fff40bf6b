/*
 * Carries one result code as protocol type 994, writing it to and reading it from an octets stream
 * and rendering it as text for logs. Clone reuses that same path: it marshals this object into a
 * fresh stream and unmarshals the bytes into a new instance from CreateData, so Marshal and
 * UnMarshal must stay field for field in the same order.
 */
using System;
using OBBENOR;
	
public class PtcG2CAck_GambleGuildWar : OBBENOR.CProtocol
{
	public ECliRetCode m_eResult;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}

	public const uint PROTOCOL_TYPE = 994;

	public PtcG2CAck_GambleGuildWar() :
		base(994)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override string GetName()
	{
		return "PtcG2CAck_GambleGuildWar";
	}

	public override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Clear sets the field back to the value the constructor gives it, so a cleared instance
		// matches a freshly built one.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_GambleGuildWar();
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
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream roOs = (COctetsStream)os;
		roOs.UnMarshal(ref m_eResult);
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder roSb = (CStringBuilder)sb;
		((OBBENOR.IStringBuilder)roSb).Marshal("PtcG2CAck_GambleGuildWar{");
		((OBBENOR.IStringBuilder)roSb).Marshal("m_eResult = ");
		((OBBENOR.IStringBuilder)roSb).Marshal(m_eResult.ToString());
		((OBBENOR.IStringBuilder)roSb).Marshal("}");
		return sb;
	}
}
