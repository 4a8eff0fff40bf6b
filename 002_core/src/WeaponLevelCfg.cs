/*
 * One row of the weapon level table: a level, the items consumed for the upgrade and the gold
 * cost. Fields go to and from the stream in declaration order. Clone copies through a temporary
 * stream, so the new row gets its own item list.
 */
using System.Collections.Generic;
using OBBENOR;

/******************
*武器等级表
******************/
public class WeaponLevelCfg : CData
{
	public WeaponLevelCfg()
	{
		m_wLevel = 0;
		// The list is allocated only here; Clear empties it in place, and UnMarshal fills this
		// same instance because the list is passed without ref.
		m_oCompoundItem = new List<ItemChangeInfo>();
		m_nGold = 0;
	}

	public override void Clear()
	{
		m_wLevel = 0;
		m_oCompoundItem.Clear();
		m_nGold = 0;
	}

	public override CData CreateData()
	{
		return new WeaponLevelCfg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData rhs = CreateData();

		os.Marshal(this);
		os.UnMarshal(rhs);

		return rhs;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_wLevel);
		o.Marshal(m_oCompoundItem);
		o.Marshal(m_nGold);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_wLevel);
		o.UnMarshal(m_oCompoundItem);
		o.UnMarshal(ref m_nGold);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("WeaponLevelCfg{");
		o.Marshal("m_wLevel = "); o.Marshal(m_wLevel);
		// The whole list is written through one overload call, so each ItemChangeInfo is printed
		// by that overload rather than field by field here.
		o.Marshal(", m_oCompoundItem = "); o.Marshal(m_oCompoundItem);
		o.Marshal(", m_nGold = "); o.Marshal(m_nGold);
		o.Marshal("}");
		return sb;
	}

	//0, 等级
	public ushort	m_wLevel;
	//1, 升级需要的碎片图（格式：物品模板ID1,用数目；物品模板ID2,数目；物品模板ID3,数目）
	public List<ItemChangeInfo>	m_oCompoundItem;
	//2, 升级需要的银两
	public int	m_nGold;
}
