/*
 * Carries one ECliRetCode result as a CData message that starts out as ECRC_SUCCESS and is reset
 * to it by Clear.
 */
using OBBENOR;
public class PayRespectRes : CData
{
	public ECliRetCode m_eResult;
	public PayRespectRes()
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
		return new PayRespectRes();
	}
	/// <summary>
	/// Copies by round trip: the instance is written into a new stream and read back into a fresh
	/// object from CreateData, so the copy holds only what Marshal writes.
	/// </summary>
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
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("PayRespectRes{");
		kStringBuilder.Marshal("m_eResult = ");
		kStringBuilder.Marshal(m_eResult.ToString());
		kStringBuilder.Marshal("}");
		return sb;
	}
}
