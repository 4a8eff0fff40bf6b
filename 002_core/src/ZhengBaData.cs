/*
 * Holds daily ZhengBa counters and serializes them through a COctetsStream. The counters are
 * attempts left and bought, total and best damage for the day, bonus kills so far, and a last-hit
 * reward count. Marshal and UnMarshal walk the six fields in the same order. Clone copies by
 * running that round trip into a fresh instance from CreateData.
 */
using OBBENOR;
public class ZhengBaData : CData
{
	public ushort m_wRemainTimes;	// 剩余征霸挑战次数
	public ushort m_wBuyCount;	// 购买挑战次数
	public uint m_dwDayAllDamage;	// 今日累计伤害
	public uint m_dwDayMaxDamage;	// 今日最大伤害
	public ushort m_wBonusAttackLimit;	// 今日已经击杀boss次数
	/// <summary>
	/// Stored as a byte, so the count ranges from 0 to 255.
	/// </summary>
	public byte m_btLastAttackRewardCount;	// 最后一击boss给予的奖励

	public ZhengBaData()
	{
		m_wRemainTimes = 0;
		m_wBuyCount = 0;
		m_dwDayAllDamage = 0;
		m_dwDayMaxDamage = 0;
		m_wBonusAttackLimit = 0;
		m_btLastAttackRewardCount = 0;
	}

	/// <summary>
	/// Clear sets the same zeros as the constructor, so a cleared object holds the same content as
	/// a new one.
	/// </summary>
	override public void Clear()
	{
		m_wRemainTimes = 0;
		m_wBuyCount = 0;
		m_dwDayAllDamage = 0;
		m_dwDayMaxDamage = 0;
		m_wBonusAttackLimit = 0;
		m_btLastAttackRewardCount = 0;
	}

	override public CData CreateData()
	{
	return new ZhengBaData();
	}

	override public CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);
		CData os2  = (ZhengBaData)CreateData();
		os.UnMarshal(os2);
		return os2;
	}


	override public IOctetsStream Marshal( IOctetsStream os )
  	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_wRemainTimes);
		_os_.Marshal(m_wBuyCount);
		_os_.Marshal(m_dwDayAllDamage);
		_os_.Marshal(m_dwDayMaxDamage);
		_os_.Marshal(m_wBonusAttackLimit);
		_os_.Marshal(m_btLastAttackRewardCount);
		return os;

 	}

  	/// <summary>
  	/// Each field is read by ref in the order Marshal wrote it; adding a counter means adding it at
  	/// the same position in both methods and in MarshalString.
  	/// </summary>
  	override public IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_wRemainTimes);
		_os_.UnMarshal(ref m_wBuyCount);
		_os_.UnMarshal(ref m_dwDayAllDamage);
		_os_.UnMarshal(ref m_dwDayMaxDamage);
		_os_.UnMarshal(ref m_wBonusAttackLimit);
		_os_.UnMarshal(ref m_btLastAttackRewardCount);
		return os;

 	}

	override public IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("ZhengBaData{");
		_sb_.Marshal("m_wRemainTimes = ");
		_sb_.Marshal(m_wRemainTimes);
		_sb_.Marshal(", m_wBuyCount = ");
		_sb_.Marshal(m_wBuyCount);
		_sb_.Marshal(", m_dwDayAllDamage = ");
		_sb_.Marshal(m_dwDayAllDamage);
		_sb_.Marshal(", m_dwDayMaxDamage = ");
		_sb_.Marshal(m_dwDayMaxDamage);
		_sb_.Marshal(", m_wBonusAttackLimit = ");
		_sb_.Marshal(m_wBonusAttackLimit);
		_sb_.Marshal(", m_btLastAttackRewardCount = ");
		// The byte is cast to int so the int overload of Marshal formats it, rather than any
		// overload taking a byte.
		_sb_.Marshal((int)m_btLastAttackRewardCount);
		_sb_.Marshal("}");

		return sb;
	}
}
