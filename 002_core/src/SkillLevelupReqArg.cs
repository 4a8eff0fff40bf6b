/*
 * Carries a role ID and a skill group ID as the argument of a skill level-up request, serialized
 * field by field through COctetsStream.
 */
using OBBENOR;

public class SkillLevelupReqArg : CData
{
	public uint m_dwRoleID;
	public ushort m_wSkillGroupID;
	public SkillLevelupReqArg()
	{
		m_dwRoleID =  0;
		m_wSkillGroupID =  0;
	}
	public override void Clear()
	{
		m_dwRoleID =  0;
		m_wSkillGroupID =  0;
	}
	public override OBBENOR.CData CreateData()
	{
		return new SkillLevelupReqArg();
	}
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData cData = CreateData();
		os.Marshal(this);
		os.UnMarshal(cData);
		return cData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The role ID goes first as a uint, then the group ID as a ushort, and UnMarshal reads
		// them back in the same order and types. Reordering or retyping either field changes the
		// layout on both sides.
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.Marshal(m_dwRoleID);
		cOctetsStream.Marshal(m_wSkillGroupID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwRoleID);
		cOctetsStream.UnMarshal(ref m_wSkillGroupID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder =(CStringBuilder)sb;
		cStringBuilder.Marshal("SkillLevelupReqArg{");
		cStringBuilder.Marshal("m_dwRoleID = ");
		cStringBuilder.Marshal(m_dwRoleID);
		cStringBuilder.Marshal(", m_wSkillGroupID = ");
		cStringBuilder.Marshal(m_wSkillGroupID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
