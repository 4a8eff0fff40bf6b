/*
 * Holds the start of a skill use: caster ID, skill ID, skill level and an acceleration value, with
 * conversion to and from a COctetsStream. The stream carries no field names, so Marshal and
 * UnMarshal must visit the four fields in the same order. Clone copies through that
 * write-then-read path, and MarshalString renders the fields as text.
 */
using OBBENOR;

public class SkillBegin : CData
{
	public uint m_dwCasterID;
	public ushort m_wSkillID;
	public ushort m_wSkillLevel;
	public float m_fAcceleration;

	public SkillBegin()
	{
		m_dwCasterID = 0;
		m_wSkillID = 0;
		m_wSkillLevel = 0;
		m_fAcceleration = 0;
	}

	/// <summary>
	/// Restores the constructor's all-zero values so a pooled or reused instance carries nothing
	/// over.
	/// </summary>
	public override void Clear()
	{
		m_dwCasterID = 0;
		m_wSkillID = 0;
		m_wSkillLevel = 0;
		m_fAcceleration = 0;
	}

	public override CData CreateData()
	{
		return new SkillBegin();
	}

	/// <summary>
	/// Writes this object into a new COctetsStream and reads it back into a fresh instance from
	/// CreateData, so the copy shares no state with the original.
	/// </summary>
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
		stream.Marshal(m_dwCasterID);
		stream.Marshal(m_wSkillID);
		stream.Marshal(m_wSkillLevel);
		stream.Marshal(m_fAcceleration);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		// Reads in the same order Marshal wrote: caster, skill ID, level, acceleration.
		stream.UnMarshal(ref m_dwCasterID);
		stream.UnMarshal(ref m_wSkillID);
		stream.UnMarshal(ref m_wSkillLevel);
		stream.UnMarshal(ref m_fAcceleration);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		IStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("SkillBegin{");
		stream.Marshal("m_dwCasterID = ");
		stream.Marshal(m_dwCasterID);
		stream.Marshal(", m_wSkillID = ");
		stream.Marshal(m_wSkillID);
		stream.Marshal(", m_wSkillLevel = ");
		stream.Marshal(m_wSkillLevel);
		stream.Marshal(", m_fAcceleration = ");
		stream.Marshal(m_fAcceleration);
		stream.Marshal("}");
		return sb;
	}
}
