/*
 * Describes one player as a serialisable record: a 64-bit account ID, a name, two image IDs, a
 * list of uint values, a 16-bit score and three flags. The constructor sets scalars to zero or
 * false and the name to an empty string, creates an empty list, and Clear restores the same state
 * without replacing the list. Marshal and UnMarshal move the fields in one shared order, with the
 * list in the middle, and Clone pairs them through a new stream.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
public class PlayerChampionInfo : CData
{
	public UInt64 m_qwAccountID;
	public string m_strAccountName;
	public uint m_dwHeadImageID;
	public uint m_dwHeadFrameID;
	/// <summary>
	/// Created once and only emptied afterwards, because UnMarshal fills this instance rather than
	/// assigning a new list.
	/// </summary>
	public List<uint> m_oPosition;
	public bool m_bIsTerminate;
	/// <summary>
	/// 16-bit unsigned, so it holds 0 to 65535.
	/// </summary>
	public UInt16 m_wScore;
	public bool m_bWinThirdPlace;
	public bool m_bIsFighting;
	public PlayerChampionInfo()
	{
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_dwHeadImageID = 0;
		m_dwHeadFrameID = 0;
		m_oPosition = new List<uint>();
		m_bIsTerminate = false;
		m_wScore = 0;
		m_bWinThirdPlace = false;
		m_bIsFighting = false;
	}
	public override void Clear()
	{
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_dwHeadImageID = 0;
		m_dwHeadFrameID = 0;
		// Empties the list in place; the field itself stays non-null, which UnMarshal needs.
		m_oPosition.Clear();
		m_bIsTerminate = false;
		m_wScore = 0;
		m_bWinThirdPlace = false;
		m_bIsFighting = false;
	}
	public override CData CreateData()
	{
		return new PlayerChampionInfo();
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
		((IOctetsStream)oct).Marshal(m_qwAccountID);
		((IOctetsStream)oct).Marshal(m_strAccountName);
		((IOctetsStream)oct).Marshal(m_dwHeadImageID);
		((IOctetsStream)oct).Marshal(m_dwHeadFrameID);
		// The list sits between the two image IDs and the first flag, and UnMarshal must read it
		// at the same position, or the flags and score are read from the wrong place.
		oct.Marshal(m_oPosition);
		((IOctetsStream)oct).Marshal(m_bIsTerminate);
		((IOctetsStream)oct).Marshal(m_wScore);
		((IOctetsStream)oct).Marshal(m_bWinThirdPlace);
		((IOctetsStream)oct).Marshal(m_bIsFighting);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		((IOctetsStream)oct).UnMarshal(ref m_qwAccountID);
		((IOctetsStream)oct).UnMarshal(ref m_strAccountName);
		((IOctetsStream)oct).UnMarshal(ref m_dwHeadImageID);
		((IOctetsStream)oct).UnMarshal(ref m_dwHeadFrameID);
		// No ref, so the read fills the existing list through the COctetsStream overload.
		oct.UnMarshal(m_oPosition);
		((IOctetsStream)oct).UnMarshal(ref m_bIsTerminate);
		((IOctetsStream)oct).UnMarshal(ref m_wScore);
		((IOctetsStream)oct).UnMarshal(ref m_bWinThirdPlace);
		((IOctetsStream)oct).UnMarshal(ref m_bIsFighting);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		((IStringBuilder)str).Marshal("PlayerChampionInfo{");
		((IStringBuilder)str).Marshal("m_qwAccountID = ");
		((IStringBuilder)str).Marshal( m_qwAccountID );
		((IStringBuilder)str).Marshal(", m_strAccountName = ");
		((IStringBuilder)str).Marshal( m_strAccountName );
		((IStringBuilder)str).Marshal(", m_dwHeadImageID = ");
		((IStringBuilder)str).Marshal( m_dwHeadImageID );
		((IStringBuilder)str).Marshal(", m_dwHeadFrameID = ");
		((IStringBuilder)str).Marshal( m_dwHeadFrameID );
		((IStringBuilder)str).Marshal(", m_oPosition = ");
		// The CStringBuilder overload writes the list's contents in one call.
		str.Marshal( m_oPosition );
		((IStringBuilder)str).Marshal(", m_bIsTerminate = ");
		((IStringBuilder)str).Marshal( m_bIsTerminate );
		((IStringBuilder)str).Marshal(", m_wScore = ");
		((IStringBuilder)str).Marshal( m_wScore );
		((IStringBuilder)str).Marshal(", m_bWinThirdPlace = ");
		((IStringBuilder)str).Marshal( m_bWinThirdPlace );
		((IStringBuilder)str).Marshal(", m_bIsFighting = ");
		((IStringBuilder)str).Marshal( m_bIsFighting );
		((IStringBuilder)str).Marshal("}");
		return sb;
	}
}
