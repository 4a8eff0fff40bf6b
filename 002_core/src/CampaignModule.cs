/*
 * Defines campaign data records that move through the same octets-stream serialization: a chapter,
 * a per-player mission info container, the status of one mission, one unit's DPS entry and the
 * EnChouCfg configuration. The container CampaignMissionInfo holds CampaignMissionStatus values
 * keyed by ushort, next to a two-level map of StarBaoBoxInfo lists. Each type writes its fields in
 * a fixed order in Marshal and must read them back in that order in UnMarshal. Clone depends on
 * that symmetry because it copies by marshaling into a new stream and unmarshaling into a blank
 * instance. CampaignChapter also implements IComparable so that chapter lists sort by chapter id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OBBENOR;

/// <summary>
/// A chapter record. Its marshaled fields cover the key, id, difficulty, name, required level and a
/// drop map. Read-only properties give callers typed access to these values.
/// </summary>
public class CampaignChapter : CData, IComparable
{
    public ushort m_wKey;
    public ushort m_wChapterID;
    public ushort m_wDifficulty;
    public string m_strChapterName;
    public uint m_dwRequiredLevel;

    /// <summary>
    /// SortedDictionary keeps the uint keys in ascending order regardless of insertion order.
    /// </summary>
    public SortedDictionary<uint, ushort> m_oStarBaoBoxDropInfo;
    /// <summary>
    /// Missions is set up only by its field initializer. It is not touched by Clear, Marshal or
    /// UnMarshal, so a Clone or a deserialized chapter starts with an empty list, and Clear leaves
    /// its contents in place.
    /// </summary>
    public List<ushort> Missions = new List<ushort>();

    #region 构造函数

    public CampaignChapter()
    {
        m_wKey = 0;
        m_wChapterID = 0;
        m_wDifficulty = 0;
        m_strChapterName = "";
        m_dwRequiredLevel = 0;
        m_oStarBaoBoxDropInfo = new SortedDictionary<uint, ushort>();
    }

    #endregion

    #region override functions

    /// <summary>
    /// Empties the same dictionary instance instead of replacing it, so any outside reference to it
    /// sees the cleared map.
    /// </summary>
    public override void Clear()
    {
        m_wKey = 0;
        m_wChapterID = 0;
        m_wDifficulty = 0;
        m_strChapterName = "";
        m_dwRequiredLevel = 0;
        m_oStarBaoBoxDropInfo.Clear();
    }

    public override CData CreateData()
    {
        return new CampaignChapter();
    }

    /// <summary>
    /// Copies by marshaling into a new COctetsStream and unmarshaling into a CreateData instance;
    /// fields outside Marshal, such as Missions, are not carried over.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData clone = CreateData();
        (os as IOctetsStream).Marshal(this);
        (os as IOctetsStream).UnMarshal(clone);
        return clone;
    }

    /// <summary>
    /// Field order here is the wire layout: key, chapter id, difficulty, name, required level, then
    /// the drop map. UnMarshal mirrors it exactly.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream coctetsStream = (COctetsStream)os;
        os.Marshal(m_wKey);
        os.Marshal(m_wChapterID);
        os.Marshal(m_wDifficulty);
        os.Marshal(m_strChapterName);
        os.Marshal(m_dwRequiredLevel);
        // The dictionary needs the concrete COctetsStream overload, so the stream passed in must
        // be a COctetsStream or the cast above throws.
        coctetsStream.Marshal(m_oStarBaoBoxDropInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream coctetsStream = (COctetsStream)os;
        os.UnMarshal(ref m_wKey);
        os.UnMarshal(ref m_wChapterID);
        os.UnMarshal(ref m_wDifficulty);
        os.UnMarshal(ref m_strChapterName);
        os.UnMarshal(ref m_dwRequiredLevel);
        // The existing dictionary object is handed over and filled in place, not passed by ref.
        coctetsStream.UnMarshal(m_oStarBaoBoxDropInfo);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder stringBuilder = (CStringBuilder)sb;
        sb.Marshal("CampaignChapter{");
        sb.Marshal("m_wKey = ");
        sb.Marshal(m_wKey);
        sb.Marshal(", m_wChapterID = ");
        sb.Marshal(m_wChapterID);
        sb.Marshal(", m_wDifficulty = ");
        sb.Marshal(m_wDifficulty);
        sb.Marshal(", m_strChapterName = ");
        sb.Marshal(m_strChapterName);
        sb.Marshal(", m_dwRequiredLevel = ");
        sb.Marshal(m_dwRequiredLevel);
        sb.Marshal(", m_oStarBaoBoxDropInfo = ");
        stringBuilder.Marshal(m_oStarBaoBoxDropInfo);
        sb.Marshal("}");
        return sb;
    }

    #endregion

    #region 属性

    /// <summary>
    /// Widens the stored ushort to int. Difficulty does the same below.
    /// </summary>
    public int ID { get { return m_wChapterID; } }
    
    public int Difficulty { get { return m_wDifficulty; } }
    
    public string ChapterName { get { return m_strChapterName; } }
    
    public uint RequiredLevel { get { return m_dwRequiredLevel; } }
    
    /// <summary>
    /// Uses LINQ Count() over the list, which gives the same number as Missions.Count.
    /// </summary>
    public int MissionCount { get { return Missions.Count(); }}

    #endregion

    #region IComparable member
    /// <summary>
    /// Orders chapters by ID alone. For example, IDs 3 and 5 give -1, and 5 and 3 give 1. Two
    /// chapters with the same ID but different difficulty compare as 0, and since List.Sort is
    /// unstable their relative order after a sort is not fixed.
    /// </summary>
    public int CompareTo(object obj)
    {
        CampaignChapter campaignChapter = obj as CampaignChapter;
        if (ID < campaignChapter.ID)
        {
            return -1;
        }
        else if (ID > campaignChapter.ID)
        {
            return 1;
        }
        return 0;
    }
    #endregion
}

/// <summary>
/// Groups all mission data in two sorted maps. They are marshaled, cloned and cleared together, in
/// the order m_oAllStarBaoBoxInfo then m_oMapCampaignMissionStatus.
/// </summary>
public class CampaignMissionInfo : CData
{

    /// <summary>
    /// Two levels of ushort keys lead to a list of StarBaoBoxInfo. Both levels are
    /// SortedDictionary, so each is kept in ascending key order.
    /// </summary>
    public SortedDictionary<ushort, SortedDictionary<ushort, List<StarBaoBoxInfo>>> m_oAllStarBaoBoxInfo;
    public SortedDictionary<ushort, CampaignMissionStatus> m_oMapCampaignMissionStatus;
    #region 构造函数

    public CampaignMissionInfo()
    {
        m_oAllStarBaoBoxInfo = new SortedDictionary<ushort, SortedDictionary<ushort, List<StarBaoBoxInfo>>>();
        m_oMapCampaignMissionStatus = new SortedDictionary<ushort, CampaignMissionStatus>();
    }

    #endregion

    #region override functions

    /// <summary>
    /// Clears only the outer maps; the inner dictionaries and lists are dropped together with their
    /// outer entries.
    /// </summary>
    public override void Clear()
    {
        m_oAllStarBaoBoxInfo.Clear();
        m_oMapCampaignMissionStatus.Clear();
    }

    public override CData CreateData()
    {
        return new CampaignMissionInfo();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData clone = CreateData();
        (os as IOctetsStream).Marshal(this);
        (os as IOctetsStream).UnMarshal(clone);
        return clone;
    }

    /// <summary>
    /// The nested maps are written through the COctetsStream overloads. UnMarshal must read them in
    /// the same order, first the star box map and then the status map.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream coctetsStream = (COctetsStream)os;
        coctetsStream.Marshal(m_oAllStarBaoBoxInfo);
        coctetsStream.Marshal(m_oMapCampaignMissionStatus);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream coctetsStream = (COctetsStream)os;
        coctetsStream.UnMarshal(m_oAllStarBaoBoxInfo);
        coctetsStream.UnMarshal(m_oMapCampaignMissionStatus);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder stringBuilder = (CStringBuilder)sb;
        sb.Marshal("CampaignMissionInfo{");
        sb.Marshal("m_oAllStarBaoBoxInfo = ");
        stringBuilder.Marshal(m_oAllStarBaoBoxInfo);
        sb.Marshal(", m_oMapCampaignMissionStatus = ");
        stringBuilder.Marshal(m_oMapCampaignMissionStatus);
        sb.Marshal("}");
        return sb;
    }

    #endregion
}

/// <summary>
/// The status of one mission: a byte flag, a grade, a day time value, today's count and a reset
/// count. All are marshaled as fixed-size values.
/// </summary>
public class CampaignMissionStatus : CData
{
    public byte m_btAccomplished;
    public uint m_dwGrade;
    public uint m_dwDayTime;
    public uint m_dwCountToday;
    public uint m_dwResetSaoDangCount;

    #region 构造函数

    public CampaignMissionStatus()
    {
        m_btAccomplished = 0;
        m_dwGrade = 0;
        m_dwDayTime = 0;
        m_dwCountToday = 0;
        m_dwResetSaoDangCount = 0;
    }

    #endregion

    #region override functions

    public override void Clear()
    {
        m_btAccomplished = 0;
        m_dwGrade = 0;
        m_dwDayTime = 0;
        m_dwCountToday = 0;
        m_dwResetSaoDangCount = 0;
    }

    public override CData CreateData()
    {
        return new CampaignMissionStatus();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData clone = CreateData();
        (os as IOctetsStream).Marshal(this);
        (os as IOctetsStream).UnMarshal(clone);
        return clone;
    }

    /// <summary>
    /// The layout is byte, uint, uint, uint, uint in this order. Any change here must be matched in
    /// UnMarshal, or every later field shifts.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream coctetsStream = (COctetsStream)os;
        os.Marshal(m_btAccomplished);
        os.Marshal(m_dwGrade);
        os.Marshal(m_dwDayTime);
        os.Marshal(m_dwCountToday);
        os.Marshal(m_dwResetSaoDangCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream coctetsStream = (COctetsStream)os;
        os.UnMarshal(ref m_btAccomplished);
        os.UnMarshal(ref m_dwGrade);
        os.UnMarshal(ref m_dwDayTime);
        os.UnMarshal(ref m_dwCountToday);
        os.UnMarshal(ref m_dwResetSaoDangCount);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder stringBuilder = (CStringBuilder)sb;
        sb.Marshal("CampaignMissionStatus{");
        sb.Marshal("m_btAccomplished = ");
        // Cast to int so the byte prints as a number through the int overload.
        sb.Marshal((int)m_btAccomplished);
        sb.Marshal(", m_dwGrade = ");
        sb.Marshal(m_dwGrade);
        sb.Marshal(", m_dwDayTime = ");
        sb.Marshal(m_dwDayTime);
        sb.Marshal(", m_dwCountToday = ");
        sb.Marshal(m_dwCountToday);
        sb.Marshal(", m_dwResetSaoDangCount = ");
        sb.Marshal(m_dwResetSaoDangCount);
        sb.Marshal("}");
        return sb;
    }

    #endregion
}

/// <summary>
/// A single DPS row holding three uint fields and an account name string. The name defaults to ""
/// in the constructor and in Clear.
/// </summary>
public class DPSUnitInfo : CData
{
    public uint m_dwDPS;
    public uint m_dwUnitID;
    public uint m_dwRoleID;
    public string m_strAccountName;

    #region 构造函数

    public DPSUnitInfo()
    {
        m_dwDPS = 0;
        m_dwUnitID = 0;
        m_dwRoleID = 0;
        m_strAccountName = "";
    }

    #endregion

    #region override functions

    public override void Clear()
    {
        m_dwDPS = 0;
        m_dwUnitID = 0;
        m_dwRoleID = 0;
        m_strAccountName = "";
    }

    public override CData CreateData()
    {
        return new DPSUnitInfo();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData clone = CreateData();
        (os as IOctetsStream).Marshal(this);
        (os as IOctetsStream).UnMarshal(clone);
        return clone;
    }

    /// <summary>
    /// Writes DPS, unit id, role id, then name; UnMarshal reads them back in the same sequence.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream coctetsStream = (COctetsStream)os;
        os.Marshal(m_dwDPS);
        os.Marshal(m_dwUnitID);
        os.Marshal(m_dwRoleID);
        os.Marshal(m_strAccountName);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream coctetsStream = (COctetsStream)os;
        os.UnMarshal(ref m_dwDPS);
        os.UnMarshal(ref m_dwUnitID);
        os.UnMarshal(ref m_dwRoleID);
        os.UnMarshal(ref m_strAccountName);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder stringBuilder = (CStringBuilder)sb;
        sb.Marshal("DPSUnitInfo{");
        sb.Marshal("m_dwDPS = ");
        sb.Marshal(m_dwDPS);
        sb.Marshal(", m_dwUnitID = ");
        sb.Marshal(m_dwUnitID);
        sb.Marshal(", m_dwRoleID = ");
        sb.Marshal(m_dwRoleID);
        sb.Marshal(", m_strAccountName = ");
        sb.Marshal(m_strAccountName);
        sb.Marshal("}");
        return sb;
    }


    #endregion
}

/// <summary>
/// The EnChouCfg configuration record: an id, a times value, several cost, type and limit lists,
/// seven ushort map-id lists, tip strings and a vip value, all sent over the stream as one block.
/// </summary>
public class EnChouCfg : CData
{
    public byte m_btID;
    public int m_nEnChouTimes;
    public List<uint> m_oChangeTypeYuanBaoCost;
    public List<EEnChouType> m_oWeekOpenType;
    //等级数量
    public int m_nLevelCount;
    //等级限制
    public List<int> m_oLevelLimit;
    public List<ushort> m_oYYLMapID;
    public List<ushort> m_oCMMapID;
    public List<ushort> m_oDNMapID;
    public List<ushort> m_oTHDMapID;
    public List<ushort> m_oSZZTMapID;
    public List<ushort> m_oBWZQMapID;
    public List<ushort> m_oNZQTMapID;
    public List<string> m_oHeroSelectTips;
    public List<ushort> m_oSaoDangLevelLimit;
    public ushort m_wSaoDangVip;
    public List<EEnChouType> m_oFirstOpenType;

    #region 构造函数
    public EnChouCfg()
    {
        m_btID = 0;
        m_nEnChouTimes = 0;
        m_oChangeTypeYuanBaoCost = new List<uint>();
        m_oWeekOpenType = new List<EEnChouType>();
        m_nLevelCount = 0;
        m_oLevelLimit = new List<int>();
        m_oYYLMapID = new List<ushort>();
        m_oCMMapID = new List<ushort>();
        m_oDNMapID = new List<ushort>();
        m_oTHDMapID = new List<ushort>();
        m_oSZZTMapID = new List<ushort>();
        m_oBWZQMapID = new List<ushort>();
        m_oNZQTMapID = new List<ushort>(); 
        m_oHeroSelectTips = new List<string>();
        m_oSaoDangLevelLimit = new List<ushort>();
        m_wSaoDangVip = 0;
        m_oFirstOpenType = new List<EEnChouType>();
    }
    #endregion

    #region over函数
    /// <summary>
    /// Each list is emptied in place rather than reallocated, so the list objects created in the
    /// constructor stay the same for the object's whole life.
    /// </summary>
    public override void Clear()
    {
        m_btID = 0;
        m_nEnChouTimes = 0;
        m_oChangeTypeYuanBaoCost.Clear();
        m_oWeekOpenType.Clear();
        m_nLevelCount = 0;
        m_oLevelLimit.Clear();
        m_oYYLMapID.Clear();
        m_oCMMapID.Clear();
        m_oDNMapID.Clear();
        m_oTHDMapID.Clear();
        m_oSZZTMapID.Clear();
        m_oBWZQMapID.Clear();
        m_oNZQTMapID.Clear();
        m_oHeroSelectTips.Clear();
        m_oSaoDangLevelLimit.Clear();
        m_wSaoDangVip = 0;
        m_oFirstOpenType.Clear();
    }

    public override CData CreateData()
    {
        return new EnChouCfg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData clone = CreateData();
        (os as IOctetsStream).Marshal(this);
        (os as IOctetsStream).UnMarshal(clone);
        return clone;
    }

    /// <summary>
    /// This is a 17-field layout. Scalars go through the interface and lists go through the
    /// COctetsStream overloads, and UnMarshal must follow this exact sequence. Inserting a field in
    /// only one method misaligns every field after it.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        os.Marshal(m_btID);
        os.Marshal(m_nEnChouTimes);
        os1.Marshal(m_oChangeTypeYuanBaoCost);
        os1.Marshal(m_oWeekOpenType);
        // m_nLevelCount is written as its own int, separate from m_oLevelLimit's list, and nothing
        // in this code keeps the two in agreement.
        os.Marshal(m_nLevelCount);
        os1.Marshal(m_oLevelLimit);
        os1.Marshal(m_oYYLMapID);
        os1.Marshal(m_oCMMapID);
        os1.Marshal(m_oDNMapID);
        os1.Marshal(m_oTHDMapID);
        os1.Marshal(m_oSZZTMapID);
        os1.Marshal(m_oBWZQMapID);
        os1.Marshal(m_oNZQTMapID);
        os1.Marshal(m_oHeroSelectTips);
        os1.Marshal(m_oSaoDangLevelLimit);
        os.Marshal(m_wSaoDangVip);
        os1.Marshal(m_oFirstOpenType);
        return os;
    }

    /// <summary>
    /// Reads into the existing lists in the order Marshal wrote them, so this must be edited
    /// together with Marshal.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        os.UnMarshal(ref m_btID);
        os.UnMarshal(ref m_nEnChouTimes);
        os1.UnMarshal(m_oChangeTypeYuanBaoCost);
        os1.UnMarshal(m_oWeekOpenType);
        os.UnMarshal(ref m_nLevelCount);
        os1.UnMarshal(m_oLevelLimit);
        os1.UnMarshal(m_oYYLMapID);
        os1.UnMarshal(m_oCMMapID);
        os1.UnMarshal(m_oDNMapID);
        os1.UnMarshal(m_oTHDMapID);
        os1.UnMarshal(m_oSZZTMapID);
        os1.UnMarshal(m_oBWZQMapID);
        os1.UnMarshal(m_oNZQTMapID);
        os1.UnMarshal(m_oHeroSelectTips);
        os1.UnMarshal(m_oSaoDangLevelLimit);
        os.UnMarshal(ref m_wSaoDangVip);
        os1.UnMarshal(m_oFirstOpenType);
        return os;
    }

    /// <summary>
    /// Lists are rendered through the CStringBuilder overloads, while scalars and labels go through
    /// the interface; m_btID is cast to int so it prints as a number.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder os)
    {
        CStringBuilder sb = (CStringBuilder)os;
        os.Marshal("EnChouCfg{");
        os.Marshal("m_btID = ");
        os.Marshal((int)m_btID);
        os.Marshal(", m_nEnChouTimes = ");
        os.Marshal(m_nEnChouTimes);
        os.Marshal(", m_oChangeTypeYuanBaoCost = ");
        sb.Marshal(m_oChangeTypeYuanBaoCost);
        os.Marshal(", m_oWeekOpenType = ");
        sb.Marshal(m_oWeekOpenType);
        os.Marshal(", m_nLevelCount = ");
        os.Marshal(m_nLevelCount);
        os.Marshal(", m_oLevelLimit = ");
        sb.Marshal(m_oLevelLimit);
        os.Marshal(", m_oYYLMapID = ");
        sb.Marshal(m_oYYLMapID);
        os.Marshal(", m_oCMMapID = ");
        sb.Marshal(m_oCMMapID);
        os.Marshal(", m_oDNMapID = ");
        sb.Marshal(m_oDNMapID);
        os.Marshal(", m_oTHDMapID = ");
        sb.Marshal(m_oTHDMapID);
        os.Marshal(", m_oSZZTMapID = ");
        sb.Marshal(m_oSZZTMapID);
        os.Marshal(", m_oBWZQMapID = ");
        sb.Marshal(m_oBWZQMapID);
        os.Marshal(", m_oNZQTMapID = ");
        sb.Marshal(m_oNZQTMapID);
        os.Marshal(", m_oHeroSelectTips = ");
        sb.Marshal(m_oHeroSelectTips);
        os.Marshal(", m_oSaoDangLevelLimit = ");
        sb.Marshal(m_oSaoDangLevelLimit);
        os.Marshal(", m_wSaoDangVip = ");
        os.Marshal(m_wSaoDangVip);
        os.Marshal(", m_oFirstOpenType = ");
        sb.Marshal(m_oFirstOpenType);
        os.Marshal("}");
        return os;
    }
    #endregion
}
