/*
 * Config record for one kungfu position and quality: a needed purify value, thirteen signed int
 * stat values, a signed int enchant cost and a ushort hero level. Marshal writes all eighteen
 * fields in declaration order, and UnMarshal reads them back in exactly that order, so the field
 * order is the stream layout. The constructor and Clear set the same defaults: the enums to their
 * NONE members and every number to 0. Clone copies the record through a marshal/unmarshal round
 * trip.
 */
using OBBENOR;

public class PurifyStructCfg : CData
{
	
	public EKungfuPos m_eKungfuPos;
	public EQuality m_eQuality;
	/// <summary>
	/// Unsigned, so it cannot be negative; its range is 0 to 4294967295.
	/// </summary>
	public uint m_dwNeededPurifyValue;
	/// <summary>
	/// These thirteen stat fields are int, so unlike the needed purify value they can hold negative
	/// amounts.
	/// </summary>
	public int m_nMaxHP;
	public int m_nPhysicsAttack;
	public int m_nPhysicsDefence;
	public int m_nMagicalAttack;
	public int m_nMagicalDefence;
	public int m_nMortalRate;
	public int m_nMortalResistRate;
	public int m_nMortalAmplify;
	public int m_nMortalReduction;
	public int m_nDashRate;
	public int m_nDashReduction;
	public int m_nDamageResist;
	public int m_nDamageStrike;
	/// <summary>
	/// Also a signed int; in the stream order it sits between the stats and the hero level.
	/// </summary>
	public int m_nEnchantCost;
	/// <summary>
	/// A ushort with a range of 0 to 65535, and the last field both written and read.
	/// </summary>
	public ushort m_wHeroLevel;
	
	public PurifyStructCfg()
	{
		m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
		m_eQuality = EQuality.QUALITY_NONE;
		m_dwNeededPurifyValue = 0;
		m_nMaxHP = 0;
		m_nPhysicsAttack = 0;
		m_nPhysicsDefence = 0;
		m_nMagicalAttack = 0;
		m_nMagicalDefence = 0;
		m_nMortalRate = 0;
		m_nMortalResistRate = 0;
		m_nMortalAmplify = 0;
		m_nMortalReduction = 0;
		m_nDashRate = 0;
		m_nDashReduction = 0;
		m_nDamageResist = 0;
		m_nDamageStrike = 0;
		m_nEnchantCost = 0;
		m_wHeroLevel = 0;
	}
	

	/// <summary>
	/// Must list the same defaults as the constructor. A field reset in one but not the other would
	/// leave a reused instance with stale data.
	/// </summary>
	public override void Clear()
	{
		m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
		m_eQuality = EQuality.QUALITY_NONE;
		m_dwNeededPurifyValue = 0;
		m_nMaxHP = 0;
		m_nPhysicsAttack = 0;
		m_nPhysicsDefence = 0;
		m_nMagicalAttack = 0;
		m_nMagicalDefence = 0;
		m_nMortalRate = 0;
		m_nMortalResistRate = 0;
		m_nMortalAmplify = 0;
		m_nMortalReduction = 0;
		m_nDashRate = 0;
		m_nDashReduction = 0;
		m_nDamageResist = 0;
		m_nDamageStrike = 0;
		m_nEnchantCost = 0;
		m_wHeroLevel = 0;
	}
	public override CData CreateData() 
	{
		return new PurifyStructCfg();
	}

	/// <summary>
	/// Every field of the copy is rebuilt from the stream, so any field left out of Marshal or
	/// UnMarshal would come back at its default value.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}
	
