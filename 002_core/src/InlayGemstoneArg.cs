/*
 * Carries a hero ID and a GUID as two unsigned 32-bit values through the binary stream, with a
 * text form for display. Both default to zero. Marshal and UnMarshal use the same order, hero ID
 * first, and Clone copies by a round trip through a new stream.
 */
using OBBENOR;
using System;

public class InlayGemstoneArg : CData
{
	public UInt32 m_dwHeroID; 
	public UInt32 m_dwGUID; 
 	public InlayGemstoneArg()
 	{
		m_dwHeroID = (UInt32) 0;
		m_dwGUID = (UInt32) 0;
 	}
	public override void Clear()
	{
		m_dwHeroID = (UInt32) 0;
		m_dwGUID = (UInt32) 0;
	}
	public override CData CreateData()
	{
		return new InlayGemstoneArg();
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
		coctets.Marshal(m_dwHeroID);
		// Both values are UInt32, so swapping this line with the one above would not fail; the
		// reader would just get the two IDs crossed.
		coctets.Marshal(m_dwGUID);
		return coctets;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		coctets.UnMarshal(ref this.m_dwHeroID);
		coctets.UnMarshal(ref this.m_dwGUID);
		return coctets;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("InlayGemstoneArg{");
		csb.Marshal("m_dwHeroID = ");
		csb.Marshal(m_dwHeroID);
		csb.Marshal(", m_dwGUID = ");
		csb.Marshal(m_dwGUID);
		csb.Marshal("}");
		return sb;
	}
}
