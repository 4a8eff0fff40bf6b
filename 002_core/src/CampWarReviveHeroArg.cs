/*
 * Carries one UInt32 value, m_dwRoleID, which Marshal writes and UnMarshal reads as the only
 * field, so the serialized form is that single value. Clear and the constructor set it to zero,
 * and Clone copies it by writing to a new stream and reading it back.
 */
using System;
using OBBENOR;

public class CampWarReviveHeroArg : CData
{
	public CampWarReviveHeroArg()
	{
		m_dwRoleID = 0;
	}

	//清理函数
	public override void Clear()
	{
		m_dwRoleID = 0;
	}

	//创建对象函数
	public override CData CreateData()
	{
		return new CampWarReviveHeroArg();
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
		note.Marshal(m_dwRoleID);
		return os;
	}
	//反序列化函数
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
		// The field is passed by ref, so the value read lands directly in it.
		note.UnMarshal(ref m_dwRoleID);
		return os;
	}

	//将当前对象序列化到字符串
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder pkStringBuilder = (CStringBuilder)sb;
		pkStringBuilder.Marshal("CampWarReviveHeroArg{");
		pkStringBuilder.Marshal("m_dwRoleID = ");
		pkStringBuilder.Marshal(m_dwRoleID);
		pkStringBuilder.Marshal("}");
		return sb;
	}

	public UInt32 m_dwRoleID;
}
