/*
 * Associates a role identifier with a list of MeridianStructCfgNode entries, serialized identifier
 * first and list second. The constructor creates the list once, Clear empties it in place and
 * UnMarshal fills it, so the instance keeps the same List object throughout.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class MeridianCfg : CData
{
	public UInt32 m_dwRoleID;
	/// <summary>
	/// Entries keep the order in which they were stored in the List; nothing here sorts or
	/// deduplicates them.
	/// </summary>
	public List< MeridianStructCfgNode > m_oMeridiansVector;

	public MeridianCfg()
	{
		m_dwRoleID = 0;
		m_oMeridiansVector = new List< MeridianStructCfgNode >();
	}
	public override void Clear(){
		m_dwRoleID = 0;
		m_oMeridiansVector.Clear();
	}
	public override CData CreateData(){
		return new MeridianCfg();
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
		oos.Marshal(m_oMeridiansVector);

		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_dwRoleID);
		// Passed without ref, so the call works on the list object this instance already holds
		// rather than assigning a new one.
		oos.UnMarshal(m_oMeridiansVector);

		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("MeridianCfg{");
		osb.Marshal("m_dwRoleID = ");
		osb.Marshal(m_dwRoleID);
		osb.Marshal(", m_oMeridiansVector = ");
		osb.Marshal(m_oMeridiansVector);

		osb.Marshal("}");
		return sb;
	}
}
