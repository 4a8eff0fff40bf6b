/*
 * Holds a flat record of unsigned attribute values plus one name string, in two groups: six values
 * come first and a second group prefixed Suit follows the string. Instances start zeroed with an
 * empty name, and Clear returns them to that state for reuse. Marshal writes every field to a
 * COctetsStream in declaration order, and UnMarshal reads them back in the same order, so together
 * the two methods define the wire layout. Clone chains both through a temporary stream, and
 * MarshalString renders every field as name = value for text output.
 */
using System;
using OBBENOR;

public class KungfuGrowExtraData : CData
{
	public UInt32 m_dwAttrMaxHP;
	public UInt32 m_dwAttrPhysicsAttack;
	public UInt32 m_dwAttrMagicalAttack;
	public UInt32 m_dwAttrPhysicsDefence;
	public UInt32 m_dwAttrMagicalDefence;
	/// <summary>
	/// Only the name marks this value as a percentage; the code here stores and sends it as a plain
	/// unsigned integer like the others and applies no scaling.
	/// </summary>
	public UInt32 m_dwAttrMaxHPPercent;
	/// <summary>
	/// Both the constructor and Clear set this to an empty string rather than null, so Marshal and
	/// MarshalString receive a string object unless a caller assigns null.
	/// </summary>
	public String m_strSuitName;
	public UInt32 m_dwSuitAttrMaxHP;
	public UInt32 m_dwSuitAttrPhysicsAttack;
	public UInt32 m_dwSuitAttrMagicalAttack;
	public UInt32 m_dwSuitAttrPhysicsDefence;
	public UInt32 m_dwSuitAttrMagicalDefence;
	public UInt32 m_dwSuitAttrMortalRate;
	public UInt32 m_dwSuitAttrMortalResistRate;
	public UInt32 m_dwSuitAttrMortalAmplify;
	public UInt32 m_dwSuitAttrMortalReduction;
	public UInt32 m_dwSuitAttrDashRate;
	public UInt32 m_dwSuitAttrDashReduction;
	public UInt32 m_dwSuitAttrDamageResist;  
	public UInt32 m_dwSuitAttrDamageStrike;

	/// <summary>
	/// Sets every field to the same value Clear uses, so a new instance and a cleared one serialize
	/// identically; a field added here must also be added to Clear.
	/// </summary>
	public KungfuGrowExtraData()
	{
		m_dwAttrMaxHP = 0;
		m_dwAttrPhysicsAttack = 0;
		m_dwAttrMagicalAttack = 0;
		m_dwAttrPhysicsDefence = 0;
		m_dwAttrMagicalDefence = 0;
		m_dwAttrMaxHPPercent = 0;
		m_strSuitName = "";
		m_dwSuitAttrMaxHP = 0;
		m_dwSuitAttrPhysicsAttack = 0;
		m_dwSuitAttrMagicalAttack = 0;
		m_dwSuitAttrPhysicsDefence = 0;
		m_dwSuitAttrMagicalDefence = 0;
		m_dwSuitAttrMortalRate = 0;
		m_dwSuitAttrMortalResistRate = 0;
		m_dwSuitAttrMortalAmplify = 0;
		m_dwSuitAttrMortalReduction = 0;
		m_dwSuitAttrDashRate = 0;
		m_dwSuitAttrDashReduction = 0;
		m_dwSuitAttrDamageResist = 0;
		m_dwSuitAttrDamageStrike = 0;
	}

