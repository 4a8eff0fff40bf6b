/*
 * Holds one row of ZhengBa settings and moves it through a COctetsStream. The row covers schedule
 * strings and hours, a daily free-attempt count, boss HP, reward item IDs and counts, and buff IDs
 * with levels. Marshal and UnMarshal walk the same twenty fields in declaration order, so a change
 * to one must be mirrored in the other. Clone writes this instance and reads it back into a fresh
 * object from CreateData, and MarshalString prints every field by name.
 */
using OBBENOR;
public class ZhengBaConf : CData
{
	public uint m_dwZhengBaID;	// 征霸基础唯一
	/// <summary>
	/// The three schedule strings start as empty strings rather than null, both here and in Clear,
	/// so Marshal and MarshalString receive a string object even on a freshly built instance.
	/// </summary>
	public string m_strZhengBaBegin;	// 征霸开始时间
	public string m_strZhengBaEnd;	// 征霸结束时间
	public string m_strZhengBaReset;	// 征霸重置次数时间
	public ushort m_wZhengBaDayTimes;	// 征霸每日免费次数
	/// <summary>
	/// Hours are stored as ushort; nothing in this class checks that they fall in a day's range or
	/// that the begin hour precedes the end hour.
	/// </summary>
	public ushort m_wBeginHour;	// 开始小时
	public ushort m_wEndHour;	// 结束小时
	public uint m_dwZhengBaUpdateTime;	// 征霸排行榜更新时间
	public uint m_dwBossDiedBonusItemID;	// 击杀boss给予道具奖励
	public ushort m_wBossDiedBonusItemCount;	// 击杀boss给予道具奖励数量
	public uint m_dwKillBossExtraBonus;	// 击杀boss额外的奖励
	public uint m_dwBossBaseHP;	// 征霸boss的基础血量
	public uint m_dwAttackBossBonusDropID;	// 打征霸boss额外的奖励
	public ushort m_wHeroBuffID;	// 征霸中贵族给玩家的BuffID
	public ushort m_wHeroBuffLevel;	// 征霸中贵族给玩家的BuffLevel
	public ushort m_wBossBuffID;	// 征霸中贵族给雇佣兵的BuffID
	public ushort m_wBossBuffLevel;	// 征霸中贵族给雇佣兵的BuffLevel
	/// <summary>
	/// ZhengBaData has a field with the same name; the two are separate values and this class does
	/// not read or compare them.
	/// </summary>
	public ushort m_wBonusAttackLimit;	// 征霸每日击杀boss获得额外奖励的次数
	public uint m_dwBossBonusItemID;	// 征霸vip给予道具ID
	public ushort m_wBossBonusItemCount;	// 征霸vip给予道具数量

	/// <summary>
	/// Every numeric field starts at zero, matching what Clear restores, so a new instance and a
	/// cleared one hold the same content.
	/// </summary>
	public ZhengBaConf()
	{
		m_dwZhengBaID = 0;
		m_strZhengBaBegin = "";
		m_strZhengBaEnd = "";
		m_strZhengBaReset = "";
		m_wZhengBaDayTimes = 0;
		m_wBeginHour = 0;
		m_wEndHour = 0;
		m_dwZhengBaUpdateTime = 0;
		m_dwBossDiedBonusItemID = 0;
		m_wBossDiedBonusItemCount = 0;
		m_dwKillBossExtraBonus = 0;
		m_dwBossBaseHP = 0;
		m_dwAttackBossBonusDropID = 0;
		m_wHeroBuffID = 0;
		m_wHeroBuffLevel = 0;
		m_wBossBuffID = 0;
		m_wBossBuffLevel = 0;
		m_wBonusAttackLimit = 0;
		m_dwBossBonusItemID = 0;
		m_wBossBonusItemCount = 0;
	}

	/// <summary>
	/// Strings are reassigned because .NET strings are immutable; the other seventeen fields are
	/// value types reset to zero.
	/// </summary>
	override public void Clear()
	{
		m_dwZhengBaID = 0;
		m_strZhengBaBegin = "";
		m_strZhengBaEnd = "";
		m_strZhengBaReset = "";
		m_wZhengBaDayTimes = 0;
		m_wBeginHour = 0;
		m_wEndHour = 0;
		m_dwZhengBaUpdateTime = 0;
		m_dwBossDiedBonusItemID = 0;
		m_wBossDiedBonusItemCount = 0;
		m_dwKillBossExtraBonus = 0;
		m_dwBossBaseHP = 0;
		m_dwAttackBossBonusDropID = 0;
		m_wHeroBuffID = 0;
		m_wHeroBuffLevel = 0;
		m_wBossBuffID = 0;
		m_wBossBuffLevel = 0;
		m_wBonusAttackLimit = 0;
		m_dwBossBonusItemID = 0;
		m_wBossBonusItemCount = 0;
	}

	override public CData CreateData()
	{
	return new ZhengBaConf();
	}

