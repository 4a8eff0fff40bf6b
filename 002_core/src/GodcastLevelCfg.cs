/*
 * Holds a weapon ID and a table of GodcastLevelCost entries keyed by UInt32, kept in ascending key
 * order by SortedDictionary, along with its binary and text serialization. The ID comes first in
 * both Marshal and UnMarshal. Clone copies the whole object by running the two through a fresh
 * stream.
 */
using OBBENOR;
using System.Collections.Generic;
using System;

public class GodcastLevelCfg : CData
{
	public UInt32 m_dwWeaponID; 
	public SortedDictionary<UInt32, GodcastLevelCost> m_oGodcastLevelCost; 
 	public GodcastLevelCfg()
 	{
		m_dwWeaponID = (UInt32) 0;
		m_oGodcastLevelCost = new SortedDictionary<UInt32, GodcastLevelCost>();
 	}
	public override void Clear()
	{
		m_dwWeaponID = (UInt32) 0;
		m_oGodcastLevelCost.Clear();
	}
	public override CData CreateData()
	{
		return new GodcastLevelCfg();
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
		coctets.Marshal(m_dwWeaponID);
		coctets.Marshal(m_oGodcastLevelCost);
		return coctets;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		coctets.UnMarshal(ref this.m_dwWeaponID);
		// Passed without ref, so reading fills the dictionary this object already holds; the field
		// itself cannot be replaced here.
		coctets.UnMarshal(this.m_oGodcastLevelCost);
		return coctets;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("GodcastLevelCfg{");
		csb.Marshal("m_dwWeaponID = ");
		csb.Marshal(m_dwWeaponID);
		csb.Marshal(", m_oGodcastLevelCost = ");
		csb.Marshal(m_oGodcastLevelCost);
		csb.Marshal("}");
		return sb;
	}
}
