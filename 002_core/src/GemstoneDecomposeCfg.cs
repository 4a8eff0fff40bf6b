/*
 * A flat record of a byte quality, a uint item ID and a ushort count that can be serialized to a
 * COctetsStream, cloned, cleared and printed.
 */
using OBBENOR;

public class GemstoneDecomposeCfg : CData
{
	public byte m_btSrcItemQuality;
	public uint m_dwDstItemID;
	public ushort m_wDstItemCount;

	public GemstoneDecomposeCfg()
	{
		m_btSrcItemQuality = 0;
		m_dwDstItemID = 0;
		m_wDstItemCount = 0;	
	}

	public override void Clear()
	{
		m_btSrcItemQuality = 0;
		m_dwDstItemID = 0;
		m_wDstItemCount = 0;
	}

	public override CData CreateData() { return new GemstoneDecomposeCfg(); }
	/// <summary>
	/// Round-trips this object through a new stream into a fresh instance, so every field Marshal
	/// writes reaches the copy.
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
		// Overloads are chosen by C# type, so changing a field from byte or ushort changes which
		// Marshal and UnMarshal overloads run and must be done on both sides at once.
		o.Marshal(m_btSrcItemQuality);
		o.Marshal(m_dwDstItemID);
		o.Marshal(m_wDstItemCount);
		return (IOctetsStream)o;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// Reads in the same order Marshal writes: quality, item ID, count.
		o.UnMarshal(ref m_btSrcItemQuality);
		o.UnMarshal(ref m_dwDstItemID);
		o.UnMarshal(ref m_wDstItemCount);
		return (IOctetsStream)o;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("GemstoneDecomposeCfg{");
		// Printed through the int overload so the byte appears as a number.
		o.Marshal("m_btSrcItemQuality = "); o.Marshal((int)m_btSrcItemQuality);
		o.Marshal(", m_dwDstItemID = "); o.Marshal(m_dwDstItemID);
		o.Marshal(", m_wDstItemCount = "); o.Marshal(m_wDstItemCount);
		o.Marshal("}");
		return (IStringBuilder)o;
	}
}
