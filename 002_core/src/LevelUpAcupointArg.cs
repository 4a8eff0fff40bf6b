/*
 * Names a hero by identifier and a signed index in a serializable record. The hero is written
 * first and the index second, and UnMarshal reads them back in the same order. Both fields start
 * at zero, Clone copies through a temporary stream, and MarshalString prints them.
 */
using System;
using OBBENOR;

public class LevelUpAcupointArg : CData
{
	public UInt32 m_dwHeroID;
	/// <summary>
	/// This is a signed Int32, unlike the unsigned identifier, so negative values can be stored and
	/// sent. Nothing in this record checks its range.
	/// </summary>
	public Int32 m_nIndex;

	public LevelUpAcupointArg()
	{
		m_dwHeroID = 0;
		m_nIndex = 0;
	}
	public override void Clear(){
		m_dwHeroID = 0;
		m_nIndex = 0;
	}
	public override CData CreateData(){
		return new LevelUpAcupointArg();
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
		oos.Marshal(m_dwHeroID);
		oos.Marshal(m_nIndex);

		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_dwHeroID);
		oos.UnMarshal(ref m_nIndex);

		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("LevelUpAcupointArg{");
		osb.Marshal("m_dwHeroID = ");
		osb.Marshal(m_dwHeroID);
		osb.Marshal(", m_nIndex = ");
		osb.Marshal(m_nIndex);

		osb.Marshal("}");
		return sb;
	}
}
