/*
 * Holds a weapon ID and an ordered list of GodcastAttrLine entries, and moves them through the
 * binary stream and a readable text form. Marshal writes the ID before the list and UnMarshal
 * reads them in that same order, so the two must change together. Clone reuses this pair: it
 * writes the object out and reads it back into a fresh instance from CreateData.
 */
using OBBENOR;
using System.Collections.Generic;
using System;

public class GodcastAttrCfg : CData
{
	public UInt32 m_dwWeaponID; 
	public List<GodcastAttrLine> m_oAttrLines; 
 	public GodcastAttrCfg()
 	{
		m_dwWeaponID = (UInt32) 0;
		m_oAttrLines = new List<GodcastAttrLine>();
 	}
	public override void Clear()
	{
		m_dwWeaponID = (UInt32) 0;
		// The list is emptied in place, not replaced, so any other code holding this list
		// reference also sees it empty.
		m_oAttrLines.Clear();
	}
	public override CData CreateData()
	{
		return new GodcastAttrCfg();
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
		// The explicit cast throws InvalidCastException if the stream is any other IOctetsStream
		// implementation.
		COctetsStream coctets = (COctetsStream) os;
		coctets.Marshal(m_dwWeaponID);
		coctets.Marshal(m_oAttrLines);
		return coctets;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		coctets.UnMarshal(ref this.m_dwWeaponID);
		coctets.UnMarshal(this.m_oAttrLines);
		return coctets;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("GodcastAttrCfg{");
		csb.Marshal("m_dwWeaponID = ");
		csb.Marshal(m_dwWeaponID);
		csb.Marshal(", m_oAttrLines = ");
		csb.Marshal(m_oAttrLines);
		csb.Marshal("}");
		return sb;
	}
}
