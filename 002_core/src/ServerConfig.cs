/*
 * Defines message and configuration records that each derive from CData and follow one pattern.
 * The constructor and Clear reset every field to zero, false, an empty string or an empty
 * container. Marshal and UnMarshal write and read the fields in one fixed order through a
 * COctetsStream, and MarshalString renders the same fields as labelled text through a
 * CStringBuilder. Clone ties these together: it marshals the instance into a fresh stream and
 * unmarshals it into a new object from CreateData, so a clone carries exactly what Marshal writes.
 * No class shares state with another, and the one ordering rule is that UnMarshal must mirror
 * Marshal field for field.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Ten fields go on the wire in the order Marshal lists them, which mixes strings in between the
/// numbers. Adding a field means updating the constructor, Clear, Marshal, UnMarshal and
/// MarshalString together, at the same position in both stream methods.
/// </summary>
public class GuildFightingInfo
    : CData
{
    /// <summary>
    /// Strings start as empty rather than null, so Marshal and MarshalString always have a non-null
    /// value to write even when no caller fills them in.
    /// </summary>
    public GuildFightingInfo()
    {
        m_wZoneID = 0;
        m_qwGuildID = 0UL;
        m_strGuildName = "";
        m_dwIconID = 0U;
        m_strLeaderName = "";
        m_dwGuildLevel = 0U;
        m_dwMemberCount = 0U;
        m_qwFightingGrade = 0UL;
        m_dwMemberCountLimit = 0U;
        m_strAd = "";
    }
    
    /// <summary>
    /// Resets the fields to the same values the constructor sets, so one instance can be reused for
    /// another UnMarshal without carrying stale data. Keep this list in step with the constructor
    /// whenever a field is added.
    /// </summary>
    public override void
    Clear()
    {
        m_wZoneID = 0;
        m_qwGuildID = 0UL;
        m_strGuildName = "";
        m_dwIconID = 0U;
        m_strLeaderName = "";
        m_dwGuildLevel = 0U;
        m_dwMemberCount = 0U;
        m_qwFightingGrade = 0UL;
        m_dwMemberCountLimit = 0U;
        m_strAd = "";
    }
    
    public override CData
    CreateData()
    {
        return new GuildFightingInfo();
    }
    
    /// <summary>
    /// Copies the object by round-tripping it through a new stream. Marshal(this) writes every
    /// field and UnMarshal(cd) reads them back into the fresh instance from CreateData. Only fields
    /// that Marshal writes reach the copy; a field left out of Marshal would keep its constructor
    /// default in the clone.
    /// </summary>
    public override CData
    Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData cd = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(cd);
        return cd;
    }
    
    /// <summary>
    /// The cast to COctetsStream throws InvalidCastException for any other IOctetsStream, before
    /// anything is written. The same stream is returned so that calls can be chained.
    /// </summary>
    public override IOctetsStream
    Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_wZoneID);
        oOs.Marshal(m_qwGuildID);
        oOs.Marshal(m_strGuildName);
        oOs.Marshal(m_dwIconID);
        oOs.Marshal(m_strLeaderName);
        oOs.Marshal(m_dwGuildLevel);
        oOs.Marshal(m_dwMemberCount);
        oOs.Marshal(m_qwFightingGrade);
        oOs.Marshal(m_dwMemberCountLimit);
        oOs.Marshal(m_strAd);
        return os;
    }
    
    /// <summary>
    /// Reads in exactly the order Marshal writes. Swapping the m_dwIconID and m_dwGuildLevel lines
    /// here would silently exchange their values, since both are uint. Moving a string past a
    /// number would instead misalign every field read after it.
    /// </summary>
    public override IOctetsStream
    UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_wZoneID);
        oOs.UnMarshal(ref m_qwGuildID);
        oOs.UnMarshal(ref m_strGuildName);
        oOs.UnMarshal(ref m_dwIconID);
        oOs.UnMarshal(ref m_strLeaderName);
        oOs.UnMarshal(ref m_dwGuildLevel);
        oOs.UnMarshal(ref m_dwMemberCount);
        oOs.UnMarshal(ref m_qwFightingGrade);
        oOs.UnMarshal(ref m_dwMemberCountLimit);
        oOs.UnMarshal(ref m_strAd);
        return os;
    }
    
    /// <summary>
    /// Builds text of the form GuildFightingInfo{m_wZoneID = …, m_qwGuildID = …, …, m_strAd = …}.
    /// The labels are literal strings kept apart from the fields, so renaming a field leaves its
    /// label unchanged unless the label is edited as well.
    /// </summary>
    public override IStringBuilder
    MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("GuildFightingInfo{");
        oSb.Marshal("m_wZoneID = ");
        oSb.Marshal(m_wZoneID);
        oSb.Marshal(", m_qwGuildID = ");
        oSb.Marshal(m_qwGuildID);
        oSb.Marshal(", m_strGuildName = ");
        oSb.Marshal(m_strGuildName);
        oSb.Marshal(", m_dwIconID = ");
        oSb.Marshal(m_dwIconID);
        oSb.Marshal(", m_strLeaderName = ");
        oSb.Marshal(m_strLeaderName);
        oSb.Marshal(", m_dwGuildLevel = ");
        oSb.Marshal(m_dwGuildLevel);
        oSb.Marshal(", m_dwMemberCount = ");
        oSb.Marshal(m_dwMemberCount);
        oSb.Marshal(", m_qwFightingGrade = ");
        oSb.Marshal(m_qwFightingGrade);
        oSb.Marshal(", m_dwMemberCountLimit = ");
        oSb.Marshal(m_dwMemberCountLimit);
        oSb.Marshal(", m_strAd = ");
        oSb.Marshal(m_strAd);
        oSb.Marshal("}");
        return sb;
    }
    
    /// <summary>
    /// As a ushort, this value is limited to the range 0 to 65535.
    /// </summary>
    public ushort m_wZoneID;
    public ulong m_qwGuildID;
    public string m_strGuildName;
    public uint m_dwIconID;
    public string m_strLeaderName;
    public uint m_dwGuildLevel;
    public uint m_dwMemberCount;
    public ulong m_qwFightingGrade;
    public uint m_dwMemberCountLimit;
    public string m_strAd;
}

/// <summary>
/// Holds a uint id, a list of ushort zone values and a description string. The list is the only
/// field whose instance survives Clear; it is emptied rather than replaced.
/// </summary>
public class GuildWarCfg
    : CData
{
    public GuildWarCfg()
    {
        m_dwGuildWarID = 0U;
        // The list must exist before UnMarshal runs, because UnMarshal passes it without ref. The
        // stream can therefore only fill this instance; it cannot assign a new one.
        m_oZoneIDList = new List<ushort>();
        m_strDescription = "";
    }
    
    public override void
    Clear()
    {
        m_dwGuildWarID = 0U;
        // Empties the existing list instead of assigning a new one. Any outside reference to
        // m_oZoneIDList therefore sees it emptied as well.
        m_oZoneIDList.Clear();
        m_strDescription = "";
    }
    
    public override CData
    CreateData()
    {
        return new GuildWarCfg();
    }
    
    public override CData
    Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData cd = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(cd);
        return cd;
    }
    
    public override IOctetsStream
    Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_dwGuildWarID);
        // The whole list is written by this single call, between the id and the description. Its
        // element type, ushort, must match what UnMarshal reads into.
        oOs.Marshal(m_oZoneIDList);
        oOs.Marshal(m_strDescription);
        return os;
    }
    
    public override IOctetsStream
    UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_dwGuildWarID);
        // There is no ref here: the stream fills the list that already exists. Clone always reads
        // into a brand-new object from CreateData, so a clone's list never shares storage with the
        // original's.
        oOs.UnMarshal(m_oZoneIDList);
        oOs.UnMarshal(ref m_strDescription);
        return os;
    }
    
    public override IStringBuilder
    MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("GuildWarCfg{");
        oSb.Marshal("m_dwGuildWarID = ");
        oSb.Marshal(m_dwGuildWarID);
        oSb.Marshal(", m_oZoneIDList = ");
        oSb.Marshal(m_oZoneIDList);
        oSb.Marshal(", m_strDescription = ");
        oSb.Marshal(m_strDescription);
        oSb.Marshal("}");
        return sb;
    }
    
    public uint m_dwGuildWarID;
    public List<ushort> m_oZoneIDList;
    public string m_strDescription;
}

/// <summary>
/// Records one outcome as a uint id, a uint time value, and a winner and a loser, each stored as a
/// ulong id plus a name. Nothing in the class checks that a name matches its id, or that the winner
/// and loser differ.
/// </summary>
public class GuildWarHistory
    : CData
{
    public GuildWarHistory()
    {
        m_dwGuildWarID = 0U;
        m_dwTime = 0U;
        m_qwWinnerGuildID = 0UL;
        m_strWinnerGuildName = "";
        m_qwLoserGuildID = 0UL;
        m_strLoserGuildName = "";
    }
    
    public override void
    Clear()
    {
        m_dwGuildWarID = 0U;
        m_dwTime = 0U;
        m_qwWinnerGuildID = 0UL;
        m_strWinnerGuildName = "";
        m_qwLoserGuildID = 0UL;
        m_strLoserGuildName = "";
    }
    
    public override CData
    CreateData()
    {
        return new GuildWarHistory();
    }
    
    public override CData
    Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData cd = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(cd);
        return cd;
    }
    
    public override IOctetsStream
    Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_dwGuildWarID);
        // Time is the second value on the wire, directly after the id. Readers rely on this
        // position, not on the field's name.
        oOs.Marshal(m_dwTime);
        oOs.Marshal(m_qwWinnerGuildID);
        oOs.Marshal(m_strWinnerGuildName);
        oOs.Marshal(m_qwLoserGuildID);
        oOs.Marshal(m_strLoserGuildName);
        return os;
    }
    
    public override IOctetsStream
    UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_dwGuildWarID);
        oOs.UnMarshal(ref m_dwTime);
        oOs.UnMarshal(ref m_qwWinnerGuildID);
        oOs.UnMarshal(ref m_strWinnerGuildName);
        oOs.UnMarshal(ref m_qwLoserGuildID);
        oOs.UnMarshal(ref m_strLoserGuildName);
        return os;
    }
    
    public override IStringBuilder
    MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("GuildWarHistory{");
        oSb.Marshal("m_dwGuildWarID = ");
        oSb.Marshal(m_dwGuildWarID);
        oSb.Marshal(", m_dwTime = ");
        oSb.Marshal(m_dwTime);
        oSb.Marshal(", m_qwWinnerGuildID = ");
        oSb.Marshal(m_qwWinnerGuildID);
        oSb.Marshal(", m_strWinnerGuildName = ");
        oSb.Marshal(m_strWinnerGuildName);
        oSb.Marshal(", m_qwLoserGuildID = ");
        oSb.Marshal(m_qwLoserGuildID);
        oSb.Marshal(", m_strLoserGuildName = ");
        oSb.Marshal(m_strLoserGuildName);
        oSb.Marshal("}");
        return sb;
    }
    
    public uint m_dwGuildWarID;
    /// <summary>
    /// A 32-bit unsigned value: whatever unit it counts in, it cannot go below 0 or above
    /// 4294967295.
    /// </summary>
    public uint m_dwTime;
    public ulong m_qwWinnerGuildID;
    public string m_strWinnerGuildName;
    public ulong m_qwLoserGuildID;
    public string m_strLoserGuildName;
}

/// <summary>
/// Pairs one rank value with five drop ids held as separate fields rather than an array. The count
/// of five is fixed in the wire layout, so a sixth id would need a new field in every method.
/// </summary>
public class GuildWarKillRankRewardCfg
    : CData
{
    public GuildWarKillRankRewardCfg()
    {
        m_dwRank = 0U;
        m_dwDropID0 = 0U;
        m_dwDropID1 = 0U;
        m_dwDropID2 = 0U;
        m_dwDropID3 = 0U;
        m_dwDropID4 = 0U;
    }
    
    public override void
    Clear()
    {
        m_dwRank = 0U;
        m_dwDropID0 = 0U;
        m_dwDropID1 = 0U;
        m_dwDropID2 = 0U;
        m_dwDropID3 = 0U;
        m_dwDropID4 = 0U;
    }
    
    public override CData
    CreateData()
    {
        return new GuildWarKillRankRewardCfg();
    }
    
    public override CData
    Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData cd = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(cd);
        return cd;
    }
    
    public override IOctetsStream
    Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        // The rank is written first and the five ids follow in index order 0 to 4. UnMarshal must
        // read them back in that same order, or the ids shift between slots.
        oOs.Marshal(m_dwRank);
        oOs.Marshal(m_dwDropID0);
        oOs.Marshal(m_dwDropID1);
        oOs.Marshal(m_dwDropID2);
        oOs.Marshal(m_dwDropID3);
        oOs.Marshal(m_dwDropID4);
        return os;
    }
    
    public override IOctetsStream
    UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_dwRank);
        oOs.UnMarshal(ref m_dwDropID0);
        oOs.UnMarshal(ref m_dwDropID1);
        oOs.UnMarshal(ref m_dwDropID2);
        oOs.UnMarshal(ref m_dwDropID3);
        oOs.UnMarshal(ref m_dwDropID4);
        return os;
    }
    
    public override IStringBuilder
    MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("GuildWarKillRankRewardCfg{");
        oSb.Marshal("m_dwRank = ");
        oSb.Marshal(m_dwRank);
        oSb.Marshal(", m_dwDropID0 = ");
        oSb.Marshal(m_dwDropID0);
        oSb.Marshal(", m_dwDropID1 = ");
        oSb.Marshal(m_dwDropID1);
        oSb.Marshal(", m_dwDropID2 = ");
        oSb.Marshal(m_dwDropID2);
        oSb.Marshal(", m_dwDropID3 = ");
        oSb.Marshal(m_dwDropID3);
        oSb.Marshal(", m_dwDropID4 = ");
        oSb.Marshal(m_dwDropID4);
        oSb.Marshal("}");
        return sb;
    }
    
    /// <summary>
    /// Zero is both the constructor default and a storable value, so the class cannot tell an unset
    /// rank or drop id from a real zero.
    /// </summary>
    public uint m_dwRank;
    public uint m_dwDropID0;
    public uint m_dwDropID1;
    public uint m_dwDropID2;
    public uint m_dwDropID3;
    public uint m_dwDropID4;
}

/// <summary>
/// Holds one ranking entry: a ulong account id, a name, two uint image-related ids, a ushort level,
/// a byte VIP level, a uint rank value and a bool. Eight fields go on the wire in the order shown
/// in Marshal.
/// </summary>
public class GuildWarRankItem
    : CData
{
    public GuildWarRankItem()
    {
        m_qwAccountID = 0UL;
        m_strAccountName = "";
        m_dwHeadImageID = 0U;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwRankValue = 0U;
        m_bIsRed = false;
        m_dwHeadFrameID = 0U;
    }
    
    public override void
    Clear()
    {
        m_qwAccountID = 0UL;
        m_strAccountName = "";
        m_dwHeadImageID = 0U;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwRankValue = 0U;
        m_bIsRed = false;
        m_dwHeadFrameID = 0U;
    }
    
    public override CData
    CreateData()
    {
        return new GuildWarRankItem();
    }
    
    public override CData
    Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData cd = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(cd);
        return cd;
    }
    
    public override IOctetsStream
    Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_qwAccountID);
        oOs.Marshal(m_strAccountName);
        oOs.Marshal(m_dwHeadImageID);
        // The ushort and byte fields are written by their own overloads. Changing a field's
        // declared type therefore changes which overload runs, and peers must read the matching
        // type.
        oOs.Marshal(m_wLevel);
        oOs.Marshal(m_btVipLevel);
        oOs.Marshal(m_dwRankValue);
        oOs.Marshal(m_bIsRed);
        oOs.Marshal(m_dwHeadFrameID);
        return os;
    }
    
    public override IOctetsStream
    UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_qwAccountID);
        oOs.UnMarshal(ref m_strAccountName);
        oOs.UnMarshal(ref m_dwHeadImageID);
        oOs.UnMarshal(ref m_wLevel);
        oOs.UnMarshal(ref m_btVipLevel);
        oOs.UnMarshal(ref m_dwRankValue);
        oOs.UnMarshal(ref m_bIsRed);
        oOs.UnMarshal(ref m_dwHeadFrameID);
        return os;
    }
    
    public override IStringBuilder
    MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("GuildWarRankItem{");
        oSb.Marshal("m_qwAccountID = ");
        oSb.Marshal(m_qwAccountID);
        oSb.Marshal(", m_strAccountName = ");
        oSb.Marshal(m_strAccountName);
        oSb.Marshal(", m_dwHeadImageID = ");
        oSb.Marshal(m_dwHeadImageID);
        oSb.Marshal(", m_wLevel = ");
        oSb.Marshal(m_wLevel);
        oSb.Marshal(", m_btVipLevel = ");
        // The cast to int selects the int overload of Marshal for this byte field. The other
        // numeric fields are passed with their own types.
        oSb.Marshal((int)m_btVipLevel);
        oSb.Marshal(", m_dwRankValue = ");
        oSb.Marshal(m_dwRankValue);
        oSb.Marshal(", m_bIsRed = ");
        oSb.Marshal(m_bIsRed);
        oSb.Marshal(", m_dwHeadFrameID = ");
        oSb.Marshal(m_dwHeadFrameID);
        oSb.Marshal("}");
        return sb;
    }
    
    public ulong m_qwAccountID;
    public string m_strAccountName;
    public uint m_dwHeadImageID;
    public ushort m_wLevel;
    /// <summary>
    /// As a byte, the VIP level holds 0 to 255.
    /// </summary>
    public byte m_btVipLevel;
    public uint m_dwRankValue;
    /// <summary>
    /// Defaults to false in both the constructor and Clear. It is written after the rank value and
    /// before m_dwHeadFrameID.
    /// </summary>
    public bool m_bIsRed;
    public uint m_dwHeadFrameID;
}

/// <summary>
/// Has the same field types in the same order as GuildWarKillRankRewardCfg, so the two produce
/// indistinguishable bytes on the wire. Only the calling code, and CreateData inside Clone, keep
/// them apart as separate types.
/// </summary>
public class GuildWarScoreRankRewardCfg
    : CData
{
    public GuildWarScoreRankRewardCfg()
    {
        m_dwRank = 0U;
        m_dwDropID0 = 0U;
        m_dwDropID1 = 0U;
        m_dwDropID2 = 0U;
        m_dwDropID3 = 0U;
        m_dwDropID4 = 0U;
    }
    
    public override void
    Clear()
    {
        m_dwRank = 0U;
        m_dwDropID0 = 0U;
        m_dwDropID1 = 0U;
        m_dwDropID2 = 0U;
        m_dwDropID3 = 0U;
        m_dwDropID4 = 0U;
    }
    
    public override CData
    CreateData()
    {
        return new GuildWarScoreRankRewardCfg();
    }
    
    public override CData
    Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData cd = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(cd);
        return cd;
    }
    
    public override IOctetsStream
    Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_dwRank);
        oOs.Marshal(m_dwDropID0);
        oOs.Marshal(m_dwDropID1);
        oOs.Marshal(m_dwDropID2);
        oOs.Marshal(m_dwDropID3);
        oOs.Marshal(m_dwDropID4);
        return os;
    }
    
    public override IOctetsStream
    UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_dwRank);
        oOs.UnMarshal(ref m_dwDropID0);
        oOs.UnMarshal(ref m_dwDropID1);
        oOs.UnMarshal(ref m_dwDropID2);
        oOs.UnMarshal(ref m_dwDropID3);
        oOs.UnMarshal(ref m_dwDropID4);
        return os;
    }
    
    public override IStringBuilder
    MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("GuildWarScoreRankRewardCfg{");
        oSb.Marshal("m_dwRank = ");
        oSb.Marshal(m_dwRank);
        oSb.Marshal(", m_dwDropID0 = ");
        oSb.Marshal(m_dwDropID0);
        oSb.Marshal(", m_dwDropID1 = ");
        oSb.Marshal(m_dwDropID1);
        oSb.Marshal(", m_dwDropID2 = ");
        oSb.Marshal(m_dwDropID2);
        oSb.Marshal(", m_dwDropID3 = ");
        oSb.Marshal(m_dwDropID3);
        oSb.Marshal(", m_dwDropID4 = ");
        oSb.Marshal(m_dwDropID4);
        oSb.Marshal("}");
        return sb;
    }
    
    public uint m_dwRank;
    public uint m_dwDropID0;
    public uint m_dwDropID1;
    public uint m_dwDropID2;
    public uint m_dwDropID3;
    public uint m_dwDropID4;
}

/// <summary>
/// Carries a uint count, two uint amounts and a sorted map from uint keys to ushort values. The map
/// is the last field on the wire.
/// </summary>
public class GuildWarWinRewardCfg
    : CData
{
    public GuildWarWinRewardCfg()
    {
        m_dwMatchCount = 0U;
        m_dwGold = 0U;
        m_dwYuanBao = 0U;
        // SortedDictionary keeps keys unique and in ascending order. Calling Add twice with the
        // same key throws ArgumentException, and keys inserted as 30, 10, 20 enumerate as 10, 20,
        // 30.
        m_oItems = new SortedDictionary<uint,ushort>();
    }
    
    public override void
    Clear()
    {
        m_dwMatchCount = 0U;
        m_dwGold = 0U;
        m_dwYuanBao = 0U;
        // As with the list in GuildWarCfg, the map is emptied in place, so the instance created in
        // the constructor stays the one that UnMarshal later fills.
        m_oItems.Clear();
    }
    
    public override CData
    CreateData()
    {
        return new GuildWarWinRewardCfg();
    }
    
    public override CData
    Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData cd = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(cd);
        return cd;
    }
    
    public override IOctetsStream
    Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_dwMatchCount);
        oOs.Marshal(m_dwGold);
        oOs.Marshal(m_dwYuanBao);
        oOs.Marshal(m_oItems);
        return os;
    }
    
    public override IOctetsStream
    UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_dwMatchCount);
        oOs.UnMarshal(ref m_dwGold);
        oOs.UnMarshal(ref m_dwYuanBao);
        // The map is passed without ref, so the stream fills the existing instance. Clone
        // sidesteps any leftover entries by reading into a new object whose map starts empty.
        oOs.UnMarshal(m_oItems);
        return os;
    }
    
    public override IStringBuilder
    MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("GuildWarWinRewardCfg{");
        oSb.Marshal("m_dwMatchCount = ");
        oSb.Marshal(m_dwMatchCount);
        oSb.Marshal(", m_dwGold = ");
        oSb.Marshal(m_dwGold);
        oSb.Marshal(", m_dwYuanBao = ");
        oSb.Marshal(m_dwYuanBao);
        oSb.Marshal(", m_oItems = ");
        oSb.Marshal(m_oItems);
        oSb.Marshal("}");
        return sb;
    }
    
    public uint m_dwMatchCount;
    public uint m_dwGold;
    public uint m_dwYuanBao;
    /// <summary>
    /// Each key maps to exactly one ushort, so a stored value can range only from 0 to 65535.
    /// </summary>
    public SortedDictionary<uint,ushort> m_oItems;
}

/// <summary>
/// A single-field record: Marshal writes only the ulong m_qwGuildID, so the payload is exactly that
/// one value, and Clear returns it to 0.
/// </summary>
public class IsGuildWarFightingArg
    : CData
{
    public IsGuildWarFightingArg()
    {
        m_qwGuildID = 0UL;
    }
    
    public override void
    Clear()
    {
        m_qwGuildID = 0UL;
    }
    
    public override CData
    CreateData()
    {
        return new IsGuildWarFightingArg();
    }
    
    public override CData
    Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData cd = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(cd);
        return cd;
    }
    
    public override IOctetsStream
    Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_qwGuildID);
        return os;
    }
    
    public override IOctetsStream
    UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        // With only one field there is no ordering risk inside the class. The type itself still
        // decides how the bytes are interpreted, so reading them as another CData type would
        // misinterpret them.
        oOs.UnMarshal(ref m_qwGuildID);
        return os;
    }
    
    public override IStringBuilder
    MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("IsGuildWarFightingArg{");
        oSb.Marshal("m_qwGuildID = ");
        oSb.Marshal(m_qwGuildID);
        oSb.Marshal("}");
        return sb;
    }
    
    public ulong m_qwGuildID;
}

/// <summary>
/// Carries a single bool. A freshly created or cleared instance reports false until UnMarshal or a
/// caller sets the field.
/// </summary>
public class IsGuildWarFightingRes
    : CData
{
    public IsGuildWarFightingRes()
    {
        m_bIsFighting = false;
    }
    
    public override void
    Clear()
    {
        m_bIsFighting = false;
    }
    
    public override CData
    CreateData()
    {
        return new IsGuildWarFightingRes();
    }
    
    public override CData
    Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData cd = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(cd);
        return cd;
    }
    
    public override IOctetsStream
    Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        // The stream holds one boolean and nothing else, so its size is whatever COctetsStream
        // uses for a bool.
        oOs.Marshal(m_bIsFighting);
        return os;
    }
    
    public override IOctetsStream
    UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_bIsFighting);
        return os;
    }
    
    public override IStringBuilder
    MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("IsGuildWarFightingRes{");
        oSb.Marshal("m_bIsFighting = ");
        oSb.Marshal(m_bIsFighting);
        oSb.Marshal("}");
        return sb;
    }
    
    public bool m_bIsFighting;
}
