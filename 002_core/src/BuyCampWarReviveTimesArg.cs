/*
 * Carries a request with no fields. Marshal and UnMarshal write and read nothing, Clear has
 * nothing to reset, and MarshalString emits only the type name in braces.
 */
using OBBENOR;

public class BuyCampWarReviveTimesArg : CData
{
	public BuyCampWarReviveTimesArg()
	{
	}

	//清理函数
	public override void Clear()
	{
	}

	//创建对象函数
	public override CData CreateData()
	{
		return new BuyCampWarReviveTimesArg();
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
		// The cast still runs, so a stream that is not a COctetsStream throws InvalidCastException
		// even though nothing is written.
		COctetsStream note = (COctetsStream)os;
		return os;
	}
	//反序列化函数
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
		return os;
	}

	//将当前对象序列化到字符串
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder pkStringBuilder = (CStringBuilder)sb;
		pkStringBuilder.Marshal("BuyCampWarReviveTimesArg{");
		pkStringBuilder.Marshal("}");
		return sb;
	}
}
