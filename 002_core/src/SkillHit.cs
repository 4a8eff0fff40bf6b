/*
 * Holds a hit: target ID, damage, EDamageType, present ID, ESkillResult and an absorb flag, with
 * conversion to and from a COctetsStream. The two enums travel through casts to COctetsStream at
 * the third and fifth places, and UnMarshal must repeat that exact order. Clone copies through a
 * stream round trip, and MarshalString shows the enums by name.
 */
using OBBENOR;

public class SkillHit : CData
{
	public uint m_dwTargetID;
	public int m_nDamage;
	public EDamageType m_eDamageType;
	public int m_nPresentID;
	public ESkillResult m_eResult;
	public bool m_bAbsorb;

	/// <summary>
	/// Defaults are Physical and Success for the enums and zero or false elsewhere; Clear sets the
	/// same values.
	/// </summary>
	public SkillHit()
	{
		m_dwTargetID = 0;
		m_nDamage = 0;
		m_eDamageType = EDamageType.Physical;
		m_nPresentID = 0;
		m_eResult = ESkillResult.Success;
		m_bAbsorb = false;
	}

	public override void Clear()
	{
		m_dwTargetID = 0;
		m_nDamage = 0;
		m_eDamageType = EDamageType.Physical;
		m_nPresentID = 0;
		m_eResult = ESkillResult.Success;
		m_bAbsorb = false;
	}

	public override CData CreateData()
	{
		return new SkillHit();
	}

	public override CData Clone()
	{
		IOctetsStream os = new COctetsStream();
		CData cdata;
		cdata = CreateData();
		os.Marshal(this);
		os.UnMarshal(cdata);
		return cdata;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_dwTargetID);
		// The damage type is written next through the cast, then the present ID, then the result
		// through the cast.
		stream.Marshal(m_nDamage);
		((COctetsStream)stream).Marshal(m_eDamageType);
		stream.Marshal(m_nPresentID);
		((COctetsStream)stream).Marshal(m_eResult);
		stream.Marshal(m_bAbsorb);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_dwTargetID);
		// Reads the same interleaving of ints and enums that Marshal wrote.
		stream.UnMarshal(ref m_nDamage);
		((COctetsStream)stream).UnMarshal(ref m_eDamageType);
		stream.UnMarshal(ref m_nPresentID);
		((COctetsStream)stream).UnMarshal(ref m_eResult);
		stream.UnMarshal(ref m_bAbsorb);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		IStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("SkillHit{");
		stream.Marshal("m_dwTargetID = ");
		stream.Marshal(m_dwTargetID);
		stream.Marshal(", m_nDamage = ");
		stream.Marshal(m_nDamage);
		stream.Marshal(", m_eDamageType = ");
		// Both enums are written as member names through ToString.
		stream.Marshal(m_eDamageType.ToString());
		stream.Marshal(", m_nPresentID = ");
		stream.Marshal(m_nPresentID);
		stream.Marshal(", m_eResult = ");
		stream.Marshal(m_eResult.ToString());
		stream.Marshal(", m_bAbsorb = ");
		stream.Marshal(m_bAbsorb);
		stream.Marshal("}");
		return sb;
	}
}
