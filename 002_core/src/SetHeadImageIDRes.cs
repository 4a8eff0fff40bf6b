/*
 * Carries one ECliRetCode result, set to ECRC_SUCCESS on construction and again on Clear. A new or
 * reset object therefore reads as success until UnMarshal overwrites it.
 */
using OBBENOR;
public class SetHeadImageIDRes : CData
{

		public ECliRetCode m_eResult;

	public SetHeadImageIDRes()
	{

		   m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		        m_eResult = ECliRetCode.ECRC_SUCCESS;

	}

	public override CData CreateData()
	{
		   return new SetHeadImageIDRes();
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
		os.Marshal("SetHeadImageIDRes{");
			os.Marshal("m_eResult = ");
			// The enum is written through ToString, so the text shows the member name for defined
			// values rather than a number.
			os.Marshal(m_eResult.ToString());
		os.Marshal("}");
		return sb;
	}
}
