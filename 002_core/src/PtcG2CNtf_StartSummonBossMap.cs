/*
 * Server result for starting a summon-boss map, carrying a result code and a mission id. Marshal
 * writes m_eResult and then m_qwMissionID, and UnMarshal must read them back in that same sequence
 * or each value lands in the wrong field. The constructor and Clear both set success and zero, so
 * an instance that was never filled reports success.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_StartSummonBossMap : CProtocol
{
	public const uint PROTOCOL_TYPE = 1244u;

	public ECliRetCode m_eResult;

	public ulong m_qwMissionID;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public PtcG2CNtf_StartSummonBossMap() : base(1244u)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_qwMissionID = 0L;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_StartSummonBossMap";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_qwMissionID = 0L;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_StartSummonBossMap();
	}

	public override CData Clone()
	{
		COctetsStream oOctsTmp = new COctetsStream();

		CData oData = CreateData();

		oOctsTmp.Marshal(this);
		oOctsTmp.UnMarshal(oData);

		return oData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		// This field order is the wire layout, so a new field must be appended at the matching
		// position in UnMarshal as well.
		osTmp.Marshal(m_eResult);
		osTmp.Marshal(m_qwMissionID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.UnMarshal(ref m_eResult);
		osTmp.UnMarshal(ref m_qwMissionID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbTmp = (CStringBuilder)sb;

		sbTmp.Marshal("PtcG2CNtf_StartSummonBossMap{");
		sbTmp.Marshal("m_eResult = ");
		// The enum is passed through ToString, so the text shows a member name such as
		// ECRC_SUCCESS rather than a number.
		sbTmp.Marshal(m_eResult.ToString());
		sbTmp.Marshal(", m_qwMissionID = ");
		sbTmp.Marshal(m_qwMissionID);
		sbTmp.Marshal("}");
		return sb;
	}

}
