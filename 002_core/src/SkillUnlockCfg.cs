/*
 * Maps ushort keys to SkillUnlockData entries for one hero ID, and serializes the hero ID followed
 * by the whole map.
 */
using OBBENOR;
using System.Collections.Generic;

public class SkillUnlockCfg : CData
{
	public uint m_dwHeroID;
	/// <summary>
	/// A SortedDictionary enumerates in ascending key order, so any pass over it, such as writing
	/// or printing, sees entries sorted by key whatever the insertion order.
	/// </summary>
	public SortedDictionary<ushort, SkillUnlockData> m_oSkillUnlockMap;
	public SkillUnlockCfg()
	{
		m_dwHeroID =  0;
		m_oSkillUnlockMap =  new System.Collections.Generic.SortedDictionary<ushort, SkillUnlockData>();
	}
	public override void Clear()
	{
		m_dwHeroID =  0;
		m_oSkillUnlockMap.Clear();
	}
	public override OBBENOR.CData CreateData()
	{
		return new SkillUnlockCfg();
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
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.Marshal(m_dwHeroID);
		cOctetsStream.Marshal(m_oSkillUnlockMap);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwHeroID);
		// The map is passed without ref, so UnMarshal fills the instance made in the constructor.
		// That instance must stay non-null, which Clear keeps by emptying it instead of replacing
		// it.
		cOctetsStream.UnMarshal(m_oSkillUnlockMap);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder =(CStringBuilder)sb;
		cStringBuilder.Marshal("SkillUnlockCfg{");
		cStringBuilder.Marshal("m_dwHeroID = ");
		cStringBuilder.Marshal(m_dwHeroID);
		cStringBuilder.Marshal(", m_oSkillUnlockMap = ");
		cStringBuilder.Marshal(m_oSkillUnlockMap);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
