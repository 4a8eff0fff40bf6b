using OBBENOR;

/// <summary>
/// One row of the per-VIP limit that pairs a VIP level with the number of mutes allowed at that
/// level; both values are bytes, so each ranges from 0 to 255.
/// </summary>
public class ForbidTalkCfg : CData
{
	///vip等级
	public byte m_btVipLevel;
	///禁言次数
	public byte m_btForbidCount;

	/// <summary>
	/// 构造函数
	/// </summary>
	public ForbidTalkCfg()
	{
		m_btVipLevel = 0;				///vip等级
		m_btForbidCount = 0;				///禁言次数
	}

	/// <summary>
	/// 清除数据
	/// </summary>
	public override void Clear()
	{
		m_btVipLevel = 0;				///vip等级
		m_btForbidCount = 0;				///禁言次数
	}
	/// <summary>
	/// 创建一个新的实例
	/// </summary>
	public override CData CreateData()
	{
		return new ForbidTalkCfg();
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
		// The VIP level is written before the count, and UnMarshal reads them in that same order.
		oos.Marshal(m_btVipLevel);
		oos.Marshal(m_btForbidCount);

		return os;
	}

	/// <summary>
	/// 反序列化 :OctetsStream=>自己
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_btVipLevel);
		oos.UnMarshal(ref m_btForbidCount);

		return os;
	}

	/// <summary>
	/// 把自己的内容整理到string builder
	/// </summary>
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("ForbidTalkCfg{");
		s.Marshal("m_btVipLevel = ");
		// Both bytes are cast to int so the printout shows them as numbers.
		s.Marshal((int)m_btVipLevel);
		s.Marshal(", m_btForbidCount = ");
		s.Marshal((int)m_btForbidCount);
		s.Marshal("}");

		return sb;
	}
}
