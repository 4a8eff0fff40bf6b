/*
 * Holds one gift configuration entry: an ID, icon and name strings, a drop ID, a price in fen, a
 * daily-refresh byte flag, a purchase cap, lists of open and close times, and a required level.
 * Clear restores constructor defaults, Marshal and UnMarshal move the ten fields in one fixed
 * order, and Clone round-trips through a fresh stream into a new instance.
 */
using System.Collections.Generic;
using OBBENOR;

public class MoneyGiftCfg : CData
{
	public ushort m_wID;	//ID
	public string m_strIcon;	//图标
	public string m_strName;	//名字
	public uint m_dwDropID;	//掉落ID
	/// <summary>
	/// The price is an integer count of fen, so 600 means 6.00 yuan.
	/// </summary>
	public uint m_dwPriceFen;	//价格(分)
	public byte m_btDayRefresh;	//是否每日刷新
	public ushort m_wBuyCount;	//最大购买次数
	public List<uint> m_oOpenTime;	//开启时间
	public List<uint> m_oCloseTime;	//关闭时间
	public ushort m_wLevel;	//需要达到的等级

	public MoneyGiftCfg()
	{
		m_wID = 0;
		m_strIcon = "";
		m_strName = "";
		m_dwDropID = 0;
		m_dwPriceFen = 0;
		m_btDayRefresh = 0;
		m_wBuyCount = 0;
		m_oOpenTime = new List<uint>();
		m_oCloseTime = new List<uint>();
		m_wLevel = 0;
	}

	public override void Clear()
	{
		m_wID = 0;
		m_strIcon = "";
		m_strName = "";
		m_dwDropID = 0;
		m_dwPriceFen = 0;
		m_btDayRefresh = 0;
		m_wBuyCount = 0;
		m_oOpenTime.Clear();
		m_oCloseTime.Clear();
		m_wLevel = 0;
	}

	public override CData CreateData()
	{
		return new MoneyGiftCfg();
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
		oc.Marshal(m_wID);
		oc.Marshal(m_strIcon);
		oc.Marshal(m_strName);
		oc.Marshal(m_dwDropID);
		oc.Marshal(m_dwPriceFen);
		oc.Marshal(m_btDayRefresh);
		oc.Marshal(m_wBuyCount);
		// Open and close times are two separate lists written back to back, open first. UnMarshal
		// must read them in that same order.
		oc.Marshal(m_oOpenTime);
		oc.Marshal(m_oCloseTime);
		oc.Marshal(m_wLevel);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oc = (COctetsStream)os;
		oc.UnMarshal(ref m_wID);
		oc.UnMarshal(ref m_strIcon);
		oc.UnMarshal(ref m_strName);
		oc.UnMarshal(ref m_dwDropID);
		oc.UnMarshal(ref m_dwPriceFen);
		oc.UnMarshal(ref m_btDayRefresh);
		oc.UnMarshal(ref m_wBuyCount);
		oc.UnMarshal(m_oOpenTime);
		oc.UnMarshal(m_oCloseTime);
		oc.UnMarshal(ref m_wLevel);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder t = (CStringBuilder)sb;
		t.Marshal("MoneyGiftCfg{");
		t.Marshal("m_wID = ");
		t.Marshal(m_wID);
		t.Marshal(", m_strIcon = ");
		t.Marshal(m_strIcon);
		t.Marshal(", m_strName = ");
		t.Marshal(m_strName);
		t.Marshal(", m_dwDropID = ");
		t.Marshal(m_dwDropID);
		t.Marshal(", m_dwPriceFen = ");
		t.Marshal(m_dwPriceFen);
		t.Marshal(", m_btDayRefresh = ");
		// The cast selects the int overload, so the byte flag is written out as a number.
		t.Marshal((int)m_btDayRefresh);
		t.Marshal(", m_wBuyCount = ");
		t.Marshal(m_wBuyCount);
		t.Marshal(", m_oOpenTime = ");
		t.Marshal(m_oOpenTime);
		t.Marshal(", m_oCloseTime = ");
		t.Marshal(m_oCloseTime);
		t.Marshal(", m_wLevel = ");
		t.Marshal(m_wLevel);
		t.Marshal("}");
		return sb;
	}
}
