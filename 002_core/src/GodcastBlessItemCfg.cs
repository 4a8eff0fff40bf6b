/*
 * Holds an item ID, a duration, an attribute rate and a table of GodcastBlessItemEffect values
 * keyed by UInt32, and serializes them to the stream and to text. The table is a SortedDictionary,
 * so its keys are kept in ascending order. Marshal and UnMarshal share one field order, with the
 * table last, and Clone relies on that to copy by round trip.
 */
using OBBENOR;
using System.Collections.Generic;
using System;

public class GodcastBlessItemCfg : CData
{
	public UInt32 m_dwItemID; 
	public UInt32 m_dwDuration; 
	public UInt32 m_dwAttrRate; 
	public SortedDictionary<UInt32, GodcastBlessItemEffect> m_oWeaponEffectTable; 
 	public GodcastBlessItemCfg()
 	{
		m_dwItemID = (UInt32) 0;
		m_dwDuration = (UInt32) 0;
		m_dwAttrRate = (UInt32) 0;
		m_oWeaponEffectTable = new SortedDictionary<UInt32, GodcastBlessItemEffect>();
 	}
	public override void Clear()
	{
		m_dwItemID = (UInt32) 0;
		m_dwDuration = (UInt32) 0;
		m_dwAttrRate = (UInt32) 0;
		// Clears the existing dictionary in place, so other holders of this table reference see it
		// empty.
		m_oWeaponEffectTable.Clear();
	}
	public override CData CreateData()
	{
		return new GodcastBlessItemCfg();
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
		coctets.Marshal(m_dwItemID);
		coctets.Marshal(m_dwDuration);
		coctets.Marshal(m_dwAttrRate);
		coctets.Marshal(m_oWeaponEffectTable);
		return coctets;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		coctets.UnMarshal(ref this.m_dwItemID);
		coctets.UnMarshal(ref this.m_dwDuration);
		coctets.UnMarshal(ref this.m_dwAttrRate);
		// Passed without ref, so the call cannot replace the field; read entries go into the
		// dictionary this object already holds.
		coctets.UnMarshal(this.m_oWeaponEffectTable);
		return coctets;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("GodcastBlessItemCfg{");
		csb.Marshal("m_dwItemID = ");
		csb.Marshal(m_dwItemID);
		csb.Marshal(", m_dwDuration = ");
		csb.Marshal(m_dwDuration);
		csb.Marshal(", m_dwAttrRate = ");
		csb.Marshal(m_dwAttrRate);
		csb.Marshal(", m_oWeaponEffectTable = ");
		csb.Marshal(m_oWeaponEffectTable);
		csb.Marshal("}");
		return sb;
	}
}
