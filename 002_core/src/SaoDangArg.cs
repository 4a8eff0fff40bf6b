/*
 * Holds a two-field CData record with a map identifier and a count. It derives from CData
 * directly, so it has no protocol number or name. Marshal writes the map id and then the count,
 * and UnMarshal reads them in that order. Clone copies the record by a stream round trip.
 */
using OBBENOR;

public class SaoDangArg : CData
{
	/// <summary>
	/// A ushort, so map ids range from 0 to 65535.
	/// </summary>
	public ushort m_wMapID;

	/// <summary>
	/// A uint, so the count cannot be negative; 0 is the default after construction or Clear.
	/// </summary>
	public uint m_dwCount;

	public SaoDangArg()
	{
		m_wMapID = 0;
		m_dwCount = 0u;
	}

	public override void Clear()
	{
		m_wMapID = 0;
		m_dwCount = 0u;
	}

	public override CData CreateData()
	{
		return new SaoDangArg();
	}

	public override CData Clone()
	{
		// The copy is made by writing this to a new stream and reading it into a fresh instance,
		// not by copying fields directly.
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).Marshal(m_wMapID);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_wMapID);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwCount);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)(object)cStringBuilder).Marshal("SaoDangArg{");
		((IStringBuilder)(object)cStringBuilder).Marshal("m_wMapID = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_wMapID);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_dwCount = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_dwCount);
		((IStringBuilder)(object)cStringBuilder).Marshal("}");
		return sb;
	}
}
