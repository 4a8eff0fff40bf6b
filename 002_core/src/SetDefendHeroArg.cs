/*
 * Pairs a collection type with a hero ID stored as a uint. Both are written and read in the same
 * order, collection type first. Clone copies them through a fresh stream, and MarshalString prints
 * the type by enum name and the ID as a number.
 */
using OBBENOR;
#pragma warning disable CS0219

public class SetDefendHeroArg : CData
{
	// 成员变量
	 public ECollectionType m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG; // 合集类型
	public uint m_dwHeroID = 0; // 替补英雄

	// 构造函数
	public SetDefendHeroArg()
	{
	}

	public override void Clear()
	{
			// Resets to the same COLLECTION_DEFEND_KAIFENG default as the initializer rather than
			// to the enum's zero value, so cleared and new instances agree.
			m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
			m_dwHeroID = 0;
	}

	// 创建该类对象
	public override CData CreateData() 
	{
		return new SetDefendHeroArg();
	}

	// 克隆
	public override CData Clone() 
	{
		COctetsStream os = new COctetsStream();
		CData targetData = CreateData();
		os.Marshal(this);
		os.UnMarshal(targetData);
		return targetData;
	}

	// 序列化
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_eCollectionType);
		o.Marshal(m_dwHeroID);
		return os;
	}

	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// Reads the collection type before the hero ID, because Marshal writes them in that order.
		o.UnMarshal(ref m_eCollectionType);
		o.UnMarshal(ref m_dwHeroID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("SetDefendHeroArg{");
		o.Marshal("m_eCollectionType = ");
		o.Marshal(m_eCollectionType.ToString());
		o.Marshal(", m_dwHeroID = ");
		o.Marshal(m_dwHeroID);
		o.Marshal("}");
		return sb;
	}
}
