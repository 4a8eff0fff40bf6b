/*
 * Carries one ESex value as a message argument and moves it through OBBENOR streams. It starts as
 * ESEX_INVALIDE and returns to it on Clear, so an object that was never filled holds ESEX_INVALIDE
 * rather than another member.
 */
using OBBENOR;
public class SetSexArg : CData
{

		public ESex m_eSex;

	public SetSexArg()
	{

		   m_eSex = ESex.ESEX_INVALIDE;
	}

	public override void Clear()
	{
		        m_eSex = ESex.ESEX_INVALIDE;

	}

	public override CData CreateData()
	{
		   return new SetSexArg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData o = CreateData();
		// The copy goes through its own temporary stream, so the caller's streams are untouched.
		os.Marshal(this);
		os.UnMarshal(o);
		return o;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_eSex);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_eSex);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder os = (CStringBuilder)sb;
		os.Marshal("SetSexArg{");
			os.Marshal("m_eSex = ");
			os.Marshal(m_eSex.ToString());
		os.Marshal("}");
		return sb;
	}
}
