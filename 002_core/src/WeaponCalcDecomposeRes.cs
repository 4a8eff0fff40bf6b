/*
 * Reply to a decompose calculation, carrying a result code, the resulting items as a
 * uint-to-ushort map, and a gold amount. Marshal and UnMarshal handle the fields in the order
 * result, items, gold. Clone copies through a temporary stream, so the copy gets its own map.
 */
using System.Collections.Generic;
using OBBENOR;

/******************
*计算分解结果消息
******************/
public class WeaponCalcDecomposeRes : CData
{
	public WeaponCalcDecomposeRes()
	{
		// Success is the default, so a new or cleared reply reports success until another code is
		// set.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// Enumerating a SortedDictionary yields keys in ascending order, so the order of insertion
		// does not affect the item order.
		m_oItems = new SortedDictionary<uint, ushort>();
		m_llGold = 0;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oItems.Clear();
		m_llGold = 0;
	}

	public override CData CreateData()
	{
		return new WeaponCalcDecomposeRes();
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
		o.Marshal(m_eResult);
		o.Marshal(m_oItems);
		o.Marshal(m_llGold);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_eResult);
		o.UnMarshal(m_oItems);
		o.UnMarshal(ref m_llGold);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("WeaponCalcDecomposeRes{");
		// ToString prints the enum member's name, or the number if the value matches no defined
		// member.
		o.Marshal("m_eResult = "); o.Marshal(m_eResult.ToString());
		o.Marshal(", m_oItems = "); o.Marshal(m_oItems);
		o.Marshal(", m_llGold = "); o.Marshal(m_llGold);
		o.Marshal("}");
		return sb;
	}

	//0, 返回结果
	public ECliRetCode	m_eResult;
	//1, 物品集合
	public SortedDictionary<uint, ushort>	m_oItems;
	//2, 黄金
	public long	m_llGold;
}
