/*
 * Carries one 64-bit target member ID, 0UL by default and after Clear. Marshal writes the ID and
 * UnMarshal reads it from the same position. Clone copies the object through a fresh stream, and
 * MarshalString prints the ID as a number.
 */
using OBBENOR;
#pragma warning disable CS0219

public class TransferGuildLeaderArg : CData
{
	// 成员变量
	public ulong m_qwTargetID = 0UL; // 目标成员ID

	// 构造函数
	public TransferGuildLeaderArg()
	{
	}

	public override void Clear()
	{
			m_qwTargetID = 0UL;
	}

	// 创建该类对象
	public override CData CreateData() 
	{
		return new TransferGuildLeaderArg();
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
		o.Marshal(m_qwTargetID);
		return os;
	}

	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// Reads the ID through ref into the field, replacing the 0UL default with the value from
		// the stream.
		o.UnMarshal(ref m_qwTargetID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("TransferGuildLeaderArg{");
		o.Marshal("m_qwTargetID = ");
		o.Marshal(m_qwTargetID);
		o.Marshal("}");
		return sb;
	}
}
