/*
 * Holds a target ID and a duration, written to and read from a COctetsStream in that order, with a
 * copy through a stream and a text form.
 */
using OBBENOR;

public class SkillFloat : CData
{
	public uint m_dwTargetID;
	public float m_fDuration;

	public SkillFloat()
	{
		m_dwTargetID = 0;
		m_fDuration = 0;
	}

	/// <summary>
	/// Resets both fields to zero, matching the constructor.
	/// </summary>
	public override void Clear()
	{
		m_dwTargetID = 0;
		m_fDuration = 0;
	}

	public override CData CreateData()
	{
		return new SkillFloat();
	}

	/// <summary>
	/// Copies by writing this object into a new stream and reading it back into a fresh instance.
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
		stream.Marshal(m_dwTargetID);
		stream.Marshal(m_fDuration);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		// Must read the target ID before the duration, matching Marshal.
		stream.UnMarshal(ref m_dwTargetID);
		stream.UnMarshal(ref m_fDuration);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		IStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("SkillFloat{");
		stream.Marshal("m_dwTargetID = ");
		stream.Marshal(m_dwTargetID);
		stream.Marshal(", m_fDuration = ");
		stream.Marshal(m_fDuration);
		stream.Marshal("}");
		return sb;
	}
}
