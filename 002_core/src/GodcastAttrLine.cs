/*
 * Holds one hero type with five base stats and five grow stats, all unsigned 32-bit, and carries
 * them through the binary stream and a text dump. The constructor and Clear set the same defaults:
 * the invalid hero type and zero for each stat. Marshal and UnMarshal handle the eleven fields in
 * one fixed order. Clone depends on that match to copy a line by writing it out and reading it
 * into a fresh instance.
 */
using OBBENOR;
using System;

public class GodcastAttrLine : CData
{
	public EHeroType m_eHeroType; 
	public UInt32 m_dwBaseHP; 
	public UInt32 m_dwBasePhysicalAttack; 
	public UInt32 m_dwBasePhysicalDefence; 
	public UInt32 m_dwBaseMagicalAttack; 
	public UInt32 m_dwBaseMagicalDefence; 
	public UInt32 m_dwGrowHP; 
	public UInt32 m_dwGrowPhysicalAttack; 
	public UInt32 m_dwGrowPhysicalDefence; 
	public UInt32 m_dwGrowMagicalAttack; 
	public UInt32 m_dwGrowMagicalDefence; 
 	public GodcastAttrLine()
 	{
		m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
		m_dwBaseHP = (UInt32) 0;
		m_dwBasePhysicalAttack = (UInt32) 0;
		m_dwBasePhysicalDefence = (UInt32) 0;
		m_dwBaseMagicalAttack = (UInt32) 0;
		m_dwBaseMagicalDefence = (UInt32) 0;
		m_dwGrowHP = (UInt32) 0;
		m_dwGrowPhysicalAttack = (UInt32) 0;
		m_dwGrowPhysicalDefence = (UInt32) 0;
		m_dwGrowMagicalAttack = (UInt32) 0;
		m_dwGrowMagicalDefence = (UInt32) 0;
 	}
	public override void Clear()
	{
		m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
		m_dwBaseHP = (UInt32) 0;
		m_dwBasePhysicalAttack = (UInt32) 0;
		m_dwBasePhysicalDefence = (UInt32) 0;
		m_dwBaseMagicalAttack = (UInt32) 0;
		m_dwBaseMagicalDefence = (UInt32) 0;
		m_dwGrowHP = (UInt32) 0;
		m_dwGrowPhysicalAttack = (UInt32) 0;
		m_dwGrowPhysicalDefence = (UInt32) 0;
		m_dwGrowMagicalAttack = (UInt32) 0;
		m_dwGrowMagicalDefence = (UInt32) 0;
	}
	public override CData CreateData()
	{
		return new GodcastAttrLine();
	}

	public override CData Clone()
	{
		// The stream is local to this call, and each field of the copy is set from the bytes
		// written just before, so the result is a separate object.
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();

		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		// This field order is the wire layout and must match UnMarshal line for line. Moving one
		// stat here but not there shifts every later value, for example a base stat would land in
		// a grow field.
		coctets.Marshal(m_eHeroType);
		coctets.Marshal(m_dwBaseHP);
		coctets.Marshal(m_dwBasePhysicalAttack);
		coctets.Marshal(m_dwBasePhysicalDefence);
		coctets.Marshal(m_dwBaseMagicalAttack);
		coctets.Marshal(m_dwBaseMagicalDefence);
		coctets.Marshal(m_dwGrowHP);
		coctets.Marshal(m_dwGrowPhysicalAttack);
		coctets.Marshal(m_dwGrowPhysicalDefence);
		coctets.Marshal(m_dwGrowMagicalAttack);
		coctets.Marshal(m_dwGrowMagicalDefence);
		return coctets;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		// Reads in the same order as Marshal, and each value is stored straight into its field
		// through ref.
		coctets.UnMarshal(ref this.m_eHeroType);
		coctets.UnMarshal(ref this.m_dwBaseHP);
		coctets.UnMarshal(ref this.m_dwBasePhysicalAttack);
		coctets.UnMarshal(ref this.m_dwBasePhysicalDefence);
		coctets.UnMarshal(ref this.m_dwBaseMagicalAttack);
		coctets.UnMarshal(ref this.m_dwBaseMagicalDefence);
		coctets.UnMarshal(ref this.m_dwGrowHP);
		coctets.UnMarshal(ref this.m_dwGrowPhysicalAttack);
		coctets.UnMarshal(ref this.m_dwGrowPhysicalDefence);
		coctets.UnMarshal(ref this.m_dwGrowMagicalAttack);
		coctets.UnMarshal(ref this.m_dwGrowMagicalDefence);
		return coctets;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("GodcastAttrLine{");
		csb.Marshal("m_eHeroType = ");
		// The hero type is written by its enum name through ToString, not as a number.
		csb.Marshal(m_eHeroType.ToString());
		csb.Marshal(", m_dwBaseHP = ");
		csb.Marshal(m_dwBaseHP);
		csb.Marshal(", m_dwBasePhysicalAttack = ");
		csb.Marshal(m_dwBasePhysicalAttack);
		csb.Marshal(", m_dwBasePhysicalDefence = ");
		csb.Marshal(m_dwBasePhysicalDefence);
		csb.Marshal(", m_dwBaseMagicalAttack = ");
		csb.Marshal(m_dwBaseMagicalAttack);
		csb.Marshal(", m_dwBaseMagicalDefence = ");
		csb.Marshal(m_dwBaseMagicalDefence);
		csb.Marshal(", m_dwGrowHP = ");
		csb.Marshal(m_dwGrowHP);
		csb.Marshal(", m_dwGrowPhysicalAttack = ");
		csb.Marshal(m_dwGrowPhysicalAttack);
		csb.Marshal(", m_dwGrowPhysicalDefence = ");
		csb.Marshal(m_dwGrowPhysicalDefence);
		csb.Marshal(", m_dwGrowMagicalAttack = ");
		csb.Marshal(m_dwGrowMagicalAttack);
		csb.Marshal(", m_dwGrowMagicalDefence = ");
		csb.Marshal(m_dwGrowMagicalDefence);
		csb.Marshal("}");
		return sb;
	}
}
