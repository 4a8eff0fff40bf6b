/*
 * Carries a single role identifier as a serializable record. Marshal and UnMarshal move it through
 * a COctetsStream, Clone copies it by writing it and reading it back, and MarshalString prints it.
 */
using System;
using OBBENOR;

public class KungfuLevelupReqArg : CData
{
	public UInt32 m_dwRoleID;

	public KungfuLevelupReqArg()
	{
		m_dwRoleID = 0;
	}
	public override void Clear(){
		m_dwRoleID = 0;
	}
	public override CData CreateData(){
		return new KungfuLevelupReqArg();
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

		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_dwRoleID);

		return os;
	}
	/// <summary>
	/// For m_dwRoleID = 42 this produces KungfuLevelupReqArg{m_dwRoleID = 42}.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("KungfuLevelupReqArg{");
		osb.Marshal("m_dwRoleID = ");
		osb.Marshal(m_dwRoleID);

		osb.Marshal("}");
		return sb;
	}
}
