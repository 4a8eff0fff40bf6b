/*
 * A reply record that holds one ECliRetCode, set to ECRC_SUCCESS by both the initializer and
 * Clear. Marshal and UnMarshal carry the code as a single value. Clone copies the object through a
 * new stream, and MarshalString prints the code's enum name.
 */
using OBBENOR;
#pragma warning disable CS0219

public class SetDefendHeroRes : CData
{
	// 成员变量
	 public ECliRetCode m_eResult = ECliRetCode.ECRC_SUCCESS; // 错误码

	// 构造函数
	public SetDefendHeroRes()
	{
	}

	public override void Clear()
	{
			m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	// 创建该类对象
	public override CData CreateData() 
	{
		return new SetDefendHeroRes();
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
		return os;
	}

	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// Fills m_eResult in place through ref, overwriting whatever code the instance held
		// before.
		o.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("SetDefendHeroRes{");
		o.Marshal("m_eResult = ");
		o.Marshal(m_eResult.ToString());
		o.Marshal("}");
		return sb;
	}
}
