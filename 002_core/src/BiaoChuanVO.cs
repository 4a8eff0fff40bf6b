/*
 * Holds three CData records for the BiaoChe and YaBiao features: BiaoCheCfg, a flat row of level,
 * time, gold, item, rob-count and bonus values; HuBiaoEvent, one indexed event with a type, a
 * time, a checked flag and nested YaBiaoSold and YaBiaoFight records; and JieBiaoBonus, three
 * min/max ranges. Every class follows one pattern: the constructor and Clear set the same
 * defaults, Marshal writes fields in a fixed order, UnMarshal reads them back in that order, and
 * Clone copies through a stream round trip.
 */
using System;
using OBBENOR;

/// <summary>
/// Nothing in this class checks its values, so any range rule on levels, counts or bonuses has to
/// be kept by whatever fills it.
/// </summary>
public class BiaoCheCfg : CData
{
	public uint	   m_dwID;
	public uint	   m_dwBiaoCheLevel;
	public uint    m_dwHeroLevel;
	public uint    m_dwYaBiaoTime;
	public Int32   m_nGoldCount;
	public uint    m_dwItemID;
	public Int32   m_nItemCount;
	/// <summary>
	/// A byte holds only 0 to 255; assigning from an int needs a cast that, unless compiled as
	/// checked, keeps the low 8 bits, so 300 becomes 44.
	/// </summary>
	public byte    m_btCanRobTimes;
	public float   m_fJieBiaoBouns;
	public float   m_fYaBiaoLost;
    public ushort  m_wDropBagID;
    public uint    m_dwYuanBaoBouns;
	public BiaoCheCfg()
	{
		m_dwID = 0;
		m_dwBiaoCheLevel = 0;
		m_dwHeroLevel = 0;
		m_dwYaBiaoTime = 0;
		m_nGoldCount = 0;
		m_dwItemID = 0;
		m_nItemCount = 0;
		m_btCanRobTimes = 0;
		m_fJieBiaoBouns = 0;
		m_fYaBiaoLost = 0;
		m_wDropBagID = 0;
		m_dwYuanBaoBouns = 0;
	}

	/// <summary>
	/// Resets to exactly the constructor's zeros, so a reused instance matches a new one; a new
	/// field must be added to both places.
	/// </summary>
	public override void Clear()
	{
		m_dwID = 0;
		m_dwBiaoCheLevel = 0;
		m_dwHeroLevel = 0;
		m_dwYaBiaoTime = 0;
		m_nGoldCount = 0;
		m_dwItemID = 0;
		m_nItemCount = 0;
		m_btCanRobTimes = 0;
		m_fJieBiaoBouns = 0;
		m_fYaBiaoLost = 0;
		m_wDropBagID = 0;
		m_dwYuanBaoBouns = 0;
	}

	public override CData CreateData()
	{
		return new BiaoCheCfg();
	}

