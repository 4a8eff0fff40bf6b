/*
 * Holds the end of a skill use: caster ID, success flag, skill ID and level, and a next skill ID
 * and level, with conversion to and from a COctetsStream. The six fields go to the wire in a fixed
 * order that UnMarshal repeats. Clone copies through that write-then-read path, and MarshalString
 * lists the fields in the same order.
 */
using OBBENOR;

public class SkillEnd : CData
{
	public uint m_dwCasterID;
	public bool m_bSucceed;
	public ushort m_wSkillID;
	public ushort m_wSkillLevel;
	public ushort m_wNextSkillID;
	public ushort m_wNextSkillLevel;

	public SkillEnd()
	{
		// Defaults are zero and false, and Clear repeats them, so both must change together.
		m_dwCasterID = 0;
		m_bSucceed = false;
		m_wSkillID = 0;
		m_wSkillLevel = 0;
		m_wNextSkillID = 0;
		m_wNextSkillLevel = 0;
	}

	public override void Clear()
	{
		m_dwCasterID = 0;
		m_bSucceed = false;
		m_wSkillID = 0;
		m_wSkillLevel = 0;
		m_wNextSkillID = 0;
		m_wNextSkillLevel = 0;
	}

	public override CData CreateData()
	{
		return new SkillEnd();
	}

	public override CData Clone()
	{
		// Copies through a new stream into a fresh instance from CreateData.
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
		// The flag goes second, between caster and skill ID; if UnMarshal read the skill ID first,
		// each later field would take its neighbour's bytes.
		stream.Marshal(m_dwCasterID);
		stream.Marshal(m_bSucceed);
		stream.Marshal(m_wSkillID);
		stream.Marshal(m_wSkillLevel);
		stream.Marshal(m_wNextSkillID);
		stream.Marshal(m_wNextSkillLevel);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_dwCasterID);
		stream.UnMarshal(ref m_bSucceed);
		stream.UnMarshal(ref m_wSkillID);
		stream.UnMarshal(ref m_wSkillLevel);
		// The next-skill pair is read last, as Marshal writes it.
		stream.UnMarshal(ref m_wNextSkillID);
		stream.UnMarshal(ref m_wNextSkillLevel);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		IStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("SkillEnd{");
		stream.Marshal("m_dwCasterID = ");
		stream.Marshal(m_dwCasterID);
		stream.Marshal(", m_bSucceed = ");
		stream.Marshal(m_bSucceed);
		stream.Marshal(", m_wSkillID = ");
		stream.Marshal(m_wSkillID);
		stream.Marshal(", m_wSkillLevel = ");
		stream.Marshal(m_wSkillLevel);
		stream.Marshal(", m_wNextSkillID = ");
		stream.Marshal(m_wNextSkillID);
		stream.Marshal(", m_wNextSkillLevel = ");
		stream.Marshal(m_wNextSkillLevel);
		stream.Marshal("}");
		return sb;
	}
}
