/*
 * Holds one ECliRetCode, defaulting to ECRC_SUCCESS, as a CData message that writes and reads it
 * through a COctetsStream and clones by round trip.
 */
using OBBENOR;
public class RegisterEliteMatchRes : CData
{
	public ECliRetCode m_eResult;
	public RegisterEliteMatchRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		;
	}
	public override CData CreateData()
	{
		return new RegisterEliteMatchRes();
	}
	public override CData Clone()
	{
		COctetsStream kStream = new COctetsStream();
		CData kData = CreateData();
		kStream.Marshal(this);
		kStream.UnMarshal(kData);
		return kData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.Marshal(m_eResult);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.UnMarshal(ref m_eResult);
		return os;
	}
	/// <summary>
	/// The result is appended by its enum name from ToString, and a value outside the enum's named
	/// members prints as its number.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("RegisterEliteMatchRes{");
		kStringBuilder.Marshal("m_eResult = ");
		kStringBuilder.Marshal(m_eResult.ToString());
		kStringBuilder.Marshal("}");
		return sb;
	}
}
