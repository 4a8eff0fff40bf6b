/*
 * A reply carrying an ECliRetCode result and a ushort map ID, written and read in that order.
 * Their defaults are ECRC_SUCCESS and 0, and Clear restores both. Clone copies the object through
 * a fresh stream.
 */
using OBBENOR;
#pragma warning disable CS0219

public class SingleChallengeRes : CData
{
	// 成员变量
	 public ECliRetCode m_eResult = ECliRetCode.ECRC_SUCCESS; // 错误码
	/// <summary>
	/// As a ushort, a map ID ranges from 0 to 65535.
	/// </summary>
	public ushort m_wMapID = 0; // 副本ID

	// 构造函数
	public SingleChallengeRes()
	{
	}

	public override void Clear()
	{
			m_eResult = ECliRetCode.ECRC_SUCCESS;
			m_wMapID = 0;
	}

	// 创建该类对象
	public override CData CreateData() 
	{
		return new SingleChallengeRes();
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
		o.Marshal(m_wMapID);
		return os;
	}

	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// The result must be read before the map ID to match Marshal. Reading them the other way
		// round would mix the two values' bytes.
		o.UnMarshal(ref m_eResult);
		o.UnMarshal(ref m_wMapID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("SingleChallengeRes{");
		o.Marshal("m_eResult = ");
		o.Marshal(m_eResult.ToString());
		o.Marshal(", m_wMapID = ");
		o.Marshal(m_wMapID);
		o.Marshal("}");
		return sb;
	}
}
