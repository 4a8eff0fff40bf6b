/*
 * Defines records that can be sent over the wire or kept as configuration. Each one derives from
 * CData and follows the same pattern. Marshal writes the fields to a COctetsStream in a fixed
 * order, and UnMarshal reads them back in that same order. MarshalString writes a readable dump,
 * and Clear puts every field back to its constructor default. Clone depends on CreateData
 * returning the same concrete type, and on Marshal and UnMarshal visiting the same fields in the
 * same order. Nested records and collections are passed to the stream whole, and the stream
 * encodes them.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OBBENOR;

/// <summary>
/// Holds a name and description, three level and cost values, five base stats and thirteen "_award"
/// values, so 21 unsigned fields after the two strings. Because every number is uint, none of them
/// can be negative.
/// </summary>
public class CollateralsDataCfg : CData
{
	public string m_strName;
	public string m_strDescription;
	public uint m_dwCost;
	public uint m_dwTotalCost;
	public uint m_dwHeroLevel;
	public uint m_dwMaxHP;
	public uint m_dwPhysicsAttack;
	public uint m_dwPhysicsDefence;
	public uint m_dwMagicalAttack;
	public uint m_dwMagicalDefence;
	public uint m_dwMaxHP_award;
	public uint m_dwPhysicsAttack_award;
	public uint m_dwPhysicsDefence_award;
	public uint m_dwMagicalAttack_award;
	public uint m_dwMagicalDefence_award;
	public uint m_dwMortalRate_award;
	public uint m_dwMortalResistRate_award;
	public uint m_dwMortalAmplify_award;
	public uint m_dwMortalReduction_award;
	public uint m_dwDashRate_award;
	public uint m_dwDashReduction_award;
	public uint m_dwDamageResist_award;
	public uint m_dwDamageStrike_award;

	/// <summary>
	/// The strings start as empty rather than null, so Marshal and MarshalString always receive a
	/// string, even for a record never filled from a stream.
	/// </summary>
	public CollateralsDataCfg()
	{
		m_strName = "";
		m_strDescription = "";
		m_dwCost = 0;
		m_dwTotalCost = 0;
		m_dwHeroLevel = 0;
		m_dwMaxHP = 0;
		m_dwPhysicsAttack = 0;
		m_dwPhysicsDefence = 0;
		m_dwMagicalAttack = 0;
		m_dwMagicalDefence = 0;
		m_dwMaxHP_award = 0;
		m_dwPhysicsAttack_award = 0;
		m_dwPhysicsDefence_award = 0;
		m_dwMagicalAttack_award = 0;
		m_dwMagicalDefence_award = 0;
		m_dwMortalRate_award = 0;
		m_dwMortalResistRate_award = 0;
		m_dwMortalAmplify_award = 0;
		m_dwMortalReduction_award = 0;
		m_dwDashRate_award = 0;
		m_dwDashReduction_award = 0;
		m_dwDamageResist_award = 0;
		m_dwDamageStrike_award = 0;
	}
	/// <summary>
	/// Mirrors the constructor field for field. A field added to the class must also be reset here,
	/// or a reused object keeps a stale value after Clear.
	/// </summary>
	public override void Clear()
	{
		m_strName = "";
		m_strDescription = "";
		m_dwCost = 0;
		m_dwTotalCost = 0;
		m_dwHeroLevel = 0;
		m_dwMaxHP = 0;
		m_dwPhysicsAttack = 0;
		m_dwPhysicsDefence = 0;
		m_dwMagicalAttack = 0;
		m_dwMagicalDefence = 0;
		m_dwMaxHP_award = 0;
		m_dwPhysicsAttack_award = 0;
		m_dwPhysicsDefence_award = 0;
		m_dwMagicalAttack_award = 0;
		m_dwMagicalDefence_award = 0;
		m_dwMortalRate_award = 0;
		m_dwMortalResistRate_award = 0;
		m_dwMortalAmplify_award = 0;
		m_dwMortalReduction_award = 0;
		m_dwDashRate_award = 0;
		m_dwDashReduction_award = 0;
		m_dwDamageResist_award = 0;
		m_dwDamageStrike_award = 0;
	}
	public override CData CreateData()
	{
		return new CollateralsDataCfg();
	}
	/// <summary>
	/// Makes a deep copy by writing this object into a new stream and reading it back into a fresh
	/// CreateData instance. A field missing from Marshal or UnMarshal would come back with its
	/// constructor default in the copy, not its current value.
	/// </summary>
	public override CData Clone()
	{
		// Each Clone call gets its own stream, so two copies never share a buffer.
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	/// <summary>
	/// The cast means only a COctetsStream works here; any other IOctetsStream implementation
	/// throws InvalidCastException. The call order below sets the encoded layout: the two strings,
	/// then the 21 uint values.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_strName);
		o.Marshal(m_strDescription);
		o.Marshal(m_dwCost);
		o.Marshal(m_dwTotalCost);
		o.Marshal(m_dwHeroLevel);
		o.Marshal(m_dwMaxHP);
		o.Marshal(m_dwPhysicsAttack);
		o.Marshal(m_dwPhysicsDefence);
		o.Marshal(m_dwMagicalAttack);
		o.Marshal(m_dwMagicalDefence);
		o.Marshal(m_dwMaxHP_award);
		o.Marshal(m_dwPhysicsAttack_award);
		o.Marshal(m_dwPhysicsDefence_award);
		o.Marshal(m_dwMagicalAttack_award);
		o.Marshal(m_dwMagicalDefence_award);
		o.Marshal(m_dwMortalRate_award);
		o.Marshal(m_dwMortalResistRate_award);
		o.Marshal(m_dwMortalAmplify_award);
		o.Marshal(m_dwMortalReduction_award);
		o.Marshal(m_dwDashRate_award);
		o.Marshal(m_dwDashReduction_award);
		o.Marshal(m_dwDamageResist_award);
		o.Marshal(m_dwDamageStrike_award);
		return os;
	}
	/// <summary>
	/// Must read in exactly the order Marshal writes. Swapping two uint reads would put values into
	/// the wrong fields. Moving a string read out of place would misalign every read that follows
	/// it.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_strName);
		o.UnMarshal(ref m_strDescription);
		o.UnMarshal(ref m_dwCost);
		o.UnMarshal(ref m_dwTotalCost);
		o.UnMarshal(ref m_dwHeroLevel);
		o.UnMarshal(ref m_dwMaxHP);
		o.UnMarshal(ref m_dwPhysicsAttack);
		o.UnMarshal(ref m_dwPhysicsDefence);
		o.UnMarshal(ref m_dwMagicalAttack);
		o.UnMarshal(ref m_dwMagicalDefence);
		o.UnMarshal(ref m_dwMaxHP_award);
		o.UnMarshal(ref m_dwPhysicsAttack_award);
		o.UnMarshal(ref m_dwPhysicsDefence_award);
		o.UnMarshal(ref m_dwMagicalAttack_award);
		o.UnMarshal(ref m_dwMagicalDefence_award);
		o.UnMarshal(ref m_dwMortalRate_award);
		o.UnMarshal(ref m_dwMortalResistRate_award);
		o.UnMarshal(ref m_dwMortalAmplify_award);
		o.UnMarshal(ref m_dwMortalReduction_award);
		o.UnMarshal(ref m_dwDashRate_award);
		o.UnMarshal(ref m_dwDashReduction_award);
		o.UnMarshal(ref m_dwDamageResist_award);
		o.UnMarshal(ref m_dwDamageStrike_award);
		return os;
	}
	/// <summary>
	/// Produces text of the form "CollateralsDataCfg{m_strName = ..., m_strDescription = ...,
	/// ...}", with a comma before every field after the first. The output is only for display;
	/// nothing here parses it back.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("CollateralsDataCfg{");
		o.Marshal("m_strName = ");
		o.Marshal(m_strName);
		o.Marshal(", m_strDescription = ");
		o.Marshal(m_strDescription);
		o.Marshal(", m_dwCost = ");
		o.Marshal(m_dwCost);
		o.Marshal(", m_dwTotalCost = ");
		o.Marshal(m_dwTotalCost);
		o.Marshal(", m_dwHeroLevel = ");
		o.Marshal(m_dwHeroLevel);
		o.Marshal(", m_dwMaxHP = ");
		o.Marshal(m_dwMaxHP);
		o.Marshal(", m_dwPhysicsAttack = ");
		o.Marshal(m_dwPhysicsAttack);
		o.Marshal(", m_dwPhysicsDefence = ");
		o.Marshal(m_dwPhysicsDefence);
		o.Marshal(", m_dwMagicalAttack = ");
		o.Marshal(m_dwMagicalAttack);
		o.Marshal(", m_dwMagicalDefence = ");
		o.Marshal(m_dwMagicalDefence);
		o.Marshal(", m_dwMaxHP_award = ");
		o.Marshal(m_dwMaxHP_award);
		o.Marshal(", m_dwPhysicsAttack_award = ");
		o.Marshal(m_dwPhysicsAttack_award);
		o.Marshal(", m_dwPhysicsDefence_award = ");
		o.Marshal(m_dwPhysicsDefence_award);
		o.Marshal(", m_dwMagicalAttack_award = ");
		o.Marshal(m_dwMagicalAttack_award);
		o.Marshal(", m_dwMagicalDefence_award = ");
		o.Marshal(m_dwMagicalDefence_award);
		o.Marshal(", m_dwMortalRate_award = ");
		o.Marshal(m_dwMortalRate_award);
		o.Marshal(", m_dwMortalResistRate_award = ");
		o.Marshal(m_dwMortalResistRate_award);
		o.Marshal(", m_dwMortalAmplify_award = ");
		o.Marshal(m_dwMortalAmplify_award);
		o.Marshal(", m_dwMortalReduction_award = ");
		o.Marshal(m_dwMortalReduction_award);
		o.Marshal(", m_dwDashRate_award = ");
		o.Marshal(m_dwDashRate_award);
		o.Marshal(", m_dwDashReduction_award = ");
		o.Marshal(m_dwDashReduction_award);
		o.Marshal(", m_dwDamageResist_award = ");
		o.Marshal(m_dwDamageResist_award);
		o.Marshal(", m_dwDamageStrike_award = ");
		o.Marshal(m_dwDamageStrike_award);
		o.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Carries a single role id, which defaults to 0.
/// </summary>
public class CollateralsUpArg : CData
{
	public uint m_dwRoleID;

	public CollateralsUpArg()
	{
		m_dwRoleID = 0;
	}
	public override void Clear()
	{
		m_dwRoleID = 0;
	}
	public override CData CreateData()
	{
		return new CollateralsUpArg();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_dwRoleID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwRoleID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("CollateralsUpArg{");
		o.Marshal("m_dwRoleID = ");
		o.Marshal(m_dwRoleID);
		o.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Carries a single item count, which defaults to 0. Nothing in this class checks its range.
/// </summary>
public class CollateralsExChangeItemArg : CData
{
	public uint m_dwItemCount;

	public CollateralsExChangeItemArg()
	{
		m_dwItemCount = 0;
	}
	public override void Clear()
	{
		m_dwItemCount = 0;
	}
	public override CData CreateData()
	{
		return new CollateralsExChangeItemArg();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_dwItemCount);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwItemCount);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("CollateralsExChangeItemArg{");
		o.Marshal("m_dwItemCount = ");
		o.Marshal(m_dwItemCount);
		o.Marshal("}");
		return sb;
	}
}

/// <summary>
/// The result defaults to ECRC_SUCCESS, so a new or cleared object reports success until a real
/// value is assigned or read from a stream.
/// </summary>
public class CollateralsExChangeItemRes : CData
{
	public ECliRetCode m_eResult;

	public CollateralsExChangeItemRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override CData CreateData()
	{
		return new CollateralsExChangeItemRes();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_eResult);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_eResult);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("CollateralsExChangeItemRes{");
		o.Marshal("m_eResult = ");
		// The enum is written by name through ToString. A numeric value with no named member
		// prints as its number.
		o.Marshal(m_eResult.ToString());
		o.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Has the same single-field layout as CollateralsExChangeItemRes, so both encode identically. They
/// differ only in type and in the MarshalString prefix.
/// </summary>
public class ECliRetCodeRes : CData
{
	public ECliRetCode m_eResult;

	public ECliRetCodeRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override CData CreateData()
	{
		return new ECliRetCodeRes();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_eResult);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_eResult);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("ECliRetCodeRes{");
		o.Marshal("m_eResult = ");
		o.Marshal(m_eResult.ToString());
		o.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Pairs a result code with a nested CollateralsInfo record, which is written after the result.
/// </summary>
public class CollateralsUpRes : CData
{
	public ECliRetCode m_eResult;
	public CollateralsInfo m_oCollateralsInfo;

	public CollateralsUpRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// The nested record is created once here and never replaced. Clear and UnMarshal both work
		// on this same instance.
		m_oCollateralsInfo = new CollateralsInfo();
	}
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// Clears the nested record in place instead of allocating a new one, so references to it
		// stay valid.
		m_oCollateralsInfo.Clear();
	}
	public override CData CreateData()
	{
		return new CollateralsUpRes();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_eResult);
		// The nested record goes into the same stream right after the result code, so its bytes
		// follow the enum directly.
		o.Marshal(m_oCollateralsInfo);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_eResult);
		// Passed without ref, so the stream fills the existing object. This depends on the
		// constructor having already created m_oCollateralsInfo.
		o.UnMarshal(m_oCollateralsInfo);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("CollateralsUpRes{");
		o.Marshal("m_eResult = ");
		o.Marshal(m_eResult.ToString());
		o.Marshal(", m_oCollateralsInfo = ");
		o.Marshal(m_oCollateralsInfo);
		o.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Carries a role id, a kungfu position that defaults to KUNGFU_POS_NONE, and a list of material
/// entries.
/// </summary>
public class EnchantReqArg : CData
{
	public uint m_dwRoleID;
	public EKungfuPos m_eKungfuPos;
	public List<ItemChangeInfo> m_oCostMaterials;

	public EnchantReqArg()
	{
		m_dwRoleID = 0;
		m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
		// The list is created up front so Clear, Marshal and UnMarshal never receive a null list.
		m_oCostMaterials = new List<ItemChangeInfo>();
	}
	public override void Clear()
	{
		m_dwRoleID = 0;
		m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
		// Empties the existing list rather than replacing it, so the instance created in the
		// constructor is kept for later UnMarshal calls.
		m_oCostMaterials.Clear();
	}
	public override CData CreateData()
	{
		return new EnchantReqArg();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_dwRoleID);
		o.Marshal(m_eKungfuPos);
		// The list is written after the id and position, and UnMarshal reads it back at the same
		// point.
		o.Marshal(m_oCostMaterials);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwRoleID);
		o.UnMarshal(ref m_eKungfuPos);
		// Passed without ref, so the stream works on the list instance the constructor created.
		o.UnMarshal(m_oCostMaterials);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("EnchantReqArg{");
		o.Marshal("m_dwRoleID = ");
		o.Marshal(m_dwRoleID);
		o.Marshal(", m_eKungfuPos = ");
		// The position is printed by enum name rather than by number.
		o.Marshal(m_eKungfuPos.ToString());
		o.Marshal(", m_oCostMaterials = ");
		o.Marshal(m_oCostMaterials);
		o.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Carries an error code and the new enchant value. Both default to success and 0, so a response
/// that is never filled reads as a success with value 0.
/// </summary>
public class EnchantReqRes : CData
{
	/// <summary>
	/// Unlike the other result records in this file, the code field here is named m_eErrCode. It is
	/// still written first, like theirs.
	/// </summary>
	public ECliRetCode m_eErrCode;
	public uint m_dwNewEnchantValue;

	public EnchantReqRes()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwNewEnchantValue = 0;
	}
	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwNewEnchantValue = 0;
	}
	public override CData CreateData()
	{
		return new EnchantReqRes();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_eErrCode);
		o.Marshal(m_dwNewEnchantValue);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_eErrCode);
		o.UnMarshal(ref m_dwNewEnchantValue);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("EnchantReqRes{");
		o.Marshal("m_eErrCode = ");
		o.Marshal(m_eErrCode.ToString());
		o.Marshal(", m_dwNewEnchantValue = ");
		o.Marshal(m_dwNewEnchantValue);
		o.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Holds an equipment count and a SortedDictionary keyed by ushort. Because the keys stay sorted,
/// enumerating the dictionary always gives entries in ascending key order, whatever order they were
/// added in.
/// </summary>
public class ExclusiveEquipAttrCfg : CData
{
	public ushort m_wExclusiveEquipNumber;
	/// <summary>
	/// Nothing in this class ties m_wExclusiveEquipNumber to the dictionary's Count. The two are
	/// set, written and read independently, so keeping them consistent is up to the caller.
	/// </summary>
	public SortedDictionary<ushort, ExclusiveEquipData> m_oEquipData;

	public ExclusiveEquipAttrCfg()
	{
		m_wExclusiveEquipNumber = 0;
		m_oEquipData = new SortedDictionary<ushort, ExclusiveEquipData>();
	}
	public override void Clear()
	{
		m_wExclusiveEquipNumber = 0;
		// Clears the dictionary in place, keeping the same instance for later UnMarshal calls.
		m_oEquipData.Clear();
	}
	public override CData CreateData()
	{
		return new ExclusiveEquipAttrCfg();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// The count is written before the dictionary, and UnMarshal reads it back in the same
		// order.
		o.Marshal(m_wExclusiveEquipNumber);
		o.Marshal(m_oEquipData);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_wExclusiveEquipNumber);
		// Passed without ref, so the stream fills the dictionary the constructor created.
		o.UnMarshal(m_oEquipData);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("ExclusiveEquipAttrCfg{");
		o.Marshal("m_wExclusiveEquipNumber = ");
		o.Marshal(m_wExclusiveEquipNumber);
		o.Marshal(", m_oEquipData = ");
		// The dictionary is passed to the builder whole, and the builder formats its entries.
		o.Marshal(m_oEquipData);
		o.Marshal("}");
		return sb;
	}
}
