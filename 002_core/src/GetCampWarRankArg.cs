/*
 * Carries only an account ID, which is zero by default and after Clear, and serializes it as a
 * single ulong through COctetsStream. Clone round-trips it through a fresh stream into a new
 * instance from CreateData.
 */
using OBBENOR;

public class GetCampWarRankArg : CData
{
	public ulong m_qwAccountID;

	public GetCampWarRankArg()
	{
		m_qwAccountID = 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0;
	}

	public override CData CreateData()
	{
		return new GetCampWarRankArg();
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
		// Marshal and UnMarshal each handle just this one field, so they stay symmetric trivially.
		xos.Marshal(m_qwAccountID);
		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		xos.UnMarshal(ref m_qwAccountID);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder xos = (CStringBuilder)sb;
		xos.Marshal("GetCampWarRankArg{");
		xos.Marshal("m_qwAccountID = ");
		xos.Marshal(m_qwAccountID);
		xos.Marshal("}");

		return sb;
	}
}
