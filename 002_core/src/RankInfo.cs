/*
 * Holds one ranking entry for an account and serializes it as a flat sequence of fields. Marshal
 * and UnMarshal walk all seventeen fields in the same fixed order, with the hero list handled by
 * the concrete COctetsStream in the ninth slot. MarshalString emits the same fields in that order
 * as readable text. Clone depends on that symmetry, writing this entry into a new stream and
 * reading it back into a blank instance from CreateData.
 */
using System.Collections.Generic;
using OBBENOR;

public class RankInfo : CData
{
    public ulong m_qwAccountID;
    public uint m_dwHeadImageID;
    public string m_strName;
    public ushort m_wLevel;
    public uint m_dwRank;
    public uint m_dwLastRank;
    public uint m_dwFightingGrade;
    public uint m_dwArenaWinCount;
    /// <summary>
    /// Created once in the constructor and emptied in place by Clear, so code holding a reference
    /// to this list keeps seeing the same object.
    /// </summary>
    public List<HeroRankInfo> m_oLastFightHeros;
    /// <summary>
    /// Stored and serialized on its own; nothing here ties it to the number of entries in
    /// m_oLastFightHeros.
    /// </summary>
    public uint m_dwHeroCount;
    public uint m_dwMaxDamageValue;
    public uint m_dwAllDamageValue;
    public uint m_dwTowersStars;
    public byte m_btVipLevel;
    public uint m_dwHeadFrameID;
    public ulong m_qwGuildFightingGrade;
    public uint m_dwCrazyOpenBoxCount;

    public RankInfo()
    {
        m_qwAccountID = 0L;
        m_dwHeadImageID = 0;
        m_strName = "";
        m_wLevel = 0;
        m_dwRank = 0;
        m_dwLastRank = 0;
        m_dwFightingGrade = 0;
        m_dwArenaWinCount = 0;
        m_oLastFightHeros = new List<HeroRankInfo>();
        m_dwHeroCount = 0;
        m_dwMaxDamageValue = 0;
        m_dwAllDamageValue = 0;
        m_dwTowersStars = 0;
        m_btVipLevel = 0;
        m_dwHeadFrameID = 0;
        m_qwGuildFightingGrade = 0L;
        m_dwCrazyOpenBoxCount = 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0L;
        m_dwHeadImageID = 0;
        m_strName = "";
        m_wLevel = 0;
        m_dwRank = 0;
        m_dwLastRank = 0;
        m_dwFightingGrade = 0;
        m_dwArenaWinCount = 0;
        m_oLastFightHeros.Clear();
        m_dwHeroCount = 0;
        m_dwMaxDamageValue = 0;
        m_dwAllDamageValue = 0;
        m_dwTowersStars = 0;
        m_btVipLevel = 0;
        m_dwHeadFrameID = 0;
        m_qwGuildFightingGrade = 0L;
        m_dwCrazyOpenBoxCount = 0;
    }

    public override CData CreateData()
    {
        return new RankInfo();
    }

