/*
 * Updates the account's military level and experience from the server. UnMarshal reads a ushort
 * level and then a uint experience, and Process copies both into the account summary info. Clear
 * zeroes both fields, and IsCanCache reports true for this type.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateMilitaryLevel : CProtocol
{
	public const uint PROTOCOL_TYPE = 1283u;

	public ushort m_wMilitaryLevel;

	public uint m_dwMilitaryExp;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		// Both values are assigned, not added. For example, receiving level 5 with 120 experience
		// leaves the summary at exactly 5 and 120, whatever it held before.
		cCore.GetAccount().AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wMilitaryLevel = m_wMilitaryLevel;
		// Experience is written after the level, so between the two assignments the summary
		// briefly holds the new level with the old experience.
		cCore.GetAccount().AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwMilitaryExp = m_dwMilitaryExp;
	}

	public PtcG2CNtf_UpdateMilitaryLevel() : base(1283u)
	{
		m_wMilitaryLevel = 0;
		m_dwMilitaryExp = 0u;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_UpdateMilitaryLevel";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Clear sets the same zeros as the constructor.
		m_wMilitaryLevel = 0;
		m_dwMilitaryExp = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateMilitaryLevel();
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

		// The two fields differ in width, ushort then uint, so their order and types here must
		// match UnMarshal exactly.
		osTmp.Marshal(m_wMilitaryLevel);
		osTmp.Marshal(m_dwMilitaryExp);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.UnMarshal(ref m_wMilitaryLevel);
		osTmp.UnMarshal(ref m_dwMilitaryExp);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbTmp = (CStringBuilder)sb;

		sbTmp.Marshal("PtcG2CNtf_UpdateMilitaryLevel{");
		sbTmp.Marshal("m_wMilitaryLevel = ");
		sbTmp.Marshal(m_wMilitaryLevel);
		sbTmp.Marshal(", m_dwMilitaryExp = ");
		sbTmp.Marshal(m_dwMilitaryExp);
		sbTmp.Marshal("}");
		return sb;
	}

}
