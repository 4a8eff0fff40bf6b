/*
 * Describes a skill by group ID, level and awake flag. All three are serialized in the order
 * group, level, flag, which is the same order UnMarshal and MarshalString use.
 */
using System;
using OBBENOR;
public class SkillInfo : CData
{

		public UInt16 m_wSkillGroupID;
		public UInt16 m_wSkillLevel;
		public bool m_bAwakeSkill;

	public SkillInfo()
	{

		   m_wSkillGroupID = 0;
		   m_wSkillLevel = 0;
		   // A new or cleared SkillInfo is group 0, level 0, not awake.
		   m_bAwakeSkill = false;
	}

	public override void Clear()
	{
		        m_wSkillGroupID = 0;
		        m_wSkillLevel = 0;
		        m_bAwakeSkill = false;

	}

	public override CData CreateData()
	{
		   return new SkillInfo();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData o = CreateData();
		os.Marshal(this);
		os.UnMarshal(o);
		return o;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_wSkillGroupID);
		oct.Marshal(m_wSkillLevel);
		// The bool goes last. Adding a field before it in Marshal without the matching change in
		// UnMarshal would make the flag read from the wrong position.
		oct.Marshal(m_bAwakeSkill);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_wSkillGroupID);
		oct.UnMarshal(ref m_wSkillLevel);
		oct.UnMarshal(ref m_bAwakeSkill);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder os = (CStringBuilder)sb;
		os.Marshal("SkillInfo{");
			os.Marshal("m_wSkillGroupID = ");
			os.Marshal(m_wSkillGroupID);
			os.Marshal(", m_wSkillLevel = ");
			os.Marshal(m_wSkillLevel);
			os.Marshal(", m_bAwakeSkill = ");
			os.Marshal(m_bAwakeSkill);
		os.Marshal("}");
		return sb;
	}
}
