/*
 * Bundles a sorted map of PlayerChampionInfo entries with five time and count values and one flag
 * into one serialisable message. The constructor and Clear give an empty map, zeros and false.
 * Marshal writes the map first and then the scalars, UnMarshal reads them in the same order, and
 * Clone pairs the two through a new stream.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
public class GetEliminationInfoRes : CData
{
	/// <summary>
	/// A SortedDictionary keeps each key at most once and enumerates entries in ascending key
	/// order, so anything walking it sees them sorted by the 64-bit key.
	/// </summary>
	public SortedDictionary<UInt64, PlayerChampionInfo> m_oEliminationList;
	public uint m_dwServerTime;
	public uint m_dwWeeks;
	public uint m_dwMatchCount;
	public uint m_dwNewSeasonTime;
	public uint m_dwMatchEndTime;
	public bool m_bIsAlive;
	public GetEliminationInfoRes()
	{
		// Must exist before UnMarshal, which passes the map without ref and so can only fill this
		// instance.
		m_oEliminationList = new SortedDictionary<UInt64, PlayerChampionInfo>();
		m_dwServerTime = 0;
		m_dwWeeks = 0;
		m_dwMatchCount = 0;
		m_dwNewSeasonTime = 0;
		m_dwMatchEndTime = 0;
		m_bIsAlive = false;
	}
	public override void Clear()
	{
		// Empties the existing map in place, so other references to it see the reset.
		m_oEliminationList.Clear();
		m_dwServerTime = 0;
		m_dwWeeks = 0;
		m_dwMatchCount = 0;
		m_dwNewSeasonTime = 0;
		m_dwMatchEndTime = 0;
		m_bIsAlive = false;
	}
	public override CData CreateData()
	{
		return new GetEliminationInfoRes();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// The map goes first, then the six scalars; UnMarshal must keep this exact order or later
		// fields are misread.
		oct.Marshal(m_oEliminationList);
		((IOctetsStream)oct).Marshal(m_dwServerTime);
		((IOctetsStream)oct).Marshal(m_dwWeeks);
		((IOctetsStream)oct).Marshal(m_dwMatchCount);
		((IOctetsStream)oct).Marshal(m_dwNewSeasonTime);
		((IOctetsStream)oct).Marshal(m_dwMatchEndTime);
		((IOctetsStream)oct).Marshal(m_bIsAlive);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// Filled in place through the COctetsStream overload, so the dictionary from the
		// constructor must still be present.
		oct.UnMarshal(m_oEliminationList);
		((IOctetsStream)oct).UnMarshal(ref m_dwServerTime);
		((IOctetsStream)oct).UnMarshal(ref m_dwWeeks);
		((IOctetsStream)oct).UnMarshal(ref m_dwMatchCount);
		((IOctetsStream)oct).UnMarshal(ref m_dwNewSeasonTime);
		((IOctetsStream)oct).UnMarshal(ref m_dwMatchEndTime);
		((IOctetsStream)oct).UnMarshal(ref m_bIsAlive);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		((IStringBuilder)str).Marshal("GetEliminationInfoRes{");
		((IStringBuilder)str).Marshal("m_oEliminationList = ");
		// The CStringBuilder overload renders the whole map in one call.
		str.Marshal( m_oEliminationList );
		((IStringBuilder)str).Marshal(", m_dwServerTime = ");
		((IStringBuilder)str).Marshal( m_dwServerTime );
		((IStringBuilder)str).Marshal(", m_dwWeeks = ");
		((IStringBuilder)str).Marshal( m_dwWeeks );
		((IStringBuilder)str).Marshal(", m_dwMatchCount = ");
		((IStringBuilder)str).Marshal( m_dwMatchCount );
		((IStringBuilder)str).Marshal(", m_dwNewSeasonTime = ");
		((IStringBuilder)str).Marshal( m_dwNewSeasonTime );
		((IStringBuilder)str).Marshal(", m_dwMatchEndTime = ");
		((IStringBuilder)str).Marshal( m_dwMatchEndTime );
		((IStringBuilder)str).Marshal(", m_bIsAlive = ");
		((IStringBuilder)str).Marshal( m_bIsAlive );
		((IStringBuilder)str).Marshal("}");
		return sb;
	}
}
