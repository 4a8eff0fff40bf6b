/*
 * Holds a player's guild-related figures: a list of flags, a contribution value and a contribution
 * cost. It also implements the CData serialization contract for them. Marshal and UnMarshal write
 * and read the three fields in one fixed order. Clone copies the object by running that round trip
 * into a fresh instance from CreateData, and MarshalString renders the same fields as text.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

using GameCore;

//玩家与公会相关的数据
public class AccountGuildData : CData
{
	public List<Boolean> m_oSpecialShopItemRecord;//商店购买记录。第1个为公会特殊商店的第一次购买时，本公会发放的贡献点
	public UInt32 m_dwContributionValue;//贡献值
	public UInt32 m_dwContributionValueCost;//贡献值消耗

	public AccountGuildData()
	{
		m_oSpecialShopItemRecord = new List<Boolean>();
		m_dwContributionValue = 0;
		m_dwContributionValueCost = 0;
	}

	public override void Clear()
	{
		// Empties the list in place rather than replacing it, so any holder of this list reference
		// keeps the same object.
		m_oSpecialShopItemRecord.Clear();
		m_dwContributionValue = 0;
		m_dwContributionValueCost = 0;
		return;
	}

	public override CData CreateData()
	{
		return new AccountGuildData();
	}

	public override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData pDataNew = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(pDataNew);
		return pDataNew;
	}

	/// <summary>
	/// Values are read back by position in this order, so reordering fields in Marshal alone would
	/// misalign UnMarshal, and Clone with it.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_oSpecialShopItemRecord);
		stream.Marshal(m_dwContributionValue);
		stream.Marshal(m_dwContributionValueCost);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream  = (COctetsStream)os;
		stream.UnMarshal(m_oSpecialShopItemRecord);
		stream.UnMarshal(ref m_dwContributionValue);
		stream.UnMarshal(ref m_dwContributionValueCost);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("AccountGuildData{");
		str.Marshal("m_oSpecialShopItemRecord = ");
		str.Marshal(m_oSpecialShopItemRecord);
		str.Marshal(", m_dwContributionValue = ");
		str.Marshal(m_dwContributionValue);
		str.Marshal(", m_dwContributionValueCost = ");
		str.Marshal(m_dwContributionValueCost);
		str.Marshal("}");
		return sb;
	}

};
