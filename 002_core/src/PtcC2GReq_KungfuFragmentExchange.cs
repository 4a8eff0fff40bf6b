/*
 * Carries a client request to exchange kungfu fragments: a flag, one kungfu id, a count, and a map
 * from id to a ushort amount. Marshal writes these four fields and UnMarshal reads them back in
 * the same order, which is the wire layout. Clone copies the request by marshaling it into a fresh
 * stream and unmarshaling into a new instance from CreateData.
 */
using System.Collections.Generic;

using OBBENOR;

public class PtcC2GReq_KungfuFragmentExchange : CProtocol
{
	
	/// <summary>
	/// Passed to the base constructor, so every instance is tagged with this type id.
	/// </summary>
	public const uint PROTOCOL_TYPE = 527;
	
	public bool m_bAuto;
	public uint m_dwKungfuID;
	public ushort m_wCount;
	/// <summary>
	/// Keys are unique, and a SortedDictionary enumerates them in ascending order whatever order
	/// they were added in.
	/// </summary>
	public SortedDictionary<uint, ushort> m_oKungfuMap;
	
	public PtcC2GReq_KungfuFragmentExchange()
		: base(PROTOCOL_TYPE)
	{
		m_bAuto = false;
		m_dwKungfuID = 0;
		m_wCount = 0;
		m_oKungfuMap = new SortedDictionary<uint, ushort>();
	}
	
	public override string GetName()
	{
		return "PtcC2GReq_KungfuFragmentExchange";
	}
	
	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	/// <summary>
	/// Empties the map in place rather than replacing it, so code holding a reference to the map
	/// keeps seeing the same object.
	/// </summary>
	public override void Clear()
	{
		m_bAuto = false;
		m_dwKungfuID = 0;
		m_wCount = 0;
		m_oKungfuMap.Clear();
	}
	public override CData CreateData() 
	{
		return new PtcC2GReq_KungfuFragmentExchange();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal(this);
		// The clone starts with its own empty map, so after this call it shares no collection with
		// the source.
		os.UnMarshal(clone);
		return clone;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.Marshal(m_bAuto);
		coctetsstream.Marshal(m_dwKungfuID);
		coctetsstream.Marshal(m_wCount);
		coctetsstream.Marshal(m_oKungfuMap);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.UnMarshal(ref m_bAuto);
		coctetsstream.UnMarshal(ref m_dwKungfuID);
		coctetsstream.UnMarshal(ref m_wCount);
		coctetsstream.UnMarshal(m_oKungfuMap);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder os )
	{
		CStringBuilder cstringbuilder = (CStringBuilder)os;
		cstringbuilder.Marshal("PtcC2GReq_KungfuFragmentExchange{");
		cstringbuilder.Marshal("m_bAuto = ");
		cstringbuilder.Marshal(m_bAuto);
		cstringbuilder.Marshal(", m_dwKungfuID = ");
		cstringbuilder.Marshal(m_dwKungfuID);
		cstringbuilder.Marshal(", m_wCount = ");
		cstringbuilder.Marshal(m_wCount);
		cstringbuilder.Marshal(", m_oKungfuMap = ");
		cstringbuilder.Marshal(m_oKungfuMap);
		cstringbuilder.Marshal("}");
		return os;
	}
}
