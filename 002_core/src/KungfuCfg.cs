/*
 * Holds one kungfu configuration record as plain public fields and converts it to and from an
 * octets stream and a readable string. The constructor and Clear both set every scalar to zero and
 * leave the three lists present but empty, so later calls never meet a null list. Marshal and
 * UnMarshal visit the same fields in the same order. Clone relies on that pairing by writing the
 * record to a fresh stream and reading it back into a new instance from CreateData. MarshalString
 * walks the fields in that same order to build text.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class KungfuCfg : CData
{
	public UInt32 m_dwKungfuID;
	public UInt16 m_wKungfuType;
	/// <summary>
	/// This list is stored and marshalled separately from m_oKungfuCount, and nothing in this class
	/// ties the lengths of the two lists together.
	/// </summary>
	public List<UInt32> m_oKungfuCompound;
	public List<UInt16> m_oKungfuCount;
	public UInt16 m_wNeedLevel;
	public UInt32 m_dwAttrMaxHP;
	public UInt32 m_dwAttrPhysicsAttack;
	public UInt32 m_dwAttrMagicalAttack;
	public UInt32 m_dwAttrPhysicsDefence;
	public UInt32 m_dwAttrMagicalDefence;
	public UInt32 m_dwAttrMortalRate;
	public UInt32 m_dwAttrMortalResistRate;
	public UInt32 m_dwAttrMortalAmplify;
	public UInt32 m_dwAttrMortalReduction;
	public UInt32 m_dwAttrDashRate;
	public UInt32 m_dwAttrDashReduction;
	public UInt32 m_dwAttrDamageResist;
	public UInt32 m_dwAttrDamageStrike;
	public List<UInt32> m_oSource;
	/// <summary>
	/// This is the only signed field, so unlike the UInt32 values it can hold a negative number.
	/// </summary>
	public Int32 m_nCost;
	public UInt32 m_dwEnchantValue;
	public UInt32 m_dwNeedExchangeValue;
	public UInt32 m_dwExchangeValue;

	/// <summary>
	/// The lists are created here because Clear and UnMarshal use them directly and would throw
	/// NullReferenceException on a null list.
	/// </summary>
	public KungfuCfg()
	{
		m_dwKungfuID = 0;
		m_wKungfuType = 0;
		m_oKungfuCompound = new List<UInt32>();
		m_oKungfuCount = new List<UInt16>();
		m_wNeedLevel = 0;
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
		m_oSource = new List<UInt32>();
		m_nCost = 0;
		m_dwEnchantValue = 0;
		m_dwNeedExchangeValue = 0;
		m_dwExchangeValue = 0;
	}
	/// <summary>
	/// Lists are emptied in place rather than replaced, so any code still holding a reference to
	/// one of them sees it become empty.
	/// </summary>
	public override void Clear()
	{
		m_dwKungfuID = 0;
		m_wKungfuType = 0;
		m_oKungfuCompound.Clear();
		m_oKungfuCount.Clear();
		m_wNeedLevel = 0;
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
		m_oSource.Clear();
		m_nCost = 0;
		m_dwEnchantValue = 0;
		m_dwNeedExchangeValue = 0;
		m_dwExchangeValue = 0;
	}
	/// <summary>
	/// Gives Clone a blank instance of the exact runtime type to read the stream into.
	/// </summary>
	public override CData CreateData()
	{
		return new KungfuCfg();
	}
	/// <summary>
	/// Copies the record by a serialization round trip, so the new instance gets its own lists
	/// filled from the stream. Later changes to either object's lists do not show in the other.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData oClone = this.CreateData();
		// Marshal must run before UnMarshal because the clone is read from the bytes just written.
		oStream.Marshal(this);
		oStream.UnMarshal(oClone);
		return oClone;
	}

	////////////////////////////////////////////////////////////////////////////
	// IOctetsStream
	////////////////////////////////////////////////////////////////////////////
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The write order here is the wire layout, so adding, removing or reordering a line
		// without the same change in UnMarshal shifts every later field. The cast throws
		// InvalidCastException for any other IOctetsStream implementation, and returning os lets
		// callers chain writes.
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_dwKungfuID);
		oStream.Marshal(m_wKungfuType);
		oStream.Marshal(m_oKungfuCompound);
		oStream.Marshal(m_oKungfuCount);
		oStream.Marshal(m_wNeedLevel);
		oStream.Marshal(m_dwAttrMaxHP);
		oStream.Marshal(m_dwAttrPhysicsAttack);
		oStream.Marshal(m_dwAttrMagicalAttack);
		oStream.Marshal(m_dwAttrPhysicsDefence);
		oStream.Marshal(m_dwAttrMagicalDefence);
		oStream.Marshal(m_dwAttrMortalRate);
		oStream.Marshal(m_dwAttrMortalResistRate);
		oStream.Marshal(m_dwAttrMortalAmplify);
		oStream.Marshal(m_dwAttrMortalReduction);
		oStream.Marshal(m_dwAttrDashRate);
		oStream.Marshal(m_dwAttrDashReduction);
		oStream.Marshal(m_dwAttrDamageResist);
		oStream.Marshal(m_dwAttrDamageStrike);
		oStream.Marshal(m_oSource);
		oStream.Marshal(m_nCost);
		oStream.Marshal(m_dwEnchantValue);
		oStream.Marshal(m_dwNeedExchangeValue);
		oStream.Marshal(m_dwExchangeValue);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// Fields are read back in exactly the order Marshal wrote them. The lists are filled
		// through their existing references, so they must be non-null, which the constructor
		// ensures.
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_dwKungfuID);
		oStream.UnMarshal(ref m_wKungfuType);
		oStream.UnMarshal(m_oKungfuCompound);
		oStream.UnMarshal(m_oKungfuCount);
		oStream.UnMarshal(ref m_wNeedLevel);
		oStream.UnMarshal(ref m_dwAttrMaxHP);
		oStream.UnMarshal(ref m_dwAttrPhysicsAttack);
		oStream.UnMarshal(ref m_dwAttrMagicalAttack);
		oStream.UnMarshal(ref m_dwAttrPhysicsDefence);
		oStream.UnMarshal(ref m_dwAttrMagicalDefence);
		oStream.UnMarshal(ref m_dwAttrMortalRate);
		oStream.UnMarshal(ref m_dwAttrMortalResistRate);
		oStream.UnMarshal(ref m_dwAttrMortalAmplify);
		oStream.UnMarshal(ref m_dwAttrMortalReduction);
		oStream.UnMarshal(ref m_dwAttrDashRate);
		oStream.UnMarshal(ref m_dwAttrDashReduction);
		oStream.UnMarshal(ref m_dwAttrDamageResist);
		oStream.UnMarshal(ref m_dwAttrDamageStrike);
		oStream.UnMarshal(m_oSource);
		oStream.UnMarshal(ref m_nCost);
		oStream.UnMarshal(ref m_dwEnchantValue);
		oStream.UnMarshal(ref m_dwNeedExchangeValue);
		oStream.UnMarshal(ref m_dwExchangeValue);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// With default values the output begins "KungfuCfg{m_dwKungfuID = 0, m_wKungfuType = 0,
		// m_oKungfuCompound = " and ends "m_dwExchangeValue = 0}". Each label after the first
		// carries its own leading comma and space.
		CStringBuilder oStringBuilder = (CStringBuilder)sb;
		oStringBuilder.Marshal("KungfuCfg{");
		oStringBuilder.Marshal("m_dwKungfuID = ");
		oStringBuilder.Marshal(m_dwKungfuID);
		oStringBuilder.Marshal(", m_wKungfuType = ");
		oStringBuilder.Marshal(m_wKungfuType);
		oStringBuilder.Marshal(", m_oKungfuCompound = ");
		oStringBuilder.Marshal(m_oKungfuCompound);
		oStringBuilder.Marshal(", m_oKungfuCount = ");
		oStringBuilder.Marshal(m_oKungfuCount);
		oStringBuilder.Marshal(", m_wNeedLevel = ");
		oStringBuilder.Marshal(m_wNeedLevel);
		oStringBuilder.Marshal(", m_dwAttrMaxHP = ");
		oStringBuilder.Marshal(m_dwAttrMaxHP);
		oStringBuilder.Marshal(", m_dwAttrPhysicsAttack = ");
		oStringBuilder.Marshal(m_dwAttrPhysicsAttack);
		oStringBuilder.Marshal(", m_dwAttrMagicalAttack = ");
		oStringBuilder.Marshal(m_dwAttrMagicalAttack);
		oStringBuilder.Marshal(", m_dwAttrPhysicsDefence = ");
		oStringBuilder.Marshal(m_dwAttrPhysicsDefence);
		oStringBuilder.Marshal(", m_dwAttrMagicalDefence = ");
		oStringBuilder.Marshal(m_dwAttrMagicalDefence);
		oStringBuilder.Marshal(", m_dwAttrMortalRate = ");
		oStringBuilder.Marshal(m_dwAttrMortalRate);
		oStringBuilder.Marshal(", m_dwAttrMortalResistRate = ");
		oStringBuilder.Marshal(m_dwAttrMortalResistRate);
		oStringBuilder.Marshal(", m_dwAttrMortalAmplify = ");
		oStringBuilder.Marshal(m_dwAttrMortalAmplify);
		oStringBuilder.Marshal(", m_dwAttrMortalReduction = ");
		oStringBuilder.Marshal(m_dwAttrMortalReduction);
		oStringBuilder.Marshal(", m_dwAttrDashRate = ");
		oStringBuilder.Marshal(m_dwAttrDashRate);
		oStringBuilder.Marshal(", m_dwAttrDashReduction = ");
		oStringBuilder.Marshal(m_dwAttrDashReduction);
		oStringBuilder.Marshal(", m_dwAttrDamageResist = ");
		oStringBuilder.Marshal(m_dwAttrDamageResist);
		oStringBuilder.Marshal(", m_dwAttrDamageStrike = ");
		oStringBuilder.Marshal(m_dwAttrDamageStrike);
		oStringBuilder.Marshal(", m_oSource = ");
		oStringBuilder.Marshal(m_oSource);
		oStringBuilder.Marshal(", m_nCost = ");
		oStringBuilder.Marshal(m_nCost);
		oStringBuilder.Marshal(", m_dwEnchantValue = ");
		oStringBuilder.Marshal(m_dwEnchantValue);
		oStringBuilder.Marshal(", m_dwNeedExchangeValue = ");
		oStringBuilder.Marshal(m_dwNeedExchangeValue);
		oStringBuilder.Marshal(", m_dwExchangeValue = ");
		oStringBuilder.Marshal(m_dwExchangeValue);
		oStringBuilder.Marshal("}");
		return sb;
	}
}