	/// <summary>
	/// A new field added here needs its matching read at the same position in UnMarshal; otherwise
	/// every later field is read from the wrong bytes.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.Marshal(m_eKungfuPos);
		coctetsstream.Marshal(m_eQuality);
		coctetsstream.Marshal(m_dwNeededPurifyValue);
		coctetsstream.Marshal(m_nMaxHP);
		coctetsstream.Marshal(m_nPhysicsAttack);
		coctetsstream.Marshal(m_nPhysicsDefence);
		coctetsstream.Marshal(m_nMagicalAttack);
		coctetsstream.Marshal(m_nMagicalDefence);
		coctetsstream.Marshal(m_nMortalRate);
		coctetsstream.Marshal(m_nMortalResistRate);
		coctetsstream.Marshal(m_nMortalAmplify);
		coctetsstream.Marshal(m_nMortalReduction);
		coctetsstream.Marshal(m_nDashRate);
		coctetsstream.Marshal(m_nDashReduction);
		coctetsstream.Marshal(m_nDamageResist);
		coctetsstream.Marshal(m_nDamageStrike);
		coctetsstream.Marshal(m_nEnchantCost);
		coctetsstream.Marshal(m_wHeroLevel);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.UnMarshal(ref m_eKungfuPos);
		coctetsstream.UnMarshal(ref m_eQuality);
		coctetsstream.UnMarshal(ref m_dwNeededPurifyValue);
		coctetsstream.UnMarshal(ref m_nMaxHP);
		coctetsstream.UnMarshal(ref m_nPhysicsAttack);
		coctetsstream.UnMarshal(ref m_nPhysicsDefence);
		coctetsstream.UnMarshal(ref m_nMagicalAttack);
		coctetsstream.UnMarshal(ref m_nMagicalDefence);
		coctetsstream.UnMarshal(ref m_nMortalRate);
		coctetsstream.UnMarshal(ref m_nMortalResistRate);
		coctetsstream.UnMarshal(ref m_nMortalAmplify);
		coctetsstream.UnMarshal(ref m_nMortalReduction);
		coctetsstream.UnMarshal(ref m_nDashRate);
		coctetsstream.UnMarshal(ref m_nDashReduction);
		coctetsstream.UnMarshal(ref m_nDamageResist);
		coctetsstream.UnMarshal(ref m_nDamageStrike);
		coctetsstream.UnMarshal(ref m_nEnchantCost);
		coctetsstream.UnMarshal(ref m_wHeroLevel);
		return os;
	}

	/// <summary>
	/// The enums are printed with ToString, which gives the member name for a defined value and the
	/// number otherwise. The numeric fields go through the builder's own Marshal overloads.
	/// </summary>
	public override IStringBuilder MarshalString( IStringBuilder os )
	{
		CStringBuilder cstringbuilder = (CStringBuilder)os;
		cstringbuilder.Marshal("PurifyStructCfg{");
		cstringbuilder.Marshal("m_eKungfuPos = ");
		cstringbuilder.Marshal(m_eKungfuPos.ToString());
		cstringbuilder.Marshal(", m_eQuality = ");
		cstringbuilder.Marshal(m_eQuality.ToString());
		cstringbuilder.Marshal(", m_dwNeededPurifyValue = ");
		cstringbuilder.Marshal(m_dwNeededPurifyValue);
		cstringbuilder.Marshal(", m_nMaxHP = ");
		cstringbuilder.Marshal(m_nMaxHP);
		cstringbuilder.Marshal(", m_nPhysicsAttack = ");
		cstringbuilder.Marshal(m_nPhysicsAttack);
		cstringbuilder.Marshal(", m_nPhysicsDefence = ");
		cstringbuilder.Marshal(m_nPhysicsDefence);
		cstringbuilder.Marshal(", m_nMagicalAttack = ");
		cstringbuilder.Marshal(m_nMagicalAttack);
		cstringbuilder.Marshal(", m_nMagicalDefence = ");
		cstringbuilder.Marshal(m_nMagicalDefence);
		cstringbuilder.Marshal(", m_nMortalRate = ");
		cstringbuilder.Marshal(m_nMortalRate);
		cstringbuilder.Marshal(", m_nMortalResistRate = ");
		cstringbuilder.Marshal(m_nMortalResistRate);
		cstringbuilder.Marshal(", m_nMortalAmplify = ");
		cstringbuilder.Marshal(m_nMortalAmplify);
		cstringbuilder.Marshal(", m_nMortalReduction = ");
		cstringbuilder.Marshal(m_nMortalReduction);
		cstringbuilder.Marshal(", m_nDashRate = ");
		cstringbuilder.Marshal(m_nDashRate);
		cstringbuilder.Marshal(", m_nDashReduction = ");
		cstringbuilder.Marshal(m_nDashReduction);
		cstringbuilder.Marshal(", m_nDamageResist = ");
		cstringbuilder.Marshal(m_nDamageResist);
		cstringbuilder.Marshal(", m_nDamageStrike = ");
		cstringbuilder.Marshal(m_nDamageStrike);
		cstringbuilder.Marshal(", m_nEnchantCost = ");
		cstringbuilder.Marshal(m_nEnchantCost);
		cstringbuilder.Marshal(", m_wHeroLevel = ");
		cstringbuilder.Marshal(m_wHeroLevel);
		cstringbuilder.Marshal("}");
		return os;
	}
}
