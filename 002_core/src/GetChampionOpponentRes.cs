/*
 * Holds a nested PlayerChampionInfo plus fifteen scalar fields (timing and count values, two
 * account IDs with their scores, and three flags) as one serialisable message. The constructor and
 * Clear both set every scalar to zero or false and leave the nested object empty. Marshal writes
 * the fields to a COctetsStream in a fixed order, and UnMarshal reads them back in exactly that
 * order. Clone pairs the two through a new stream, and MarshalString renders the same fields as
 * labelled text.
 */
using System;
using OBBENOR;
public class GetChampionOpponentRes : CData
{
	/// <summary>
	/// Created once in the constructor and never reassigned here; Clear and UnMarshal both act on
	/// this same instance, and Clear would throw NullReferenceException if the field were set to
	/// null from outside.
	/// </summary>
	public PlayerChampionInfo m_oPlayerChampionInfo;
	public uint m_dwServerTime;
	public uint m_dwNewSeasonTime;
	public uint m_dwMatchCount;
	public uint m_dwWeeks;
	public UInt16 m_wServerCount;
	public UInt16 m_wTotalPlayerCount;
	public UInt16 m_wAlivePlayerCount;
	public UInt64 m_qwRedAccountID;
	public UInt64 m_qwBlueAccountID;
	/// <summary>
	/// Red and blue scores are 16-bit unsigned, so each holds 0 to 65535.
	/// </summary>
	public UInt16 m_wRedScore;
	public UInt16 m_wBlueScore;
	public uint m_dwMatchEndTime;
	public bool m_bIsAlive;
	public bool m_bIsFinal;
	public uint m_dwEndMatchCount;
	public GetChampionOpponentRes()
	{
		// This object must exist before UnMarshal runs, because UnMarshal passes it without ref
		// and so can only fill this instance, never replace it.
		m_oPlayerChampionInfo = new PlayerChampionInfo();
		m_dwServerTime = 0;
		m_dwNewSeasonTime = 0;
		m_dwMatchCount = 0;
		m_dwWeeks = 0;
		m_wServerCount = 0;
		m_wTotalPlayerCount = 0;
		m_wAlivePlayerCount = 0;
		m_qwRedAccountID = 0;
		m_qwBlueAccountID = 0;
		m_wRedScore = 0;
		m_wBlueScore = 0;
		m_dwMatchEndTime = 0;
		m_bIsAlive = false;
		m_bIsFinal = false;
		m_dwEndMatchCount = 0;
	}
	public override void Clear()
	{
		// Resets the nested object in place rather than allocating a new one, so any other
		// reference to it sees the reset too.
		m_oPlayerChampionInfo.Clear();
		m_dwServerTime = 0;
		m_dwNewSeasonTime = 0;
		m_dwMatchCount = 0;
		m_dwWeeks = 0;
		m_wServerCount = 0;
		m_wTotalPlayerCount = 0;
		m_wAlivePlayerCount = 0;
		m_qwRedAccountID = 0;
		m_qwBlueAccountID = 0;
		m_wRedScore = 0;
		m_wBlueScore = 0;
		m_dwMatchEndTime = 0;
		m_bIsAlive = false;
		m_bIsFinal = false;
		m_dwEndMatchCount = 0;
	}
	public override CData CreateData()
	{
		return new GetChampionOpponentRes();
	}
	public override CData Clone()
	{
		// Round trip: this object is written into a fresh stream, then a new instance from
		// CreateData reads the same stream back, so the copy's fields come from what Marshal wrote
		// and UnMarshal read, not from direct assignment.
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(data);
		return data;
	}
	/// <summary>
	/// The write order here is the layout UnMarshal expects; adding, removing or moving a field in
	/// one method without the other makes every later field read from the wrong position.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// A direct cast, so passing any other IOctetsStream implementation throws
		// InvalidCastException.
		COctetsStream oct = (COctetsStream)os;
		((IOctetsStream)oct).Marshal(m_oPlayerChampionInfo);
		((IOctetsStream)oct).Marshal(m_dwServerTime);
		((IOctetsStream)oct).Marshal(m_dwNewSeasonTime);
		((IOctetsStream)oct).Marshal(m_dwMatchCount);
		((IOctetsStream)oct).Marshal(m_dwWeeks);
		((IOctetsStream)oct).Marshal(m_wServerCount);
		((IOctetsStream)oct).Marshal(m_wTotalPlayerCount);
		((IOctetsStream)oct).Marshal(m_wAlivePlayerCount);
		((IOctetsStream)oct).Marshal(m_qwRedAccountID);
		((IOctetsStream)oct).Marshal(m_qwBlueAccountID);
		((IOctetsStream)oct).Marshal(m_wRedScore);
		((IOctetsStream)oct).Marshal(m_wBlueScore);
		((IOctetsStream)oct).Marshal(m_dwMatchEndTime);
		((IOctetsStream)oct).Marshal(m_bIsAlive);
		((IOctetsStream)oct).Marshal(m_bIsFinal);
		((IOctetsStream)oct).Marshal(m_dwEndMatchCount);
		return os;
	}
	/// <summary>
	/// Reads in the same order Marshal wrote; scalars go by ref so each read value replaces the
	/// field, while the nested object is filled in place.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		((IOctetsStream)oct).UnMarshal(m_oPlayerChampionInfo);
		((IOctetsStream)oct).UnMarshal(ref m_dwServerTime);
		((IOctetsStream)oct).UnMarshal(ref m_dwNewSeasonTime);
		((IOctetsStream)oct).UnMarshal(ref m_dwMatchCount);
		((IOctetsStream)oct).UnMarshal(ref m_dwWeeks);
		((IOctetsStream)oct).UnMarshal(ref m_wServerCount);
		((IOctetsStream)oct).UnMarshal(ref m_wTotalPlayerCount);
		((IOctetsStream)oct).UnMarshal(ref m_wAlivePlayerCount);
		((IOctetsStream)oct).UnMarshal(ref m_qwRedAccountID);
		((IOctetsStream)oct).UnMarshal(ref m_qwBlueAccountID);
		((IOctetsStream)oct).UnMarshal(ref m_wRedScore);
		((IOctetsStream)oct).UnMarshal(ref m_wBlueScore);
		((IOctetsStream)oct).UnMarshal(ref m_dwMatchEndTime);
		((IOctetsStream)oct).UnMarshal(ref m_bIsAlive);
		((IOctetsStream)oct).UnMarshal(ref m_bIsFinal);
		((IOctetsStream)oct).UnMarshal(ref m_dwEndMatchCount);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// Produces text shaped like GetChampionOpponentRes{m_oPlayerChampionInfo = ...,
		// m_dwServerTime = ..., ...}, with each label after the first starting with a comma and
		// the fields in the same order as Marshal.
		CStringBuilder str = (CStringBuilder)sb;
		((IStringBuilder)str).Marshal("GetChampionOpponentRes{");
		((IStringBuilder)str).Marshal("m_oPlayerChampionInfo = ");
		((IStringBuilder)str).Marshal( m_oPlayerChampionInfo );
		((IStringBuilder)str).Marshal(", m_dwServerTime = ");
		((IStringBuilder)str).Marshal( m_dwServerTime );
		((IStringBuilder)str).Marshal(", m_dwNewSeasonTime = ");
		((IStringBuilder)str).Marshal( m_dwNewSeasonTime );
		((IStringBuilder)str).Marshal(", m_dwMatchCount = ");
		((IStringBuilder)str).Marshal( m_dwMatchCount );
		((IStringBuilder)str).Marshal(", m_dwWeeks = ");
		((IStringBuilder)str).Marshal( m_dwWeeks );
		((IStringBuilder)str).Marshal(", m_wServerCount = ");
		((IStringBuilder)str).Marshal( m_wServerCount );
		((IStringBuilder)str).Marshal(", m_wTotalPlayerCount = ");
		((IStringBuilder)str).Marshal( m_wTotalPlayerCount );
		((IStringBuilder)str).Marshal(", m_wAlivePlayerCount = ");
		((IStringBuilder)str).Marshal( m_wAlivePlayerCount );
		((IStringBuilder)str).Marshal(", m_qwRedAccountID = ");
		((IStringBuilder)str).Marshal( m_qwRedAccountID );
		((IStringBuilder)str).Marshal(", m_qwBlueAccountID = ");
		((IStringBuilder)str).Marshal( m_qwBlueAccountID );
		((IStringBuilder)str).Marshal(", m_wRedScore = ");
		((IStringBuilder)str).Marshal( m_wRedScore );
		((IStringBuilder)str).Marshal(", m_wBlueScore = ");
		((IStringBuilder)str).Marshal( m_wBlueScore );
		((IStringBuilder)str).Marshal(", m_dwMatchEndTime = ");
		((IStringBuilder)str).Marshal( m_dwMatchEndTime );
		((IStringBuilder)str).Marshal(", m_bIsAlive = ");
		((IStringBuilder)str).Marshal( m_bIsAlive );
		((IStringBuilder)str).Marshal(", m_bIsFinal = ");
		((IStringBuilder)str).Marshal( m_bIsFinal );
		((IStringBuilder)str).Marshal(", m_dwEndMatchCount = ");
		((IStringBuilder)str).Marshal( m_dwEndMatchCount );
		((IStringBuilder)str).Marshal("}");
		return sb;
	}
}
