/*
 * Carries one UInt16 field, m_wPosition, through binary serialization, cloning and text. Zero is
 * both the constructor and Clear value, so a cleared instance cannot be told apart from one sent
 * with position 0.
 */
using System;
using OBBENOR;

public class TakeGuildBossRewardArg : CData
{
	public TakeGuildBossRewardArg()
	{
		m_wPosition = 0;
	}

	//清理函数
	public override void Clear()
	{
		m_wPosition = 0;
	}

	//创建对象函数
	public override CData CreateData()
	{
		return new TakeGuildBossRewardArg();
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
		// UnMarshal must read a UInt16 too. Changing the field width on only one side puts the
		// stream out of step.
		note.Marshal(m_wPosition);
		return os;
	}
	//反序列化函数
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
		note.UnMarshal(ref m_wPosition);
		return os;
	}

	//将当前对象序列化到字符串
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder pkStringBuilder = (CStringBuilder)sb;
		pkStringBuilder.Marshal("TakeGuildBossRewardArg{");
		pkStringBuilder.Marshal("m_wPosition = ");
		pkStringBuilder.Marshal(m_wPosition);
		pkStringBuilder.Marshal("}");
		return sb;
	}

	public UInt16 m_wPosition;
};
