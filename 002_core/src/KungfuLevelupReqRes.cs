/*
 * Returns a result code and a 16-bit level value as a serializable record. The code is written
 * before the level, so UnMarshal must read them in that order. Both fields start at ECRC_SUCCESS
 * and zero, and Clone copies through a temporary stream.
 */
using System;
using OBBENOR;

public class KungfuLevelupReqRes : CData
{
	public ECliRetCode m_eErrCode;
	/// <summary>
	/// Stored as UInt16, so the level can range from 0 to 65535.
	/// </summary>
	public UInt16 m_wKungfuLevel;

	public KungfuLevelupReqRes()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_wKungfuLevel = 0;
	}
	public override void Clear(){
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_wKungfuLevel = 0;
	}
	public override CData CreateData(){
		return new KungfuLevelupReqRes();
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
		oos.Marshal(m_wKungfuLevel);

		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_eErrCode);
		oos.UnMarshal(ref m_wKungfuLevel);

		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("KungfuLevelupReqRes{");
		osb.Marshal("m_eErrCode = ");
		// ToString prints the enum member name, or the raw number if the value matches no defined
		// member.
		osb.Marshal(m_eErrCode.ToString());
		osb.Marshal(", m_wKungfuLevel = ");
		osb.Marshal(m_wKungfuLevel);

		osb.Marshal("}");
		return sb;
	}
}
