/*
 * Holds one flat record of thirty unsigned integer settings and moves it through a COctetsStream
 * in a fixed field order. Marshal writes the fields from m_dwLotteryKey down to
 * m_dwYuanbaoShowLibID, and UnMarshal reads them back in the same order, so that sequence alone
 * defines the stored layout. Clone builds on this pair: it serializes the instance and reads the
 * bytes into a fresh object from CreateData. The constructor and Clear both leave every field at
 * zero, and MarshalString renders the same fields as readable text.
 */
using OBBENOR;

/// <summary>
/// Overrides the CData members Clear, CreateData, Clone, Marshal, UnMarshal and MarshalString, so
/// code holding a CData reference can reset, copy, serialize and print this record without knowing
/// its concrete type.
/// </summary>
public class LotteryConf : CData
{
	/// <summary>
	/// Starts every field at zero, the same state Clear produces, so a new instance and a cleared
	/// one marshal to identical data.
	/// </summary>
	public LotteryConf()
	{
        m_dwLotteryKey = 0;
        m_dwMinLevel = 0;
        m_dwMaxLevel = 0;
        m_dwCycleUseGold = 0;
        m_dwCycleUseYuanbao = 0;
        m_dwLossUseGold = 0;
        m_dwLossUseYuanbao = 0;
        m_dwFirstUseGoldLibID = 0;
        m_dwFirstUseYuanbaoLibID = 0;
        m_dwSecondUseYuanbaoLibID = 0;
        m_dwBeforeCycleUseYuanbaoLibID = 0;
        m_dwCycleUseGoldLibID = 0;
        m_dwFirstCycleUseYuanbaoLibID = 0;
        m_dwCycleUseYuanbaoLibID = 0;
        m_dwFirstCycleUseYuanbaoLibID2 = 0;
        m_dwCycleUseYuanbaoLibID2 = 0;
        m_dwLossUseGoldLibID = 0;
        m_dwLossUseYuanbaoLibID = 0;
        m_dwGoldNormalLibID = 0;
        m_dwYuanbaoNormalLibID = 0;
        m_dwGoldOnceItemID = 0;
        m_dwYuanbaoOnceItemID = 0;
        m_dwOnceYuanbaoCount = 0;
        m_dwTenTimesYunabaoCount = 0;
        m_dwFreeGoldRefresh = 0;
        m_dwFreeYuanbaoRefresh = 0;
        m_dwBonusItemID = 0;
        m_dwBonusItemCount = 0;
        m_dwGoldShowLibID = 0;
        m_dwYuanbaoShowLibID = 0;
	}

	/// <summary>
	/// Resets all thirty fields to zero in place, so a reused instance keeps no values from its
	/// last use. A field added to the class must also be zeroed here, or it would survive the
	/// reset.
	/// </summary>
	public override void Clear()
	{
        m_dwLotteryKey = 0;
        m_dwMinLevel = 0;
        m_dwMaxLevel = 0;
        m_dwCycleUseGold = 0;
        m_dwCycleUseYuanbao = 0;
        m_dwLossUseGold = 0;
        m_dwLossUseYuanbao = 0;
        m_dwFirstUseGoldLibID = 0;
        m_dwFirstUseYuanbaoLibID = 0;
        m_dwSecondUseYuanbaoLibID = 0;
        m_dwBeforeCycleUseYuanbaoLibID = 0;
        m_dwCycleUseGoldLibID = 0;
        m_dwFirstCycleUseYuanbaoLibID = 0;
        m_dwCycleUseYuanbaoLibID = 0;
        m_dwFirstCycleUseYuanbaoLibID2 = 0;
        m_dwCycleUseYuanbaoLibID2 = 0;
        m_dwLossUseGoldLibID = 0;
        m_dwLossUseYuanbaoLibID = 0;
        m_dwGoldNormalLibID = 0;
        m_dwYuanbaoNormalLibID = 0;
        m_dwGoldOnceItemID = 0;
        m_dwYuanbaoOnceItemID = 0;
        m_dwOnceYuanbaoCount = 0;
        m_dwTenTimesYunabaoCount = 0;
        m_dwFreeGoldRefresh = 0;
        m_dwFreeYuanbaoRefresh = 0;
        m_dwBonusItemID = 0;
        m_dwBonusItemCount = 0;
        m_dwGoldShowLibID = 0;
        m_dwYuanbaoShowLibID = 0;
	}

