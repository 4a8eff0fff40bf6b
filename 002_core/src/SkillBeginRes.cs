/*
 * Carries one ECastSkillResult value through a COctetsStream, with a copy through a stream and a
 * text form that shows the enum member's name.
 */
using OBBENOR;

public class SkillBeginRes : CData
{
	public ECastSkillResult m_eResult;

	public SkillBeginRes()
	{
		// A new record reports SkillNotFound until a value is read in, and Clear returns it to
		// that same value.
		m_eResult = ECastSkillResult.SkillNotFound;
	}

	public override void Clear()
	{
		m_eResult = ECastSkillResult.SkillNotFound;
	}

	public override CData CreateData()
	{
		return new SkillBeginRes();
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
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		IStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("SkillBeginRes{");
		stream.Marshal("m_eResult = ");
		// ToString gives the member name, or the bare number for a value outside the enum's
		// defined members.
		stream.Marshal(m_eResult.ToString());
		stream.Marshal("}");
		return sb;
	}
}
