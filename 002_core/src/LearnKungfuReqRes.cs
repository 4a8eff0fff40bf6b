/*
 * Returns a result code together with a map from EKungfuPos to an unsigned value, serialized code
 * first and map second. The constructor creates the dictionary once and Clear only empties it, so
 * the same object stays for the instance's lifetime and UnMarshal fills that existing object.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class LearnKungfuReqRes : CData
{
	public ECliRetCode m_eErrCode;
	/// <summary>
	/// A SortedDictionary holds at most one entry per position and enumerates its entries in
	/// ascending key order.
	/// </summary>
	public SortedDictionary<EKungfuPos, UInt32> m_oKungfuInfo;

	public LearnKungfuReqRes()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_oKungfuInfo = new SortedDictionary<EKungfuPos , UInt32>();
	}
	public override void Clear(){
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		// Empties the existing dictionary rather than replacing it, so references already taken to
		// m_oKungfuInfo still point at this instance's map.
		m_oKungfuInfo.Clear();
	}
	public override CData CreateData(){
		return new LearnKungfuReqRes();
	}
	public override CData Clone(){
		COctetsStream os = new COctetsStream();
		CData stru = CreateData();
		os.Marshal(this);
		os.UnMarshal(stru);
		return stru;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_eErrCode);
		oos.Marshal(m_oKungfuInfo);

		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_eErrCode);
		// Passed without ref, because the call works on the dictionary object this instance
		// already holds.
		oos.UnMarshal(m_oKungfuInfo);

		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("LearnKungfuReqRes{");
		osb.Marshal("m_eErrCode = ");
		osb.Marshal(m_eErrCode.ToString());
		osb.Marshal(", m_oKungfuInfo = ");
		osb.Marshal(m_oKungfuInfo);

		osb.Marshal("}");
		return sb;
	}
}
