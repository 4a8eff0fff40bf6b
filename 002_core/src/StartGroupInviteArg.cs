/*
 * Carries one 64-bit invitee ID, zero by default and after Clear. Marshal writes the ID and
 * UnMarshal reads it back from the same position. Clone copies the object through a fresh stream,
 * and MarshalString prints the ID as a number.
 */
using OBBENOR;
#pragma warning disable CS0219

public class StartGroupInviteArg : CData
{
	// 成员变量
	public ulong m_qwInviteeID = 0UL; // 邀请好友ID

	// 构造函数
	public StartGroupInviteArg()
	{
	}

	public override void Clear()
	{
			// Clear restores 0UL, the same value as the field initializer, so a reused instance
			// matches a new one.
			m_qwInviteeID = 0UL;
	}

	// 创建该类对象
	public override CData CreateData() 
	{
		return new StartGroupInviteArg();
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
		o.Marshal(m_qwInviteeID);
		return os;
	}

	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_qwInviteeID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("StartGroupInviteArg{");
		o.Marshal("m_qwInviteeID = ");
		o.Marshal(m_qwInviteeID);
		o.Marshal("}");
		return sb;
	}
}
