/*
 * Pairs an unsigned gold amount with a string, writes and reads both in a fixed order, and renders
 * them as text. Clone builds its copy from CreateData using the same Marshal and UnMarshal pair.
 */
using OBBENOR;
using System;

public class GodcastLevelCost : CData
{
	public UInt32 m_dwCostGold; 
	public string m_strItems; 
 	public GodcastLevelCost()
 	{
		m_dwCostGold = (UInt32) 0;
		// Starts as the empty string instead of null, matching Clear, so Marshal and the text dump
		// see a string from construction on.
		m_strItems = "";
 	}
	public override void Clear()
	{
		m_dwCostGold = (UInt32) 0;
		m_strItems = "";
	}
	public override CData CreateData()
	{
		return new GodcastLevelCost();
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
		coctets.Marshal(m_dwCostGold);
		coctets.Marshal(m_strItems);
		return coctets;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		coctets.UnMarshal(ref this.m_dwCostGold);
		coctets.UnMarshal(ref this.m_strItems);
		return coctets;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("GodcastLevelCost{");
		csb.Marshal("m_dwCostGold = ");
		csb.Marshal(m_dwCostGold);
		csb.Marshal(", m_strItems = ");
		csb.Marshal(m_strItems);
		csb.Marshal("}");
		return sb;
	}
}
