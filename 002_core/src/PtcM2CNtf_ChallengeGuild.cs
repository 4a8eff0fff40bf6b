/*
 * Carries a single result code as protocol type 977 and handles its wire and text forms. Marshal
 * and UnMarshal each move just that one enum through a COctetsStream, and Clone pipes this object
 * through a new stream into a CreateData instance, so a field kept out of both methods would not
 * survive a clone.
 */
using System;
using OBBENOR;
	
public class PtcM2CNtf_ChallengeGuild : OBBENOR.CProtocol
{
	public ECliRetCode m_eResult;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}

	public const uint PROTOCOL_TYPE = 977;

	public PtcM2CNtf_ChallengeGuild() :
		base(977)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override string GetName()
	{
		return "PtcM2CNtf_ChallengeGuild";
	}

	public override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_ChallengeGuild();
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
		// Casts to the concrete stream; any other IOctetsStream implementation throws
		// InvalidCastException here.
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
		// Produces text such as PtcM2CNtf_ChallengeGuild{m_eResult = ECRC_SUCCESS}, using the
		// enum's name rather than its number.
		CStringBuilder roSb = (CStringBuilder)sb;
		((OBBENOR.IStringBuilder)roSb).Marshal("PtcM2CNtf_ChallengeGuild{");
		((OBBENOR.IStringBuilder)roSb).Marshal("m_eResult = ");
		((OBBENOR.IStringBuilder)roSb).Marshal(m_eResult.ToString());
		((OBBENOR.IStringBuilder)roSb).Marshal("}");
		return sb;
	}
}
