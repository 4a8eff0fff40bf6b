/*
 * Holds one chat record with a sender side (ID, name, level, VIP level, icon, head frame), a
 * target side (ID, name, icon, head frame), the text and the send time. It supports the CData
 * cycle of reset, copy, binary encode and decode, and text dump. Marshal and UnMarshal share a
 * twelve-field order that defines the stream layout. Clone round-trips through a temporary
 * COctetsStream using that order.
 */
using OBBENOR;
using System;

/// <summary>
/// 聊天内容记录
/// </summary>
public class ChatMessageData : CData
{
	///源ID
	public UInt64 m_qwSourceID;
	///源昵称
	public string m_strSourceName;
	///角色等级
	public UInt16 m_wSourceLevel;
	///源VIP等级
	public byte m_btSourceVipLevel;
	///源头像Id
	public UInt32 m_dwSourceIconID;
	///目标ID
	public UInt64 m_qwTargetID;
	///目标昵称
	public string m_strTargetName;
	///目标头像Id
	public UInt32 m_dwTargetIconID;
	///文本内容
	public string m_strText;
	///发送时间
	public UInt32 m_dwTime;
	///头像框id
	public UInt32 m_dwSourceHeadFrameID;
	///接收方头像框id
	public UInt32 m_dwTargetHeadFrameID;

	/// <summary>
	/// 构造函数
	/// </summary>
	public ChatMessageData()
	{
		// Every field here gets the same value Clear assigns, so keep the two lists identical when
		// adding fields.
		m_qwSourceID = 0;				///源ID
		m_strSourceName = "";				///源昵称
		m_wSourceLevel = 0;				///角色等级
		m_btSourceVipLevel = 0;				///源VIP等级
		m_dwSourceIconID = 0;				///源头像Id
		m_qwTargetID = 0;				///目标ID
		m_strTargetName = "";				///目标昵称
		m_dwTargetIconID = 0;				///目标头像Id
		m_strText = "";				///文本内容
		m_dwTime = 0;				///发送时间
		m_dwSourceHeadFrameID = 0;				///头像框id
		m_dwTargetHeadFrameID = 0;				///接收方头像框id
	}

	/// <summary>
	/// 清除数据
	/// </summary>
	public override void Clear()
	{
		m_qwSourceID = 0;				///源ID
		m_strSourceName = "";				///源昵称
		m_wSourceLevel = 0;				///角色等级
		m_btSourceVipLevel = 0;				///源VIP等级
		m_dwSourceIconID = 0;				///源头像Id
		m_qwTargetID = 0;				///目标ID
		m_strTargetName = "";				///目标昵称
		m_dwTargetIconID = 0;				///目标头像Id
		m_strText = "";				///文本内容
		m_dwTime = 0;				///发送时间
		m_dwSourceHeadFrameID = 0;				///头像框id
		m_dwTargetHeadFrameID = 0;				///接收方头像框id
	}
	/// <summary>
	/// 创建一个新的实例
	/// </summary>
	public override CData CreateData()
	{
		return new ChatMessageData();
	}

	/// <summary>
	/// 克隆自己
	/// </summary>
	public override CData Clone()
	{
		// The temporary stream exists only for this copy. The result depends on Marshal and
		// UnMarshal covering every field, so a field left out of them comes back at its
		// constructor default.
		COctetsStream os = new COctetsStream();
		CData a = CreateData();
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
		// The one-byte VIP level sits between the level and the icon ID, and its position must
		// match the read in UnMarshal.
		oos.Marshal(m_btSourceVipLevel);
		oos.Marshal(m_dwSourceIconID);
		oos.Marshal(m_qwTargetID);
		oos.Marshal(m_strTargetName);
		oos.Marshal(m_dwTargetIconID);
		oos.Marshal(m_strText);
		oos.Marshal(m_dwTime);
		oos.Marshal(m_dwSourceHeadFrameID);
		oos.Marshal(m_dwTargetHeadFrameID);

		return os;
	}

	/// <summary>
	/// 反序列化 :OctetsStream=>自己
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		// Mirrors Marshal field by field: the source block first, then the target block, then the
		// text, the time and the two head-frame IDs.
		oos.UnMarshal(ref m_qwSourceID);
		oos.UnMarshal(ref m_strSourceName);
		oos.UnMarshal(ref m_wSourceLevel);
		oos.UnMarshal(ref m_btSourceVipLevel);
		oos.UnMarshal(ref m_dwSourceIconID);
		oos.UnMarshal(ref m_qwTargetID);
		oos.UnMarshal(ref m_strTargetName);
		oos.UnMarshal(ref m_dwTargetIconID);
		oos.UnMarshal(ref m_strText);
		oos.UnMarshal(ref m_dwTime);
		oos.UnMarshal(ref m_dwSourceHeadFrameID);
		oos.UnMarshal(ref m_dwTargetHeadFrameID);

		return os;
	}

	/// <summary>
	/// 把自己的内容整理到string builder
	/// </summary>
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("ChatMessageData{");
		s.Marshal("m_qwSourceID = ");
		s.Marshal(m_qwSourceID);
		s.Marshal(", m_strSourceName = ");
		s.Marshal(m_strSourceName);
		s.Marshal(", m_wSourceLevel = ");
		s.Marshal(m_wSourceLevel);
		s.Marshal(", m_btSourceVipLevel = ");
		// The byte VIP level is widened to int before it goes to the builder, while the wider ID
		// and icon fields are passed as they are.
		s.Marshal((int)m_btSourceVipLevel);
		s.Marshal(", m_dwSourceIconID = ");
		s.Marshal(m_dwSourceIconID);
		s.Marshal(", m_qwTargetID = ");
		s.Marshal(m_qwTargetID);
		s.Marshal(", m_strTargetName = ");
		s.Marshal(m_strTargetName);
		s.Marshal(", m_dwTargetIconID = ");
		s.Marshal(m_dwTargetIconID);
		s.Marshal(", m_strText = ");
		s.Marshal(m_strText);
		s.Marshal(", m_dwTime = ");
		s.Marshal(m_dwTime);
		s.Marshal(", m_dwSourceHeadFrameID = ");
		s.Marshal(m_dwSourceHeadFrameID);
		s.Marshal(", m_dwTargetHeadFrameID = ");
		s.Marshal(m_dwTargetHeadFrameID);
		s.Marshal("}");

		return sb;
	}
}
