/*
 * Holds one string argument, a new guild name, and serializes it through a COctetsStream. Unlike
 * the Ptc classes it is a plain CData with no protocol ID. Clone writes the instance to a new
 * stream and reads it into a new object.
 */
using OBBENOR;
#pragma warning disable CS0219

public class RenameGuildArg : CData
{
	// 成员变量
	public string m_strNewName = ""; // 帮派新名字

	// 构造函数
	public RenameGuildArg()
	{
	}

	public override void Clear()
	{
			// Resets to the same empty string as the field initializer, so a cleared instance
			// matches a new one.
			m_strNewName = "";
	}

	// 创建该类对象
	public override CData CreateData() 
	{
		return new RenameGuildArg();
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
		o.Marshal(m_strNewName);
		return os;
	}

	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_strNewName);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("RenameGuildArg{");
		o.Marshal("m_strNewName = ");
		o.Marshal(m_strNewName);
		o.Marshal("}");
		return sb;
	}
}
