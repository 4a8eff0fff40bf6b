/*
 * A flat record of six numeric fields: a uint gemstone ID, an int index, an int suit ID, a uint
 * m_dwSuitProb, an int pool ID and an int m_nMilitaryLvFloat. Marshal and UnMarshal handle the
 * fields in identical order, Clone round-trips through a fresh COctetsStream, and Clear restores
 * the constructor values.
 */
using OBBENOR;

public class GemstoneIndexCfg : CData
{
	public uint m_dwGemstoneID;
	public int m_nIndex;
	public int m_nAttributeSuitID;
	public uint m_dwSuitProb;
	public int m_nHeroPoolID;
	public int m_nMilitaryLvFloat;

	public GemstoneIndexCfg()
	{
		m_dwGemstoneID = 0;
		m_nIndex = 0;
		m_nAttributeSuitID = 0;
		m_dwSuitProb = 0;
		m_nHeroPoolID = 0;
		m_nMilitaryLvFloat = 0;	
	}

	public override void Clear()
	{
		m_dwGemstoneID = 0;
		m_nIndex = 0;
		m_nAttributeSuitID = 0;
		m_dwSuitProb = 0;
		m_nHeroPoolID = 0;
		m_nMilitaryLvFloat = 0;
	}

	public override CData CreateData() { return new GemstoneIndexCfg(); }
	/// <summary>
	/// The copy carries exactly what Marshal writes, which here is all six fields.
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
		COctetsStream o = (COctetsStream)os;
		// uint and int fields are mixed; if only one of Marshal or UnMarshal is reordered, nothing
		// fails at compile time, but values land in the wrong fields.
		o.Marshal(m_dwGemstoneID);
		o.Marshal(m_nIndex);
		o.Marshal(m_nAttributeSuitID);
		o.Marshal(m_dwSuitProb);
		o.Marshal(m_nHeroPoolID);
		o.Marshal(m_nMilitaryLvFloat);
		return (IOctetsStream)o;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// Mirrors the write order exactly, one read per field.
		o.UnMarshal(ref m_dwGemstoneID);
		o.UnMarshal(ref m_nIndex);
		o.UnMarshal(ref m_nAttributeSuitID);
		o.UnMarshal(ref m_dwSuitProb);
		o.UnMarshal(ref m_nHeroPoolID);
		o.UnMarshal(ref m_nMilitaryLvFloat);
		return (IOctetsStream)o;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("GemstoneIndexCfg{");
		o.Marshal("m_dwGemstoneID = "); o.Marshal(m_dwGemstoneID);
		// Printed with labels matching the field names, in the same order as the stream layout.
		o.Marshal(", m_nIndex = "); o.Marshal(m_nIndex);
		o.Marshal(", m_nAttributeSuitID = "); o.Marshal(m_nAttributeSuitID);
		o.Marshal(", m_dwSuitProb = "); o.Marshal(m_dwSuitProb);
		o.Marshal(", m_nHeroPoolID = "); o.Marshal(m_nHeroPoolID);
		o.Marshal(", m_nMilitaryLvFloat = "); o.Marshal(m_nMilitaryLvFloat);
		o.Marshal("}");
		return (IStringBuilder)o;
	}
}
