/*
 * Wraps one ECliRetCode result as a CData that is serialized, deserialized, cloned and printed as
 * just that one field.
 */
using OBBENOR;


public class JoinGroupRes : CData
{
	/// <summary>
	/// The constructor and Clear both set ECRC_SUCCESS, so a result that was never unmarshaled
	/// reports success.
	/// </summary>
	public ECliRetCode m_eResult;
	
	public JoinGroupRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData()
	{ 
		return new JoinGroupRes();
	}
	public override CData Clone()
	{
		COctetsStream oos = new COctetsStream();
		CData ret = this.CreateData();
		oos.Marshal(this);
		oos.UnMarshal(ret);
		return ret;
	}



	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_eResult);
		return os;
	}



	/// <summary>
	/// The enum is printed through ToString, which gives its name rather than its number.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		sb.Marshal("JoinGroupRes{");
		sb.Marshal("m_eResult = ");
		sb.Marshal(m_eResult.ToString());
		sb.Marshal("}");
		return sb;
	}
}
