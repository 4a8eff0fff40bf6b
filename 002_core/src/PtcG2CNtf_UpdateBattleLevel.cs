/*
 * Reports a battle level change with current and previous level and TiLi values. Process writes
 * the current level into the account summary, then asks the notice processor to refresh
 * growth-fund and level-reward notices. The TiLi fields and the last-level value are carried on
 * the wire and printed by MarshalString, but Process does not read them.
 */
using OBBENOR;

public class PtcG2CNtf_UpdateBattleLevel : CProtocol
{
	public const uint PROTOCOL_TYPE = 121u;

	public ushort m_wCurBattleLevel;

	public uint m_dwCurTiLi;

	public uint m_dwMaxTiLi;

	public ushort m_wLastBattleLevel;

	public uint m_dwLastTiLi;

	public uint m_dwLastMaxTiLi;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var pCore = (GameCore.CCore)pNetworkCallBack;
		_ = pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel;

		// Only m_wCurBattleLevel is applied, and it is stored as given, with no comparison against
		// the level already held.
		pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel= m_wCurBattleLevel;
		// Both notice refreshes run after the new level is stored, on every message, even when the
		// level has not changed.
		pCore.NoticeProcessor.UpdateGrowthFundNotice();
		pCore.NoticeProcessor.UpdateLevelReward();
	}

	public PtcG2CNtf_UpdateBattleLevel()
		: base(121u)
	{
		m_wCurBattleLevel = 0;
		m_dwCurTiLi = 0u;
		m_dwMaxTiLi = 0u;
		m_wLastBattleLevel = 0;
		m_dwLastTiLi = 0u;
		m_dwLastMaxTiLi = 0u;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_UpdateBattleLevel";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Clear matches the constructor so a reused instance has every field at zero.
	/// </summary>
	public override void Clear()
	{
		m_wCurBattleLevel = 0;
		m_dwCurTiLi = 0u;
		m_dwMaxTiLi = 0u;
		m_wLastBattleLevel = 0;
		m_dwLastTiLi = 0u;
		m_dwLastMaxTiLi = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return (CData)(object)new PtcG2CNtf_UpdateBattleLevel();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	/// <summary>
	/// Six fields go out in a fixed order: ushort, uint, uint, ushort, uint, uint. UnMarshal reads
	/// the same sequence, so adding or moving a field means changing both methods and the sender
	/// together.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).Marshal(m_wCurBattleLevel);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwCurTiLi);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwMaxTiLi);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_wLastBattleLevel);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwLastTiLi);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwLastMaxTiLi);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_wCurBattleLevel);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwCurTiLi);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwMaxTiLi);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_wLastBattleLevel);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwLastTiLi);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwLastMaxTiLi);
		return os;
	}

	/// <summary>
	/// The text form lists each field by name in wire order, wrapped in the class name and braces.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_UpdateBattleLevel{");
		((IStringBuilder)cStringBuilder).Marshal("m_wCurBattleLevel = ");
		((IStringBuilder)cStringBuilder).Marshal(m_wCurBattleLevel);
		((IStringBuilder)cStringBuilder).Marshal(", m_dwCurTiLi = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwCurTiLi);
		((IStringBuilder)cStringBuilder).Marshal(", m_dwMaxTiLi = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwMaxTiLi);
		((IStringBuilder)cStringBuilder).Marshal(", m_wLastBattleLevel = ");
		((IStringBuilder)cStringBuilder).Marshal(m_wLastBattleLevel);
		((IStringBuilder)cStringBuilder).Marshal(", m_dwLastTiLi = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwLastTiLi);
		((IStringBuilder)cStringBuilder).Marshal(", m_dwLastMaxTiLi = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwLastMaxTiLi);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