	/// <summary>
	/// Because Clone copies by round trip, it depends on Marshal and UnMarshal staying in step; a
	/// field missing from either method would leave the copy wrong.
	/// </summary>
	override public CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);
		CData os2  = (ZhengBaConf)CreateData();
		os.UnMarshal(os2);
		return os2;
	}


	/// <summary>
	/// Only values are passed to the stream, no names, so the layout is set by this sequence of
	/// calls, with the three strings placed among the numbers in declaration order.
	/// </summary>
	override public IOctetsStream Marshal( IOctetsStream os )
  	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_dwZhengBaID);
		_os_.Marshal(m_strZhengBaBegin);
		_os_.Marshal(m_strZhengBaEnd);
		_os_.Marshal(m_strZhengBaReset);
		_os_.Marshal(m_wZhengBaDayTimes);
		_os_.Marshal(m_wBeginHour);
		_os_.Marshal(m_wEndHour);
		_os_.Marshal(m_dwZhengBaUpdateTime);
		_os_.Marshal(m_dwBossDiedBonusItemID);
		_os_.Marshal(m_wBossDiedBonusItemCount);
		_os_.Marshal(m_dwKillBossExtraBonus);
		_os_.Marshal(m_dwBossBaseHP);
		_os_.Marshal(m_dwAttackBossBonusDropID);
		_os_.Marshal(m_wHeroBuffID);
		_os_.Marshal(m_wHeroBuffLevel);
		_os_.Marshal(m_wBossBuffID);
		_os_.Marshal(m_wBossBuffLevel);
		_os_.Marshal(m_wBonusAttackLimit);
		_os_.Marshal(m_dwBossBonusItemID);
		_os_.Marshal(m_wBossBonusItemCount);
		return os;

 	}

  	/// <summary>
  	/// Value fields and strings are passed by ref so the stream can assign them; the read order
  	/// here must match Marshal line for line.
  	/// </summary>
  	override public IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwZhengBaID);
		_os_.UnMarshal(ref m_strZhengBaBegin);
		_os_.UnMarshal(ref m_strZhengBaEnd);
		_os_.UnMarshal(ref m_strZhengBaReset);
		_os_.UnMarshal(ref m_wZhengBaDayTimes);
		_os_.UnMarshal(ref m_wBeginHour);
		_os_.UnMarshal(ref m_wEndHour);
		_os_.UnMarshal(ref m_dwZhengBaUpdateTime);
		_os_.UnMarshal(ref m_dwBossDiedBonusItemID);
		_os_.UnMarshal(ref m_wBossDiedBonusItemCount);
		_os_.UnMarshal(ref m_dwKillBossExtraBonus);
		_os_.UnMarshal(ref m_dwBossBaseHP);
		_os_.UnMarshal(ref m_dwAttackBossBonusDropID);
		_os_.UnMarshal(ref m_wHeroBuffID);
		_os_.UnMarshal(ref m_wHeroBuffLevel);
		_os_.UnMarshal(ref m_wBossBuffID);
		_os_.UnMarshal(ref m_wBossBuffLevel);
		_os_.UnMarshal(ref m_wBonusAttackLimit);
		_os_.UnMarshal(ref m_dwBossBonusItemID);
		_os_.UnMarshal(ref m_wBossBonusItemCount);
		return os;

 	}

	/// <summary>
	/// Produces text of the form ZhengBaConf{m_dwZhengBaID = ..., ...}, each label written as a
	/// literal before its value, so renaming a field does not update its label here.
	/// </summary>
	override public IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("ZhengBaConf{");
		_sb_.Marshal("m_dwZhengBaID = ");
		_sb_.Marshal(m_dwZhengBaID);
		_sb_.Marshal(", m_strZhengBaBegin = ");
		_sb_.Marshal(m_strZhengBaBegin);
		_sb_.Marshal(", m_strZhengBaEnd = ");
		_sb_.Marshal(m_strZhengBaEnd);
		_sb_.Marshal(", m_strZhengBaReset = ");
		_sb_.Marshal(m_strZhengBaReset);
		_sb_.Marshal(", m_wZhengBaDayTimes = ");
		_sb_.Marshal(m_wZhengBaDayTimes);
		_sb_.Marshal(", m_wBeginHour = ");
		_sb_.Marshal(m_wBeginHour);
		_sb_.Marshal(", m_wEndHour = ");
		_sb_.Marshal(m_wEndHour);
		_sb_.Marshal(", m_dwZhengBaUpdateTime = ");
		_sb_.Marshal(m_dwZhengBaUpdateTime);
		_sb_.Marshal(", m_dwBossDiedBonusItemID = ");
		_sb_.Marshal(m_dwBossDiedBonusItemID);
		_sb_.Marshal(", m_wBossDiedBonusItemCount = ");
		_sb_.Marshal(m_wBossDiedBonusItemCount);
		_sb_.Marshal(", m_dwKillBossExtraBonus = ");
		_sb_.Marshal(m_dwKillBossExtraBonus);
		_sb_.Marshal(", m_dwBossBaseHP = ");
		_sb_.Marshal(m_dwBossBaseHP);
		_sb_.Marshal(", m_dwAttackBossBonusDropID = ");
		_sb_.Marshal(m_dwAttackBossBonusDropID);
		_sb_.Marshal(", m_wHeroBuffID = ");
		_sb_.Marshal(m_wHeroBuffID);
		_sb_.Marshal(", m_wHeroBuffLevel = ");
		_sb_.Marshal(m_wHeroBuffLevel);
		_sb_.Marshal(", m_wBossBuffID = ");
		_sb_.Marshal(m_wBossBuffID);
		_sb_.Marshal(", m_wBossBuffLevel = ");
		_sb_.Marshal(m_wBossBuffLevel);
		_sb_.Marshal(", m_wBonusAttackLimit = ");
		_sb_.Marshal(m_wBonusAttackLimit);
		_sb_.Marshal(", m_dwBossBonusItemID = ");
		_sb_.Marshal(m_dwBossBonusItemID);
		_sb_.Marshal(", m_wBossBonusItemCount = ");
		_sb_.Marshal(m_wBossBonusItemCount);
		_sb_.Marshal("}");

		return sb;
	}
}
