/*
 * Carries one ECliRetCode result as a CData. Marshal and UnMarshal move just that enum through the
 * stream, and MarshalString shows it by its ToString name.
 */
using OBBENOR;



public class InviteCollectionMemberRes : CData
{
	/// <summary>
	/// Defaults to ECRC_SUCCESS both on construction and after Clear, so an instance never filled
	/// by UnMarshal reports success.
	/// </summary>
	public ECliRetCode m_eResult;

	public InviteCollectionMemberRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData()
	{ 
		return new InviteCollectionMemberRes();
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
		sb.Marshal("InviteCollectionMemberRes{");
		sb.Marshal("m_eResult = ");
		sb.Marshal(m_eResult.ToString());
		sb.Marshal("}");
		return sb;
	}
}
