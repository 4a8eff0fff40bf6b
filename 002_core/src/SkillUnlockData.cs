/*
 * Holds three uint skill group IDs and writes and reads them in the fixed order 1, 2, 3 through
 * COctetsStream.
 */
using OBBENOR;

public class SkillUnlockData : CData
{
	/// <summary>
	/// The three IDs are fixed fields, not a list, so every record carries exactly three values,
	/// with 0 wherever the constructor or Clear left a slot unset.
	/// </summary>
	public uint m_dwSkillGroupID1;
	public uint m_dwSkillGroupID2;
	public uint m_dwSkillGroupID3;
	public SkillUnlockData()
	{
		m_dwSkillGroupID1 =  0;
		m_dwSkillGroupID2 =  0;
		m_dwSkillGroupID3 =  0;
	}
	public override void Clear()
	{
		m_dwSkillGroupID1 =  0;
		m_dwSkillGroupID2 =  0;
		m_dwSkillGroupID3 =  0;
	}
	public override OBBENOR.CData CreateData()
	{
		return new SkillUnlockData();
	}
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData cData = CreateData();
		// Clone writes this object to a fresh stream and reads it back into a new SkillUnlockData,
		// so the copy has all three IDs as separate fields of its own.
		os.Marshal(this);
		os.UnMarshal(cData);
		return cData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.Marshal(m_dwSkillGroupID1);
		cOctetsStream.Marshal(m_dwSkillGroupID2);
		cOctetsStream.Marshal(m_dwSkillGroupID3);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwSkillGroupID1);
		cOctetsStream.UnMarshal(ref m_dwSkillGroupID2);
		cOctetsStream.UnMarshal(ref m_dwSkillGroupID3);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder =(CStringBuilder)sb;
		cStringBuilder.Marshal("SkillUnlockData{");
		cStringBuilder.Marshal("m_dwSkillGroupID1 = ");
		cStringBuilder.Marshal(m_dwSkillGroupID1);
		cStringBuilder.Marshal(", m_dwSkillGroupID2 = ");
		cStringBuilder.Marshal(m_dwSkillGroupID2);
		cStringBuilder.Marshal(", m_dwSkillGroupID3 = ");
		cStringBuilder.Marshal(m_dwSkillGroupID3);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
