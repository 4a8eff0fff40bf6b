/*
 * A set of guild war message types, each derived from CData, in "Arg" and "Res" pairs that carry
 * IDs, counters, a map and lists. Every class follows one pattern. The constructor and Clear set
 * the same defaults, and CreateData returns a blank instance of the same class. Marshal writes the
 * fields onto a COctetsStream in a fixed order, and UnMarshal reads them back in that same order.
 * Clone round-trips an instance through a fresh stream into a blank one, and MarshalString builds
 * a readable "Name{field = value, ...}" text.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Carries one list of GuildWarHistory entries, and its encoded form is only that list as
/// COctetsStream encodes it.
/// </summary>
public class GetGuildWarHistoryRes : CData
{
    /// <summary>
    /// Created in the constructor and only emptied by Clear, never reassigned inside this class, so
    /// a held reference stays valid across Clear.
    /// </summary>
    public List<GuildWarHistory> m_oVecGuildWarHistory;
    public GetGuildWarHistoryRes()
    {
        m_oVecGuildWarHistory = new List<GuildWarHistory>();
    }
    /// <summary>
    /// Empties the list in place rather than allocating a new one, so the same instance can be
    /// reused for another decode.
    /// </summary>
    public override void Clear()
    {
        m_oVecGuildWarHistory.Clear();
    }
    public override CData CreateData()
    {
        // Returns a blank instance of this exact class, and Clone relies on it to get a target
        // whose fields start at their defaults.
        return (CData)new GetGuildWarHistoryRes();
    }
    public override CData Clone()
    {
        // The copy holds exactly what Marshal writes and UnMarshal reads back, so a field left out
        // of Marshal silently stays at its default in the clone.
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        ((IOctetsStream)cOctetsStream).Marshal(this);
        ((IOctetsStream)cOctetsStream).UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException when os is a different IOctetsStream
        // implementation; it is needed to reach the collection overloads on COctetsStream.
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        cOctetsStream.Marshal(m_oVecGuildWarHistory);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Reads into the existing list object, so the result depends on what it held before; Clone
        // avoids that by decoding into a fresh instance from CreateData.
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        cOctetsStream.UnMarshal(m_oVecGuildWarHistory);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // Appends the class name, the field label, the list's own text and a closing brace, in
        // that order, to the same builder it returns.
        CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
        ((IStringBuilder)cStringBuilder).Marshal("GetGuildWarHistoryRes{");
        ((IStringBuilder)cStringBuilder).Marshal("m_oVecGuildWarHistory = ");
        cStringBuilder.Marshal(m_oVecGuildWarHistory);
        ((IStringBuilder)cStringBuilder).Marshal("}");
        return sb;
    }
}
/// <summary>
/// Two ulong IDs, written account first and guild second.
/// </summary>
public class GetGuildWarInfoArg : CData
{
    public ulong m_qwAccountID;
    public ulong m_qwGuildID;
    public GetGuildWarInfoArg()
    {
        m_qwAccountID = 0uL;
        m_qwGuildID = 0uL;
    }
    public override void Clear()
    {
        m_qwAccountID = 0uL;
        m_qwGuildID = 0uL;
    }
    public override CData CreateData()
    {
        return (CData)new GetGuildWarInfoArg();
    }
    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        ((IOctetsStream)cOctetsStream).Marshal(this);
        ((IOctetsStream)cOctetsStream).UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // Both fields are ulong, so if Marshal and UnMarshal disagree on order the two IDs are
        // swapped silently instead of the decode failing.
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        ((IOctetsStream)cOctetsStream).Marshal(m_qwAccountID);
        ((IOctetsStream)cOctetsStream).Marshal(m_qwGuildID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Must read in the same order Marshal wrote: account, then guild.
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_qwAccountID);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_qwGuildID);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // With both IDs at their default of zero, the pieces appended are the class name,
        // "m_qwAccountID = ", 0, ", m_qwGuildID = ", 0 and "}".
        CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
        ((IStringBuilder)cStringBuilder).Marshal("GetGuildWarInfoArg{");
        ((IStringBuilder)cStringBuilder).Marshal("m_qwAccountID = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_qwAccountID);
        ((IStringBuilder)cStringBuilder).Marshal(", m_qwGuildID = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_qwGuildID);
        ((IStringBuilder)cStringBuilder).Marshal("}");
        return sb;
    }
}
/// <summary>
/// A map of ClientGuildRecord keyed by ulong, then a ulong ID, a bool flag and three uint counters,
/// all in one fixed wire order.
/// </summary>
public class GetGuildWarInfoRes : CData
{
    /// <summary>
    /// SortedDictionary enumerates keys in ascending order, so keys added as 30, 7 and 12 are
    /// visited as 7, 12 and 30 no matter the insertion order.
    /// </summary>
    public SortedDictionary<ulong, ClientGuildRecord> m_oGuildList;
    public ulong m_qwGambleGuildID;
    public bool m_bIsFighting;
    public uint m_dwWarID;
    public uint m_dwMatchCount;
    public uint m_dwWeeks;
    /// <summary>
    /// Defaults are an empty map, zero IDs and counters, and false for the flag, and Clear restores
    /// these same values.
    /// </summary>
    public GetGuildWarInfoRes()
    {
        m_oGuildList = new SortedDictionary<ulong, ClientGuildRecord>();
        m_qwGambleGuildID = 0uL;
        m_bIsFighting = false;
        m_dwWarID = 0u;
        m_dwMatchCount = 0u;
        m_dwWeeks = 0u;
    }
    public override void Clear()
    {
        // Clears the map in place and zeroes each scalar, matching the constructor so a cleared
        // and a new instance are indistinguishable.
        m_oGuildList.Clear();
        m_qwGambleGuildID = 0uL;
        m_bIsFighting = false;
        m_dwWarID = 0u;
        m_dwMatchCount = 0u;
        m_dwWeeks = 0u;
    }
    public override CData CreateData()
    {
        return (CData)new GetGuildWarInfoRes();
    }
    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        ((IOctetsStream)cOctetsStream).Marshal(this);
        ((IOctetsStream)cOctetsStream).UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        // Wire order is map, m_qwGambleGuildID, m_bIsFighting, m_dwWarID, m_dwMatchCount,
        // m_dwWeeks. The three uint counters are the same type, so reordering them on one side
        // only would swap values without an error.
        cOctetsStream.Marshal(m_oGuildList);
        ((IOctetsStream)cOctetsStream).Marshal(m_qwGambleGuildID);
        ((IOctetsStream)cOctetsStream).Marshal(m_bIsFighting);
        ((IOctetsStream)cOctetsStream).Marshal(m_dwWarID);
        ((IOctetsStream)cOctetsStream).Marshal(m_dwMatchCount);
        ((IOctetsStream)cOctetsStream).Marshal(m_dwWeeks);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        // Reads into the existing map, so reusing an instance without Clear leaves the outcome up
        // to how COctetsStream fills a non-empty map.
        cOctetsStream.UnMarshal(m_oGuildList);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_qwGambleGuildID);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_bIsFighting);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_dwWarID);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_dwMatchCount);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_dwWeeks);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // The map is rendered through CStringBuilder's collection overload, and the scalars follow
        // in wire order, each preceded by ", name = ".
        CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
        ((IStringBuilder)cStringBuilder).Marshal("GetGuildWarInfoRes{");
        ((IStringBuilder)cStringBuilder).Marshal("m_oGuildList = ");
        cStringBuilder.Marshal(m_oGuildList);
        ((IStringBuilder)cStringBuilder).Marshal(", m_qwGambleGuildID = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_qwGambleGuildID);
        ((IStringBuilder)cStringBuilder).Marshal(", m_bIsFighting = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_bIsFighting);
        ((IStringBuilder)cStringBuilder).Marshal(", m_dwWarID = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_dwWarID);
        ((IStringBuilder)cStringBuilder).Marshal(", m_dwMatchCount = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_dwMatchCount);
        ((IStringBuilder)cStringBuilder).Marshal(", m_dwWeeks = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_dwWeeks);
        ((IStringBuilder)cStringBuilder).Marshal("}");
        return sb;
    }
}
/// <summary>
/// Rank type comes first on the wire, then guild ID, then account ID. That is the reverse of
/// GetGuildWarInfoArg's account-then-guild order, so field code should not be copied between the
/// two.
/// </summary>
public class GetGuildWarRankArg : CData
{
    public EGuildWarRankType m_eRankType;
    public ulong m_qwGuildID;
    public ulong m_qwAccountID;
    public GetGuildWarRankArg()
    {
        // A new or cleared instance asks for GUILD_WAR_RANK_SCORE, so a caller that sets only the
        // IDs gets that rank type.
        m_eRankType = EGuildWarRankType.GUILD_WAR_RANK_SCORE;
        m_qwGuildID = 0uL;
        m_qwAccountID = 0uL;
    }
    public override void Clear()
    {
        m_eRankType = EGuildWarRankType.GUILD_WAR_RANK_SCORE;
        m_qwGuildID = 0uL;
        m_qwAccountID = 0uL;
    }
    public override CData CreateData()
    {
        return (CData)new GetGuildWarRankArg();
    }
    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        ((IOctetsStream)cOctetsStream).Marshal(this);
        ((IOctetsStream)cOctetsStream).UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        // The enum goes through COctetsStream's own overload rather than the IOctetsStream
        // interface, and UnMarshal uses the matching ref overload.
        cOctetsStream.Marshal(m_eRankType);
        ((IOctetsStream)cOctetsStream).Marshal(m_qwGuildID);
        ((IOctetsStream)cOctetsStream).Marshal(m_qwAccountID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        cOctetsStream.UnMarshal(ref m_eRankType);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_qwGuildID);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_qwAccountID);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
        ((IStringBuilder)cStringBuilder).Marshal("GetGuildWarRankArg{");
        ((IStringBuilder)cStringBuilder).Marshal("m_eRankType = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_eRankType.ToString());
        ((IStringBuilder)cStringBuilder).Marshal(", m_qwGuildID = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_qwGuildID);
        ((IStringBuilder)cStringBuilder).Marshal(", m_qwAccountID = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_qwAccountID);
        ((IStringBuilder)cStringBuilder).Marshal("}");
        return sb;
    }
}
/// <summary>
/// A result code, a list of GuildWarRankItem, and two uint values for the caller's own rank, in
/// that wire order.
/// </summary>
public class GetGuildWarRankRes : CData
{
    public ECliRetCode m_eResult;
    public List<GuildWarRankItem> m_oRankItems;
    public uint m_dwSelfRank;
    public uint m_dwSelfRankValue;
    public GetGuildWarRankRes()
    {
        // A new or cleared instance reports ECRC_SUCCESS, so before any decode it reads as success
        // rather than as an error.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oRankItems = new List<GuildWarRankItem>();
        m_dwSelfRank = 0u;
        m_dwSelfRankValue = 0u;
    }
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oRankItems.Clear();
        m_dwSelfRank = 0u;
        m_dwSelfRankValue = 0u;
    }
    public override CData CreateData()
    {
        return (CData)new GetGuildWarRankRes();
    }
    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        ((IOctetsStream)cOctetsStream).Marshal(this);
        ((IOctetsStream)cOctetsStream).UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        // The result code is written before the list, so a reader always gets the code even when
        // the list is empty.
        cOctetsStream.Marshal(m_eResult);
        cOctetsStream.Marshal(m_oRankItems);
        ((IOctetsStream)cOctetsStream).Marshal(m_dwSelfRank);
        ((IOctetsStream)cOctetsStream).Marshal(m_dwSelfRankValue);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        // Reads the enum by ref, then fills the existing list, then the two uints, mirroring
        // Marshal exactly.
        cOctetsStream.UnMarshal(ref m_eResult);
        cOctetsStream.UnMarshal(m_oRankItems);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_dwSelfRank);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_dwSelfRankValue);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
        ((IStringBuilder)cStringBuilder).Marshal("GetGuildWarRankRes{");
        ((IStringBuilder)cStringBuilder).Marshal("m_eResult = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_eResult.ToString());
        ((IStringBuilder)cStringBuilder).Marshal(", m_oRankItems = ");
        cStringBuilder.Marshal(m_oRankItems);
        ((IStringBuilder)cStringBuilder).Marshal(", m_dwSelfRank = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_dwSelfRank);
        ((IStringBuilder)cStringBuilder).Marshal(", m_dwSelfRankValue = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_dwSelfRankValue);
        ((IStringBuilder)cStringBuilder).Marshal("}");
        return sb;
    }
}
/// <summary>
/// Has no fields, so its encoded form is empty and Clone yields a blank instance.
/// </summary>
public class GetGuildWarReportArg : CData
{
    public GetGuildWarReportArg()
    {
    }
    /// <summary>
    /// Nothing to reset, because the class holds no state.
    /// </summary>
    public override void Clear()
    {
    }
    public override CData CreateData()
    {
        return (CData)new GetGuildWarReportArg();
    }
    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        ((IOctetsStream)cOctetsStream).Marshal(this);
        ((IOctetsStream)cOctetsStream).UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The discarded cast still throws InvalidCastException for a non-COctetsStream stream, so
        // this class rejects the same inputs as the others even though it writes nothing.
        _ = (COctetsStream)(object)os;
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        _ = (COctetsStream)(object)os;
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
        ((IStringBuilder)cStringBuilder).Marshal("GetGuildWarReportArg{");
        ((IStringBuilder)cStringBuilder).Marshal("}");
        return sb;
    }
}
/// <summary>
/// Score and kill counts for red and then blue, followed by a list of WarPlayerInfo.
/// </summary>
public class GetGuildWarReportRes : CData
{
    public uint m_dwRedGuildScore;
    public uint m_dwRedGuildKill;
    public uint m_dwBlueGuildScore;
    public uint m_dwBlueGuildKill;
    public List<WarPlayerInfo> m_oWarPlayers;
    public GetGuildWarReportRes()
    {
        // All four counters start at zero and the player list starts empty, and Clear restores
        // exactly these values.
        m_dwRedGuildScore = 0u;
        m_dwRedGuildKill = 0u;
        m_dwBlueGuildScore = 0u;
        m_dwBlueGuildKill = 0u;
        m_oWarPlayers = new List<WarPlayerInfo>();
    }
    public override void Clear()
    {
        m_dwRedGuildScore = 0u;
        m_dwRedGuildKill = 0u;
        m_dwBlueGuildScore = 0u;
        m_dwBlueGuildKill = 0u;
        m_oWarPlayers.Clear();
    }
    public override CData CreateData()
    {
        return (CData)new GetGuildWarReportRes();
    }
    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        ((IOctetsStream)cOctetsStream).Marshal(this);
        ((IOctetsStream)cOctetsStream).UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // Wire order is red score, red kill, blue score, blue kill, then the list. The four uints
        // share a type, so mixing up their order between the two methods would swap sides or stats
        // without any error.
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        ((IOctetsStream)cOctetsStream).Marshal(m_dwRedGuildScore);
        ((IOctetsStream)cOctetsStream).Marshal(m_dwRedGuildKill);
        ((IOctetsStream)cOctetsStream).Marshal(m_dwBlueGuildScore);
        ((IOctetsStream)cOctetsStream).Marshal(m_dwBlueGuildKill);
        cOctetsStream.Marshal(m_oWarPlayers);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Reads the four counters by ref in the order Marshal wrote them, then fills the existing
        // player list last.
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_dwRedGuildScore);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_dwRedGuildKill);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_dwBlueGuildScore);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_dwBlueGuildKill);
        cOctetsStream.UnMarshal(m_oWarPlayers);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // Fields are rendered in wire order, and the player list goes through CStringBuilder's
        // collection overload.
        CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
        ((IStringBuilder)cStringBuilder).Marshal("GetGuildWarReportRes{");
        ((IStringBuilder)cStringBuilder).Marshal("m_dwRedGuildScore = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_dwRedGuildScore);
        ((IStringBuilder)cStringBuilder).Marshal(", m_dwRedGuildKill = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_dwRedGuildKill);
        ((IStringBuilder)cStringBuilder).Marshal(", m_dwBlueGuildScore = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_dwBlueGuildScore);
        ((IStringBuilder)cStringBuilder).Marshal(", m_dwBlueGuildKill = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_dwBlueGuildKill);
        ((IStringBuilder)cStringBuilder).Marshal(", m_oWarPlayers = ");
        cStringBuilder.Marshal(m_oWarPlayers);
        ((IStringBuilder)cStringBuilder).Marshal("}");
        return sb;
    }
}
/// <summary>
/// Carries a single ulong guild ID, which is its whole encoded form.
/// </summary>
public class GetGuildWarResultArg : CData
{
    public ulong m_qwGuildID;
    public GetGuildWarResultArg()
    {
        m_qwGuildID = 0uL;
    }
    public override void Clear()
    {
        m_qwGuildID = 0uL;
    }
    public override CData CreateData()
    {
        return (CData)new GetGuildWarResultArg();
    }
    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        ((IOctetsStream)cOctetsStream).Marshal(this);
        ((IOctetsStream)cOctetsStream).UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // Writes only the guild ID, so Clone copies exactly this one value.
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        ((IOctetsStream)cOctetsStream).Marshal(m_qwGuildID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Reads the single ulong back into m_qwGuildID by ref.
        COctetsStream cOctetsStream = (COctetsStream)(object)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref m_qwGuildID);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // With the default ID of zero, the pieces appended are the class name, "m_qwGuildID = ", 0
        // and "}".
        CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
        ((IStringBuilder)cStringBuilder).Marshal("GetGuildWarResultArg{");
        ((IStringBuilder)cStringBuilder).Marshal("m_qwGuildID = ");
        ((IStringBuilder)cStringBuilder).Marshal(m_qwGuildID);
        ((IStringBuilder)cStringBuilder).Marshal("}");
        return sb;
    }
}
