/*
 * Carries one unsigned 32-bit progress value, zero by default and after Clear. Marshal and
 * UnMarshal move it as a single field. Clone copies the object by writing it to a new stream and
 * reading that into a fresh instance, and MarshalString prints the value as a number.
 */
using OBBENOR;
#pragma warning disable CS0219

public class TakeGuildConstructRewardArg : CData
{
	// 成员变量
	public uint m_dwRelativeProgress = 0; // 相对进度值

	// 构造函数
	public TakeGuildConstructRewardArg()
	{
	}

	public override void Clear()
	{
			m_dwRelativeProgress = 0;
	}

	// 创建该类对象
	public override CData CreateData() 
	{
		return new TakeGuildConstructRewardArg();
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
		o.Marshal(m_dwRelativeProgress);
		return os;
	}

	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwRelativeProgress);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("TakeGuildConstructRewardArg{");
		o.Marshal("m_dwRelativeProgress = ");
		o.Marshal(m_dwRelativeProgress);
		o.Marshal("}");
		return sb;
	}
}
