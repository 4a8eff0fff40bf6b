/*
 * Holds two reward configuration records. MonthSignData is one day's entry with an item, gold,
 * yuanbao, a VIP field, and a theme hero item and picture. NationalWelfareCfg ties money, yuanbao,
 * an item list and a description to an online-player count. Both follow the same CData contract:
 * Clear restores constructor defaults, Marshal and UnMarshal move fields in one fixed order that
 * must match on both sides, MarshalString renders Name{field = value, ...} text, and Clone copies
 * through a stream round trip into a new instance from CreateData.
 */
using System.Collections.Generic;
using OBBENOR;

public class MonthSignData : CData
{
	public ushort m_wDay;	//day
	public uint m_dwItemID;	//item_id
	public ushort m_wItemCount;	//item_count
	/// <summary>
	/// Gold is signed while the yuanbao amount beside it is unsigned, so the two go through
	/// different Marshal overloads. Their types must not be swapped on one side only.
	/// </summary>
	public int m_nGold;	//gold
	public uint m_dwYuanBao;	//yuanbao
	public ushort m_wDoubleVip;	//double_vip
	/// <summary>
	/// These two theme-hero fields are written last, after m_wDoubleVip, in both Marshal and
	/// UnMarshal.
	/// </summary>
	public uint m_dwThemeHeroItemID;
	public string m_strThemeHeroPicture;

	public MonthSignData()
	{
		m_wDay = 0;
		m_dwItemID = 0;
		m_wItemCount = 0;
		m_nGold = 0;
		m_dwYuanBao = 0;
		m_wDoubleVip = 0;
		m_dwThemeHeroItemID = 0;
		m_strThemeHeroPicture = "";
	}

	public override void Clear()
	{
		m_wDay = 0;
		m_dwItemID = 0;
		m_wItemCount = 0;
		m_nGold = 0;
		m_dwYuanBao = 0;
		m_wDoubleVip = 0;
		m_dwThemeHeroItemID = 0;
		m_strThemeHeroPicture = "";
	}

	public override CData CreateData()
	{
		return new MonthSignData();
	}

	/// <summary>
	/// Copies via serialization, so any field omitted from Marshal or UnMarshal keeps its
	/// constructor default in the clone.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream oc = new COctetsStream();
		CData d = CreateData();
		oc.Marshal(this);
		oc.UnMarshal(d);
		return d;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oc = (COctetsStream)os;
		oc.Marshal(m_wDay);
		oc.Marshal(m_dwItemID);
		oc.Marshal(m_wItemCount);
		oc.Marshal(m_nGold);
		oc.Marshal(m_dwYuanBao);
		oc.Marshal(m_wDoubleVip);
		oc.Marshal(m_dwThemeHeroItemID);
		oc.Marshal(m_strThemeHeroPicture);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oc = (COctetsStream)os;
		oc.UnMarshal(ref m_wDay);
		oc.UnMarshal(ref m_dwItemID);
		oc.UnMarshal(ref m_wItemCount);
		oc.UnMarshal(ref m_nGold);
		oc.UnMarshal(ref m_dwYuanBao);
		oc.UnMarshal(ref m_wDoubleVip);
		oc.UnMarshal(ref m_dwThemeHeroItemID);
		oc.UnMarshal(ref m_strThemeHeroPicture);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder t = (CStringBuilder)sb;
		t.Marshal("MonthSignData{");
		t.Marshal("m_wDay = ");
		t.Marshal(m_wDay);
		t.Marshal(", m_dwItemID = ");
		t.Marshal(m_dwItemID);
		t.Marshal(", m_wItemCount = ");
		t.Marshal(m_wItemCount);
		t.Marshal(", m_nGold = ");
		t.Marshal((int)m_nGold);
		t.Marshal(", m_dwYuanBao = ");
		t.Marshal(m_dwYuanBao);
		t.Marshal(", m_wDoubleVip = ");
		t.Marshal(m_wDoubleVip);
		t.Marshal(", m_dwThemeHeroItemID = ");
		t.Marshal(m_dwThemeHeroItemID);
		t.Marshal(", m_strThemeHeroPicture = ");
		t.Marshal(m_strThemeHeroPicture);
		t.Marshal("}");
		return sb;
	}
}
public class NationalWelfareCfg : CData
{
	public uint m_dwPeopleCount;	//当X人在线时
	public uint m_dwMoney;	//获得银两
	public uint m_dwYuanbao;	//获得元宝
	public List<ItemChangeInfo> m_oItems;	//物品奖励
	public string m_strDesc;	//描述

	public NationalWelfareCfg()
	{
		m_dwPeopleCount = 0;
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		// The item list is created here and only emptied by Clear, so UnMarshal fills this same
		// list object.
		m_oItems = new List<ItemChangeInfo>();
		m_strDesc = "";
	}

	public override void Clear()
	{
		m_dwPeopleCount = 0;
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		m_oItems.Clear();
		m_strDesc = "";
	}

	public override CData CreateData()
	{
		return new NationalWelfareCfg();
	}

	public override CData Clone()
	{
		COctetsStream oc = new COctetsStream();
		CData d = CreateData();
		oc.Marshal(this);
		oc.UnMarshal(d);
		return d;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oc = (COctetsStream)os;
		oc.Marshal(m_dwPeopleCount);
		oc.Marshal(m_dwMoney);
		oc.Marshal(m_dwYuanbao);
		// Items are written after the two amounts and before the description, and UnMarshal keeps
		// the same sequence.
		oc.Marshal(m_oItems);
		oc.Marshal(m_strDesc);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oc = (COctetsStream)os;
		oc.UnMarshal(ref m_dwPeopleCount);
		oc.UnMarshal(ref m_dwMoney);
		oc.UnMarshal(ref m_dwYuanbao);
		oc.UnMarshal(m_oItems);
		oc.UnMarshal(ref m_strDesc);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder t = (CStringBuilder)sb;
		t.Marshal("NationalWelfareCfg{");
		t.Marshal("m_dwPeopleCount = ");
		t.Marshal(m_dwPeopleCount);
		t.Marshal(", m_dwMoney = ");
		t.Marshal(m_dwMoney);
		t.Marshal(", m_dwYuanbao = ");
		t.Marshal(m_dwYuanbao);
		t.Marshal(", m_oItems = ");
		t.Marshal(m_oItems);
		t.Marshal(", m_strDesc = ");
		t.Marshal(m_strDesc);
		t.Marshal("}");
		return sb;
	}
}
