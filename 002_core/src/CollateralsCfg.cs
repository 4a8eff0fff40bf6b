/*
 * Pairs a role ID with a key-sorted map of CollateralsDataCfg entries and serializes both through
 * COctetsStream. Clone copies by writing and reading back into a fresh instance, and MarshalString
 * dumps the ID and the map as text.
 */
using System.Collections.Generic;

public class CollateralsCfg : OBBENOR.CData
{
	//卡牌ID
	public uint m_dwRoleID;
	//武将属性Map
	public SortedDictionary<uint, CollateralsDataCfg> m_oDataCfgMap;

	public CollateralsCfg()
	{
		m_dwRoleID = 0;
		// The map is created once here. Clear empties it in place and UnMarshal fills it in place,
		// so the field keeps referring to this same dictionary for the object's lifetime.
		m_oDataCfgMap = new SortedDictionary<uint, CollateralsDataCfg>();
	}

	public override void Clear()
	{
		m_dwRoleID = 0;
		m_oDataCfgMap.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new CollateralsCfg();
	}

	public override OBBENOR.CData Clone()
	{
        COctetsStream stream = new COctetsStream();
        stream.Marshal(this);
		OBBENOR.CData Result = CreateData();
        stream.UnMarshal(Result);
		return Result;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        streamOS.Marshal(m_dwRoleID);
        streamOS.Marshal(m_oDataCfgMap);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        streamOS.UnMarshal(ref m_dwRoleID);
        streamOS.UnMarshal(m_oDataCfgMap);
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
        CStringBuilder sbx = (CStringBuilder)sb;
        sbx.Marshal("CollateralsCfg{");
        sbx.Marshal("m_dwRoleID = ");
        sbx.Marshal(m_dwRoleID);
        sbx.Marshal(", m_oDataCfgMap = ");
        sbx.Marshal(m_oDataCfgMap);
        sbx.Marshal("}");
		return sb;
	}
};
