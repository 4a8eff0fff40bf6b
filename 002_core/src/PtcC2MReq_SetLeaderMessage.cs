/*
 * Carries one text message as protocol 439, a client request whose only payload is that string.
 * Marshal and UnMarshal move the string through a COctetsStream. Clone reuses those two methods to
 * copy the object, and MarshalString renders it for printing.
 */
using System;
using OBBENOR;
#pragma warning disable CS0219

// Create The Protocol: Ptc File PtcC2MReq_SetLeaderMessage

// Ptc ID: 439
// Ptc Type: C2MReq
public class PtcC2MReq_SetLeaderMessage : CProtocol
{
	/// <summary>
	/// Passed to the base constructor, so every instance carries 439 as its protocol type.
	/// </summary>
	public const uint PROTOCOL_TYPE = 439;

	// Ptc变量
	public string m_strMessage;

	// 构造函数
	public PtcC2MReq_SetLeaderMessage() : base(PROTOCOL_TYPE)
	{
		m_strMessage = "";
	}

	// 用来打印协议名字
	public override string GetName()
	{
		return "PtcC2MReq_SetLeaderMessage";
	}

	// 获取协议等级
	public override ushort GetProfileLevel()
	{
		// Returns a fixed level of 3 that does not depend on the message content.
		var eRet = (ushort)(3);
		return eRet;
	}

	public override void Clear()
	{
			m_strMessage = "";
	}

	public override bool IsCanCache()
	{
		return true;
	}

	// 创建一个数据参数类
	public override CData CreateData() 
	{
		return new PtcC2MReq_SetLeaderMessage();
	}

	// 克隆，把自己序列化，然后再反序列化成另一个对象返回
	public override CData Clone() 
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		// Clone makes a round trip through a fresh stream: this object writes m_strMessage, then
		// the blank instance from CreateData reads it back. The copy therefore holds only what
		// Marshal writes.
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}


	// 序列化
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		{// Marshal_Check_Block_8
			o.Marshal(m_strMessage);
		}// Marshal_Check_Block_8
		return os;
	}
	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		{// UnMarshal_Check_Block_2
			// Reads the string from the same position Marshal wrote it, so a new field must be
			// added to both methods in the same place.
			o.UnMarshal(ref m_strMessage);
		}// UnMarshal_Check_Block_2
		return os;
	}
	// 打印函数。
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("PtcC2MReq_SetLeaderMessage{");
        o.Marshal("m_strMessage = ");
        o.Marshal(m_strMessage);
        o.Marshal("}");
		return sb;
	}
}
