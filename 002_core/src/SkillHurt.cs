/*
 * Carries one target ID, with stream conversion, copying through a stream, and text output.
 */
using OBBENOR;

public class SkillHurt : CData
{
	public uint m_dwTargetID;

	public SkillHurt()
	{
		m_dwTargetID = 0;
	}

	public override void Clear()
	{
		m_dwTargetID = 0;
	}

	public override CData CreateData()
	{
		return new SkillHurt();
	}

	/// <summary>
	/// Copies by writing into a new stream and reading back into a fresh instance from CreateData.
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
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_dwTargetID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		IStringBuilder stream = (CStringBuilder)sb;
		// Text starts with the class name and wraps the field in braces.
		stream.Marshal("SkillHurt{");
		stream.Marshal("m_dwTargetID = ");
		stream.Marshal(m_dwTargetID);
		stream.Marshal("}");
		return sb;
	}
}
