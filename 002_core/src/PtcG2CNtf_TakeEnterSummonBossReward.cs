/*
 * Reward reply for entering a summon-boss fight, made of a mission id, a result code and a
 * BattleDropInfo, kept in that order on the wire. UnMarshal reads the two value fields by ref and
 * fills the existing m_oDropInfo in place. That is why the constructor creates the drop object up
 * front.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_TakeEnterSummonBossReward : CProtocol
{
	public const uint PROTOCOL_TYPE = 1249u;

	public ulong m_qwMissionID;

	public ECliRetCode m_eResult;

	public BattleDropInfo m_oDropInfo;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public PtcG2CNtf_TakeEnterSummonBossReward() : base(1249u)
	{
		m_qwMissionID = 0L;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oDropInfo = new BattleDropInfo();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_TakeEnterSummonBossReward";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwMissionID = 0L;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// The drop object is cleared rather than replaced, so the instance that UnMarshal fills
		// stays the same one.
		m_oDropInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_TakeEnterSummonBossReward();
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

		// The layout is id, then result, then drops, and UnMarshal reads them in exactly this
		// order.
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

		sbTmp.Marshal("PtcG2CNtf_TakeEnterSummonBossReward{");
		sbTmp.Marshal("m_qwMissionID = ");
		sbTmp.Marshal(m_qwMissionID);
		sbTmp.Marshal(", m_eResult = ");
		// Only the result goes through ToString; the id and the drop info are passed to the
		// builder as they are.
		sbTmp.Marshal(m_eResult.ToString());
		sbTmp.Marshal(", m_oDropInfo = ");
		sbTmp.Marshal(m_oDropInfo);
		sbTmp.Marshal("}");
		return sb;
	}

}
