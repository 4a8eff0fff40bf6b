/*
 * Carries one ECliRetCode result that defaults to ECRC_SUCCESS on construction and on Clear. The
 * result is written and read through the COctetsStream casts below, and Clone round-trips it into
 * a new instance.
 */
using OBBENOR;
public class SetSexRes : CData
{

		public ECliRetCode m_eResult;

	public SetSexRes()
	{

		   m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		        m_eResult = ECliRetCode.ECRC_SUCCESS;

	}

	public override CData CreateData()
	{
		   return new SetSexRes();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData o = CreateData();
		os.Marshal(this);
		os.UnMarshal(o);
		return o;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// Callers must pass a COctetsStream, because the cast throws InvalidCastException for any
		// other IOctetsStream.
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder os = (CStringBuilder)sb;
		os.Marshal("SetSexRes{");
			os.Marshal("m_eResult = ");
			os.Marshal(m_eResult.ToString());
		os.Marshal("}");
		return sb;
	}
}
