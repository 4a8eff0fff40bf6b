/*
 * Single-field notice that carries one chat channel and encodes just that value. It reports itself
 * as cacheable and has profile level 0.
 */
using OBBENOR;
using System;

/// <summary>
/// 标记聊天记录已读
/// </summary>
public class PtcC2MNtf_ChatMsgRead : CProtocol
{
	/// <summary>
	/// Matches the 187 passed to the base constructor, so the two must be changed together.
	/// </summary>
	public new const UInt32 PROTOCOL_TYPE = 187;

	///频道
	public EChatChannel m_eChannel;

	/// <summary>
	/// 构造函数
	/// </summary>
	public PtcC2MNtf_ChatMsgRead() : base(187)
	{
		// CC_WORLD is the default in both the constructor and Clear, so an unset message names
		// that channel rather than none.
		m_eChannel = EChatChannel.CC_WORLD;				///频道
	}
	public override string GetName()
	{
		return "PtcC2MNtf_ChatMsgRead";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	/// <summary>
	/// 清除数据
	/// </summary>
	public override void Clear()
	{
		m_eChannel = EChatChannel.CC_WORLD;				///频道
	}
	public override bool IsCanCache()
	{
		return true;
	}
	/// <summary>
	/// 创建一个新的实例
	/// </summary>
	public override CData CreateData()
	{
		return new PtcC2MNtf_ChatMsgRead();
	}

	/// <summary>
	/// 克隆自己
	/// </summary>
	public override CData Clone()
	{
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
		oos.Marshal(m_eChannel);

		return os;
	}

	/// <summary>
	/// 反序列化 :OctetsStream=>自己
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_eChannel);

		return os;
	}

	/// <summary>
	/// 把自己的内容整理到string builder
	/// </summary>
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PtcC2MNtf_ChatMsgRead{");
		s.Marshal("m_eChannel = ");
		// The channel is dumped by its enum name through ToString, not by its numeric value.
		s.Marshal(m_eChannel.ToString());
		s.Marshal("}");

		return sb;
	}
}
