/*
 * Defines configuration records that all derive from CData and follow one pattern. Each has public
 * fields with defaults, Clear to reset them and CreateData to produce an empty instance of its own
 * type. Marshal and UnMarshal write and read the fields through a COctetsStream in a fixed order,
 * and MarshalString renders them as labelled text. Clone ties these together: it marshals the
 * instance into a new stream and unmarshals that into a fresh object from CreateData. In every
 * class the write order and the read order form the binary layout and must stay identical.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Holds three lists, a signed gold value, a ushort level cap and thirteen unsigned attribute
/// values, all starting at zero or empty.
/// </summary>
public class ExclusiveKungfuData : CData {
	/// <summary>
	/// The three lists are written and read as independent sequences, and nothing in this class
	/// checks that their lengths match.
	/// </summary>
	public List<uint> m_oCostItemID = new System.Collections.Generic.List<uint>();
	public List<ushort> m_oCostItemCount = new System.Collections.Generic.List<ushort>();
	public List<ushort> m_oCostSpecialItemCount = new System.Collections.Generic.List<ushort>();
	public int m_nCostGold = 0;
	public ushort m_wMaxSkillLevel = 0;
	public uint m_dwAttrMaxHP = 0;
	public uint m_dwAttrPhysicsAttack = 0;
	public uint m_dwAttrMagicalAttack = 0;
	public uint m_dwAttrPhysicsDefence = 0;
	public uint m_dwAttrMagicalDefence = 0;
	public uint m_dwAttrMortalRate = 0;
	public uint m_dwAttrMortalResistRate = 0;
	public uint m_dwAttrMortalAmplify = 0;
	public uint m_dwAttrMortalReduction = 0;
	public uint m_dwAttrDashRate = 0;
	public uint m_dwAttrDashReduction = 0;
	public uint m_dwAttrDamageResist = 0;
	public uint m_dwAttrDamageStrike = 0;
	public ExclusiveKungfuData() {
	}

	/// <summary>
	/// Empties the lists in place rather than replacing them, so any other holder of these list
	/// references also sees them emptied; scalars go back to their field defaults.
	/// </summary>
	public override void Clear() {
		m_oCostItemID.Clear();
		m_oCostItemCount.Clear();
		m_oCostSpecialItemCount.Clear();
		m_nCostGold = 0;
		m_wMaxSkillLevel = 0;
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

	/// <summary>
	/// Clone relies on this to give the copy the exact runtime type and its own freshly constructed
	/// lists.
	/// </summary>
	public override CData CreateData() {
		return new ExclusiveKungfuData();
	}

	/// <summary>
	/// Copies by serialising: every field goes into a new stream and is read back into the new
	/// instance, so the copy shares no list objects with this one. A field missing from Marshal or
	/// UnMarshal would silently be lost from clones.
	/// </summary>
	public override CData Clone() {
		COctetsStream oos = new COctetsStream();
		CData data = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(data);
		return data;
	}

	/// <summary>
	/// The cast requires a COctetsStream, and any other IOctetsStream implementation throws
	/// InvalidCastException. Lists are written first, then gold, level cap and the attributes, and
	/// this order is the layout UnMarshal reads.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_oCostItemID);
		o.Marshal(m_oCostItemCount);
		o.Marshal(m_oCostSpecialItemCount);
		o.Marshal(m_nCostGold);
		o.Marshal(m_wMaxSkillLevel);
		o.Marshal(m_dwAttrMaxHP);
		o.Marshal(m_dwAttrPhysicsAttack);
		o.Marshal(m_dwAttrMagicalAttack);
		o.Marshal(m_dwAttrPhysicsDefence);
		o.Marshal(m_dwAttrMagicalDefence);
		o.Marshal(m_dwAttrMortalRate);
		o.Marshal(m_dwAttrMortalResistRate);
		o.Marshal(m_dwAttrMortalAmplify);
		o.Marshal(m_dwAttrMortalReduction);
		o.Marshal(m_dwAttrDashRate);
		o.Marshal(m_dwAttrDashReduction);
		o.Marshal(m_dwAttrDamageResist);
		o.Marshal(m_dwAttrDamageStrike);
		return os;
	}

	/// <summary>
	/// Reads in exactly the order Marshal wrote; adding, removing or reordering a field on only one
	/// side shifts every later read onto the wrong bytes. Lists are filled through their existing
	/// instances, scalars through ref.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(m_oCostItemID);
		o.UnMarshal(m_oCostItemCount);
		o.UnMarshal(m_oCostSpecialItemCount);
		o.UnMarshal(ref m_nCostGold);
		o.UnMarshal(ref m_wMaxSkillLevel);
		o.UnMarshal(ref m_dwAttrMaxHP);
		o.UnMarshal(ref m_dwAttrPhysicsAttack);
		o.UnMarshal(ref m_dwAttrMagicalAttack);
		o.UnMarshal(ref m_dwAttrPhysicsDefence);
		o.UnMarshal(ref m_dwAttrMagicalDefence);
		o.UnMarshal(ref m_dwAttrMortalRate);
		o.UnMarshal(ref m_dwAttrMortalResistRate);
		o.UnMarshal(ref m_dwAttrMortalAmplify);
		o.UnMarshal(ref m_dwAttrMortalReduction);
		o.UnMarshal(ref m_dwAttrDashRate);
		o.UnMarshal(ref m_dwAttrDashReduction);
		o.UnMarshal(ref m_dwAttrDamageResist);
		o.UnMarshal(ref m_dwAttrDamageStrike);
		return os;
	}

	/// <summary>
	/// Emits the class name and each field as "name = value" separated by ", " inside braces. This
	/// text is only produced, not parsed here, so label changes do not affect the binary layout.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("ExclusiveKungfuData{");
		s.Marshal("m_oCostItemID = ");
		s.Marshal(m_oCostItemID);
		s.Marshal(", m_oCostItemCount = ");
		s.Marshal(m_oCostItemCount);
		s.Marshal(", m_oCostSpecialItemCount = ");
		s.Marshal(m_oCostSpecialItemCount);
		s.Marshal(", m_nCostGold = ");
		s.Marshal(m_nCostGold);
		s.Marshal(", m_wMaxSkillLevel = ");
		s.Marshal(m_wMaxSkillLevel);
		s.Marshal(", m_dwAttrMaxHP = ");
		s.Marshal(m_dwAttrMaxHP);
		s.Marshal(", m_dwAttrPhysicsAttack = ");
		s.Marshal(m_dwAttrPhysicsAttack);
		s.Marshal(", m_dwAttrMagicalAttack = ");
		s.Marshal(m_dwAttrMagicalAttack);
		s.Marshal(", m_dwAttrPhysicsDefence = ");
		s.Marshal(m_dwAttrPhysicsDefence);
		s.Marshal(", m_dwAttrMagicalDefence = ");
		s.Marshal(m_dwAttrMagicalDefence);
		s.Marshal(", m_dwAttrMortalRate = ");
		s.Marshal(m_dwAttrMortalRate);
		s.Marshal(", m_dwAttrMortalResistRate = ");
		s.Marshal(m_dwAttrMortalResistRate);
		s.Marshal(", m_dwAttrMortalAmplify = ");
		s.Marshal(m_dwAttrMortalAmplify);
		s.Marshal(", m_dwAttrMortalReduction = ");
		s.Marshal(m_dwAttrMortalReduction);
		s.Marshal(", m_dwAttrDashRate = ");
		s.Marshal(m_dwAttrDashRate);
		s.Marshal(", m_dwAttrDashReduction = ");
		s.Marshal(m_dwAttrDashReduction);
		s.Marshal(", m_dwAttrDamageResist = ");
		s.Marshal(m_dwAttrDamageResist);
		s.Marshal(", m_dwAttrDamageStrike = ");
		s.Marshal(m_dwAttrDamageStrike);
		s.Marshal("}");
		return sb;
	}
};

/// <summary>
/// Pairs one role ID with a list of FriendshipsCfg records, the record type defined further down.
/// </summary>
public class FriendshipCfg : CData {
	public uint m_dwRoleID = 0;
	public List<FriendshipsCfg> m_oFriendships = new System.Collections.Generic.List<FriendshipsCfg>();
	public FriendshipCfg() {
	}

	/// <summary>
	/// Keeps the same list object, so code holding a reference to m_oFriendships sees it emptied
	/// rather than left stale.
	/// </summary>
	public override void Clear() {
		m_dwRoleID = 0;
		m_oFriendships.Clear();
	}

	public override CData CreateData() {
		return new FriendshipCfg();
	}

	/// <summary>
	/// Same round-trip copy as the other classes, so the nested FriendshipsCfg entries in the copy
	/// are new objects rather than shared references.
	/// </summary>
	public override CData Clone() {
		COctetsStream oos = new COctetsStream();
		CData data = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(data);
		return data;
	}

	/// <summary>
	/// The role ID precedes the list, and UnMarshal must read the fixed-width ID before the
	/// variable-length list.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_dwRoleID);
		o.Marshal(m_oFriendships);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwRoleID);
		o.UnMarshal(m_oFriendships);
		return os;
	}

	/// <summary>
	/// The nested list is handed to CStringBuilder whole, so its entries appear in whatever form
	/// the builder gives lists.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("FriendshipCfg{");
		s.Marshal("m_dwRoleID = ");
		s.Marshal(m_dwRoleID);
		s.Marshal(", m_oFriendships = ");
		s.Marshal(m_oFriendships);
		s.Marshal("}");
		return sb;
	}
};

/// <summary>
/// Holds a level, a list of ItemChangeInfo records and a signed gold value.
/// </summary>
public class FriendshipLevelCfg : CData {
	public ushort m_wLevel = 0;
	public List<ItemChangeInfo> m_oCompoundItem = new System.Collections.Generic.List<ItemChangeInfo>();
	public int m_nGold = 0;
	public FriendshipLevelCfg() {
	}

	public override void Clear() {
		m_wLevel = 0;
		m_oCompoundItem.Clear();
		m_nGold = 0;
	}

	public override CData CreateData() {
		return new FriendshipLevelCfg();
	}

	public override CData Clone() {
		COctetsStream oos = new COctetsStream();
		CData data = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(data);
		return data;
	}

	/// <summary>
	/// Gold sits after a variable-length list, so a reader reaches it only after consuming the
	/// whole list. Moving gold ahead of the list here but not in UnMarshal would misread both.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_wLevel);
		o.Marshal(m_oCompoundItem);
		o.Marshal(m_nGold);
		return os;
	}

	/// <summary>
	/// Mirrors Marshal: level, then the list filled in place, then gold.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_wLevel);
		o.UnMarshal(m_oCompoundItem);
		o.UnMarshal(ref m_nGold);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("FriendshipLevelCfg{");
		s.Marshal("m_wLevel = ");
		s.Marshal(m_wLevel);
		s.Marshal(", m_oCompoundItem = ");
		s.Marshal(m_oCompoundItem);
		s.Marshal(", m_nGold = ");
		s.Marshal(m_nGold);
		s.Marshal("}");
		return sb;
	}
};

/// <summary>
/// Small two-field record with a uint friend ID and a ushort friendship ID. FriendshipCfg stores a
/// list of these.
/// </summary>
public class FriendshipsCfg : CData {
	public uint m_dwFriendID = 0;
	public ushort m_wFriendshipID = 0;
	public FriendshipsCfg() {
	}

	public override void Clear() {
		m_dwFriendID = 0;
		m_wFriendshipID = 0;
	}

	public override CData CreateData() {
		return new FriendshipsCfg();
	}

	/// <summary>
	/// Goes through a full stream round trip even for two scalars, keeping every class's Clone
	/// behaviour uniform.
	/// </summary>
	public override CData Clone() {
		COctetsStream oos = new COctetsStream();
		CData data = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(data);
		return data;
	}

	/// <summary>
	/// Friend ID is written before friendship ID. Because the two fields have different types,
	/// swapping the order on only one side would also misalign their byte widths.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_dwFriendID);
		o.Marshal(m_wFriendshipID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwFriendID);
		o.UnMarshal(ref m_wFriendshipID);
		return os;
	}

	/// <summary>
	/// Always emits the prefix, the friend ID, the separator, the friendship ID and the closing
	/// brace in that order. For friend 7 and friendship 3, the two values appear as 7 then 3
	/// between the fixed labels.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("FriendshipsCfg{");
		s.Marshal("m_dwFriendID = ");
		s.Marshal(m_dwFriendID);
		s.Marshal(", m_wFriendshipID = ");
		s.Marshal(m_wFriendshipID);
		s.Marshal("}");
		return sb;
	}
};

/// <summary>
/// Mixes scalars, three ushort or uint lists, a string list and a trailing bool, all reset by Clear
/// and carried by the stream methods.
/// </summary>
public class HeroAwakeCfg : CData {
	public uint m_dwHeroID = 0;
	/// <summary>
	/// m_oAwakeTasks and m_oAwakeTasksDesc are separate lists, and no code here keeps their lengths
	/// equal.
	/// </summary>
	public List<ushort> m_oAwakeTasks = new System.Collections.Generic.List<ushort>();
	public List<string> m_oAwakeTasksDesc = new System.Collections.Generic.List<string>();
	public uint m_dwExclusiveEquip = 0;
	public uint m_dwExclusiveKungfu = 0;
	public ushort m_wActiveSkill = 0;
	public ushort m_wPassiveSkill = 0;
	public ushort m_wAwakeNeedLevel = 0;
	public List<uint> m_oEquipCostItemID = new System.Collections.Generic.List<uint>();
	public List<uint> m_oKungfuCostItemID = new System.Collections.Generic.List<uint>();
	public List<ushort> m_oClothesID = new System.Collections.Generic.List<ushort>();
	public uint m_dwFashionID = 0;
	public bool m_bBornAwake = false;
	public HeroAwakeCfg() {
	}

	/// <summary>
	/// Lists are cleared in place and m_bBornAwake returns to false, matching the field
	/// initialisers.
	/// </summary>
	public override void Clear() {
		m_dwHeroID = 0;
		m_oAwakeTasks.Clear();
		m_oAwakeTasksDesc.Clear();
		m_dwExclusiveEquip = 0;
		m_dwExclusiveKungfu = 0;
		m_wActiveSkill = 0;
		m_wPassiveSkill = 0;
		m_wAwakeNeedLevel = 0;
		m_oEquipCostItemID.Clear();
		m_oKungfuCostItemID.Clear();
		m_oClothesID.Clear();
		m_dwFashionID = 0;
		m_bBornAwake = false;
	}

	public override CData CreateData() {
		return new HeroAwakeCfg();
	}

	public override CData Clone() {
		COctetsStream oos = new COctetsStream();
		CData data = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(data);
		return data;
	}

	/// <summary>
	/// The string list is written second, right after the hero ID, and the bool is written last.
	/// Any new field must go in at the same position in both this method and UnMarshal.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_dwHeroID);
		o.Marshal(m_oAwakeTasks);
		o.Marshal(m_oAwakeTasksDesc);
		o.Marshal(m_dwExclusiveEquip);
		o.Marshal(m_dwExclusiveKungfu);
		o.Marshal(m_wActiveSkill);
		o.Marshal(m_wPassiveSkill);
		o.Marshal(m_wAwakeNeedLevel);
		o.Marshal(m_oEquipCostItemID);
		o.Marshal(m_oKungfuCostItemID);
		o.Marshal(m_oClothesID);
		o.Marshal(m_dwFashionID);
		o.Marshal(m_bBornAwake);
		return os;
	}

	/// <summary>
	/// Reads the same thirteen fields in the same order Marshal wrote them; the lists are refilled
	/// through their existing instances.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwHeroID);
		o.UnMarshal(m_oAwakeTasks);
		o.UnMarshal(m_oAwakeTasksDesc);
		o.UnMarshal(ref m_dwExclusiveEquip);
		o.UnMarshal(ref m_dwExclusiveKungfu);
		o.UnMarshal(ref m_wActiveSkill);
		o.UnMarshal(ref m_wPassiveSkill);
		o.UnMarshal(ref m_wAwakeNeedLevel);
		o.UnMarshal(m_oEquipCostItemID);
		o.UnMarshal(m_oKungfuCostItemID);
		o.UnMarshal(m_oClothesID);
		o.UnMarshal(ref m_dwFashionID);
		o.UnMarshal(ref m_bBornAwake);
		return os;
	}

	/// <summary>
	/// Renders all thirteen fields in write order, which makes a dump easy to compare against the
	/// binary layout when debugging.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("HeroAwakeCfg{");
		s.Marshal("m_dwHeroID = ");
		s.Marshal(m_dwHeroID);
		s.Marshal(", m_oAwakeTasks = ");
		s.Marshal(m_oAwakeTasks);
		s.Marshal(", m_oAwakeTasksDesc = ");
		s.Marshal(m_oAwakeTasksDesc);
		s.Marshal(", m_dwExclusiveEquip = ");
		s.Marshal(m_dwExclusiveEquip);
		s.Marshal(", m_dwExclusiveKungfu = ");
		s.Marshal(m_dwExclusiveKungfu);
		s.Marshal(", m_wActiveSkill = ");
		s.Marshal(m_wActiveSkill);
		s.Marshal(", m_wPassiveSkill = ");
		s.Marshal(m_wPassiveSkill);
		s.Marshal(", m_wAwakeNeedLevel = ");
		s.Marshal(m_wAwakeNeedLevel);
		s.Marshal(", m_oEquipCostItemID = ");
		s.Marshal(m_oEquipCostItemID);
		s.Marshal(", m_oKungfuCostItemID = ");
		s.Marshal(m_oKungfuCostItemID);
		s.Marshal(", m_oClothesID = ");
		s.Marshal(m_oClothesID);
		s.Marshal(", m_dwFashionID = ");
		s.Marshal(m_dwFashionID);
		s.Marshal(", m_bBornAwake = ");
		s.Marshal(m_bBornAwake);
		s.Marshal("}");
		return sb;
	}
};

/// <summary>
/// Six scalar fields: a ushort ID followed by five uints.
/// </summary>
public class HeroChainConf : CData {
	public ushort m_wID = 0;
	public uint m_dwPreHeroID = 0;
	public uint m_dwNextHeroID = 0;
	public uint m_dwBuffID = 0;
	public uint m_dwBuffLevel = 0;
	public uint m_dwNextHeroBuff = 0;
	public HeroChainConf() {
	}

	public override void Clear() {
		m_wID = 0;
		m_dwPreHeroID = 0;
		m_dwNextHeroID = 0;
		m_dwBuffID = 0;
		m_dwBuffLevel = 0;
		m_dwNextHeroBuff = 0;
	}

	public override CData CreateData() {
		return new HeroChainConf();
	}

	public override CData Clone() {
		COctetsStream oos = new COctetsStream();
		CData data = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(data);
		return data;
	}

	/// <summary>
	/// Writes the ID first and the buff fields last. UnMarshal depends on this exact order because
	/// no field carries a tag.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_wID);
		o.Marshal(m_dwPreHeroID);
		o.Marshal(m_dwNextHeroID);
		o.Marshal(m_dwBuffID);
		o.Marshal(m_dwBuffLevel);
		o.Marshal(m_dwNextHeroBuff);
		return os;
	}

	/// <summary>
	/// Any mismatch with Marshal's order here reads uint data into the wrong fields without any
	/// error being raised in this method.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_wID);
		o.UnMarshal(ref m_dwPreHeroID);
		o.UnMarshal(ref m_dwNextHeroID);
		o.UnMarshal(ref m_dwBuffID);
		o.UnMarshal(ref m_dwBuffLevel);
		o.UnMarshal(ref m_dwNextHeroBuff);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("HeroChainConf{");
		s.Marshal("m_wID = ");
		s.Marshal(m_wID);
		s.Marshal(", m_dwPreHeroID = ");
		s.Marshal(m_dwPreHeroID);
		s.Marshal(", m_dwNextHeroID = ");
		s.Marshal(m_dwNextHeroID);
		s.Marshal(", m_dwBuffID = ");
		s.Marshal(m_dwBuffID);
		s.Marshal(", m_dwBuffLevel = ");
		s.Marshal(m_dwBuffLevel);
		s.Marshal(", m_dwNextHeroBuff = ");
		s.Marshal(m_dwNextHeroBuff);
		s.Marshal("}");
		return sb;
	}
};

/// <summary>
/// Two-field record: a uint identifier and a ushort count.
/// </summary>
public class HeroDecomposeCfg : CData {
	public uint m_dwFragmentID = 0;
	public ushort m_wItemCount = 0;
	public HeroDecomposeCfg() {
	}

	public override void Clear() {
		m_dwFragmentID = 0;
		m_wItemCount = 0;
	}

	public override CData CreateData() {
		return new HeroDecomposeCfg();
	}

	public override CData Clone() {
		COctetsStream oos = new COctetsStream();
		CData data = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(data);
		return data;
	}

	/// <summary>
	/// The uint is written before the ushort, and UnMarshal reads them back in that same order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_dwFragmentID);
		o.Marshal(m_wItemCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwFragmentID);
		o.UnMarshal(ref m_wItemCount);
		return os;
	}

	/// <summary>
	/// Produces the class name and both fields in braces, in the same order they are written to the
	/// stream.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("HeroDecomposeCfg{");
		s.Marshal("m_dwFragmentID = ");
		s.Marshal(m_dwFragmentID);
		s.Marshal(", m_wItemCount = ");
		s.Marshal(m_wItemCount);
		s.Marshal("}");
		return sb;
	}
};
