/*
 * Holds the result of a skill level-up request, an error code and a skill level, and serializes
 * them in that order.
 */
using OBBENOR;

public class SkillLevelupReqRes : CData
{
	public ECliRetCode m_eErrCode;
	public ushort m_wSkillLevel;
	/// <summary>
	/// A fresh or cleared result reads as ECRC_SUCCESS with level 0, so these fields alone cannot
	/// tell an unset result from a real success at level 0.
	/// </summary>
	public SkillLevelupReqRes()
	{
		m_eErrCode =  ECliRetCode.ECRC_SUCCESS;
		m_wSkillLevel =  0;
	}
	public override void Clear()
	{
		m_eErrCode =  ECliRetCode.ECRC_SUCCESS;
		m_wSkillLevel =  0;
	}
	public override OBBENOR.CData CreateData()
	{
		return new SkillLevelupReqRes();
	}
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData cData = CreateData();
		os.Marshal(this);
		os.UnMarshal(cData);
		return cData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.Marshal(m_eErrCode);
		cOctetsStream.Marshal(m_wSkillLevel);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eErrCode);
		cOctetsStream.UnMarshal(ref m_wSkillLevel);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder =(CStringBuilder)sb;
		cStringBuilder.Marshal("SkillLevelupReqRes{");
		cStringBuilder.Marshal("m_eErrCode = ");
		// ToString prints the enum member name, or the bare number if the value has no named
		// member.
		cStringBuilder.Marshal(m_eErrCode.ToString());
		cStringBuilder.Marshal(", m_wSkillLevel = ");
		cStringBuilder.Marshal(m_wSkillLevel);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
