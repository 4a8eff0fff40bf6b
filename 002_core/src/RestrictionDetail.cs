/*
 * Stores an NPC type, a hero type and four float coefficients, and writes them field by field to
 * the octets stream or as text to the string builder. Entries like this are carried inside the
 * list of RestrictionCfg. Clone makes its copy by marshalling this object into a fresh stream and
 * unmarshalling it into a new instance, so the write order and the read order must stay identical.
 */
using OBBENOR;

public class RestrictionDetail : CData
{
	public ENpcType m_eNpcType;
	public EHeroType m_eHeroType;
	public float m_fPhysicsCoef;
	public float m_fAgilityCoef;
	public float m_fControlCoef;
	public float m_fInvalidCoef;

	public RestrictionDetail()
	{
		m_eNpcType = ENpcType.ENT_INVALID_NPC;
		m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
		m_fPhysicsCoef = 0f;
		m_fAgilityCoef = 0f;
		m_fControlCoef = 0f;
		m_fInvalidCoef = 0f;
	}

	public override void Clear()
	{
		m_eNpcType = ENpcType.ENT_INVALID_NPC;
		m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
		m_fPhysicsCoef = 0f;
		m_fAgilityCoef = 0f;
		m_fControlCoef = 0f;
		m_fInvalidCoef = 0f;
	}

	public override CData CreateData()
	{
		return new RestrictionDetail();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData val = CreateData();
		os.Marshal(this);
		os.UnMarshal(val);
		return val;
	}

	/// <summary>
	/// Writes the two enums through the concrete stream and the four floats through the interface.
	/// The cast throws InvalidCastException if the stream is not a COctetsStream.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream os2 = (COctetsStream)os;
		os2.Marshal(m_eNpcType);
		os2.Marshal(m_eHeroType);
		os.Marshal(m_fPhysicsCoef);
		os.Marshal(m_fAgilityCoef);
		os.Marshal(m_fControlCoef);
		os.Marshal(m_fInvalidCoef);
		return os;
	}

	/// <summary>
	/// Reads in exactly the order Marshal writes, so swapping any two lines would put values into
	/// the wrong fields.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream os2 = (COctetsStream)os;
		os2.UnMarshal(ref m_eNpcType);
		os2.UnMarshal(ref m_eHeroType);
		os.UnMarshal(ref m_fPhysicsCoef);
		os.UnMarshal(ref m_fAgilityCoef);
		os.UnMarshal(ref m_fControlCoef);
		os.UnMarshal(ref m_fInvalidCoef);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		sb.Marshal("RestrictionDetail{");
		sb.Marshal("m_eNpcType = ");
		sb.Marshal(m_eNpcType.ToString());
		sb.Marshal(", m_eHeroType = ");
		sb.Marshal(m_eHeroType.ToString());
		sb.Marshal(", m_fPhysicsCoef = ");
		sb.Marshal(m_fPhysicsCoef);
		sb.Marshal(", m_fAgilityCoef = ");
		sb.Marshal(m_fAgilityCoef);
		sb.Marshal(", m_fControlCoef = ");
		sb.Marshal(m_fControlCoef);
		sb.Marshal(", m_fInvalidCoef = ");
		sb.Marshal(m_fInvalidCoef);
		sb.Marshal("}");
		return sb;
	}
}
