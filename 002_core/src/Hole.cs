/*
 * Serializable records for a three-level structure and its configuration. NeidanData holds a level
 * and a list of NDVeinData. Each vein holds a value and a list of NDHoleData, and each hole holds
 * an open flag and two attribute-to-int maps. NeidanHoleChangeArg, NeidanGenarateCfg and
 * NeidanHoleCfg are flat records beside them. Every class follows one CData contract: Clear
 * restores constructor defaults, CreateData makes an empty instance of the same type, Marshal and
 * UnMarshal move fields in one fixed order, and Clone is built from CreateData plus a
 * Marshal/UnMarshal round trip.
 */
using System.Collections.Generic;
using OBBENOR;

public class NeidanData : CData
{
	public uint m_dwLevel;
	public List<NDVeinData> m_oVein;
	public NeidanData()
	{
		m_dwLevel = 0;
		// The list is created once here and reused. Clear empties it instead of replacing it, so
		// any code holding the reference keeps seeing the same list.
		m_oVein = new List<NDVeinData>();
	}

	public override void Clear()
	{
		m_dwLevel = 0;
		m_oVein.Clear();
	}

	public override CData CreateData()
	{
		return new NeidanData();
	}

	/// <summary>
	/// Copies by serialization: this object is written into a fresh stream and read back into a new
	/// empty instance from CreateData. The copy therefore gets its own list objects from the
	/// constructor. A field left out of Marshal or UnMarshal is also left out of the copy.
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
		// The cast throws InvalidCastException if a different IOctetsStream implementation is
		// passed in. The same holds for every Marshal and UnMarshal in these classes.
		COctetsStream oc = (COctetsStream)os;
		// The field order here is the wire format. UnMarshal must read the same fields in the same
		// order, so a field added or moved in one method must be changed in the other as well.
		oc.Marshal(m_dwLevel);
		oc.Marshal(m_oVein);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oc = (COctetsStream)os;
		// Scalars are passed by ref so the read value lands in the field. The list is passed as is
		// and filled in place, which is why the constructor must already have created it.
		oc.UnMarshal(ref m_dwLevel);
		oc.UnMarshal(m_oVein);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder t = (CStringBuilder)sb;
		// Produces text of the form NeidanData{m_dwLevel = 3, m_oVein = ...}, with the nested list
		// rendered by the builder's own list overload.
		t.Marshal("NeidanData{");
		t.Marshal("m_dwLevel = ");
		t.Marshal(m_dwLevel);
		t.Marshal(", m_oVein = ");
		t.Marshal(m_oVein);
		t.Marshal("}");
		return sb;
	}
}
public class NDVeinData : CData
{
	public uint m_dwVeinValue;
	public List<NDHoleData> m_oHole;
	public NDVeinData()
	{
		m_dwVeinValue = 0;
		m_oHole = new List<NDHoleData>();
	}

	public override void Clear()
	{
		m_dwVeinValue = 0;
		m_oHole.Clear();
	}

	public override CData CreateData()
	{
		return new NDVeinData();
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
		oc.Marshal(m_dwVeinValue);
		oc.Marshal(m_oHole);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oc = (COctetsStream)os;
		oc.UnMarshal(ref m_dwVeinValue);
		oc.UnMarshal(m_oHole);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder t = (CStringBuilder)sb;
		t.Marshal("NDVeinData{");
		t.Marshal("m_dwVeinValue = ");
		t.Marshal(m_dwVeinValue);
		t.Marshal(", m_oHole = ");
		t.Marshal(m_oHole);
		t.Marshal("}");
		return sb;
	}
}
public class NDHoleData : CData
{
	public bool m_bOpen;
	/// <summary>
	/// SortedDictionary enumerates its keys in EAttribute order whatever the insertion order was.
	/// </summary>
	public SortedDictionary<EAttribute, int> m_oAttr;
	/// <summary>
	/// A second map with the same key and value types as m_oAttr. It is cleared, written and read
	/// right after m_oAttr.
	/// </summary>
	public SortedDictionary<EAttribute, int> m_oAttrChange;
	public NDHoleData()
	{
		m_bOpen = false;
		m_oAttr = new SortedDictionary<EAttribute, int>();
		m_oAttrChange = new SortedDictionary<EAttribute, int>();
	}

