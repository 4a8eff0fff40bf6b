/*
 * Holds one role's data: name, level, scores, game counts and a list of hero entries. Marshal
 * writes all twenty-two fields in declaration order, with the hero list in the middle, and
 * UnMarshal must read them back in exactly that sequence. Clone depends on this pairing, because
 * it copies an instance by marshaling it and unmarshaling into a fresh object from CreateData. The
 * constructor and Clear set the same defaults, except that Clear empties the existing hero list
 * instead of allocating a new one.
 */
using OBBENOR;
using System;
using System.Collections.Generic;
public class RoleQueueData : CData
{
	public UInt16 m_wZoneID;
	public UInt64 m_qwAccountID;
	/// <summary>
	/// The constructor and Clear both keep this as an empty string rather than null.
	/// </summary>
	public string m_strName;
	public UInt16 m_wLevel;
	public byte m_btVipLevel;
	public UInt64 m_qwGuildID;
	public UInt32 m_dwHeadImage;
	public UInt32 m_dwHeadFrame;
	public UInt32 m_dwTianTiScore;
	public UInt32 m_dwPK3V3Score;
	/// <summary>
	/// This is signed, unlike m_dwPK3V3Score and m_dwTianTiRealScore, so it can hold negative
	/// values. The same holds for m_nPK2V2RealScore.
	/// </summary>
	public Int32 m_nPK3V3RealScore;
	public UInt32 m_dwTianTiRealScore;
	public UInt32 m_dwTotalGameCount;
	public UInt32 m_dwWinGameCount;
	public UInt32 m_dwConitueWinGameCount;
	public UInt32 m_dwConitueFailGameCount;
	/// <summary>
	/// This is the only collection field. It sits seventeenth in the wire order, between the game
	/// counts and m_wTeamID.
	/// </summary>
	public List<HeroQueueData> m_oVecHeroQueueData;
	public UInt16 m_wTeamID;
	public UInt32 m_dwShenExp;
	public UInt32 m_dwPK2V2WinGameCount;
	public UInt32 m_dwPK2V2Score;
	public Int32 m_nPK2V2RealScore;

	public RoleQueueData()
	{
		m_wZoneID = 0;
		m_qwAccountID = 0;
		m_strName = "";
		m_wLevel = 0;
		m_btVipLevel = 0;
		m_qwGuildID = 0;
		m_dwHeadImage = 0;
		m_dwHeadFrame = 0;
		m_dwTianTiScore = 0;
		m_dwPK3V3Score = 0;
		m_nPK3V3RealScore = 0;
		m_dwTianTiRealScore = 0;
		m_dwTotalGameCount = 0;
		m_dwWinGameCount = 0;
		m_dwConitueWinGameCount = 0;
		m_dwConitueFailGameCount = 0;
		m_oVecHeroQueueData = new List<HeroQueueData>();
		m_wTeamID = 0;
		m_dwShenExp = 0;
		m_dwPK2V2WinGameCount = 0;
		m_dwPK2V2Score = 0;
		m_nPK2V2RealScore = 0;
	}

	public override void Clear()
	{
		m_wZoneID = 0;
		m_qwAccountID = 0;
		m_strName = "";
		m_wLevel = 0;
		m_btVipLevel = 0;
		m_qwGuildID = 0;
		m_dwHeadImage = 0;
		m_dwHeadFrame = 0;
		m_dwTianTiScore = 0;
		m_dwPK3V3Score = 0;
		m_nPK3V3RealScore = 0;
		m_dwTianTiRealScore = 0;
		m_dwTotalGameCount = 0;
		m_dwWinGameCount = 0;
		m_dwConitueWinGameCount = 0;
		m_dwConitueFailGameCount = 0;
		// The list is emptied rather than reallocated, so references to it taken before Clear
		// still point at the same, now empty, list.
		m_oVecHeroQueueData.Clear();
		m_wTeamID = 0;
		m_dwShenExp = 0;
		m_dwPK2V2WinGameCount = 0;
		m_dwPK2V2Score = 0;
		m_nPK2V2RealScore = 0;
	}

	public override CData CreateData()
	{
		return new RoleQueueData();
	}

