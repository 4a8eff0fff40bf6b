/*
 * Holds one row of seven fields mixing UInt64, UInt32, UInt16 and string values, and moves it
 * through a binary stream, a readable string and a clone. Marshal and UnMarshal must visit the
 * fields in the same order with the same types, because each read consumes exactly what the
 * matching write produced. Clone depends on that pairing: it writes into a fresh stream and reads
 * back into a blank instance from CreateData.
 */
using System;
using OBBENOR;

public class CampWarRankItem : CData
{
	public CampWarRankItem()
	{
		m_qwAccountID = 0;
		// Starting the string at "" rather than null keeps it non-null for Marshal and
		// MarshalString.
		m_strAccountName = "";
		m_dwHeadImageID = 0;
		m_dwHeadFrameID = 0;
		m_wLevel = 0;
		m_wVipLevel = 0;
		m_qwDamage = 0;
	}

	//清理函数
	public override void Clear()
	{
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_dwHeadImageID = 0;
		m_dwHeadFrameID = 0;
		m_wLevel = 0;
		m_wVipLevel = 0;
		m_qwDamage = 0;
	}

	//创建对象函数
	public override CData CreateData()
	{
		return new CampWarRankItem();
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
		// The mixed widths make order matter. Swapping m_dwHeadImageID and m_wLevel here without
		// the same swap in UnMarshal would shift every later read.
		note.Marshal(m_qwAccountID);
		note.Marshal(m_strAccountName);
		note.Marshal(m_dwHeadImageID);
		note.Marshal(m_dwHeadFrameID);
		note.Marshal(m_wLevel);
		note.Marshal(m_wVipLevel);
		note.Marshal(m_qwDamage);
		return os;
	}
	//反序列化函数
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
		note.UnMarshal(ref m_qwAccountID);
		note.UnMarshal(ref m_strAccountName);
		note.UnMarshal(ref m_dwHeadImageID);
		note.UnMarshal(ref m_dwHeadFrameID);
		note.UnMarshal(ref m_wLevel);
		note.UnMarshal(ref m_wVipLevel);
		note.UnMarshal(ref m_qwDamage);
		return os;
	}

	//将当前对象序列化到字符串
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder pkStringBuilder = (CStringBuilder)sb;
		pkStringBuilder.Marshal("CampWarRankItem{");
		pkStringBuilder.Marshal("m_qwAccountID = ");
		pkStringBuilder.Marshal(m_qwAccountID);
		pkStringBuilder.Marshal(", m_strAccountName = ");
		pkStringBuilder.Marshal(m_strAccountName);
		pkStringBuilder.Marshal(", m_dwHeadImageID = ");
		pkStringBuilder.Marshal(m_dwHeadImageID);
		pkStringBuilder.Marshal(", m_dwHeadFrameID = ");
		pkStringBuilder.Marshal(m_dwHeadFrameID);
		pkStringBuilder.Marshal(", m_wLevel = ");
		pkStringBuilder.Marshal(m_wLevel);
		pkStringBuilder.Marshal(", m_wVipLevel = ");
		pkStringBuilder.Marshal(m_wVipLevel);
		pkStringBuilder.Marshal(", m_qwDamage = ");
		pkStringBuilder.Marshal(m_qwDamage);
		pkStringBuilder.Marshal("}");
		return sb;
	}

	public UInt64 m_qwAccountID;
	public string m_strAccountName;
	public UInt32 m_dwHeadImageID;
	public UInt32 m_dwHeadFrameID;
	public UInt16 m_wLevel;
	public UInt16 m_wVipLevel;
	public UInt64 m_qwDamage;
}