	/// <summary>
	/// Returns a new zeroed LotteryConf, which Clone uses as an empty target of the right type.
	/// </summary>
	public override CData CreateData()
	{
		return new LotteryConf();
	}
	/// <summary>
	/// Copies by a serialization round trip rather than field by field. The current values are
	/// written into a new stream and then read into the instance from CreateData. The copy is exact
	/// only while Marshal and UnMarshal list the same fields in the same order; a mismatch would
	/// shift every later value into the wrong field.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = this.CreateData();
		os.Marshal(this);
		// The read must follow the write, since data takes its fields from the bytes Marshal has
		// just put into os.
		os.UnMarshal(data);
		return data;
	}

	/// <summary>
	/// Writes the thirty fields one after another with nothing between them, so a reader can tell
	/// fields apart only by position. Inserting or reordering a line here changes the layout, and
	/// UnMarshal must be changed to match.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The explicit cast throws InvalidCastException if os is any other IOctetsStream
		// implementation.
		COctetsStream ocs = (COctetsStream)os;
		ocs.Marshal(m_dwLotteryKey);
		ocs.Marshal(m_dwMinLevel);
		ocs.Marshal(m_dwMaxLevel);
		ocs.Marshal(m_dwCycleUseGold);
		ocs.Marshal(m_dwCycleUseYuanbao);
		ocs.Marshal(m_dwLossUseGold);
		ocs.Marshal(m_dwLossUseYuanbao);
		ocs.Marshal(m_dwFirstUseGoldLibID);
		ocs.Marshal(m_dwFirstUseYuanbaoLibID);
		ocs.Marshal(m_dwSecondUseYuanbaoLibID);
		ocs.Marshal(m_dwBeforeCycleUseYuanbaoLibID);
		ocs.Marshal(m_dwCycleUseGoldLibID);
		ocs.Marshal(m_dwFirstCycleUseYuanbaoLibID);
		ocs.Marshal(m_dwCycleUseYuanbaoLibID);
		ocs.Marshal(m_dwFirstCycleUseYuanbaoLibID2);
		ocs.Marshal(m_dwCycleUseYuanbaoLibID2);
		ocs.Marshal(m_dwLossUseGoldLibID);
		ocs.Marshal(m_dwLossUseYuanbaoLibID);
		ocs.Marshal(m_dwGoldNormalLibID);
		ocs.Marshal(m_dwYuanbaoNormalLibID);
		ocs.Marshal(m_dwGoldOnceItemID);
		ocs.Marshal(m_dwYuanbaoOnceItemID);
		ocs.Marshal(m_dwOnceYuanbaoCount);
		ocs.Marshal(m_dwTenTimesYunabaoCount);
		ocs.Marshal(m_dwFreeGoldRefresh);
		ocs.Marshal(m_dwFreeYuanbaoRefresh);
		ocs.Marshal(m_dwBonusItemID);
		ocs.Marshal(m_dwBonusItemCount);
		ocs.Marshal(m_dwGoldShowLibID);
		ocs.Marshal(m_dwYuanbaoShowLibID);
		return os;
	}

	/// <summary>
	/// Reads the fields back in exactly the order Marshal wrote them and overwrites each one
	/// through its ref argument.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ocs = (COctetsStream)os;
		ocs.UnMarshal(ref m_dwLotteryKey);
		ocs.UnMarshal(ref m_dwMinLevel);
		ocs.UnMarshal(ref m_dwMaxLevel);
		ocs.UnMarshal(ref m_dwCycleUseGold);
		ocs.UnMarshal(ref m_dwCycleUseYuanbao);
		ocs.UnMarshal(ref m_dwLossUseGold);
		ocs.UnMarshal(ref m_dwLossUseYuanbao);
		ocs.UnMarshal(ref m_dwFirstUseGoldLibID);
		ocs.UnMarshal(ref m_dwFirstUseYuanbaoLibID);
		ocs.UnMarshal(ref m_dwSecondUseYuanbaoLibID);
		ocs.UnMarshal(ref m_dwBeforeCycleUseYuanbaoLibID);
		ocs.UnMarshal(ref m_dwCycleUseGoldLibID);
		ocs.UnMarshal(ref m_dwFirstCycleUseYuanbaoLibID);
		ocs.UnMarshal(ref m_dwCycleUseYuanbaoLibID);
		ocs.UnMarshal(ref m_dwFirstCycleUseYuanbaoLibID2);
		ocs.UnMarshal(ref m_dwCycleUseYuanbaoLibID2);
		ocs.UnMarshal(ref m_dwLossUseGoldLibID);
		ocs.UnMarshal(ref m_dwLossUseYuanbaoLibID);
		ocs.UnMarshal(ref m_dwGoldNormalLibID);
		ocs.UnMarshal(ref m_dwYuanbaoNormalLibID);
		ocs.UnMarshal(ref m_dwGoldOnceItemID);
		ocs.UnMarshal(ref m_dwYuanbaoOnceItemID);
		ocs.UnMarshal(ref m_dwOnceYuanbaoCount);
		ocs.UnMarshal(ref m_dwTenTimesYunabaoCount);
		ocs.UnMarshal(ref m_dwFreeGoldRefresh);
		ocs.UnMarshal(ref m_dwFreeYuanbaoRefresh);
		ocs.UnMarshal(ref m_dwBonusItemID);
		ocs.UnMarshal(ref m_dwBonusItemCount);
		ocs.UnMarshal(ref m_dwGoldShowLibID);
		ocs.UnMarshal(ref m_dwYuanbaoShowLibID);
		return os;
	}
	/// <summary>
	/// Appends a one-line text form with each field's name and value. A fresh instance gives
	/// "LotteryConf{m_dwLotteryKey = 0, m_dwMinLevel = 0, ..., m_dwYuanbaoShowLibID = 0}". The
	/// labels are fixed strings, so renaming a field does not update them.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;
		csb.Marshal("LotteryConf{");
		csb.Marshal("m_dwLotteryKey = ");
		csb.Marshal(m_dwLotteryKey);
		// Every label after the first begins with ", ", so the fields come out comma separated
		// with no comma before the closing brace.
		csb.Marshal(", m_dwMinLevel = ");
		csb.Marshal(m_dwMinLevel);
		csb.Marshal(", m_dwMaxLevel = ");
		csb.Marshal(m_dwMaxLevel);
		csb.Marshal(", m_dwCycleUseGold = ");
		csb.Marshal(m_dwCycleUseGold);
		csb.Marshal(", m_dwCycleUseYuanbao = ");
		csb.Marshal(m_dwCycleUseYuanbao);
		csb.Marshal(", m_dwLossUseGold = ");
		csb.Marshal(m_dwLossUseGold);
		csb.Marshal(", m_dwLossUseYuanbao = ");
		csb.Marshal(m_dwLossUseYuanbao);
		csb.Marshal(", m_dwFirstUseGoldLibID = ");
		csb.Marshal(m_dwFirstUseGoldLibID);
		csb.Marshal(", m_dwFirstUseYuanbaoLibID = ");
		csb.Marshal(m_dwFirstUseYuanbaoLibID);
		csb.Marshal(", m_dwSecondUseYuanbaoLibID = ");
		csb.Marshal(m_dwSecondUseYuanbaoLibID);
		csb.Marshal(", m_dwBeforeCycleUseYuanbaoLibID = ");
		csb.Marshal(m_dwBeforeCycleUseYuanbaoLibID);
		csb.Marshal(", m_dwCycleUseGoldLibID = ");
		csb.Marshal(m_dwCycleUseGoldLibID);
		csb.Marshal(", m_dwFirstCycleUseYuanbaoLibID = ");
		csb.Marshal(m_dwFirstCycleUseYuanbaoLibID);
		csb.Marshal(", m_dwCycleUseYuanbaoLibID = ");
		csb.Marshal(m_dwCycleUseYuanbaoLibID);
		csb.Marshal(", m_dwFirstCycleUseYuanbaoLibID2 = ");
		csb.Marshal(m_dwFirstCycleUseYuanbaoLibID2);
		csb.Marshal(", m_dwCycleUseYuanbaoLibID2 = ");
		csb.Marshal(m_dwCycleUseYuanbaoLibID2);
		csb.Marshal(", m_dwLossUseGoldLibID = ");
		csb.Marshal(m_dwLossUseGoldLibID);
		csb.Marshal(", m_dwLossUseYuanbaoLibID = ");
		csb.Marshal(m_dwLossUseYuanbaoLibID);
		csb.Marshal(", m_dwGoldNormalLibID = ");
		csb.Marshal(m_dwGoldNormalLibID);
		csb.Marshal(", m_dwYuanbaoNormalLibID = ");
		csb.Marshal(m_dwYuanbaoNormalLibID);
		csb.Marshal(", m_dwGoldOnceItemID = ");
		csb.Marshal(m_dwGoldOnceItemID);
		csb.Marshal(", m_dwYuanbaoOnceItemID = ");
		csb.Marshal(m_dwYuanbaoOnceItemID);
		csb.Marshal(", m_dwOnceYuanbaoCount = ");
		csb.Marshal(m_dwOnceYuanbaoCount);
		csb.Marshal(", m_dwTenTimesYunabaoCount = ");
		csb.Marshal(m_dwTenTimesYunabaoCount);
		csb.Marshal(", m_dwFreeGoldRefresh = ");
		csb.Marshal(m_dwFreeGoldRefresh);
		csb.Marshal(", m_dwFreeYuanbaoRefresh = ");
		csb.Marshal(m_dwFreeYuanbaoRefresh);
		csb.Marshal(", m_dwBonusItemID = ");
		csb.Marshal(m_dwBonusItemID);
		csb.Marshal(", m_dwBonusItemCount = ");
		csb.Marshal(m_dwBonusItemCount);
		csb.Marshal(", m_dwGoldShowLibID = ");
		csb.Marshal(m_dwGoldShowLibID);
		csb.Marshal(", m_dwYuanbaoShowLibID = ");
		csb.Marshal(m_dwYuanbaoShowLibID);
		csb.Marshal("}");
		return sb;
	}

	/// <summary>
	/// These public fields are read and written directly, and the class applies no checks or limits
	/// of its own to them.
	/// </summary>
	public uint m_dwLotteryKey;
	public uint m_dwMinLevel;
	public uint m_dwMaxLevel;
	public uint m_dwCycleUseGold;
	public uint m_dwCycleUseYuanbao;
	public uint m_dwLossUseGold;
	public uint m_dwLossUseYuanbao;
	public uint m_dwFirstUseGoldLibID;
	public uint m_dwFirstUseYuanbaoLibID;
	public uint m_dwSecondUseYuanbaoLibID;
	public uint m_dwBeforeCycleUseYuanbaoLibID;
	public uint m_dwCycleUseGoldLibID;
	public uint m_dwFirstCycleUseYuanbaoLibID;
	public uint m_dwCycleUseYuanbaoLibID;
	public uint m_dwFirstCycleUseYuanbaoLibID2;
	public uint m_dwCycleUseYuanbaoLibID2;
	public uint m_dwLossUseGoldLibID;
	public uint m_dwLossUseYuanbaoLibID;
	public uint m_dwGoldNormalLibID;
	public uint m_dwYuanbaoNormalLibID;
	public uint m_dwGoldOnceItemID;
	public uint m_dwYuanbaoOnceItemID;
	public uint m_dwOnceYuanbaoCount;
	public uint m_dwTenTimesYunabaoCount;
	public uint m_dwFreeGoldRefresh;
	public uint m_dwFreeYuanbaoRefresh;
	public uint m_dwBonusItemID;
	public uint m_dwBonusItemCount;
	public uint m_dwGoldShowLibID;
	public uint m_dwYuanbaoShowLibID;
};
