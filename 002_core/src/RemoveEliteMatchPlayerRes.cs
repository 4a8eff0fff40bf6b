/*
 * Holds one ECliRetCode result, which starts at ECRC_SUCCESS and is reset to it by Clear. The
 * result is serialised as a single value through a COctetsStream, printed by its enum name and
 * cloned by a write-then-read round trip.
 */
using OBBENOR;
public class RemoveEliteMatchPlayerRes : CData
{
	public ECliRetCode m_eResult;
	public RemoveEliteMatchPlayerRes()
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
		return new RemoveEliteMatchPlayerRes();
	}
	public override CData Clone()
	{
		COctetsStream kStream = new COctetsStream();
		CData kData = CreateData();
		kStream.Marshal(this);
		kStream.UnMarshal(kData);
		return kData;
	}
	/// <summary>
	/// Casts to COctetsStream, so any other IOctetsStream implementation throws an
	/// InvalidCastException here, as it does in UnMarshal.
	/// </summary>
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
		kStringBuilder.Marshal("RemoveEliteMatchPlayerRes{");
		kStringBuilder.Marshal("m_eResult = ");
		kStringBuilder.Marshal(m_eResult.ToString());
		kStringBuilder.Marshal("}");
		return sb;
	}
}
