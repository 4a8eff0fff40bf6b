/*
 * An argument with no fields. Marshal, UnMarshal and Clear do nothing beyond casting, so the
 * serialized body is empty and Clone returns a new blank instance. MarshalString prints only the
 * class name and braces.
 */
using OBBENOR;
#pragma warning disable CS0219

public class SingleChallengeArg : CData
{
	// 构造函数
	public SingleChallengeArg()
	{
	}

	public override void Clear()
	{
	}

	// 创建该类对象
	public override CData CreateData() 
	{
		return new SingleChallengeArg();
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
		// The cast throws if the stream is not a COctetsStream, even though nothing is written.
		COctetsStream o = (COctetsStream)os;
		return os;
	}

	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("SingleChallengeArg{");
		o.Marshal("}");
		return sb;
	}
}