	public override CData Clone()
	{
		var os = new COctetsStream();
		os.Marshal(this);
		// CreateData supplies a blank RoleQueueData, so the copy gets its own hero list from its
		// constructor, and its field values come only from the bytes just written.
		CData d = CreateData();
		os.UnMarshal(d);
		return d;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;

		// The order here is the byte layout. A field that is added or moved must go at the
		// matching position in UnMarshal, or every field after it is read from the wrong bytes.
		_os_.Marshal(m_wZoneID);
		_os_.Marshal(m_qwAccountID);
		_os_.Marshal(m_strName);
		_os_.Marshal(m_wLevel);
		_os_.Marshal(m_btVipLevel);
		_os_.Marshal(m_qwGuildID);
		_os_.Marshal(m_dwHeadImage);
		_os_.Marshal(m_dwHeadFrame);
		_os_.Marshal(m_dwTianTiScore);
		_os_.Marshal(m_dwPK3V3Score);
		_os_.Marshal(m_nPK3V3RealScore);
		_os_.Marshal(m_dwTianTiRealScore);
		_os_.Marshal(m_dwTotalGameCount);
		_os_.Marshal(m_dwWinGameCount);
		_os_.Marshal(m_dwConitueWinGameCount);
		_os_.Marshal(m_dwConitueFailGameCount);
		_os_.Marshal(m_oVecHeroQueueData);
		_os_.Marshal(m_wTeamID);
		_os_.Marshal(m_dwShenExp);
		_os_.Marshal(m_dwPK2V2WinGameCount);
		_os_.Marshal(m_dwPK2V2Score);
		_os_.Marshal(m_nPK2V2RealScore);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;

		_os_.UnMarshal(ref m_wZoneID);
		_os_.UnMarshal(ref m_qwAccountID);
		_os_.UnMarshal(ref m_strName);
		_os_.UnMarshal(ref m_wLevel);
		_os_.UnMarshal(ref m_btVipLevel);
		_os_.UnMarshal(ref m_qwGuildID);
		_os_.UnMarshal(ref m_dwHeadImage);
		_os_.UnMarshal(ref m_dwHeadFrame);
		_os_.UnMarshal(ref m_dwTianTiScore);
		_os_.UnMarshal(ref m_dwPK3V3Score);
		_os_.UnMarshal(ref m_nPK3V3RealScore);
		_os_.UnMarshal(ref m_dwTianTiRealScore);
		_os_.UnMarshal(ref m_dwTotalGameCount);
		_os_.UnMarshal(ref m_dwWinGameCount);
		_os_.UnMarshal(ref m_dwConitueWinGameCount);
		_os_.UnMarshal(ref m_dwConitueFailGameCount);
		// There is no ref here, so the stream works on the existing list object instead of
		// assigning a new one.
		_os_.UnMarshal(m_oVecHeroQueueData);
		_os_.UnMarshal(ref m_wTeamID);
		_os_.UnMarshal(ref m_dwShenExp);
		_os_.UnMarshal(ref m_dwPK2V2WinGameCount);
		_os_.UnMarshal(ref m_dwPK2V2Score);
		_os_.UnMarshal(ref m_nPK2V2RealScore);

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;

		_sb_.Marshal("RoleQueueData{");
		_sb_.Marshal("m_wZoneID = ");
		_sb_.Marshal(m_wZoneID);
		_sb_.Marshal(", m_qwAccountID = ");
		_sb_.Marshal(m_qwAccountID);
		_sb_.Marshal(", m_strName = ");
		_sb_.Marshal(m_strName);
		_sb_.Marshal(", m_wLevel = ");
		_sb_.Marshal(m_wLevel);
		_sb_.Marshal(", m_btVipLevel = ");
		_sb_.Marshal(m_btVipLevel);
		_sb_.Marshal(", m_qwGuildID = ");
		_sb_.Marshal(m_qwGuildID);
		_sb_.Marshal(", m_dwHeadImage = ");
		_sb_.Marshal(m_dwHeadImage);
		_sb_.Marshal(", m_dwHeadFrame = ");
		_sb_.Marshal(m_dwHeadFrame);
		_sb_.Marshal(", m_dwTianTiScore = ");
		_sb_.Marshal(m_dwTianTiScore);
		_sb_.Marshal(", m_dwPK3V3Score = ");
		_sb_.Marshal(m_dwPK3V3Score);
		_sb_.Marshal(", m_nPK3V3RealScore = ");
		_sb_.Marshal(m_nPK3V3RealScore);
		_sb_.Marshal(", m_dwTianTiRealScore = ");
		_sb_.Marshal(m_dwTianTiRealScore);
		_sb_.Marshal(", m_dwTotalGameCount = ");
		_sb_.Marshal(m_dwTotalGameCount);
		_sb_.Marshal(", m_dwWinGameCount = ");
		_sb_.Marshal(m_dwWinGameCount);
		_sb_.Marshal(", m_dwConitueWinGameCount = ");
		_sb_.Marshal(m_dwConitueWinGameCount);
		_sb_.Marshal(", m_dwConitueFailGameCount = ");
		_sb_.Marshal(m_dwConitueFailGameCount);
		_sb_.Marshal(", m_oVecHeroQueueData = ");
		// The hero list is passed to the builder as a whole, so how it looks in the text depends
		// on how CStringBuilder formats a list.
		_sb_.Marshal(m_oVecHeroQueueData);
		_sb_.Marshal(", m_wTeamID = ");
		_sb_.Marshal(m_wTeamID);
		_sb_.Marshal(", m_dwShenExp = ");
		_sb_.Marshal(m_dwShenExp);
		_sb_.Marshal(", m_dwPK2V2WinGameCount = ");
		_sb_.Marshal(m_dwPK2V2WinGameCount);
		_sb_.Marshal(", m_dwPK2V2Score = ");
		_sb_.Marshal(m_dwPK2V2Score);
		_sb_.Marshal(", m_nPK2V2RealScore = ");
		_sb_.Marshal(m_nPK2V2RealScore);
		_sb_.Marshal("}");

		return sb;
	}
}
