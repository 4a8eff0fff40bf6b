/*
 * Carries a single ECliRetCode result through a binary stream and text. The constructor and Clear
 * both set it to ECRC_SUCCESS, so a new or cleared instance reads as success until the value is
 * assigned or unmarshalled. Clone copies it by writing to a new stream and reading it back.
 */
using OBBENOR;

public class BuyCampWarReviveTimesRes : CData
{
	public BuyCampWarReviveTimesRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	//清理函数
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	//创建对象函数
	public override CData CreateData()
	{
		return new BuyCampWarReviveTimesRes();
	}

	//对象克隆函数
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pkNew = CreateData();
		os.Marshal(this);
		os.UnMarshal(pkNew);
		return pkNew;
	}
	//序列化函数
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
		note.Marshal(m_eResult);
		return os;
	}
	//反序列化函数
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
		note.UnMarshal(ref m_eResult);
		return os;
	}

	//将当前对象序列化到字符串
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder pkStringBuilder = (CStringBuilder)sb;
		pkStringBuilder.Marshal("BuyCampWarReviveTimesRes{");
		pkStringBuilder.Marshal("m_eResult = ");
		// ToString on the enum prints the member name, or the number when the value matches no
		// named member.
		pkStringBuilder.Marshal(m_eResult.ToString());
		pkStringBuilder.Marshal("}");
		return sb;
	}

	public ECliRetCode m_eResult;
}
