using OBBENOR;
#pragma warning disable CS0219

/// <summary>
/// A reply pairing an ECliRetCode with a nested BattleDropInfo, written and read in that order. The
/// nested object is created once with the instance and then reused: Clear resets it in place, and
/// UnMarshal fills it in place. Clone copies both fields through a fresh stream.
/// </summary>
public class TakeGuildConstructRewardRes : CData
{
	// 成员变量
	 public ECliRetCode m_eResult = ECliRetCode.ECRC_SUCCESS; // 错误码
	public BattleDropInfo m_oDropInfo = new BattleDropInfo(); // 获得物品信息

	// 构造函数
	public TakeGuildConstructRewardRes()
	{
	}

	public override void Clear()
	{
			m_eResult = ECliRetCode.ECRC_SUCCESS;
			// Resets the existing BattleDropInfo instead of replacing it, so any outside reference
			// to m_oDropInfo still sees the cleared object.
			m_oDropInfo.Clear();
	}

	// 创建该类对象
	public override CData CreateData() 
	{
		return new TakeGuildConstructRewardRes();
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
		o.Marshal(m_eResult);
		o.Marshal(m_oDropInfo);
		return os;
	}

	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_eResult);
		// The object is passed without ref, so the stream cannot swap in a new instance and must
		// fill the existing m_oDropInfo; this is why m_oDropInfo must not be null here.
		o.UnMarshal(m_oDropInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("TakeGuildConstructRewardRes{");
		o.Marshal("m_eResult = ");
		o.Marshal(m_eResult.ToString());
		o.Marshal(", m_oDropInfo = ");
		o.Marshal(m_oDropInfo);
		o.Marshal("}");
		return sb;
	}
}