	public override void Clear()
	{
		m_bOpen = false;
		m_oAttr.Clear();
		m_oAttrChange.Clear();
	}

	public override CData CreateData()
	{
		return new NDHoleData();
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
		// The order is m_bOpen, m_oAttr, m_oAttrChange, and UnMarshal reads in the same order.
		// Because the two maps have matching types, swapping them on one side only would still
		// load without error, but each map would receive the other's contents.
		oc.Marshal(m_bOpen);
		oc.Marshal(m_oAttr);
		oc.Marshal(m_oAttrChange);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oc = (COctetsStream)os;
		oc.UnMarshal(ref m_bOpen);
		oc.UnMarshal(m_oAttr);
		oc.UnMarshal(m_oAttrChange);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder t = (CStringBuilder)sb;
		t.Marshal("NDHoleData{");
		t.Marshal("m_bOpen = ");
		t.Marshal(m_bOpen);
		t.Marshal(", m_oAttr = ");
		t.Marshal(m_oAttr);
		t.Marshal(", m_oAttrChange = ");
		t.Marshal(m_oAttrChange);
		t.Marshal("}");
		return sb;
	}
}
/// <summary>
/// A flat record of three uints and a bool, written and read in declaration order.
/// </summary>
public class NeidanHoleChangeArg : CData
{
	public uint m_dwNeidanID;	//内丹ID
	public uint m_dwVeinID;	//脉ID
	public uint m_dwHoleIndex;	//穴索引
	public bool m_bSave;	//是否保存

	public NeidanHoleChangeArg()
	{
		m_dwNeidanID = 0;
		m_dwVeinID = 0;
		m_dwHoleIndex = 0;
		m_bSave = false;
	}

	public override void Clear()
	{
		m_dwNeidanID = 0;
		m_dwVeinID = 0;
		m_dwHoleIndex = 0;
		m_bSave = false;
	}

	public override CData CreateData()
	{
		return new NeidanHoleChangeArg();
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
		oc.Marshal(m_dwNeidanID);
		oc.Marshal(m_dwVeinID);
		oc.Marshal(m_dwHoleIndex);
		oc.Marshal(m_bSave);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oc = (COctetsStream)os;
		oc.UnMarshal(ref m_dwNeidanID);
		oc.UnMarshal(ref m_dwVeinID);
		oc.UnMarshal(ref m_dwHoleIndex);
		oc.UnMarshal(ref m_bSave);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder t = (CStringBuilder)sb;
		t.Marshal("NeidanHoleChangeArg{");
		t.Marshal("m_dwNeidanID = ");
		t.Marshal(m_dwNeidanID);
		t.Marshal(", m_dwVeinID = ");
		t.Marshal(m_dwVeinID);
		t.Marshal(", m_dwHoleIndex = ");
		t.Marshal(m_dwHoleIndex);
		t.Marshal(", m_bSave = ");
		t.Marshal(m_bSave);
		t.Marshal("}");
		return sb;
	}
}
public class NeidanGenarateCfg : CData
{
	public uint m_dwNeidanID;	//所给内丹ID
	public List<ItemChangeInfo> m_oItems;	//物品开销
	public int m_nGold;	//银两开销
	public uint m_dwYuanbao;	//元宝开销

	public NeidanGenarateCfg()
	{
		m_dwNeidanID = 0;
		m_oItems = new List<ItemChangeInfo>();
		m_nGold = 0;
		m_dwYuanbao = 0;
	}

	public override void Clear()
	{
		m_dwNeidanID = 0;
		m_oItems.Clear();
		m_nGold = 0;
		m_dwYuanbao = 0;
	}

