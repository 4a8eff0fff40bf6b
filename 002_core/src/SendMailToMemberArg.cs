/*
 * Carries a mail title and body as two strings, both empty by default and after Clear. Marshal
 * writes the title and then the content, and UnMarshal reads them in that order. Clone copies the
 * object by running both methods over a fresh stream.
 */
using OBBENOR;
#pragma warning disable CS0219

public class SendMailToMemberArg : CData
{
	// 成员变量
	public string m_strTitle = ""; // 邮箱标题
	public string m_strContent = ""; // 邮箱内容

	// 构造函数
	public SendMailToMemberArg()
	{
	}

	public override void Clear()
	{
			m_strTitle = "";
			m_strContent = "";
	}

	// 创建该类对象
	public override CData CreateData() 
	{
		return new SendMailToMemberArg();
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
		o.Marshal(m_strTitle);
		o.Marshal(m_strContent);
		return os;
	}

	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// The read order mirrors Marshal. Swapping these two lines would put the title into
		// m_strContent and the content into m_strTitle.
		o.UnMarshal(ref m_strTitle);
		o.UnMarshal(ref m_strContent);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("SendMailToMemberArg{");
		o.Marshal("m_strTitle = ");
		o.Marshal(m_strTitle);
		o.Marshal(", m_strContent = ");
		o.Marshal(m_strContent);
		o.Marshal("}");
		return sb;
	}
}
