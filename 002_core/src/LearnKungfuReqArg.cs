/*
 * Pairs a role identifier with an EKungfuPos slot in a serializable record. The identifier is
 * written first and the position second, and UnMarshal reads them back in that order. The
 * constructor and Clear both start the slot at KUNGFU_POS_NONE, and Clone copies through a
 * temporary stream.
 */
using System;
using OBBENOR;

public class LearnKungfuReqArg : CData
{
	public UInt32 m_dwRoleID;
	public EKungfuPos m_eKungfuPos;

	public LearnKungfuReqArg()
	{
		m_dwRoleID = 0;
		m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
	}
	public override void Clear(){
		m_dwRoleID = 0;
		m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
	}
	public override CData CreateData(){
		return new LearnKungfuReqArg();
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
		oos.Marshal(m_dwRoleID);
		oos.Marshal(m_eKungfuPos);

		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_dwRoleID);
		oos.UnMarshal(ref m_eKungfuPos);

		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("LearnKungfuReqArg{");
		osb.Marshal("m_dwRoleID = ");
		osb.Marshal(m_dwRoleID);
		osb.Marshal(", m_eKungfuPos = ");
		// The enum is printed by name, so a fresh instance with its role set to 7 gives
		// LearnKungfuReqArg{m_dwRoleID = 7, m_eKungfuPos = KUNGFU_POS_NONE}.
		osb.Marshal(m_eKungfuPos.ToString());

		osb.Marshal("}");
		return sb;
	}
}
