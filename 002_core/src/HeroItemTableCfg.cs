/*
 * Holds three unsigned 32-bit IDs, a 16-bit count and a description string, and moves them through
 * the binary stream and a text dump. The constructor and Clear set the same defaults of zero and
 * the empty string. Marshal and UnMarshal must list the five fields in the same order and with the
 * same types, which Clone relies on when it copies through a fresh stream.
 */
using OBBENOR;
using System;

public class HeroItemTableCfg : CData
{
	public UInt32 m_dwHeroItemID; 
	public UInt32 m_dwHeroID; 
	public UInt32 m_dwFragmentItemID; 
	/// <summary>
	/// The declared type picks which Marshal and UnMarshal overloads run, so it must stay the same
	/// on both sides; as UInt16 it holds only 0 to 65535.
	/// </summary>
	public UInt16 m_wFragmentItemNum; 
	public string m_strDescription; 
 	public HeroItemTableCfg()
 	{
		m_dwHeroItemID = (UInt32) 0;
		m_dwHeroID = (UInt32) 0;
		m_dwFragmentItemID = (UInt32) 0;
		m_wFragmentItemNum = (UInt16) 0;
		m_strDescription = "";
 	}
	public override void Clear()
	{
		m_dwHeroItemID = (UInt32) 0;
		m_dwHeroID = (UInt32) 0;
		m_dwFragmentItemID = (UInt32) 0;
		m_wFragmentItemNum = (UInt16) 0;
		m_strDescription = "";
	}
	public override CData CreateData()
	{
		return new HeroItemTableCfg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();

		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		coctets.Marshal(m_dwHeroItemID);
		coctets.Marshal(m_dwHeroID);
		coctets.Marshal(m_dwFragmentItemID);
		coctets.Marshal(m_wFragmentItemNum);
		coctets.Marshal(m_strDescription);
		return coctets;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		coctets.UnMarshal(ref this.m_dwHeroItemID);
		coctets.UnMarshal(ref this.m_dwHeroID);
		coctets.UnMarshal(ref this.m_dwFragmentItemID);
		coctets.UnMarshal(ref this.m_wFragmentItemNum);
		coctets.UnMarshal(ref this.m_strDescription);
		return coctets;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("HeroItemTableCfg{");
		csb.Marshal("m_dwHeroItemID = ");
		csb.Marshal(m_dwHeroItemID);
		csb.Marshal(", m_dwHeroID = ");
		csb.Marshal(m_dwHeroID);
		csb.Marshal(", m_dwFragmentItemID = ");
		csb.Marshal(m_dwFragmentItemID);
		csb.Marshal(", m_wFragmentItemNum = ");
		csb.Marshal(m_wFragmentItemNum);
		csb.Marshal(", m_strDescription = ");
		csb.Marshal(m_strDescription);
		csb.Marshal("}");
		return sb;
	}
}
