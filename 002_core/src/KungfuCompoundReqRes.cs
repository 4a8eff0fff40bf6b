/*
 * Wraps one ECliRetCode result for transport and sets it to ECRC_SUCCESS both on construction and
 * after Clear. The object copies itself by marshalling to a stream and unmarshalling into a new
 * instance.
 */
using OBBENOR;


public class KungfuCompoundReqRes : CData
{
	public ECliRetCode m_eErrCode;

	public KungfuCompoundReqRes()
	{
		// A new or cleared result therefore reads as success until a code is set.
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}
	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}
	public override CData CreateData()
	{
		return new KungfuCompoundReqRes();
	}
	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData oClone = this.CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(oClone);
		return oClone;
	}

	////////////////////////////////////////////////////////////////////////////
	// IOctetsStream
	////////////////////////////////////////////////////////////////////////////
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_eErrCode);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_eErrCode);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder oStringBuilder = (CStringBuilder)sb;
		oStringBuilder.Marshal("KungfuCompoundReqRes{");
		oStringBuilder.Marshal("m_eErrCode = ");
		// The enum is written by name through ToString, so a default object prints
		// "KungfuCompoundReqRes{m_eErrCode = ECRC_SUCCESS}". A value with no defined name prints
		// as its number.
		oStringBuilder.Marshal(this.m_eErrCode.ToString());
		oStringBuilder.Marshal("}");
		return sb;
	}
}
