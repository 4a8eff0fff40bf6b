/*
 * Message that carries one chat entry: a channel, text, voice bytes with a separate length field,
 * and a target ID. It is encoded and decoded through COctetsStream like the other CData types.
 */
using OBBENOR;
using System;
using System.Collections.Generic;

/// <summary>
/// 发送聊天内容
/// </summary>
public class PtcC2GReq_Chat : CProtocol
{
	/// <summary>
	/// The constant and the value passed to base must stay equal, and both are 916 here.
	/// </summary>
	public new const UInt32 PROTOCOL_TYPE = 916;

	///频道
	public EChatChannel m_eChannel;
	///文本内容
	public string m_strText;
	///音频数据
	public List<byte> m_oVoice;
	///音频文件长度
	public UInt32 m_dwVoiceLength;
	///目标ID
	public UInt64 m_qwTargetID;

	/// <summary>
	/// 构造函数
	/// </summary>
	public PtcC2GReq_Chat() : base(916)
	{
		m_eChannel = EChatChannel.CC_WORLD;				///频道
		m_strText = "";				///文本内容
		// The voice list is allocated once here. Clear empties it in place and UnMarshal fills
		// this same instance, so it must not be set to null.
		m_oVoice = new List<byte>();				///音频数据
		m_dwVoiceLength = 0;				///音频文件长度
		m_qwTargetID = 0;				///目标ID
	}
	public override string GetName()
	{
		return "PtcC2GReq_Chat";
	}
	public override UInt16 GetProfileLevel()
	{
		return 3;
	}
	/// <summary>
	/// 清除数据
	/// </summary>
	public override void Clear()
	{
		m_eChannel = EChatChannel.CC_WORLD;				///频道
		m_strText = "";				///文本内容
		m_oVoice.Clear();				///音频数据
		m_dwVoiceLength = 0;				///音频文件长度
		m_qwTargetID = 0;				///目标ID
	}
	/// <summary>
	/// 创建一个新的实例
	/// </summary>
	public override CData CreateData()
	{
		return new PtcC2GReq_Chat();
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
		oos.Marshal(m_strText);
		oos.Marshal(m_oVoice);
		// The voice length is written as its own field and is never computed from m_oVoice.Count
		// anywhere in this class.
		oos.Marshal(m_dwVoiceLength);
		oos.Marshal(m_qwTargetID);

		return os;
	}

	/// <summary>
	/// 反序列化 :OctetsStream=>自己
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_eChannel);
		oos.UnMarshal(ref m_strText);
		// Unlike the other fields, the list is passed without ref, so decoding goes into the
		// existing list object instead of replacing it.
		oos.UnMarshal(m_oVoice);
		oos.UnMarshal(ref m_dwVoiceLength);
		oos.UnMarshal(ref m_qwTargetID);

		return os;
	}

	/// <summary>
	/// 把自己的内容整理到string builder
	/// </summary>
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PtcC2GReq_Chat{");
		s.Marshal("m_eChannel = ");
		s.Marshal(m_eChannel.ToString());
		s.Marshal(", m_strText = ");
		s.Marshal(m_strText);
		s.Marshal(", m_oVoice = ");
		s.Marshal(m_oVoice);
		s.Marshal(", m_dwVoiceLength = ");
		s.Marshal(m_dwVoiceLength);
		s.Marshal(", m_qwTargetID = ");
		s.Marshal(m_qwTargetID);
		s.Marshal("}");

		return sb;
	}
}
