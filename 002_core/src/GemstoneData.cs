/*
 * Carries one record of ten fields: two uint identifiers, a list of AttributeData, two uint hero
 * IDs, an int suit ID, two bool flags, a ushort level and a byte quality. Marshal writes them in
 * declaration order and UnMarshal reads them back in that same order, so adding or moving a field
 * means changing both methods together. Clone, Clear and MarshalString follow the same pattern as
 * the other CData types in this code.
 */
using System.Collections.Generic;
using OBBENOR;

public class GemstoneData : CData
{
	public uint m_dwGUID;
	public uint m_dwItemID;
	public List<AttributeData> m_oCommonAttributes;
	public uint m_dwExclusiveHeroID;
	public uint m_dwInlaidHeroID;
	public int m_nSuitID;
	public bool m_bLocked;
	public ushort m_wTotalLevel;
	public bool m_bNew;
	public byte m_btQuality;

	public GemstoneData()
	{
		m_dwGUID = 0;
		m_dwItemID = 0;
		// UnMarshal fills this list rather than assigning a new one, so the list has to exist
		// before any read.
		m_oCommonAttributes = new List<AttributeData>();
		m_dwExclusiveHeroID = 0;
		m_dwInlaidHeroID = 0;
		m_nSuitID = 0;
		m_bLocked = false;
		m_wTotalLevel = 0;
		m_bNew = false;
		m_btQuality = 0;	
	}

	public override void Clear()
	{
		m_dwGUID = 0;
		m_dwItemID = 0;
		// Emptied in place so references held elsewhere to this list stay valid after a reset.
		m_oCommonAttributes.Clear();
		m_dwExclusiveHeroID = 0;
		m_dwInlaidHeroID = 0;
		m_nSuitID = 0;
		m_bLocked = false;
		m_wTotalLevel = 0;
		m_bNew = false;
		m_btQuality = 0;
	}

	public override CData CreateData() { return new GemstoneData(); }
	/// <summary>
	/// The copy gets its own list from the constructor, which UnMarshal then fills from the stream.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData val = CreateData();
		os.Marshal(this);
		os.UnMarshal(val);
		return val;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// An IOctetsStream that is not a COctetsStream makes this cast throw InvalidCastException.
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_dwGUID);
		o.Marshal(m_dwItemID);
		o.Marshal(m_oCommonAttributes);
		o.Marshal(m_dwExclusiveHeroID);
		o.Marshal(m_dwInlaidHeroID);
		o.Marshal(m_nSuitID);
		o.Marshal(m_bLocked);
		o.Marshal(m_wTotalLevel);
		o.Marshal(m_bNew);
		o.Marshal(m_btQuality);
		return (IOctetsStream)o;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwGUID);
		o.UnMarshal(ref m_dwItemID);
		// Must sit third, between m_dwItemID and m_dwExclusiveHeroID, to mirror the write order in
		// Marshal.
		o.UnMarshal(m_oCommonAttributes);
		o.UnMarshal(ref m_dwExclusiveHeroID);
		o.UnMarshal(ref m_dwInlaidHeroID);
		o.UnMarshal(ref m_nSuitID);
		o.UnMarshal(ref m_bLocked);
		o.UnMarshal(ref m_wTotalLevel);
		o.UnMarshal(ref m_bNew);
		o.UnMarshal(ref m_btQuality);
		return (IOctetsStream)o;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("GemstoneData{");
		o.Marshal("m_dwGUID = "); o.Marshal(m_dwGUID);
		o.Marshal(", m_dwItemID = "); o.Marshal(m_dwItemID);
		o.Marshal(", m_oCommonAttributes = "); o.Marshal(m_oCommonAttributes);
		o.Marshal(", m_dwExclusiveHeroID = "); o.Marshal(m_dwExclusiveHeroID);
		o.Marshal(", m_dwInlaidHeroID = "); o.Marshal(m_dwInlaidHeroID);
		o.Marshal(", m_nSuitID = "); o.Marshal(m_nSuitID);
		o.Marshal(", m_bLocked = "); o.Marshal(m_bLocked);
		o.Marshal(", m_wTotalLevel = "); o.Marshal(m_wTotalLevel);
		o.Marshal(", m_bNew = "); o.Marshal(m_bNew);
		// The byte is cast to int so it is printed through the same integer overload as the other
		// numeric fields.
		o.Marshal(", m_btQuality = "); o.Marshal((int)m_btQuality);
		o.Marshal("}");
		return (IStringBuilder)o;
	}
}