	/// <summary>
	/// Resets the instance in place instead of allocating a new one, matching the constructor's
	/// starting values field for field.
	/// </summary>
	public override void Clear(){
		m_dwAttrMaxHP = 0;
		m_dwAttrPhysicsAttack = 0;
		m_dwAttrMagicalAttack = 0;
		m_dwAttrPhysicsDefence = 0;
		m_dwAttrMagicalDefence = 0;
		m_dwAttrMaxHPPercent = 0;
		m_strSuitName = "";
		m_dwSuitAttrMaxHP = 0;
		m_dwSuitAttrPhysicsAttack = 0;
		m_dwSuitAttrMagicalAttack = 0;
		m_dwSuitAttrPhysicsDefence = 0;
		m_dwSuitAttrMagicalDefence = 0;
		m_dwSuitAttrMortalRate = 0;
		m_dwSuitAttrMortalResistRate = 0;
		m_dwSuitAttrMortalAmplify = 0;
		m_dwSuitAttrMortalReduction = 0;
		m_dwSuitAttrDashRate = 0;
		m_dwSuitAttrDashReduction = 0;
		m_dwSuitAttrDamageResist = 0;
		m_dwSuitAttrDamageStrike = 0;
	}

	/// <summary>
	/// Clone calls this to get the empty target instance, so the copy has this concrete type.
	/// </summary>
	public override CData CreateData(){
		return new KungfuGrowExtraData();
	}
	/// <summary>
	/// Copies by round-tripping: this instance is written into a fresh stream and then read back
	/// into the empty instance from CreateData, so the copy holds exactly what Marshal wrote and
	/// UnMarshal read.
	/// </summary>
	public override CData Clone(){
		COctetsStream os = new COctetsStream();
		CData stru = CreateData();
		os.Marshal(this);
		os.UnMarshal(stru);
		return stru;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast throws InvalidCastException if any other IOctetsStream implementation is passed
		// in.
		COctetsStream oos = (COctetsStream)os;
		// The field order here is the wire format. If a field is added, removed or moved only here
		// or only in UnMarshal, every later value is read into the wrong field.
		oos.Marshal(m_dwAttrMaxHP);
		oos.Marshal(m_dwAttrPhysicsAttack);
		oos.Marshal(m_dwAttrMagicalAttack);
		oos.Marshal(m_dwAttrPhysicsDefence);
		oos.Marshal(m_dwAttrMagicalDefence);
		oos.Marshal(m_dwAttrMaxHPPercent);
		// The string is written between the two integer groups, so the Suit values begin after
		// however many bytes it occupies.
		oos.Marshal(m_strSuitName);
		oos.Marshal(m_dwSuitAttrMaxHP);
		oos.Marshal(m_dwSuitAttrPhysicsAttack);
		oos.Marshal(m_dwSuitAttrMagicalAttack);
		oos.Marshal(m_dwSuitAttrPhysicsDefence);
		oos.Marshal(m_dwSuitAttrMagicalDefence);
		oos.Marshal(m_dwSuitAttrMortalRate);
		oos.Marshal(m_dwSuitAttrMortalResistRate);
		oos.Marshal(m_dwSuitAttrMortalAmplify);
		oos.Marshal(m_dwSuitAttrMortalReduction);
		oos.Marshal(m_dwSuitAttrDashRate);
		oos.Marshal(m_dwSuitAttrDashReduction);
		oos.Marshal(m_dwSuitAttrDamageResist);
		oos.Marshal(m_dwSuitAttrDamageStrike);

			return os;
	}
	/// <summary>
	/// Overwrites the current field values by ref in the order Marshal wrote them, so the stream
	/// must be positioned at the start of this record.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_dwAttrMaxHP);
		oos.UnMarshal(ref m_dwAttrPhysicsAttack);
		oos.UnMarshal(ref m_dwAttrMagicalAttack);
		oos.UnMarshal(ref m_dwAttrPhysicsDefence);
		oos.UnMarshal(ref m_dwAttrMagicalDefence);
		oos.UnMarshal(ref m_dwAttrMaxHPPercent);
		oos.UnMarshal(ref m_strSuitName);
		oos.UnMarshal(ref m_dwSuitAttrMaxHP);
		oos.UnMarshal(ref m_dwSuitAttrPhysicsAttack);
		oos.UnMarshal(ref m_dwSuitAttrMagicalAttack);
		oos.UnMarshal(ref m_dwSuitAttrPhysicsDefence);
		oos.UnMarshal(ref m_dwSuitAttrMagicalDefence);
		oos.UnMarshal(ref m_dwSuitAttrMortalRate);
		oos.UnMarshal(ref m_dwSuitAttrMortalResistRate);
		oos.UnMarshal(ref m_dwSuitAttrMortalAmplify);
		oos.UnMarshal(ref m_dwSuitAttrMortalReduction);
		oos.UnMarshal(ref m_dwSuitAttrDashRate);
		oos.UnMarshal(ref m_dwSuitAttrDashReduction);
		oos.UnMarshal(ref m_dwSuitAttrDamageResist);
		oos.UnMarshal(ref m_dwSuitAttrDamageStrike);
	
