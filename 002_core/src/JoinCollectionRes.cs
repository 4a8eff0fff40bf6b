/*
 * Wraps one ECliRetCode result as a CData. Marshal and UnMarshal pass it through a COctetsStream,
 * and Clone copies it by writing and re-reading it.
 */
using OBBENOR;


public class JoinCollectionRes : CData
{
	/// <summary>
	/// ECRC_SUCCESS is both the starting value and the cleared value, so an unfilled result reads
	/// as success. MarshalString prints the enum by name.
	/// </summary>
	public ECliRetCode m_eResult;
	
	public JoinCollectionRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData()
	{ 
		return new JoinCollectionRes();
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



	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		sb.Marshal("JoinCollectionRes{");
		sb.Marshal("m_eResult = ");
		sb.Marshal(m_eResult.ToString());
		sb.Marshal("}");
		return sb;
	}
}
