/*
 * General reply holding only a result code; it serializes that one enum and copies itself through
 * a temporary stream.
 */
using OBBENOR;

/******************
*通用结果消息
******************/
public class WeaponResultRes : CData
{
	public WeaponResultRes()
	{
		// Success is the default, so a new or cleared reply reads as success until another code is
		// set.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData()
	{
		return new WeaponResultRes();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData rhs = CreateData();

		os.Marshal(this);
		os.UnMarshal(rhs);

		return rhs;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("WeaponResultRes{");
		// ToString prints the enum member's name, or its number if the value is not a defined
		// member.
		o.Marshal("m_eResult = "); o.Marshal(m_eResult.ToString());
		o.Marshal("}");
		return sb;
	}

	//0, 返回结果
	public ECliRetCode	m_eResult;
}
