/*
 * Reward reply for starting a summon-boss fight, with the same three fields as the entry reward:
 * mission id, result code and BattleDropInfo. Values are read by ref, and the drop info is filled
 * into the object the constructor made. Clear zeroes the id, resets the result to success and
 * empties the drops in place.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_TakeStartSummonBossReward : CProtocol
{
	public const uint PROTOCOL_TYPE = 1243u;

	public ulong m_qwMissionID;

	public ECliRetCode m_eResult;

	public BattleDropInfo m_oDropInfo;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public PtcG2CNtf_TakeStartSummonBossReward() : base(1243u)
	{
		m_qwMissionID = 0L;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// UnMarshal and Clear both call into this object without a null check, so it must exist
		// before either one runs.
		m_oDropInfo = new BattleDropInfo();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_TakeStartSummonBossReward";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwMissionID = 0L;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oDropInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_TakeStartSummonBossReward();
	}

	public override CData Clone()
	{
		COctetsStream oOctsTmp = new COctetsStream();

		CData oData = CreateData();

		// This is a round trip through a new stream, so the clone's drop info is a separate object
		// built from the serialized bytes.
		oOctsTmp.Marshal(this);
		oOctsTmp.UnMarshal(oData);

		return oData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		// The wire order is id, result, drops, and UnMarshal must mirror it field for field.
		osTmp.Marshal(m_qwMissionID);
		osTmp.Marshal(m_eResult);
		osTmp.Marshal(m_oDropInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.UnMarshal(ref m_qwMissionID);
		osTmp.UnMarshal(ref m_eResult);
		osTmp.UnMarshal(m_oDropInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbTmp = (CStringBuilder)sb;

		sbTmp.Marshal("PtcG2CNtf_TakeStartSummonBossReward{");
		sbTmp.Marshal("m_qwMissionID = ");
		sbTmp.Marshal(m_qwMissionID);
		sbTmp.Marshal(", m_eResult = ");
		// Shows the enum member name, for example ECRC_SUCCESS, rather than its numeric value.
		sbTmp.Marshal(m_eResult.ToString());
		sbTmp.Marshal(", m_oDropInfo = ");
		sbTmp.Marshal(m_oDropInfo);
		sbTmp.Marshal("}");
		return sb;
	}

}
