/*
 * Carries one ECliRetCode result, which is ECRC_SUCCESS after construction and after Clear, and
 * serializes that single field through COctetsStream.
 */
using OBBENOR;

public class BanHeroRes : CData
{
	public ECliRetCode m_eResult;

	public BanHeroRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData()
	{
		return new BanHeroRes();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData retV = CreateData();
		os.Marshal(this);
		os.UnMarshal(retV);

		return retV;
	}

	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		xos.Marshal(m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		xos.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder xos = (CStringBuilder)sb;
		xos.Marshal("BanHeroRes{");
		xos.Marshal("m_eResult = ");
		// The enum is written through ToString, so the text shows the member name, or the plain
		// number if the value has no named member.
		xos.Marshal(m_eResult.ToString());
		xos.Marshal("}");

		return sb;
	}
}
