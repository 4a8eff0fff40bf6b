/*
 * Holds an item ID, a list of ItemChangeInfo entries and a signed gold amount, and serializes them
 * in that order to the stream and to text. The list keeps entry order, and List does not reject
 * duplicates, so the same item ID can appear more than once. Clone copies by a round trip through
 * a new stream.
 */
using OBBENOR;
using System.Collections.Generic;
using System;

public class ItemCompoundCfg : CData
{
	public UInt32 m_dwItemID; 
	public List<ItemChangeInfo> m_oCompoundItem; 
	/// <summary>
	/// Unlike the other numeric fields in these classes it is signed Int32, so this amount can be
	/// negative.
	/// </summary>
	public Int32 m_nGold; 
 	public ItemCompoundCfg()
 	{
		m_dwItemID = (UInt32) 0;
		m_oCompoundItem = new List<ItemChangeInfo>();
		m_nGold = (Int32) 0;
 	}
	public override void Clear()
	{
		m_dwItemID = (UInt32) 0;
		m_oCompoundItem.Clear();
		m_nGold = (Int32) 0;
	}
	public override CData CreateData()
	{
		return new ItemCompoundCfg();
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
		coctets.Marshal(m_oCompoundItem);
		coctets.Marshal(m_nGold);
		return coctets;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		coctets.UnMarshal(ref this.m_dwItemID);
		coctets.UnMarshal(this.m_oCompoundItem);
		coctets.UnMarshal(ref this.m_nGold);
		return coctets;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("ItemCompoundCfg{");
		csb.Marshal("m_dwItemID = ");
		csb.Marshal(m_dwItemID);
		csb.Marshal(", m_oCompoundItem = ");
		csb.Marshal(m_oCompoundItem);
		csb.Marshal(", m_nGold = ");
		csb.Marshal(m_nGold);
		csb.Marshal("}");
		return sb;
	}
}
