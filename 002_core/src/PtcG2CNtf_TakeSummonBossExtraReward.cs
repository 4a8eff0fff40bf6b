/*
 * Result of taking a summon-boss extra reward, carrying a result code and an experience amount.
 * Marshal writes m_eResult and then m_dwExp, and UnMarshal reads them back in the same order.
 * Clear resets both fields to the constructor defaults, and IsCanCache reports true for this type.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_TakeSummonBossExtraReward : CProtocol
{
	public const uint PROTOCOL_TYPE = 1380u;

	/// <summary>
	/// result
	/// </summary>
	public ECliRetCode m_eResult;

	/// <summary>
	/// 获得的军团经验
	/// </summary>
	public uint m_dwExp;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public PtcG2CNtf_TakeSummonBossExtraReward() : base(1380u)
	{
		// Until a message is read, the instance reports success with zero experience, and Clear
		// brings it back to this state.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwExp = 0u;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_TakeSummonBossExtraReward";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwExp = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_TakeSummonBossExtraReward();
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

		// The result comes before the experience on the wire, and swapping the order here without
		// doing the same in UnMarshal would misread both fields.
		osTmp.Marshal(m_eResult);
		osTmp.Marshal(m_dwExp);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.UnMarshal(ref m_eResult);
		// m_dwExp is a uint, so the amount read is never negative.
		osTmp.UnMarshal(ref m_dwExp);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbTmp = (CStringBuilder)sb;

		sbTmp.Marshal("PtcG2CNtf_TakeSummonBossExtraReward{");
		sbTmp.Marshal("m_eResult = ");
		// The enum is written by name, while the experience is passed to the builder as a number.
		sbTmp.Marshal(m_eResult.ToString());
		sbTmp.Marshal(", m_dwExp = ");
		sbTmp.Marshal(m_dwExp);
		sbTmp.Marshal("}");
		return sb;
	}

}