	/// <summary>
	/// Copies by marshaling this into a new stream and unmarshaling into a fresh CreateData
	/// instance, so the copy holds only what Marshal writes and UnMarshal reads; a field missing
	/// from either comes back at its constructor default.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream oos = new COctetsStream();
		CData res = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(res);
		return res;
	}

	/// <summary>
	/// The cast throws InvalidCastException for any other IOctetsStream type. This order is the
	/// wire layout: UnMarshal reads the same twelve fields in the same sequence, so a new field
	/// goes at the same position in both.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.Marshal(m_dwID);
		oct_os.Marshal(m_dwBiaoCheLevel);
		oct_os.Marshal(m_dwHeroLevel);
		oct_os.Marshal(m_dwYaBiaoTime);
		oct_os.Marshal(m_nGoldCount);
		oct_os.Marshal(m_dwItemID);
		oct_os.Marshal(m_nItemCount);
		oct_os.Marshal(m_btCanRobTimes);
		oct_os.Marshal(m_fJieBiaoBouns);
		oct_os.Marshal(m_fYaBiaoLost);
		oct_os.Marshal(m_wDropBagID);
		oct_os.Marshal(m_dwYuanBaoBouns);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.UnMarshal(ref m_dwID);
		oct_os.UnMarshal(ref m_dwBiaoCheLevel);
		oct_os.UnMarshal(ref m_dwHeroLevel);
		oct_os.UnMarshal(ref m_dwYaBiaoTime);
		oct_os.UnMarshal(ref m_nGoldCount);
		oct_os.UnMarshal(ref m_dwItemID);
		oct_os.UnMarshal(ref m_nItemCount);
		oct_os.UnMarshal(ref m_btCanRobTimes);
		oct_os.UnMarshal(ref m_fJieBiaoBouns);
		oct_os.UnMarshal(ref m_fYaBiaoLost);
		oct_os.UnMarshal(ref m_wDropBagID);
		oct_os.UnMarshal(ref m_dwYuanBaoBouns);
		return os;
	}

	/** 格式化输出给字符串流 */
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// Produces text like BiaoCheCfg{m_dwID = 1, m_dwBiaoCheLevel = 2, ...}; each label after
		// the first carries its own leading comma.
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("BiaoCheCfg{");
		str.Marshal("m_dwID = ");
		str.Marshal(m_dwID);
		str.Marshal(", m_dwBiaoCheLevel = ");
		str.Marshal(m_dwBiaoCheLevel);
		str.Marshal(", m_dwHeroLevel = ");
		str.Marshal(m_dwHeroLevel);
		str.Marshal(", m_dwYaBiaoTime = ");
		str.Marshal(m_dwYaBiaoTime);
		str.Marshal(", m_nGoldCount = ");
		str.Marshal(m_nGoldCount);
		str.Marshal(", m_dwItemID = ");
		str.Marshal(m_dwItemID);
		str.Marshal(", m_nItemCount = ");
		str.Marshal(m_nItemCount);
		str.Marshal(", m_btCanRobTimes = ");
		str.Marshal(m_btCanRobTimes);
		str.Marshal(", m_fJieBiaoBouns = ");
		str.Marshal(m_fJieBiaoBouns);
		str.Marshal(", m_fYaBiaoLost = ");
		str.Marshal(m_fYaBiaoLost);
		str.Marshal(", m_wDropBagID = ");
		str.Marshal(m_wDropBagID);
        str.Marshal(", m_dwYuanBaoBouns = ");
        str.Marshal(m_dwYuanBaoBouns);
        str.Marshal("}");
        return sb;
    }
}
/// <summary>
/// Each event owns one YaBiaoSold and one YaBiaoFight, created once in the constructor; Clear and
/// UnMarshal work on these objects in place instead of replacing them.
/// </summary>
public class HuBiaoEvent : CData
{
	public UInt64	   m_qwID;
	public Int32		m_nEventIndex;
	public EYaBiaoEvent  m_eEventType;
	public Int32		m_nEventID;
	public UInt32		m_dwOccurTime;
	public YaBiaoSold	 m_oEventSold;
	public YaBiaoFight	m_oEventSFight;
	public bool		  m_bHasChecked;
	public HuBiaoEvent()
	{
		m_qwID = 0;
		m_nEventIndex = 0;
		// EYBE_PICK is the reset value here and in Clear, so a cleared event reads as that type
		// rather than as an unset one.
		m_eEventType = EYaBiaoEvent.EYBE_PICK;
		m_nEventID = 0;
		m_dwOccurTime = 0;
		m_oEventSold = new YaBiaoSold();
		m_oEventSFight = new YaBiaoFight();
		m_bHasChecked = false;
	}

	public override void Clear()
	{
		m_qwID = 0;
		m_nEventIndex = 0;
		m_eEventType = EYaBiaoEvent.EYBE_PICK;
		m_nEventID = 0;
		m_dwOccurTime = 0;
		// Clearing in place keeps the same nested references, so code already holding m_oEventSold
		// or m_oEventSFight keeps seeing this event's data.
		m_oEventSold.Clear();
		m_oEventSFight.Clear();
		m_bHasChecked = false;
	}

	public override CData CreateData()
	{
		return new HuBiaoEvent();
	}

	public override CData Clone()
	{
		COctetsStream oos = new COctetsStream();
		CData res = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(res);
		return res;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.Marshal(m_qwID);
		oct_os.Marshal(m_nEventIndex);
		oct_os.Marshal(m_eEventType);
		oct_os.Marshal(m_nEventID);
		oct_os.Marshal(m_dwOccurTime);
		oct_os.Marshal(m_oEventSold);
		oct_os.Marshal(m_oEventSFight);
		oct_os.Marshal(m_bHasChecked);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.UnMarshal(ref m_qwID);
		oct_os.UnMarshal(ref m_nEventIndex);
		oct_os.UnMarshal(ref m_eEventType);
		oct_os.UnMarshal(ref m_nEventID);
		oct_os.UnMarshal(ref m_dwOccurTime);
		// The nested records are passed without ref and filled in place, which relies on the
		// constructor having created them.
		oct_os.UnMarshal(m_oEventSold);
		oct_os.UnMarshal(m_oEventSFight);
		oct_os.UnMarshal(ref m_bHasChecked);
		return os;
	}

