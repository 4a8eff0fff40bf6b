/*
 * Pairs a skill level with a money cost and serializes the pair through COctetsStream; Clone
 * copies it by a write-then-read round trip.
 */
using OBBENOR;

public class SkillLevelCfg : CData
{
	public uint m_dwSkillLevel;
	public int m_nCostMoney;
	public SkillLevelCfg()
	{
		m_dwSkillLevel =  0;
		m_nCostMoney =  0;
	}
	public override void Clear()
	{
		m_dwSkillLevel =  0;
		m_nCostMoney =  0;
	}
	public override OBBENOR.CData CreateData()
	{
		return new SkillLevelCfg();
	}
	public override OBBENOR.CData Clone()
	{
		// Clone needs Marshal and UnMarshal to agree, because the new object from CreateData is
		// filled only by what Marshal wrote. A field left out of either method comes back at its
		// default in the copy.
		COctetsStream os = new COctetsStream();
		OBBENOR.CData cData = CreateData();
		os.Marshal(this);
		os.UnMarshal(cData);
		return cData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.Marshal(m_dwSkillLevel);
		cOctetsStream.Marshal(m_nCostMoney);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwSkillLevel);
		cOctetsStream.UnMarshal(ref m_nCostMoney);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder =(CStringBuilder)sb;
		cStringBuilder.Marshal("SkillLevelCfg{");
		cStringBuilder.Marshal("m_dwSkillLevel = ");
		cStringBuilder.Marshal(m_dwSkillLevel);
		cStringBuilder.Marshal(", m_nCostMoney = ");
		cStringBuilder.Marshal(m_nCostMoney);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
