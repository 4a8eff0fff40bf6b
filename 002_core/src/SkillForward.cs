/*
 * Holds a FloatVector3 destination, a duration and a through flag, with conversion to and from a
 * COctetsStream. The destination is an object made once in the constructor and filled in place on
 * reading, so each instance must own its vector before UnMarshal runs.
 */
using OBBENOR;

public class SkillForward : CData
{
	public FloatVector3 m_oDestination;
	public float m_fDuration;
	public bool m_bForwardThrough;

	public SkillForward()
	{
		// Made here because UnMarshal and Clear work on this existing object rather than assigning
		// a new one.
		m_oDestination = new FloatVector3 ();
		m_fDuration = 0;
		m_bForwardThrough = false;
	}

	public override void Clear()
	{
		// Clears the vector in place and keeps the same object.
		m_oDestination.Clear();
		m_fDuration = 0;
		m_bForwardThrough = false;
	}

	public override CData CreateData()
	{
		return new SkillForward();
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
		stream.Marshal(m_oDestination);
		stream.Marshal(m_fDuration);
		stream.Marshal(m_bForwardThrough);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		// The vector is passed without ref, so it cannot be replaced; it is filled in place, which
		// needs the vector made in the constructor.
		stream.UnMarshal(m_oDestination);
		stream.UnMarshal(ref m_fDuration);
		stream.UnMarshal(ref m_bForwardThrough);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		IStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("SkillForward{");
		stream.Marshal("m_oDestination = ");
		stream.Marshal(m_oDestination);
		stream.Marshal(", m_fDuration = ");
		stream.Marshal(m_fDuration);
		stream.Marshal(", m_bForwardThrough = ");
		stream.Marshal(m_bForwardThrough);
		stream.Marshal("}");
		return sb;
	}
}
