/*
 * An argument with no fields, so its serialized body is empty. Marshal, UnMarshal and Clear only
 * cast or do nothing, and Clone returns a fresh blank instance. MarshalString prints just the name
 * and braces.
 */
using OBBENOR;
#pragma warning disable CS0219

public class StartDefendInviteArg : CData
{
	// 构造函数
	public StartDefendInviteArg()
	{
	}

	public override void Clear()
	{
	}

	// 创建该类对象
	public override CData CreateData() 
	{
		return new StartDefendInviteArg();
	}

	// 克隆
	public override CData Clone() 
	{
		COctetsStream os = new COctetsStream();
		CData targetData = CreateData();
		os.Marshal(this);
		os.UnMarshal(targetData);
		return targetData;
	}

	// 序列化
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		return os;
	}

	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// The cast still requires a COctetsStream and throws for any other IOctetsStream, although
		// nothing is read.
		COctetsStream o = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("StartDefendInviteArg{");
		o.Marshal("}");
		return sb;
	}
}