			return os;
	}
	/// <summary>
	/// Builds text such as KungfuGrowExtraData{m_dwAttrMaxHP = 100, m_dwAttrPhysicsAttack = 0, ...}
	/// with a comma between fields, and returns the same builder it was given.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("KungfuGrowExtraData{");
			osb.Marshal("m_dwAttrMaxHP = ");
			osb.Marshal(m_dwAttrMaxHP);
			osb.Marshal(", m_dwAttrPhysicsAttack = ");
			osb.Marshal(m_dwAttrPhysicsAttack);
			osb.Marshal(", m_dwAttrMagicalAttack = ");
			osb.Marshal(m_dwAttrMagicalAttack);
			osb.Marshal(", m_dwAttrPhysicsDefence = ");
			osb.Marshal(m_dwAttrPhysicsDefence);
			osb.Marshal(", m_dwAttrMagicalDefence = ");
			osb.Marshal(m_dwAttrMagicalDefence);
			osb.Marshal(", m_dwAttrMaxHPPercent = ");
			osb.Marshal(m_dwAttrMaxHPPercent);
			osb.Marshal(", m_strSuitName = ");
			osb.Marshal(m_strSuitName);
			osb.Marshal(", m_dwSuitAttrMaxHP = ");
			osb.Marshal(m_dwSuitAttrMaxHP);
			osb.Marshal(", m_dwSuitAttrPhysicsAttack = ");
			osb.Marshal(m_dwSuitAttrPhysicsAttack);
			osb.Marshal(", m_dwSuitAttrMagicalAttack = ");
			osb.Marshal(m_dwSuitAttrMagicalAttack);
			osb.Marshal(", m_dwSuitAttrPhysicsDefence = ");
			osb.Marshal(m_dwSuitAttrPhysicsDefence);
			osb.Marshal(", m_dwSuitAttrMagicalDefence = ");
			osb.Marshal(m_dwSuitAttrMagicalDefence);
			osb.Marshal(", m_dwSuitAttrMortalRate = ");
			osb.Marshal(m_dwSuitAttrMortalRate);
			osb.Marshal(", m_dwSuitAttrMortalResistRate = ");
			osb.Marshal(m_dwSuitAttrMortalResistRate);
			osb.Marshal(", m_dwSuitAttrMortalAmplify = ");
			osb.Marshal(m_dwSuitAttrMortalAmplify);
			osb.Marshal(", m_dwSuitAttrMortalReduction = ");
			osb.Marshal(m_dwSuitAttrMortalReduction);
			osb.Marshal(", m_dwSuitAttrDashRate = ");
			osb.Marshal(m_dwSuitAttrDashRate);
			osb.Marshal(", m_dwSuitAttrDashReduction = ");
			osb.Marshal(m_dwSuitAttrDashReduction);
			osb.Marshal(", m_dwSuitAttrDamageResist = ");
			osb.Marshal(m_dwSuitAttrDamageResist);
			osb.Marshal(", m_dwSuitAttrDamageStrike = ");
			osb.Marshal(m_dwSuitAttrDamageStrike);
		osb.Marshal("}");
		return sb;
	}
}
