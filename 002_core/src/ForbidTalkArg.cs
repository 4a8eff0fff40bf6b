using OBBENOR;
using System;

/// <summary>
/// 禁言请求
/// </summary>
public class ForbidTalkArg : CData
{
	///禁言对象ID
	public UInt64 m_qwObjectID;

	/// <summary>
	/// 构造函数
	/// </summary>
	public ForbidTalkArg()
	{
		// Zero is the default target ID whenever no player has been set.
		m_qwObjectID = 0;				///禁言对象ID
	}

	/// <summary>
	/// 清除数据
	/// </summary>
	public override void Clear()
	{
		m_qwObjectID = 0;				///禁言对象ID
	}
	/// <summary>
	/// 创建一个新的实例
	/// </summary>
	public override CData CreateData()
	{
		return new ForbidTalkArg();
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
		// The payload is a single unsigned 64-bit ID, so the message carries nothing else.
		oos.Marshal(m_qwObjectID);

		return os;
	}

	/// <summary>
	/// 反序列化 :OctetsStream=>自己
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_qwObjectID);

		return os;
	}

	/// <summary>
	/// 把自己的内容整理到string builder
	/// </summary>
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("ForbidTalkArg{");
		s.Marshal("m_qwObjectID = ");
		s.Marshal(m_qwObjectID);
		s.Marshal("}");

		return sb;
	}
}
