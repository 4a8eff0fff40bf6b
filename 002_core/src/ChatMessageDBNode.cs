/*
 * Holds one stored chat entry (sender ID, name, level, icon, head frame, text and send time) and
 * converts it to and from a COctetsStream and into a readable string through the CData overrides.
 * Marshal and UnMarshal walk the seven fields in one fixed order, and that order is the binary
 * layout. Clone reuses the same pair to copy the node through a temporary stream.
 */
using OBBENOR;
using System;

/// <summary>
/// DB聊天节点信息
/// </summary>
public class ChatMessageDBNode : CData
{
	///源ID
	public UInt64 m_qwSourceID;
	///源昵称
	public string m_strSourceName;
	///角色等级
	public UInt16 m_wSourceLevel;
	///源头像Id
	public UInt32 m_dwSourceIconID;
	///文本内容
	public string m_strText;
	///发送时间
	public UInt32 m_dwTime;
	///头像框id
	public UInt32 m_dwSourceHeadFrameID;

	/// <summary>
	/// 构造函数
	/// </summary>
	public ChatMessageDBNode()
	{
		// These are the same defaults Clear assigns, so a newly built node and a cleared one hold
		// equal values, and the strings start empty rather than null.
		m_qwSourceID = 0;				///源ID
		m_strSourceName = "";				///源昵称
		m_wSourceLevel = 0;				///角色等级
		m_dwSourceIconID = 0;				///源头像Id
		m_strText = "";				///文本内容
		m_dwTime = 0;				///发送时间
		m_dwSourceHeadFrameID = 0;				///头像框id
	}

	/// <summary>
	/// 清除数据
	/// </summary>
	public override void Clear()
	{
		m_qwSourceID = 0;				///源ID
		m_strSourceName = "";				///源昵称
		m_wSourceLevel = 0;				///角色等级
		m_dwSourceIconID = 0;				///源头像Id
		m_strText = "";				///文本内容
		m_dwTime = 0;				///发送时间
		m_dwSourceHeadFrameID = 0;				///头像框id
	}
	/// <summary>
	/// 创建一个新的实例
	/// </summary>
	public override CData CreateData()
	{
		return new ChatMessageDBNode();
	}

	/// <summary>
	/// 克隆自己
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData a = CreateData();
		// Writes this node into a fresh stream and reads it straight back into the new instance
		// from CreateData, so the copy carries exactly the fields Marshal writes.
		os.Marshal( this );
		os.UnMarshal( a );
		return a;
	}

	/// <summary>
	/// 序列化 :自己=>OctetsStream
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_qwSourceID);
		oos.Marshal(m_strSourceName);
		oos.Marshal(m_wSourceLevel);
		oos.Marshal(m_dwSourceIconID);
		oos.Marshal(m_strText);
		oos.Marshal(m_dwTime);
		oos.Marshal(m_dwSourceHeadFrameID);

		return os;
	}

	/// <summary>
	/// 反序列化 :OctetsStream=>自己
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		// Reads in the same order Marshal writes. Adding, removing or reordering a field must be
		// done in both methods, or every later field is read from the wrong position.
		oos.UnMarshal(ref m_qwSourceID);
		oos.UnMarshal(ref m_strSourceName);
		oos.UnMarshal(ref m_wSourceLevel);
		oos.UnMarshal(ref m_dwSourceIconID);
		oos.UnMarshal(ref m_strText);
		oos.UnMarshal(ref m_dwTime);
		oos.UnMarshal(ref m_dwSourceHeadFrameID);

		return os;
	}

	/// <summary>
	/// 把自己的内容整理到string builder
	/// </summary>
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("ChatMessageDBNode{");
		s.Marshal("m_qwSourceID = ");
		s.Marshal(m_qwSourceID);
		s.Marshal(", m_strSourceName = ");
		s.Marshal(m_strSourceName);
		s.Marshal(", m_wSourceLevel = ");
		s.Marshal(m_wSourceLevel);
		s.Marshal(", m_dwSourceIconID = ");
		s.Marshal(m_dwSourceIconID);
		s.Marshal(", m_strText = ");
		s.Marshal(m_strText);
		s.Marshal(", m_dwTime = ");
		s.Marshal(m_dwTime);
		s.Marshal(", m_dwSourceHeadFrameID = ");
		s.Marshal(m_dwSourceHeadFrameID);
		s.Marshal("}");

		return sb;
	}
}
