/*
 * Defines data records that the program sends or stores as binary. Each record is a CData subclass
 * whose fields go into a COctetsStream and back, and into a readable text form through
 * CStringBuilder. Every class follows one pattern. The constructor and Clear set the same
 * defaults. Marshal writes the fields in a fixed order, and UnMarshal reads them back in exactly
 * that order. Clone copies a record by writing it to a fresh stream and reading the stream into a
 * new instance from CreateData, so the copy depends on Marshal and UnMarshal staying in step.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Carries one field, a send time in milliseconds, as a 64-bit unsigned value.
/// </summary>
public class PingArg : CData
{
	public UInt64 m_qwSendTimeMS;


	public PingArg()
	{
		m_qwSendTimeMS = 0;

	}

	/// <summary>
	/// Resets to the same default the constructor sets, so a cleared instance marshals the same as
	/// a new one.
	/// </summary>
	public override void Clear()
	{
		m_qwSendTimeMS = 0;

	}

	/// <summary>
	/// Clone calls this, so each subclass must return its own type here; returning the base or
	/// another type would make Clone read fields into the wrong object.
	/// </summary>
	public override CData CreateData()
	{
		return new PingArg();
	}


	/// <summary>
	/// Copies by a round trip: this is written into a new empty stream, then read back from the
	/// start into a fresh PingArg. The copy then shares no instance with the original. It only
	/// holds fields that Marshal writes.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData other = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(other);
		return other;
	}

	/// <summary>
	/// The cast needs a COctetsStream; any other IOctetsStream implementation throws
	/// InvalidCastException before anything is written.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		ostream.Marshal(m_qwSendTimeMS);
		return os;
	}

	/// <summary>
	/// Reads into the field by ref, so the stream's read position must be at the eight bytes
	/// Marshal wrote for this field.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		ostream.UnMarshal(ref m_qwSendTimeMS);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("PingArg{");
		stream.Marshal("m_qwSendTimeMS = ");
		stream.Marshal(m_qwSendTimeMS);
		stream.Marshal("}");
		return sb;
	}

}

/// <summary>
/// Has no fields, so its binary form adds nothing to the stream and its text form is just the type
/// name in braces.
/// </summary>
public class PingRes : CData
{
	public PingRes()
	{
	}

	public override void Clear()
	{
	}

	public override CData CreateData()
	{
		return new PingRes();
	}


	/// <summary>
	/// With nothing marshalled, the round trip just yields a new empty PingRes.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData other = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(other);
		return other;
	}

	/// <summary>
	/// The cast is kept even though nothing is written, so a stream of the wrong type still fails
	/// here, as in the other records.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("PingRes{");
		stream.Marshal("}");
		return sb;
	}

}

/// <summary>
/// Pairs a 16-bit key id with a 32-bit drop id and a text description; the string starts as empty
/// rather than null, so Marshal always has a value to write.
/// </summary>
public class PK2V2BaoBox : CData
{
	public UInt16 m_wKeyID;
	public UInt32 m_dwDropID;
	public string m_strdesc;


	public PK2V2BaoBox()
	{
		m_wKeyID = 0;
		m_dwDropID = 0;
		m_strdesc = "";

	}

	public override void Clear()
	{
		m_wKeyID = 0;
		m_dwDropID = 0;
		m_strdesc = "";

	}

	public override CData CreateData()
	{
		return new PK2V2BaoBox();
	}


	public override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData other = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(other);
		return other;
	}

	/// <summary>
	/// The order is key id, then drop id, then description. UnMarshal must read the same order, or
	/// the 16-bit and 32-bit values would be read from each other's bytes.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		ostream.Marshal(m_wKeyID);
		ostream.Marshal(m_dwDropID);
		ostream.Marshal(m_strdesc);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		ostream.UnMarshal(ref m_wKeyID);
		ostream.UnMarshal(ref m_dwDropID);
		ostream.UnMarshal(ref m_strdesc);
		return os;
	}

	/// <summary>
	/// Writes the fields as "name = value" pairs separated by ", " inside "PK2V2BaoBox{...}", in
	/// the same order as the binary form.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("PK2V2BaoBox{");
		stream.Marshal("m_wKeyID = ");
		stream.Marshal(m_wKeyID);
		stream.Marshal(", m_dwDropID = ");
		stream.Marshal(m_dwDropID);
		stream.Marshal(", m_strdesc = ");
		stream.Marshal(m_strdesc);
		stream.Marshal("}");
		return sb;
	}


}

/// <summary>
/// Holds thirteen values: score bounds, display ids, reward drop ids and signed score and damage
/// numbers. The four Int32 fields can be negative, while the others are unsigned.
/// </summary>
public class PK2V2ScoreLevelCfg : CData
{
	public UInt32 m_dwMinScore;
	public UInt32 m_dwLevelName;
	public UInt32 m_dwLevelType;
	public string m_strLevelDesc;
	public UInt32 m_dwIconID;
	public UInt32 m_dwLevelUpRewardDropID;
	public UInt32 m_dwWinRewardDropID;
	public UInt32 m_dwFailRewardDropID;
	public Int32 m_nDamageResist;
	public Int32 m_nDamageStrike;
	public Int32 m_nWinScore;
	public Int32 m_nFailScore;
	public UInt32 m_dwScoreRewardDropID;


	/// <summary>
	/// Constructor and Clear list the same thirteen assignments; a new field must be added to both
	/// and to all three marshal methods.
	/// </summary>
	public PK2V2ScoreLevelCfg()
	{
		m_dwMinScore = 0;
		m_dwLevelName = 0;
		m_dwLevelType = 0;
		m_strLevelDesc = "";
		m_dwIconID = 0;
		m_dwLevelUpRewardDropID = 0;
		m_dwWinRewardDropID = 0;
		m_dwFailRewardDropID = 0;
		m_nDamageResist = 0;
		m_nDamageStrike = 0;
		m_nWinScore = 0;
		m_nFailScore = 0;
		m_dwScoreRewardDropID = 0;

	}

	public override void Clear()
	{
		m_dwMinScore = 0;
		m_dwLevelName = 0;
		m_dwLevelType = 0;
		m_strLevelDesc = "";
		m_dwIconID = 0;
		m_dwLevelUpRewardDropID = 0;
		m_dwWinRewardDropID = 0;
		m_dwFailRewardDropID = 0;
		m_nDamageResist = 0;
		m_nDamageStrike = 0;
		m_nWinScore = 0;
		m_nFailScore = 0;
		m_dwScoreRewardDropID = 0;

	}

	public override CData CreateData()
	{
		return new PK2V2ScoreLevelCfg();
	}


	public override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData other = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(other);
		return other;
	}

	/// <summary>
	/// Writes the fields in declaration order. The string sits fourth, between the level type and
	/// the icon id. Its encoded length is not fixed, so every later field depends on the string
	/// being read back correctly.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		ostream.Marshal(m_dwMinScore);
		ostream.Marshal(m_dwLevelName);
		ostream.Marshal(m_dwLevelType);
		ostream.Marshal(m_strLevelDesc);
		ostream.Marshal(m_dwIconID);
		ostream.Marshal(m_dwLevelUpRewardDropID);
		ostream.Marshal(m_dwWinRewardDropID);
		ostream.Marshal(m_dwFailRewardDropID);
		ostream.Marshal(m_nDamageResist);
		ostream.Marshal(m_nDamageStrike);
		ostream.Marshal(m_nWinScore);
		ostream.Marshal(m_nFailScore);
		ostream.Marshal(m_dwScoreRewardDropID);
		return os;
	}

	/// <summary>
	/// Mirrors Marshal field by field; for example, swapping the win and fail score lines would
	/// silently put each value into the other field on load.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		ostream.UnMarshal(ref m_dwMinScore);
		ostream.UnMarshal(ref m_dwLevelName);
		ostream.UnMarshal(ref m_dwLevelType);
		ostream.UnMarshal(ref m_strLevelDesc);
		ostream.UnMarshal(ref m_dwIconID);
		ostream.UnMarshal(ref m_dwLevelUpRewardDropID);
		ostream.UnMarshal(ref m_dwWinRewardDropID);
		ostream.UnMarshal(ref m_dwFailRewardDropID);
		ostream.UnMarshal(ref m_nDamageResist);
		ostream.UnMarshal(ref m_nDamageStrike);
		ostream.UnMarshal(ref m_nWinScore);
		ostream.UnMarshal(ref m_nFailScore);
		ostream.UnMarshal(ref m_dwScoreRewardDropID);
		return os;
	}

	/// <summary>
	/// Text form in declaration order, each field labelled with its own name.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("PK2V2ScoreLevelCfg{");
		stream.Marshal("m_dwMinScore = ");
		stream.Marshal(m_dwMinScore);
		stream.Marshal(", m_dwLevelName = ");
		stream.Marshal(m_dwLevelName);
		stream.Marshal(", m_dwLevelType = ");
		stream.Marshal(m_dwLevelType);
		stream.Marshal(", m_strLevelDesc = ");
		stream.Marshal(m_strLevelDesc);
		stream.Marshal(", m_dwIconID = ");
		stream.Marshal(m_dwIconID);
		stream.Marshal(", m_dwLevelUpRewardDropID = ");
		stream.Marshal(m_dwLevelUpRewardDropID);
		stream.Marshal(", m_dwWinRewardDropID = ");
		stream.Marshal(m_dwWinRewardDropID);
		stream.Marshal(", m_dwFailRewardDropID = ");
		stream.Marshal(m_dwFailRewardDropID);
		stream.Marshal(", m_nDamageResist = ");
		stream.Marshal(m_nDamageResist);
		stream.Marshal(", m_nDamageStrike = ");
		stream.Marshal(m_nDamageStrike);
		stream.Marshal(", m_nWinScore = ");
		stream.Marshal(m_nWinScore);
		stream.Marshal(", m_nFailScore = ");
		stream.Marshal(m_nFailScore);
		stream.Marshal(", m_dwScoreRewardDropID = ");
		stream.Marshal(m_dwScoreRewardDropID);
		stream.Marshal("}");
		return sb;
	}


}

/// <summary>
/// Holds a season id, four strings and five sorted maps from a 32-bit key to a 32-bit drop id.
/// Because each map is a SortedDictionary, its entries are iterated in ascending key order.
/// </summary>
public class PK2V2Season : CData
{
	public UInt32 m_dwSeasonID;
	public string m_strSeasonName;
	public string m_strStartDay;
	public string m_strEndDay;
	public string m_strhotHeroDesc;
	public SortedDictionary<UInt32,UInt32> m_oWinCountRankRewardDropID;
	public SortedDictionary<UInt32,UInt32> m_oWinRateRankRewardDropID;
	public SortedDictionary<UInt32,UInt32> m_oWinStreakRankRewardDropID;
	public SortedDictionary<UInt32,UInt32> m_oMapScoreLocalServerSeasonRewardDropID;
	public SortedDictionary<UInt32,UInt32> m_oMapScoreAllServerSeasonRewardDropID;


	/// <summary>
	/// The maps are created here, and UnMarshal relies on that: it passes them without ref, so the
	/// stream can only fill the existing instances, not replace a null one.
	/// </summary>
	public PK2V2Season()
	{
		m_dwSeasonID = 0;
		m_strSeasonName = "";
		m_strStartDay = "";
		m_strEndDay = "";
		m_strhotHeroDesc = "";
		m_oWinCountRankRewardDropID = new SortedDictionary<UInt32,UInt32>();
		m_oWinRateRankRewardDropID = new SortedDictionary<UInt32,UInt32>();
		m_oWinStreakRankRewardDropID = new SortedDictionary<UInt32,UInt32>();
		m_oMapScoreLocalServerSeasonRewardDropID = new SortedDictionary<UInt32,UInt32>();
		m_oMapScoreAllServerSeasonRewardDropID = new SortedDictionary<UInt32,UInt32>();

	}

	/// <summary>
	/// Empties the maps in place instead of allocating new ones. The instances stay the same, so
	/// any outside reference to a map sees it emptied.
	/// </summary>
	public override void Clear()
	{
		m_dwSeasonID = 0;
		m_strSeasonName = "";
		m_strStartDay = "";
		m_strEndDay = "";
		m_strhotHeroDesc = "";
		m_oWinCountRankRewardDropID.Clear();
		m_oWinRateRankRewardDropID.Clear();
		m_oWinStreakRankRewardDropID.Clear();
		m_oMapScoreLocalServerSeasonRewardDropID.Clear();
		m_oMapScoreAllServerSeasonRewardDropID.Clear();

	}

	public override CData CreateData()
	{
		return new PK2V2Season();
	}


	/// <summary>
	/// The new instance from CreateData brings its own five empty maps, and UnMarshal fills those.
	/// The copy's maps are therefore separate objects from the original's.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData other = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(other);
		return other;
	}

	/// <summary>
	/// The five strings come first, then the five maps, in the order their fields are declared.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		ostream.Marshal(m_dwSeasonID);
		ostream.Marshal(m_strSeasonName);
		ostream.Marshal(m_strStartDay);
		ostream.Marshal(m_strEndDay);
		ostream.Marshal(m_strhotHeroDesc);
		ostream.Marshal(m_oWinCountRankRewardDropID);
		ostream.Marshal(m_oWinRateRankRewardDropID);
		ostream.Marshal(m_oWinStreakRankRewardDropID);
		ostream.Marshal(m_oMapScoreLocalServerSeasonRewardDropID);
		ostream.Marshal(m_oMapScoreAllServerSeasonRewardDropID);
		return os;
	}

	/// <summary>
	/// Scalars and strings are read by ref; the maps are passed as objects to be filled. That
	/// difference matches how the constructor prepares each kind of field.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		ostream.UnMarshal(ref m_dwSeasonID);
		ostream.UnMarshal(ref m_strSeasonName);
		ostream.UnMarshal(ref m_strStartDay);
		ostream.UnMarshal(ref m_strEndDay);
		ostream.UnMarshal(ref m_strhotHeroDesc);
		ostream.UnMarshal(m_oWinCountRankRewardDropID);
		ostream.UnMarshal(m_oWinRateRankRewardDropID);
		ostream.UnMarshal(m_oWinStreakRankRewardDropID);
		ostream.UnMarshal(m_oMapScoreLocalServerSeasonRewardDropID);
		ostream.UnMarshal(m_oMapScoreAllServerSeasonRewardDropID);
		return os;
	}

	/// <summary>
	/// Each map goes into the text form through the builder's Marshal overload for a
	/// SortedDictionary, after its field label.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("PK2V2Season{");
		stream.Marshal("m_dwSeasonID = ");
		stream.Marshal(m_dwSeasonID);
		stream.Marshal(", m_strSeasonName = ");
		stream.Marshal(m_strSeasonName);
		stream.Marshal(", m_strStartDay = ");
		stream.Marshal(m_strStartDay);
		stream.Marshal(", m_strEndDay = ");
		stream.Marshal(m_strEndDay);
		stream.Marshal(", m_strhotHeroDesc = ");
		stream.Marshal(m_strhotHeroDesc);
		stream.Marshal(", m_oWinCountRankRewardDropID = ");
		stream.Marshal(m_oWinCountRankRewardDropID);
		stream.Marshal(", m_oWinRateRankRewardDropID = ");
		stream.Marshal(m_oWinRateRankRewardDropID);
		stream.Marshal(", m_oWinStreakRankRewardDropID = ");
		stream.Marshal(m_oWinStreakRankRewardDropID);
		stream.Marshal(", m_oMapScoreLocalServerSeasonRewardDropID = ");
		stream.Marshal(m_oMapScoreLocalServerSeasonRewardDropID);
		stream.Marshal(", m_oMapScoreAllServerSeasonRewardDropID = ");
		stream.Marshal(m_oMapScoreAllServerSeasonRewardDropID);
		stream.Marshal("}");
		return sb;
	}


}

/// <summary>
/// Wraps one list of PK3V3SeasonInfo records.
/// </summary>
public class PK3V3Info : CData
{
	public List<PK3V3SeasonInfo> m_oVecPK3V3SeasonInfo;


	public PK3V3Info()
	{
		// The list is allocated up front so UnMarshal can fill it without ref; Clear keeps the
		// same list and only removes its items.
		m_oVecPK3V3SeasonInfo = new List<PK3V3SeasonInfo>();

	}

	public override void Clear()
	{
		m_oVecPK3V3SeasonInfo.Clear();

	}

	public override CData CreateData()
	{
		return new PK3V3Info();
	}


	/// <summary>
	/// The list in the copy is filled from the stream, so it is not the original list object.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData other = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(other);
		return other;
	}

	/// <summary>
	/// The whole list is passed to the stream in one call, which handles its element count and the
	/// records in order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		ostream.Marshal(m_oVecPK3V3SeasonInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		ostream.UnMarshal(m_oVecPK3V3SeasonInfo);
		return os;
	}

	/// <summary>
	/// Only the type name and braces are written here; the list's contents do not appear in this
	/// text form.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("PK3V3Info{");
		stream.Marshal("}");
		return sb;
	}

}

/// <summary>
/// Holds one account's rank entry: 64-bit account id, 32-bit score and counts, 16-bit zone ids and
/// level, a name, image ids and a one-byte VIP level.
/// </summary>
public class PK3V3RankAccountData : CData
{
	public UInt64 m_qwAccountID;
	public UInt32 m_dwPK3V3Score;
	public UInt32 m_dwWinGameCount;
	public UInt32 m_dwTotalGameCount;
	public UInt32 m_dwRank;
	public UInt16 m_wSrcZoneID;
	public UInt16 m_wBirthZoneID;
	public string m_strAccountName;
	public UInt32 m_dwHeadImageID;
	public UInt16 m_wLevel;
	public Byte m_btVipLevel;
	public UInt32 m_dwHeadFrameID;


	public PK3V3RankAccountData()
	{
		m_qwAccountID = 0;
		m_dwPK3V3Score = 0;
		m_dwWinGameCount = 0;
		m_dwTotalGameCount = 0;
		m_dwRank = 0;
		m_wSrcZoneID = 0;
		m_wBirthZoneID = 0;
		m_strAccountName = "";
		m_dwHeadImageID = 0;
		m_wLevel = 0;
		m_btVipLevel = 0;
		m_dwHeadFrameID = 0;

	}

	/// <summary>
	/// Resets every field to the constructor's default, including the name string to empty.
	/// </summary>
	public override void Clear()
	{
		m_qwAccountID = 0;
		m_dwPK3V3Score = 0;
		m_dwWinGameCount = 0;
		m_dwTotalGameCount = 0;
		m_dwRank = 0;
		m_wSrcZoneID = 0;
		m_wBirthZoneID = 0;
		m_strAccountName = "";
		m_dwHeadImageID = 0;
		m_wLevel = 0;
		m_btVipLevel = 0;
		m_dwHeadFrameID = 0;

	}

	public override CData CreateData()
	{
		return new PK3V3RankAccountData();
	}


	public override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData other = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(other);
		return other;
	}

	/// <summary>
	/// The field widths matter on the wire: for example, m_wSrcZoneID is written as UInt16 and
	/// m_btVipLevel as a single Byte. Changing a field's type changes the layout that UnMarshal
	/// expects.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		ostream.Marshal(m_qwAccountID);
		ostream.Marshal(m_dwPK3V3Score);
		ostream.Marshal(m_dwWinGameCount);
		ostream.Marshal(m_dwTotalGameCount);
		ostream.Marshal(m_dwRank);
		ostream.Marshal(m_wSrcZoneID);
		ostream.Marshal(m_wBirthZoneID);
		ostream.Marshal(m_strAccountName);
		ostream.Marshal(m_dwHeadImageID);
		ostream.Marshal(m_wLevel);
		ostream.Marshal(m_btVipLevel);
		ostream.Marshal(m_dwHeadFrameID);
		return os;
	}

	/// <summary>
	/// Reads the twelve fields in the same order as Marshal; the ref arguments fix each value's
	/// width by its field type.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ostream = (COctetsStream)os;
		ostream.UnMarshal(ref m_qwAccountID);
		ostream.UnMarshal(ref m_dwPK3V3Score);
		ostream.UnMarshal(ref m_dwWinGameCount);
		ostream.UnMarshal(ref m_dwTotalGameCount);
		ostream.UnMarshal(ref m_dwRank);
		ostream.UnMarshal(ref m_wSrcZoneID);
		ostream.UnMarshal(ref m_wBirthZoneID);
		ostream.UnMarshal(ref m_strAccountName);
		ostream.UnMarshal(ref m_dwHeadImageID);
		ostream.UnMarshal(ref m_wLevel);
		ostream.UnMarshal(ref m_btVipLevel);
		ostream.UnMarshal(ref m_dwHeadFrameID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("PK3V3RankAccountData{");
		stream.Marshal("m_qwAccountID = ");
		stream.Marshal(m_qwAccountID);
		stream.Marshal(", m_dwPK3V3Score = ");
		stream.Marshal(m_dwPK3V3Score);
		stream.Marshal(", m_dwWinGameCount = ");
		stream.Marshal(m_dwWinGameCount);
		stream.Marshal(", m_dwTotalGameCount = ");
		stream.Marshal(m_dwTotalGameCount);
		stream.Marshal(", m_dwRank = ");
		stream.Marshal(m_dwRank);
		stream.Marshal(", m_wSrcZoneID = ");
		stream.Marshal(m_wSrcZoneID);
		stream.Marshal(", m_wBirthZoneID = ");
		stream.Marshal(m_wBirthZoneID);
		stream.Marshal(", m_strAccountName = ");
		stream.Marshal(m_strAccountName);
		stream.Marshal(", m_dwHeadImageID = ");
		stream.Marshal(m_dwHeadImageID);
		stream.Marshal(", m_wLevel = ");
		stream.Marshal(m_wLevel);
		stream.Marshal(", m_btVipLevel = ");
		// The byte is widened to Int32, so the builder's Int32 overload writes it; a VIP level of
		// 5, for example, appears as "5" in the text.
		stream.Marshal((Int32)m_btVipLevel);
		stream.Marshal(", m_dwHeadFrameID = ");
		stream.Marshal(m_dwHeadFrameID);
		stream.Marshal("}");
		return sb;
	}


}
