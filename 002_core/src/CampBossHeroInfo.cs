/*
 * Groups three key-sorted maps with three UInt32 counters and serializes them in one fixed
 * sequence. The constructor allocates each map once, and Clear empties them in place rather than
 * replacing them, so code holding a reference to a map sees it emptied. Marshal and UnMarshal walk
 * the fields in the same order, and Clone copies by writing to a new stream and reading it back.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class CampBossHeroInfo : CData
{
	public CampBossHeroInfo()
	{
		m_oHP = new SortedDictionary<UInt32, UInt32>();
		m_dwReviveCount = 0;
		m_dwBuyReviveCount = 0;
		m_oHeroAttributes = new SortedDictionary<UInt32, HeroAttributes>();
		m_dwNextFreshTime = 0;
		m_oMaxHP = new SortedDictionary<UInt32, UInt32>();
	}

	//清理函数
	public override void Clear()
	{
		m_oHP.Clear();
		m_dwReviveCount = 0;
		m_dwBuyReviveCount = 0;
		m_oHeroAttributes.Clear();
		m_dwNextFreshTime = 0;
		m_oMaxHP.Clear();
	}

	//创建对象函数
	public override CData CreateData()
	{
		return new CampBossHeroInfo();
	}

	//对象克隆函数
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pkNew = CreateData();
		os.Marshal(this);
		os.UnMarshal(pkNew);
		return pkNew;
	}
	//序列化函数
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
			// Fields go out in declaration order. UnMarshal must mirror this exactly, including
			// the three maps, or everything after a mismatch is misread.
			note.Marshal(m_oHP);
		note.Marshal(m_dwReviveCount);
		note.Marshal(m_dwBuyReviveCount);
			note.Marshal(m_oHeroAttributes);
		note.Marshal(m_dwNextFreshTime);
			note.Marshal(m_oMaxHP);
		return os;
	}
	//反序列化函数
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
			// The maps are passed without ref, so they are filled through the instances the
			// constructor allocated rather than reassigned.
			note.UnMarshal(m_oHP);
		note.UnMarshal(ref m_dwReviveCount);
		note.UnMarshal(ref m_dwBuyReviveCount);
			note.UnMarshal(m_oHeroAttributes);
		note.UnMarshal(ref m_dwNextFreshTime);
			note.UnMarshal(m_oMaxHP);
		return os;
	}

	//将当前对象序列化到字符串
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder pkStringBuilder = (CStringBuilder)sb;
		pkStringBuilder.Marshal("CampBossHeroInfo{");
		pkStringBuilder.Marshal("m_oHP = ");
			pkStringBuilder.Marshal(m_oHP);
		pkStringBuilder.Marshal(", m_dwReviveCount = ");
		pkStringBuilder.Marshal(m_dwReviveCount);
		pkStringBuilder.Marshal(", m_dwBuyReviveCount = ");
		pkStringBuilder.Marshal(m_dwBuyReviveCount);
		pkStringBuilder.Marshal(", m_oHeroAttributes = ");
			pkStringBuilder.Marshal(m_oHeroAttributes);
		pkStringBuilder.Marshal(", m_dwNextFreshTime = ");
		pkStringBuilder.Marshal(m_dwNextFreshTime);
		pkStringBuilder.Marshal(", m_oMaxHP = ");
			pkStringBuilder.Marshal(m_oMaxHP);
		pkStringBuilder.Marshal("}");
		return sb;
	}

	public SortedDictionary<UInt32,UInt32> m_oHP;
	public UInt32 m_dwReviveCount;
	public UInt32 m_dwBuyReviveCount;
	/// <summary>
	/// SortedDictionary keeps its keys in ascending order, so enumerating these maps follows key
	/// order whatever the insertion order was.
	/// </summary>
	public SortedDictionary<UInt32, HeroAttributes> m_oHeroAttributes;
	public UInt32 m_dwNextFreshTime;
	public SortedDictionary<UInt32,UInt32> m_oMaxHP;
}
