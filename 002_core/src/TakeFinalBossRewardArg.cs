/*
 * Describes a request that has no fields. The binary form is empty, Clear has nothing to reset,
 * Clone yields a fresh blank instance, and MarshalString writes only the type name in braces.
 */
using OBBENOR;

public class TakeFinalBossRewardArg : CData
{
	public TakeFinalBossRewardArg()
	{
	}

	//清理函数
	public override void Clear()
	{
	}

	//创建对象函数
	public override CData CreateData()
	{
		return new TakeFinalBossRewardArg();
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
		return os;
	}
	//反序列化函数
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		// Nothing is read, so the stream is not touched. The cast still throws
		// InvalidCastException for a stream that is not a COctetsStream.
		COctetsStream note = (COctetsStream)os;
		return os;
	}

	//将当前对象序列化到字符串
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder pkStringBuilder = (CStringBuilder)sb;
		pkStringBuilder.Marshal("TakeFinalBossRewardArg{");
		pkStringBuilder.Marshal("}");
		return sb;
	}
}