	/** 格式化输出给字符串流 */
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("HuBiaoEvent{");
		str.Marshal("m_qwID = ");
		str.Marshal(m_qwID);
		str.Marshal(", m_nEventIndex = ");
		str.Marshal(m_nEventIndex);
		str.Marshal(", m_eEventType = ");
		// ToString prints the member name, such as EYBE_PICK, or the plain number when the value
		// has no named member.
		str.Marshal(m_eEventType.ToString());
		str.Marshal(", m_nEventID = ");
		str.Marshal(m_nEventID);
		str.Marshal(", m_dwOccurTime = ");
		str.Marshal(m_dwOccurTime);
		str.Marshal(", m_oEventSold = ");
		str.Marshal(m_oEventSold);
		str.Marshal(", m_oEventSFight = ");
		str.Marshal(m_oEventSFight);
		str.Marshal(", m_bHasChecked = ");
		str.Marshal(m_bHasChecked);
		str.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Nothing here checks that each minimum is at most its maximum, so readers of these ranges cannot
/// assume it.
/// </summary>
public class JieBiaoBonus : CData
{
	public byte		m_btID;
	public Int32	   m_nMinFightingDelta;
	public Int32	   m_nMaxFightingDelta;
	public Int32	   m_nMinGoldFloat;
	public Int32	   m_nMaxGoldFloat;
	public Int32	   m_nMinItemFloat;
	public Int32	   m_nMaxItemFloat;
	public JieBiaoBonus()
	{
		m_btID = 0;
		m_nMinFightingDelta = 0;
		m_nMaxFightingDelta = 0;
		m_nMinGoldFloat = 0;
		m_nMaxGoldFloat = 0;
		m_nMinItemFloat = 0;
		m_nMaxItemFloat = 0;
	}

	public override void Clear()
	{
		m_btID = 0;
		m_nMinFightingDelta = 0;
		m_nMaxFightingDelta = 0;
		m_nMinGoldFloat = 0;
		m_nMaxGoldFloat = 0;
		m_nMinItemFloat = 0;
		m_nMaxItemFloat = 0;
	}

	public override CData CreateData()
	{
		return new JieBiaoBonus();
	}

	public override CData Clone()
	{
		COctetsStream oos = new COctetsStream();
		CData res = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(res);
		return res;
	}

	/// <summary>
	/// Seven fields in this order, matched one for one by UnMarshal below.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.Marshal(m_btID);
		oct_os.Marshal(m_nMinFightingDelta);
		oct_os.Marshal(m_nMaxFightingDelta);
		oct_os.Marshal(m_nMinGoldFloat);
		oct_os.Marshal(m_nMaxGoldFloat);
		oct_os.Marshal(m_nMinItemFloat);
		oct_os.Marshal(m_nMaxItemFloat);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.UnMarshal(ref m_btID);
		oct_os.UnMarshal(ref m_nMinFightingDelta);
		oct_os.UnMarshal(ref m_nMaxFightingDelta);
		oct_os.UnMarshal(ref m_nMinGoldFloat);
		oct_os.UnMarshal(ref m_nMaxGoldFloat);
		oct_os.UnMarshal(ref m_nMinItemFloat);
		oct_os.UnMarshal(ref m_nMaxItemFloat);
		return os;
	}

	/** 格式化输出给字符串流 */
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("JieBiaoBonus{");
		str.Marshal("m_btID = ");
		str.Marshal(m_btID);
		str.Marshal(", m_nMinFightingDelta = ");
		str.Marshal(m_nMinFightingDelta);
		str.Marshal(", m_nMaxFightingDelta = ");
		str.Marshal(m_nMaxFightingDelta);
		str.Marshal(", m_nMinGoldFloat = ");
		str.Marshal(m_nMinGoldFloat);
		str.Marshal(", m_nMaxGoldFloat = ");
		str.Marshal(m_nMaxGoldFloat);
		str.Marshal(", m_nMinItemFloat = ");
		str.Marshal(m_nMinItemFloat);
		str.Marshal(", m_nMaxItemFloat = ");
		str.Marshal(m_nMaxItemFloat);
		str.Marshal("}");
		return sb;
	}
}
