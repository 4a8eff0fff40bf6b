/*
 * Carries the result of a talk-ban request: a return code, the ban target's name, and the
 * remaining and total ban counts as bytes. It has the standard CData reset, copy, encode, decode
 * and string dump.
 */
using OBBENOR;

/// <summary>
/// 禁言返回
/// </summary>
public class ForbidTalkRes : CData
{
	/// <summary>
	/// Defaults to ECRC_SUCCESS in both the constructor and Clear, so a fresh or cleared response
	/// reads as success until a code is set.
	/// </summary>
	public ECliRetCode m_eResult;
	///禁言对象
	public string m_strObjectName;
	///剩余禁言数
	public byte m_btLeftForbidTalkCount;
	///总禁言数
	public byte m_btTotalForbidTalkCount;

	/// <summary>
	/// 构造函数
	/// </summary>
	public ForbidTalkRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_strObjectName = "";				///禁言对象
		m_btLeftForbidTalkCount = 0;				///剩余禁言数
		m_btTotalForbidTalkCount = 0;				///总禁言数
	}

	/// <summary>
	/// 清除数据
	/// </summary>
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_strObjectName = "";				///禁言对象
		m_btLeftForbidTalkCount = 0;				///剩余禁言数
		m_btTotalForbidTalkCount = 0;				///总禁言数
	}
	/// <summary>
	/// 创建一个新的实例
	/// </summary>
	public override CData CreateData()
	{
		return new ForbidTalkRes();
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
		// The result code is the first value in the stream and is read back first in UnMarshal,
		// and the two byte counts follow the name.
		oos.Marshal(m_eResult);
		oos.Marshal(m_strObjectName);
		oos.Marshal(m_btLeftForbidTalkCount);
		oos.Marshal(m_btTotalForbidTalkCount);

		return os;
	}

	/// <summary>
	/// 反序列化 :OctetsStream=>自己
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_eResult);
		oos.UnMarshal(ref m_strObjectName);
		oos.UnMarshal(ref m_btLeftForbidTalkCount);
		oos.UnMarshal(ref m_btTotalForbidTalkCount);

		return os;
	}

	/// <summary>
	/// 把自己的内容整理到string builder
	/// </summary>
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("ForbidTalkRes{");
		s.Marshal("m_eResult = ");
		// The enum is written by its ToString name and the byte counts are widened to int, rather
		// than passing the raw values.
		s.Marshal(m_eResult.ToString());
		s.Marshal(", m_strObjectName = ");
		s.Marshal(m_strObjectName);
		s.Marshal(", m_btLeftForbidTalkCount = ");
		s.Marshal((int)m_btLeftForbidTalkCount);
		s.Marshal(", m_btTotalForbidTalkCount = ");
		s.Marshal((int)m_btTotalForbidTalkCount);
		s.Marshal("}");

		return sb;
	}
}
