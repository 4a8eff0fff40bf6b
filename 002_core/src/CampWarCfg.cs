/*
 * Holds a numeric ID, a list of UInt16 values and a text description, and round-trips them through
 * a binary stream and a readable string. The constructor and Clear both leave the string as "" and
 * the list allocated but empty, so neither is null after either call.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class CampWarCfg : CData
{
	public CampWarCfg()
	{
		m_dwCampWarID = 0;
		m_oZoneIDList = new List<UInt16>();
		m_strDescription = "";
	}

	//清理函数
	public override void Clear()
	{
		m_dwCampWarID = 0;
		// The list is emptied in place, so any other holder of the same List reference sees it
		// cleared too.
		m_oZoneIDList.Clear();
		m_strDescription = "";
	}

	//创建对象函数
	public override CData CreateData()
	{
		return new CampWarCfg();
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
		note.Marshal(m_dwCampWarID);
			note.Marshal(m_oZoneIDList);
		// This field order defines the layout and must match UnMarshal: ID, then list, then
		// string.
		note.Marshal(m_strDescription);
		return os;
	}
	//反序列化函数
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
		note.UnMarshal(ref m_dwCampWarID);
			note.UnMarshal(m_oZoneIDList);
		note.UnMarshal(ref m_strDescription);
		return os;
	}

	//将当前对象序列化到字符串
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder pkStringBuilder = (CStringBuilder)sb;
		pkStringBuilder.Marshal("CampWarCfg{");
		pkStringBuilder.Marshal("m_dwCampWarID = ");
		pkStringBuilder.Marshal(m_dwCampWarID);
		pkStringBuilder.Marshal(", m_oZoneIDList = ");
			pkStringBuilder.Marshal(m_oZoneIDList);
		pkStringBuilder.Marshal(", m_strDescription = ");
		pkStringBuilder.Marshal(m_strDescription);
		pkStringBuilder.Marshal("}");
		return sb;
	}

	public UInt32 m_dwCampWarID;
	public List<UInt16> m_oZoneIDList;
	public string m_strDescription;
}
