/*
 * Holds a unique collection id, m_qwCollectionID, as a one-field CData. That id is the only value
 * written by Marshal, read by UnMarshal and copied by Clone's stream round trip.
 */
using OBBENOR;



public class JoinCollectionArg : CData
{
	/// <summary>
	/// 收集品唯一ID
	/// </summary>
	public ulong m_qwCollectionID;
	
	/// <summary>
	/// Starts at 0, and Clear resets it to 0, so a fresh argument and a cleared one serialize
	/// identically.
	/// </summary>
	public JoinCollectionArg()
	{
		m_qwCollectionID = 0;
	}

	public override void Clear()
	{
		m_qwCollectionID = 0;
	}

	public override CData CreateData()
	{ 
		return new JoinCollectionArg();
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
		oos.Marshal(m_qwCollectionID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_qwCollectionID);
		return os;
	}



	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		sb.Marshal("JoinCollectionArg{");
		sb.Marshal("m_qwCollectionID = ");
		sb.Marshal(m_qwCollectionID);
		sb.Marshal("}");
		return sb;
	}
}
