/*
 * Carries one skill ID, with stream conversion, copying through a stream, and text output of the
 * same shape as the other records here.
 */
using OBBENOR;

public class SkillBeginArg : CData
{
	public ushort m_wSkillID;

	public SkillBeginArg()
	{
		m_wSkillID = 0;
	}

	public override void Clear()
	{
		m_wSkillID = 0;
	}

	public override CData CreateData()
	{
		return new SkillBeginArg();
	}

	/// <summary>
	/// Copies by writing into a new stream and reading back into a fresh instance, so a field left
	/// out of Marshal would come back zero in the copy.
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
		stream.Marshal(m_wSkillID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_wSkillID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		IStringBuilder stream = (CStringBuilder)sb;
		// Text starts with the class name and wraps the field in braces.
		stream.Marshal("SkillBeginArg{");
		stream.Marshal("m_wSkillID = ");
		stream.Marshal(m_wSkillID);
		stream.Marshal("}");
		return sb;
	}
}