	public override CData CreateData()
	{
		return new NeidanGenarateCfg();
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
		oc.Marshal(m_dwNeidanID);
		// The item list sits between the ID and the gold amount on the wire, so UnMarshal must
		// read it at that same position.
		oc.Marshal(m_oItems);
		oc.Marshal(m_nGold);
		oc.Marshal(m_dwYuanbao);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oc = (COctetsStream)os;
		oc.UnMarshal(ref m_dwNeidanID);
		oc.UnMarshal(m_oItems);
		oc.UnMarshal(ref m_nGold);
		oc.UnMarshal(ref m_dwYuanbao);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder t = (CStringBuilder)sb;
		t.Marshal("NeidanGenarateCfg{");
		t.Marshal("m_dwNeidanID = ");
		t.Marshal(m_dwNeidanID);
		t.Marshal(", m_oItems = ");
		t.Marshal(m_oItems);
		t.Marshal(", m_nGold = ");
		t.Marshal((int)m_nGold);
		t.Marshal(", m_dwYuanbao = ");
		t.Marshal(m_dwYuanbao);
		t.Marshal("}");
		return sb;
	}
}
public class NeidanHoleCfg : CData
{
	public uint m_dwHoleID;	//穴ID,
	public uint m_dwNeedVeinValue;	//脉值需要
	public SortedDictionary<EAttribute, uint> m_oAttrMaxOnce;	//单次提升属性值上限
	public uint m_dwRefineCostID;	//洗练消耗掉落ID
	public string m_strName;	//激活名称
	public uint m_dwItemID;	//激活道具ID
	public string m_strDes;	//描述

	public NeidanHoleCfg()
	{
		m_dwHoleID = 0;
		m_dwNeedVeinValue = 0;
		m_oAttrMaxOnce = new SortedDictionary<EAttribute, uint>();
		m_dwRefineCostID = 0;
		m_strName = "";
		m_dwItemID = 0;
		m_strDes = "";
	}

	public override void Clear()
	{
		m_dwHoleID = 0;
		m_dwNeedVeinValue = 0;
		m_oAttrMaxOnce.Clear();
		m_dwRefineCostID = 0;
		m_strName = "";
		m_dwItemID = 0;
		m_strDes = "";
	}

	public override CData CreateData()
	{
		return new NeidanHoleCfg();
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
		oc.Marshal(m_dwHoleID);
		oc.Marshal(m_dwNeedVeinValue);
		// The map is third in the wire order, between two uint fields. UnMarshal mirrors this
		// exact sequence of seven fields.
		oc.Marshal(m_oAttrMaxOnce);
		oc.Marshal(m_dwRefineCostID);
		oc.Marshal(m_strName);
		oc.Marshal(m_dwItemID);
		oc.Marshal(m_strDes);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oc = (COctetsStream)os;
		oc.UnMarshal(ref m_dwHoleID);
		oc.UnMarshal(ref m_dwNeedVeinValue);
		oc.UnMarshal(m_oAttrMaxOnce);
		oc.UnMarshal(ref m_dwRefineCostID);
		oc.UnMarshal(ref m_strName);
		oc.UnMarshal(ref m_dwItemID);
		oc.UnMarshal(ref m_strDes);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder t = (CStringBuilder)sb;
		t.Marshal("NeidanHoleCfg{");
		t.Marshal("m_dwHoleID = ");
		t.Marshal(m_dwHoleID);
		t.Marshal(", m_dwNeedVeinValue = ");
		t.Marshal(m_dwNeedVeinValue);
		t.Marshal(", m_oAttrMaxOnce = ");
		t.Marshal(m_oAttrMaxOnce);
		t.Marshal(", m_dwRefineCostID = ");
		t.Marshal(m_dwRefineCostID);
		t.Marshal(", m_strName = ");
		t.Marshal(m_strName);
		t.Marshal(", m_dwItemID = ");
		t.Marshal(m_dwItemID);
		t.Marshal(", m_strDes = ");
		t.Marshal(m_strDes);
		t.Marshal("}");
		return sb;
	}
}
