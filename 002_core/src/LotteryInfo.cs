/*
 * Holds fourteen unsigned integer counters and time values as one record. All of them start at
 * zero and Clear resets them to zero. Marshal and UnMarshal move them through a COctetsStream in
 * one shared fixed order, from m_dwUseGoldCount to m_dwFreeSoulBoxForLingCount, and Clone reuses
 * that pair to produce an independent copy. MarshalString prints the same fields as name = value
 * pairs.
 */
using OBBENOR;

public class LotteryInfo : CData
{
	public LotteryInfo()
	{
		m_dwUseGoldCount = 0;
		m_dwUseYuanbaoCount = 0;
		m_dwLossUseGold = 0;
		m_dwLossUseYuanbao = 0;
		m_dwFreeCount = 0;
		m_dwLastFreeTime = 0;
		m_dwLastYuanbaoFreeTime = 0;
		m_dwFreeSwordTombCount = 0;
		m_dwLastFreeSwordTombTime = 0;
		m_dwSwordTombCount = 0;
		m_dwSoulBoxCount = 0;
		m_dwSoulBoxThemeID = 0;
		m_dwSetSoulBoxThemeTime = 0;
		m_dwFreeSoulBoxForLingCount = 0;
	}

	/// <summary>
	/// Zeroes all fourteen fields in place, matching the constructor, so a reused instance starts
	/// as if it were new.
	/// </summary>
	public override void Clear()
	{
		m_dwUseGoldCount = 0;
		m_dwUseYuanbaoCount = 0;
		m_dwLossUseGold = 0;
		m_dwLossUseYuanbao = 0;
		m_dwFreeCount = 0;
		m_dwLastFreeTime = 0;
		m_dwLastYuanbaoFreeTime = 0;
		m_dwFreeSwordTombCount = 0;
		m_dwLastFreeSwordTombTime = 0;
		m_dwSwordTombCount = 0;
		m_dwSoulBoxCount = 0;
		m_dwSoulBoxThemeID = 0;
		m_dwSetSoulBoxThemeTime = 0;
		m_dwFreeSoulBoxForLingCount = 0;
	}

	public override CData CreateData()
	{ 
		LotteryInfo data = new LotteryInfo();
		return data; 
	}

	/// <summary>
	/// Copies by serializing this instance and deserializing it into a new one from CreateData. All
	/// fields are uint values, so the copy shares nothing with the source.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}

	/// <summary>
	/// Fields are written back to back with nothing marking where one ends, so UnMarshal must read
	/// the same fields in the same order. A new field has to go in at the same place in both
	/// methods, and also in the constructor, Clear and MarshalString.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// Throws InvalidCastException when given any IOctetsStream that is not a COctetsStream.
		COctetsStream ocs = (COctetsStream)os;
		ocs.Marshal(m_dwUseGoldCount);
		ocs.Marshal(m_dwUseYuanbaoCount);
		ocs.Marshal(m_dwLossUseGold);
		ocs.Marshal(m_dwLossUseYuanbao);
		ocs.Marshal(m_dwFreeCount);
		ocs.Marshal(m_dwLastFreeTime);
		ocs.Marshal(m_dwLastYuanbaoFreeTime);
		ocs.Marshal(m_dwFreeSwordTombCount);
		ocs.Marshal(m_dwLastFreeSwordTombTime);
		ocs.Marshal(m_dwSwordTombCount);
		ocs.Marshal(m_dwSoulBoxCount);
		ocs.Marshal(m_dwSoulBoxThemeID);
		ocs.Marshal(m_dwSetSoulBoxThemeTime);
		ocs.Marshal(m_dwFreeSoulBoxForLingCount);
		return os;
	}

	/// <summary>
	/// Overwrites each field from the stream through its ref argument, in Marshal's order.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ocs = (COctetsStream)os;
		ocs.UnMarshal(ref m_dwUseGoldCount);
		ocs.UnMarshal(ref m_dwUseYuanbaoCount);
		ocs.UnMarshal(ref m_dwLossUseGold);
		ocs.UnMarshal(ref m_dwLossUseYuanbao);
		ocs.UnMarshal(ref m_dwFreeCount);
		ocs.UnMarshal(ref m_dwLastFreeTime);
		ocs.UnMarshal(ref m_dwLastYuanbaoFreeTime);
		ocs.UnMarshal(ref m_dwFreeSwordTombCount);
		ocs.UnMarshal(ref m_dwLastFreeSwordTombTime);
		ocs.UnMarshal(ref m_dwSwordTombCount);
		ocs.UnMarshal(ref m_dwSoulBoxCount);
		ocs.UnMarshal(ref m_dwSoulBoxThemeID);
		ocs.UnMarshal(ref m_dwSetSoulBoxThemeTime);
		ocs.UnMarshal(ref m_dwFreeSoulBoxForLingCount);
		return os;
	}
	/// <summary>
	/// Appends text such as "LotteryInfo{m_dwUseGoldCount = 0, m_dwUseYuanbaoCount = 0, ...}" for a
	/// fresh instance and returns the same builder.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;
		csb.Marshal("LotteryInfo{");
		csb.Marshal("m_dwUseGoldCount = ");
		csb.Marshal(m_dwUseGoldCount);
		csb.Marshal(", m_dwUseYuanbaoCount = ");
		csb.Marshal(m_dwUseYuanbaoCount);
		csb.Marshal(", m_dwLossUseGold = ");
		csb.Marshal(m_dwLossUseGold);
		csb.Marshal(", m_dwLossUseYuanbao = ");
		csb.Marshal(m_dwLossUseYuanbao);
		csb.Marshal(", m_dwFreeCount = ");
		csb.Marshal(m_dwFreeCount);
		csb.Marshal(", m_dwLastFreeTime = ");
		csb.Marshal(m_dwLastFreeTime);
		csb.Marshal(", m_dwLastYuanbaoFreeTime = ");
		csb.Marshal(m_dwLastYuanbaoFreeTime);
		csb.Marshal(", m_dwFreeSwordTombCount = ");
		csb.Marshal(m_dwFreeSwordTombCount);
		csb.Marshal(", m_dwLastFreeSwordTombTime = ");
		csb.Marshal(m_dwLastFreeSwordTombTime);
		csb.Marshal(", m_dwSwordTombCount = ");
		csb.Marshal(m_dwSwordTombCount);
		csb.Marshal(", m_dwSoulBoxCount = ");
		csb.Marshal(m_dwSoulBoxCount);
		csb.Marshal(", m_dwSoulBoxThemeID = ");
		csb.Marshal(m_dwSoulBoxThemeID);
		csb.Marshal(", m_dwSetSoulBoxThemeTime = ");
		csb.Marshal(m_dwSetSoulBoxThemeTime);
		csb.Marshal(", m_dwFreeSoulBoxForLingCount = ");
		csb.Marshal(m_dwFreeSoulBoxForLingCount);
		csb.Marshal("}");
		return sb;
	}

	public uint m_dwUseGoldCount;
	public uint m_dwUseYuanbaoCount;
	public uint m_dwLossUseGold;
	public uint m_dwLossUseYuanbao;
	public uint m_dwFreeCount;
	public uint m_dwLastFreeTime;
	public uint m_dwLastYuanbaoFreeTime;
	public uint m_dwFreeSwordTombCount;
	public uint m_dwLastFreeSwordTombTime;
	public uint m_dwSwordTombCount;
	public uint m_dwSoulBoxCount;
	public uint m_dwSoulBoxThemeID;
	public uint m_dwSetSoulBoxThemeTime;
	public uint m_dwFreeSoulBoxForLingCount;
};
