/*
 * A reply record whose one field is an ECliRetCode that starts as ECRC_SUCCESS and is reset to it.
 * The field is written and read as a single value. Clone copies the object by a round trip through
 * a new COctetsStream, and MarshalString prints the code by its enum name.
 */
using OBBENOR;
#pragma warning disable CS0219

public class SendMailToMemberRes : CData
{
	// 成员变量
	 public ECliRetCode m_eResult = ECliRetCode.ECRC_SUCCESS; // 错误码

	// 构造函数
	public SendMailToMemberRes()
	{
	}

	public override void Clear()
	{
			// Clear restores success instead of keeping the last error, so a reused instance
			// reports success until a code is set again.
			m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	// 创建该类对象
	public override CData CreateData() 
	{
		return new SendMailToMemberRes();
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
		o.Marshal(m_eResult);
		return os;
	}

	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("SendMailToMemberRes{");
		o.Marshal("m_eResult = ");
		o.Marshal(m_eResult.ToString());
		o.Marshal("}");
		return sb;
	}
}