    /// <summary>
    /// Copies by serialization: the clone gets its own list from CreateData, so adding to or
    /// clearing one entry's hero list does not touch the other's.
    /// </summary>
    public override CData Clone()
    {
        IOctetsStream t_Os = new COctetsStream();
        CData t_Clone = CreateData();
        t_Os.Marshal(this);
        t_Os.UnMarshal(t_Clone);
        return t_Clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast is needed because list marshaling is called on the concrete COctetsStream;
        // passing any other IOctetsStream implementation throws InvalidCastException before
        // anything is written.
        COctetsStream t_Stream = (COctetsStream)os;
        // Field order here is the wire layout and must match UnMarshal step for step; inserting or
        // moving a field in only one of the two methods shifts every later read.
        os.Marshal(m_qwAccountID);
        os.Marshal(m_dwHeadImageID);
        os.Marshal(m_strName);
        os.Marshal(m_wLevel);
        os.Marshal(m_dwRank);
        os.Marshal(m_dwLastRank);
        os.Marshal(m_dwFightingGrade);
        os.Marshal(m_dwArenaWinCount);
        t_Stream.Marshal(m_oLastFightHeros);
        os.Marshal(m_dwHeroCount);
        os.Marshal(m_dwMaxDamageValue);
        os.Marshal(m_dwAllDamageValue);
        os.Marshal(m_dwTowersStars);
        os.Marshal(m_btVipLevel);
        os.Marshal(m_dwHeadFrameID);
        os.Marshal(m_qwGuildFightingGrade);
        os.Marshal(m_dwCrazyOpenBoxCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream t_Stream = (COctetsStream)os;
        os.UnMarshal(ref m_qwAccountID);
        os.UnMarshal(ref m_dwHeadImageID);
        os.UnMarshal(ref m_strName);
        os.UnMarshal(ref m_wLevel);
        os.UnMarshal(ref m_dwRank);
        os.UnMarshal(ref m_dwLastRank);
        os.UnMarshal(ref m_dwFightingGrade);
        os.UnMarshal(ref m_dwArenaWinCount);
        // Reads the hero list into the existing list object rather than assigning a new one, at
        // the same position Marshal wrote it.
        t_Stream.UnMarshal(m_oLastFightHeros);
        os.UnMarshal(ref m_dwHeroCount);
        os.UnMarshal(ref m_dwMaxDamageValue);
        os.UnMarshal(ref m_dwAllDamageValue);
        os.UnMarshal(ref m_dwTowersStars);
        os.UnMarshal(ref m_btVipLevel);
        os.UnMarshal(ref m_dwHeadFrameID);
        os.UnMarshal(ref m_qwGuildFightingGrade);
        os.UnMarshal(ref m_dwCrazyOpenBoxCount);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // Cast so the hero list can use the concrete CStringBuilder overload; another
        // IStringBuilder type throws InvalidCastException here.
        CStringBuilder t_Sb = (CStringBuilder)sb;
        sb.Marshal("RankInfo{");
        sb.Marshal("m_qwAccountID = ");
        sb.Marshal(m_qwAccountID);
        sb.Marshal(", m_dwHeadImageID = ");
        sb.Marshal(m_dwHeadImageID);
        sb.Marshal(", m_strName = ");
        sb.Marshal(m_strName);
        sb.Marshal(", m_wLevel = ");
        sb.Marshal(m_wLevel);
        sb.Marshal(", m_dwRank = ");
        sb.Marshal(m_dwRank);
        sb.Marshal(", m_dwLastRank = ");
        sb.Marshal(m_dwLastRank);
        sb.Marshal(", m_dwFightingGrade = ");
        sb.Marshal(m_dwFightingGrade);
        sb.Marshal(", m_dwArenaWinCount = ");
        sb.Marshal(m_dwArenaWinCount);
        sb.Marshal(", m_oLastFightHeros = ");
        t_Sb.Marshal(m_oLastFightHeros);
        sb.Marshal(", m_dwHeroCount = ");
        sb.Marshal(m_dwHeroCount);
        sb.Marshal(", m_dwMaxDamageValue = ");
        sb.Marshal(m_dwMaxDamageValue);
        sb.Marshal(", m_dwAllDamageValue = ");
        sb.Marshal(m_dwAllDamageValue);
        sb.Marshal(", m_dwTowersStars = ");
        sb.Marshal(m_dwTowersStars);
        sb.Marshal(", m_btVipLevel = ");
        // The VIP level byte is widened to int before printing, so it goes through the integer
        // overload, e.g. a level of 7 appears as 7.
        sb.Marshal((int)m_btVipLevel);
        sb.Marshal(", m_dwHeadFrameID = ");
        sb.Marshal(m_dwHeadFrameID);
        sb.Marshal(", m_qwGuildFightingGrade = ");
        sb.Marshal(m_qwGuildFightingGrade);
        sb.Marshal(", m_dwCrazyOpenBoxCount = ");
        sb.Marshal(m_dwCrazyOpenBoxCount);
        sb.Marshal("}");
        return sb;
    }
}
