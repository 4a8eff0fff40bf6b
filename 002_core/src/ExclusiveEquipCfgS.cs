/*
 * Holds equipment and martial-skill configuration records that can be written to and read from a
 * binary octet stream, copied and printed as text. ExclusiveEquipCfg keys ExclusiveEquipCost
 * entries and per-attribute AttrChange tables by UInt16. ExclusiveEquipData carries cost lists,
 * attribute caps and attribute values, and ExclusiveKungfuCfg keys ExclusiveKungfuData entries by
 * UInt16. Every class follows the same CData pattern: the constructor allocates collections, Clear
 * resets them in place, Marshal and UnMarshal walk the fields in one fixed order, and Clone
 * round-trips through a fresh COctetsStream into an instance made by CreateData.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Equipment configuration: an attribute count, a cost table and five attribute tables, all keyed
/// by UInt16.
/// </summary>
public class ExclusiveEquipCfg : CData
{
	/// <summary>
	/// Stored and serialized on its own; nothing in this class sets it from the dictionary sizes.
	/// </summary>
	public UInt16 m_wExclusiveEquipAttrNumber; // 属性数量
	/// <summary>
	/// SortedDictionary keeps entries in ascending key order, so enumeration yields keys in that
	/// order regardless of insertion order.
	/// </summary>
	public SortedDictionary<UInt16, ExclusiveEquipCost> m_oCost; // 升级属性消耗表
	/// <summary>
	/// This table and the four below share one shape: key to AttrChange, one table per attribute.
	/// </summary>
	public SortedDictionary<UInt16, AttrChange> m_oAttrMaxHP; // 最大HP属性表
	public SortedDictionary<UInt16, AttrChange> m_oAttrPhysicsAttack; // 物理攻击属性表
	public SortedDictionary<UInt16, AttrChange> m_oAttrMagicalAttack; // 魔法攻击属性表
	public SortedDictionary<UInt16, AttrChange> m_oAttrPhysicsDefence; // 物理防御属性表
	public SortedDictionary<UInt16, AttrChange> m_oAttrMagicalDefence; // 魔法防御属性表

	/// <summary>
	/// Every dictionary is allocated here because UnMarshal fills the existing instances rather
	/// than assigning new ones, so a null field would fail on read.
	/// </summary>
	public ExclusiveEquipCfg()
	{
		m_wExclusiveEquipAttrNumber = 0;
		m_oCost = new SortedDictionary<UInt16, ExclusiveEquipCost>();
		m_oAttrMaxHP = new SortedDictionary<UInt16, AttrChange>();
		m_oAttrPhysicsAttack = new SortedDictionary<UInt16, AttrChange>();
		m_oAttrMagicalAttack = new SortedDictionary<UInt16, AttrChange>();
		m_oAttrPhysicsDefence = new SortedDictionary<UInt16, AttrChange>();
		m_oAttrMagicalDefence = new SortedDictionary<UInt16, AttrChange>();
	}
	/// <summary>
	/// Empties the dictionaries in place instead of replacing them, so any reference to them stays
	/// valid and later UnMarshal calls fill the same objects.
	/// </summary>
	public override void Clear()
	{
		m_wExclusiveEquipAttrNumber = 0;
		m_oCost.Clear();
		m_oAttrMaxHP.Clear();
		m_oAttrPhysicsAttack.Clear();
		m_oAttrMagicalAttack.Clear();
		m_oAttrPhysicsDefence.Clear();
		m_oAttrMagicalDefence.Clear();
	}
	public override CData CreateData()
	{
		return new ExclusiveEquipCfg();
	}
	/// <summary>
	/// Deep copy by serialization: this object is written to a new stream and read back into a
	/// blank instance from CreateData, so the copy gets its own dictionaries.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData obj = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(obj);
		return obj;
	}
	/// <summary>
	/// Field order here is the wire layout; UnMarshal reads in exactly this order, so adding,
	/// removing or moving a field means the same change at the same position in both methods.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast throws InvalidCastException if any other IOctetsStream implementation is passed
		// in.
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_wExclusiveEquipAttrNumber);
		stream.Marshal(m_oCost);
		stream.Marshal(m_oAttrMaxHP);
		stream.Marshal(m_oAttrPhysicsAttack);
		stream.Marshal(m_oAttrMagicalAttack);
		stream.Marshal(m_oAttrPhysicsDefence);
		stream.Marshal(m_oAttrMagicalDefence);
		return os;
	}
	/// <summary>
	/// Reads fields in the same order Marshal wrote them; a mismatch would shift every later field.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		// The scalar goes by ref so the read value lands in the field; the dictionaries are passed
		// as objects and filled in place.
		stream.UnMarshal(ref m_wExclusiveEquipAttrNumber);
		stream.UnMarshal(m_oCost);
		stream.UnMarshal(m_oAttrMaxHP);
		stream.UnMarshal(m_oAttrPhysicsAttack);
		stream.UnMarshal(m_oAttrMagicalAttack);
		stream.UnMarshal(m_oAttrPhysicsDefence);
		stream.UnMarshal(m_oAttrMagicalDefence);
		return os;
	}
	/// <summary>
	/// Builds debug text shaped like "ExclusiveEquipCfg{m_wExclusiveEquipAttrNumber = 3, m_oCost =
	/// ..., ...}", with each collection rendered by the builder's own Marshal overload.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("ExclusiveEquipCfg{");
		stream.Marshal("m_wExclusiveEquipAttrNumber = ");
		stream.Marshal(m_wExclusiveEquipAttrNumber);
		stream.Marshal(", m_oCost = ");
		stream.Marshal(m_oCost);
		stream.Marshal(", m_oAttrMaxHP = ");
		stream.Marshal(m_oAttrMaxHP);
		stream.Marshal(", m_oAttrPhysicsAttack = ");
		stream.Marshal(m_oAttrPhysicsAttack);
		stream.Marshal(", m_oAttrMagicalAttack = ");
		stream.Marshal(m_oAttrMagicalAttack);
		stream.Marshal(", m_oAttrPhysicsDefence = ");
		stream.Marshal(m_oAttrPhysicsDefence);
		stream.Marshal(", m_oAttrMagicalDefence = ");
		stream.Marshal(m_oAttrMagicalDefence);
		stream.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Cost of one step: an item ID with its count, plus two currency amounts.
/// </summary>
public class ExclusiveEquipCost : CData
{
	public UInt32 m_dwItemID; // 物品ID
	public UInt16 m_wItemCount; // 物品数量
	/// <summary>
	/// Gold is a signed int while the next amount is UInt32; the wire format follows these types,
	/// so changing either type changes the layout.
	/// </summary>
	public int m_nGold; // 银币
	public UInt32 m_dwYuanbao; // 元宝

	public ExclusiveEquipCost()
	{
		m_dwItemID = 0;
		m_wItemCount = 0;
		m_nGold = 0;
		m_dwYuanbao = 0;
	}
	public override void Clear()
	{
		m_dwItemID = 0;
		m_wItemCount = 0;
		m_nGold = 0;
		m_dwYuanbao = 0;
	}
	public override CData CreateData()
	{
		return new ExclusiveEquipCost();
	}
	public override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData obj = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(obj);
		return obj;
	}
	/// <summary>
	/// Writes ID, count, gold, then the second currency, the order UnMarshal expects.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_dwItemID);
		stream.Marshal(m_wItemCount);
		stream.Marshal(m_nGold);
		stream.Marshal(m_dwYuanbao);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_dwItemID);
		stream.UnMarshal(ref m_wItemCount);
		stream.UnMarshal(ref m_nGold);
		stream.UnMarshal(ref m_dwYuanbao);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("ExclusiveEquipCost{");
		stream.Marshal("m_dwItemID = ");
		stream.Marshal(m_dwItemID);
		stream.Marshal(", m_wItemCount = ");
		stream.Marshal(m_wItemCount);
		stream.Marshal(", m_nGold = ");
		stream.Marshal(m_nGold);
		stream.Marshal(", m_dwYuanbao = ");
		stream.Marshal(m_dwYuanbao);
		stream.Marshal("}");
		return sb;
	}
}

/// <summary>
/// One exclusive-equipment record: cost lists and gold, five attribute caps, and thirteen current
/// attribute values.
/// </summary>
public class ExclusiveEquipData : CData
{
	/// <summary>
	/// This and the next two lists are written and read as separate lists; nothing here keeps their
	/// lengths equal.
	/// </summary>
	public List<UInt32> m_oCostItemID; // 消耗物品ID
	public List<UInt16> m_oCostItemCount; // 消耗物品数量
	public List<UInt16> m_oCostSpecialItemCount; // 消耗特殊物品数量
	public int m_nCostGold; // 消耗银币
	/// <summary>
	/// The five caps are signed int, while the matching current values below are UInt32.
	/// </summary>
	public int m_nMaxAttrMaxHP; // 最大HP上限
	public int m_nMaxAttrPhysicsAttack; // 物理攻击上限
	public int m_nMaxAttrMagicalAttack; // 魔法攻击上限
	public int m_nMaxAttrPhysicsDefence; // 物理防御上限
	public int m_nMaxAttrMagicalDefence; // 魔法防御上限
	public UInt32 m_dwAttrMaxHP; // 最大HP
	public UInt32 m_dwAttrPhysicsAttack; // 物理攻击
	public UInt32 m_dwAttrMagicalAttack; // 魔法攻击
	public UInt32 m_dwAttrPhysicsDefence; // 物理防御
	public UInt32 m_dwAttrMagicalDefence; // 魔法防御
	public UInt32 m_dwAttrMortalRate; // 致命一击
	public UInt32 m_dwAttrMortalResistRate; // 免疫致命
	public UInt32 m_dwAttrMortalAmplify; // 加强致命
	public UInt32 m_dwAttrMortalReduction; // 减弱致命
	public UInt32 m_dwAttrDashRate; // 连击
	public UInt32 m_dwAttrDashReduction; // 免疫连击
	public UInt32 m_dwAttrDamageResist; // 伤害减免
	public UInt32 m_dwAttrDamageStrike; // 伤害加成

	/// <summary>
	/// The three lists are allocated here for the same reason as in ExclusiveEquipCfg: UnMarshal
	/// fills the existing instances.
	/// </summary>
	public ExclusiveEquipData()
	{
		m_oCostItemID = new List<UInt32>();
		m_oCostItemCount = new List<UInt16>();
		m_oCostSpecialItemCount = new List<UInt16>();
		m_nCostGold = 0;
		m_nMaxAttrMaxHP = 0;
		m_nMaxAttrPhysicsAttack = 0;
		m_nMaxAttrMagicalAttack = 0;
		m_nMaxAttrPhysicsDefence = 0;
		m_nMaxAttrMagicalDefence = 0;
		m_dwAttrMaxHP = 0;
		m_dwAttrPhysicsAttack = 0;
		m_dwAttrMagicalAttack = 0;
		m_dwAttrPhysicsDefence = 0;
		m_dwAttrMagicalDefence = 0;
		m_dwAttrMortalRate = 0;
		m_dwAttrMortalResistRate = 0;
		m_dwAttrMortalAmplify = 0;
		m_dwAttrMortalReduction = 0;
		m_dwAttrDashRate = 0;
		m_dwAttrDashReduction = 0;
		m_dwAttrDamageResist = 0;
		m_dwAttrDamageStrike = 0;
	}
	public override void Clear()
	{
		m_oCostItemID.Clear();
		m_oCostItemCount.Clear();
		m_oCostSpecialItemCount.Clear();
		m_nCostGold = 0;
		m_nMaxAttrMaxHP = 0;
		m_nMaxAttrPhysicsAttack = 0;
		m_nMaxAttrMagicalAttack = 0;
		m_nMaxAttrPhysicsDefence = 0;
		m_nMaxAttrMagicalDefence = 0;
		m_dwAttrMaxHP = 0;
		m_dwAttrPhysicsAttack = 0;
		m_dwAttrMagicalAttack = 0;
		m_dwAttrPhysicsDefence = 0;
		m_dwAttrMagicalDefence = 0;
		m_dwAttrMortalRate = 0;
		m_dwAttrMortalResistRate = 0;
		m_dwAttrMortalAmplify = 0;
		m_dwAttrMortalReduction = 0;
		m_dwAttrDashRate = 0;
		m_dwAttrDashReduction = 0;
		m_dwAttrDamageResist = 0;
		m_dwAttrDamageStrike = 0;
	}
	public override CData CreateData()
	{
		return new ExclusiveEquipData();
	}
	/// <summary>
	/// The blank instance from CreateData has its own new lists, so the copy never shares list
	/// objects with the original.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData obj = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(obj);
		return obj;
	}
	/// <summary>
	/// Wire order: the three lists, the gold cost, the five caps, then the thirteen attribute
	/// values; UnMarshal must mirror it.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_oCostItemID);
		stream.Marshal(m_oCostItemCount);
		stream.Marshal(m_oCostSpecialItemCount);
		stream.Marshal(m_nCostGold);
		stream.Marshal(m_nMaxAttrMaxHP);
		stream.Marshal(m_nMaxAttrPhysicsAttack);
		stream.Marshal(m_nMaxAttrMagicalAttack);
		stream.Marshal(m_nMaxAttrPhysicsDefence);
		stream.Marshal(m_nMaxAttrMagicalDefence);
		stream.Marshal(m_dwAttrMaxHP);
		stream.Marshal(m_dwAttrPhysicsAttack);
		stream.Marshal(m_dwAttrMagicalAttack);
		stream.Marshal(m_dwAttrPhysicsDefence);
		stream.Marshal(m_dwAttrMagicalDefence);
		stream.Marshal(m_dwAttrMortalRate);
		stream.Marshal(m_dwAttrMortalResistRate);
		stream.Marshal(m_dwAttrMortalAmplify);
		stream.Marshal(m_dwAttrMortalReduction);
		stream.Marshal(m_dwAttrDashRate);
		stream.Marshal(m_dwAttrDashReduction);
		stream.Marshal(m_dwAttrDamageResist);
		stream.Marshal(m_dwAttrDamageStrike);
		return os;
	}
	/// <summary>
	/// Lists are filled in place; the scalars go by ref, in the same order Marshal wrote them.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(m_oCostItemID);
		stream.UnMarshal(m_oCostItemCount);
		stream.UnMarshal(m_oCostSpecialItemCount);
		stream.UnMarshal(ref m_nCostGold);
		stream.UnMarshal(ref m_nMaxAttrMaxHP);
		stream.UnMarshal(ref m_nMaxAttrPhysicsAttack);
		stream.UnMarshal(ref m_nMaxAttrMagicalAttack);
		stream.UnMarshal(ref m_nMaxAttrPhysicsDefence);
		stream.UnMarshal(ref m_nMaxAttrMagicalDefence);
		stream.UnMarshal(ref m_dwAttrMaxHP);
		stream.UnMarshal(ref m_dwAttrPhysicsAttack);
		stream.UnMarshal(ref m_dwAttrMagicalAttack);
		stream.UnMarshal(ref m_dwAttrPhysicsDefence);
		stream.UnMarshal(ref m_dwAttrMagicalDefence);
		stream.UnMarshal(ref m_dwAttrMortalRate);
		stream.UnMarshal(ref m_dwAttrMortalResistRate);
		stream.UnMarshal(ref m_dwAttrMortalAmplify);
		stream.UnMarshal(ref m_dwAttrMortalReduction);
		stream.UnMarshal(ref m_dwAttrDashRate);
		stream.UnMarshal(ref m_dwAttrDashReduction);
		stream.UnMarshal(ref m_dwAttrDamageResist);
		stream.UnMarshal(ref m_dwAttrDamageStrike);
		return os;
	}
	/// <summary>
	/// Text output lists every field in serialization order, each written as "name = value".
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("ExclusiveEquipData{");
		stream.Marshal("m_oCostItemID = ");
		stream.Marshal(m_oCostItemID);
		stream.Marshal(", m_oCostItemCount = ");
		stream.Marshal(m_oCostItemCount);
		stream.Marshal(", m_oCostSpecialItemCount = ");
		stream.Marshal(m_oCostSpecialItemCount);
		stream.Marshal(", m_nCostGold = ");
		stream.Marshal(m_nCostGold);
		stream.Marshal(", m_nMaxAttrMaxHP = ");
		stream.Marshal(m_nMaxAttrMaxHP);
		stream.Marshal(", m_nMaxAttrPhysicsAttack = ");
		stream.Marshal(m_nMaxAttrPhysicsAttack);
		stream.Marshal(", m_nMaxAttrMagicalAttack = ");
		stream.Marshal(m_nMaxAttrMagicalAttack);
		stream.Marshal(", m_nMaxAttrPhysicsDefence = ");
		stream.Marshal(m_nMaxAttrPhysicsDefence);
		stream.Marshal(", m_nMaxAttrMagicalDefence = ");
		stream.Marshal(m_nMaxAttrMagicalDefence);
		stream.Marshal(", m_dwAttrMaxHP = ");
		stream.Marshal(m_dwAttrMaxHP);
		stream.Marshal(", m_dwAttrPhysicsAttack = ");
		stream.Marshal(m_dwAttrPhysicsAttack);
		stream.Marshal(", m_dwAttrMagicalAttack = ");
		stream.Marshal(m_dwAttrMagicalAttack);
		stream.Marshal(", m_dwAttrPhysicsDefence = ");
		stream.Marshal(m_dwAttrPhysicsDefence);
		stream.Marshal(", m_dwAttrMagicalDefence = ");
		stream.Marshal(m_dwAttrMagicalDefence);
		stream.Marshal(", m_dwAttrMortalRate = ");
		stream.Marshal(m_dwAttrMortalRate);
		stream.Marshal(", m_dwAttrMortalResistRate = ");
		stream.Marshal(m_dwAttrMortalResistRate);
		stream.Marshal(", m_dwAttrMortalAmplify = ");
		stream.Marshal(m_dwAttrMortalAmplify);
		stream.Marshal(", m_dwAttrMortalReduction = ");
		stream.Marshal(m_dwAttrMortalReduction);
		stream.Marshal(", m_dwAttrDashRate = ");
		stream.Marshal(m_dwAttrDashRate);
		stream.Marshal(", m_dwAttrDashReduction = ");
		stream.Marshal(m_dwAttrDashReduction);
		stream.Marshal(", m_dwAttrDamageResist = ");
		stream.Marshal(m_dwAttrDamageResist);
		stream.Marshal(", m_dwAttrDamageStrike = ");
		stream.Marshal(m_dwAttrDamageStrike);
		stream.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Martial-skill configuration: a count plus a table of ExclusiveKungfuData keyed by UInt16.
/// </summary>
public class ExclusiveKungfuCfg : CData
{
	/// <summary>
	/// Serialized on its own ahead of the table; nothing here derives it from the table size.
	/// </summary>
	public UInt16 m_wExclusiveKungfuNumber; // 武功数量
	public SortedDictionary<UInt16, ExclusiveKungfuData> m_oKungfuData; // 武功属性表

	/// <summary>
	/// The table is created up front so UnMarshal has an instance to fill.
	/// </summary>
	public ExclusiveKungfuCfg()
	{
		m_wExclusiveKungfuNumber = 0;
		m_oKungfuData = new SortedDictionary<UInt16, ExclusiveKungfuData>();
	}
	public override void Clear()
	{
		m_wExclusiveKungfuNumber = 0;
		m_oKungfuData.Clear();
	}
	public override CData CreateData()
	{
		return new ExclusiveKungfuCfg();
	}
	public override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData obj = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(obj);
		return obj;
	}
	/// <summary>
	/// Count first, then the table; UnMarshal reads them in that order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_wExclusiveKungfuNumber);
		stream.Marshal(m_oKungfuData);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_wExclusiveKungfuNumber);
		stream.UnMarshal(m_oKungfuData);
		return os;
	}
	/// <summary>
	/// Produces text like "ExclusiveKungfuCfg{m_wExclusiveKungfuNumber = 2, m_oKungfuData = ...}".
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("ExclusiveKungfuCfg{");
		stream.Marshal("m_wExclusiveKungfuNumber = ");
		stream.Marshal(m_wExclusiveKungfuNumber);
		stream.Marshal(", m_oKungfuData = ");
		stream.Marshal(m_oKungfuData);
		stream.Marshal("}");
		return sb;
	}
}
