/*
 * Holds the numbers of one suit entry keyed by a suit ID: kungfu, equip quality, meridians,
 * enchant and equip levels, skill and awake-skill levels and counts, and an exclusive equip HP
 * value. Marshal writes the eleven fields in declaration order and UnMarshal reads them back in
 * that same order. Clone copies the entry by running that pair over a fresh stream. MarshalString
 * prints every field by name.
 */
using OBBENOR;

public class SuitCfg : CData
{
	public ushort m_wSuitID;
	public ushort m_wKungfuLevel;
	public ushort m_wEquipQuality;
	public ushort m_wMeridiansLevel;
	public ushort m_wEnchantLevel;
	public ushort m_wEquipLevel;
	public ushort m_wSkillLevel;
	public ushort m_wSkillCount;
	/// <summary>
	/// The only uint among ushort fields, so it goes through the uint overloads of Marshal and
	/// UnMarshal. Changing its type changes which overload reads it, and can misalign every later
	/// field when reading data written before the change.
	/// </summary>
	public uint m_dwExclusiveEquipHP;
	public ushort m_wAwakeSkillLevel;
	public ushort m_wAwakeSkillCount;
	public SuitCfg()
	{
		m_wSuitID =  0;
		m_wKungfuLevel =  0;
		m_wEquipQuality =  0;
		m_wMeridiansLevel =  0;
		m_wEnchantLevel =  0;
		m_wEquipLevel =  0;
		m_wSkillLevel =  0;
		m_wSkillCount =  0;
		m_dwExclusiveEquipHP =  0;
		m_wAwakeSkillLevel =  0;
		m_wAwakeSkillCount =  0;
	}
	/// <summary>
	/// Resets every field to the same zeros as the constructor, so a reused instance reads the same
	/// as a new one until UnMarshal refills it.
	/// </summary>
	public override void Clear()
	{
		m_wSuitID =  0;
		m_wKungfuLevel =  0;
		m_wEquipQuality =  0;
		m_wMeridiansLevel =  0;
		m_wEnchantLevel =  0;
		m_wEquipLevel =  0;
		m_wSkillLevel =  0;
		m_wSkillCount =  0;
		m_dwExclusiveEquipHP =  0;
		m_wAwakeSkillLevel =  0;
		m_wAwakeSkillCount =  0;
	}
	public override OBBENOR.CData CreateData()
	{
		return new SuitCfg();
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
		cOctetsStream.Marshal(m_wSuitID);
		cOctetsStream.Marshal(m_wKungfuLevel);
		cOctetsStream.Marshal(m_wEquipQuality);
		cOctetsStream.Marshal(m_wMeridiansLevel);
		cOctetsStream.Marshal(m_wEnchantLevel);
		cOctetsStream.Marshal(m_wEquipLevel);
		cOctetsStream.Marshal(m_wSkillLevel);
		cOctetsStream.Marshal(m_wSkillCount);
		cOctetsStream.Marshal(m_dwExclusiveEquipHP);
		cOctetsStream.Marshal(m_wAwakeSkillLevel);
		cOctetsStream.Marshal(m_wAwakeSkillCount);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// Reads must follow Marshal exactly. Swapping two ushort lines here would not throw; it
		// would silently put each value into the other field.
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_wSuitID);
		cOctetsStream.UnMarshal(ref m_wKungfuLevel);
		cOctetsStream.UnMarshal(ref m_wEquipQuality);
		cOctetsStream.UnMarshal(ref m_wMeridiansLevel);
		cOctetsStream.UnMarshal(ref m_wEnchantLevel);
		cOctetsStream.UnMarshal(ref m_wEquipLevel);
		cOctetsStream.UnMarshal(ref m_wSkillLevel);
		cOctetsStream.UnMarshal(ref m_wSkillCount);
		cOctetsStream.UnMarshal(ref m_dwExclusiveEquipHP);
		cOctetsStream.UnMarshal(ref m_wAwakeSkillLevel);
		cOctetsStream.UnMarshal(ref m_wAwakeSkillCount);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder =(CStringBuilder)sb;
		// The output has the form SuitCfg{m_wSuitID = x, m_wKungfuLevel = y, ...} with each label
		// written literally, so renaming a field also needs its label changed here.
		cStringBuilder.Marshal("SuitCfg{");
		cStringBuilder.Marshal("m_wSuitID = ");
		cStringBuilder.Marshal(m_wSuitID);
		cStringBuilder.Marshal(", m_wKungfuLevel = ");
		cStringBuilder.Marshal(m_wKungfuLevel);
		cStringBuilder.Marshal(", m_wEquipQuality = ");
		cStringBuilder.Marshal(m_wEquipQuality);
		cStringBuilder.Marshal(", m_wMeridiansLevel = ");
		cStringBuilder.Marshal(m_wMeridiansLevel);
		cStringBuilder.Marshal(", m_wEnchantLevel = ");
		cStringBuilder.Marshal(m_wEnchantLevel);
		cStringBuilder.Marshal(", m_wEquipLevel = ");
		cStringBuilder.Marshal(m_wEquipLevel);
		cStringBuilder.Marshal(", m_wSkillLevel = ");
		cStringBuilder.Marshal(m_wSkillLevel);
		cStringBuilder.Marshal(", m_wSkillCount = ");
		cStringBuilder.Marshal(m_wSkillCount);
		cStringBuilder.Marshal(", m_dwExclusiveEquipHP = ");
		cStringBuilder.Marshal(m_dwExclusiveEquipHP);
		cStringBuilder.Marshal(", m_wAwakeSkillLevel = ");
		cStringBuilder.Marshal(m_wAwakeSkillLevel);
		cStringBuilder.Marshal(", m_wAwakeSkillCount = ");
		cStringBuilder.Marshal(m_wAwakeSkillCount);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
