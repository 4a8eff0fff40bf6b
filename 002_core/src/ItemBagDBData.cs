/*
 * Holds a table of ItemTypeDBData keyed by EItemType, kept in ascending enum order by
 * SortedDictionary, plus the unsigned m_dwLastGUID value, with binary and text serialization. The
 * table is written before m_dwLastGUID and UnMarshal reads them in that order. Clone copies the
 * bag by this round trip into a new instance.
 */
using OBBENOR;
using System.Collections.Generic;
using System;

public class ItemBagDBData : CData
{
	public SortedDictionary<EItemType, ItemTypeDBData> m_oItemTypes; 
	public UInt32 m_dwLastGUID; 
 	public ItemBagDBData()
 	{
		m_oItemTypes = new SortedDictionary<EItemType, ItemTypeDBData>();
		m_dwLastGUID = (UInt32) 0;
 	}
	public override void Clear()
	{
		// Empties the existing dictionary in place, so code still holding this table sees it empty
		// too.
		m_oItemTypes.Clear();
		m_dwLastGUID = (UInt32) 0;
	}
	public override CData CreateData()
	{
		return new ItemBagDBData();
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
		coctets.Marshal(m_oItemTypes);
		coctets.Marshal(m_dwLastGUID);
		return coctets;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		coctets.UnMarshal(this.m_oItemTypes);
		coctets.UnMarshal(ref this.m_dwLastGUID);
		return coctets;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("ItemBagDBData{");
		csb.Marshal("m_oItemTypes = ");
		csb.Marshal(m_oItemTypes);
		csb.Marshal(", m_dwLastGUID = ");
		csb.Marshal(m_dwLastGUID);
		csb.Marshal("}");
		return sb;
	}
}
