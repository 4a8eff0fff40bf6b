/*
 * Carries a single ulong group id as a CData. Marshal, UnMarshal and Clone each handle only
 * m_qwGroupID.
 */
using OBBENOR;



public class JoinGroupArg : CData
{
	/// <summary>
	/// 0 is both the constructed value and the cleared value.
	/// </summary>
	public ulong m_qwGroupID;
	
	public JoinGroupArg()
	{
		m_qwGroupID = 0;
	}

	public override void Clear()
	{
		m_qwGroupID = 0;
	}

	public override CData CreateData()
	{ 
		return new JoinGroupArg();
	}
	/// <summary>
	/// The copy goes through a new stream, so the clone's field is set by UnMarshal rather than by
	/// direct assignment.
	/// </summary>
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
		oos.Marshal(m_qwGroupID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_qwGroupID);
		return os;
	}



	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		sb.Marshal("JoinGroupArg{");
		sb.Marshal("m_qwGroupID = ");
		sb.Marshal(m_qwGroupID);
		sb.Marshal("}");
		return sb;
	}
}
