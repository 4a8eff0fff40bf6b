/*
 * Adds enum overloads to COctetsStream that carry each enum as its int value, and defines five
 * config records derived from CData: player level, shen level, acupoint unlock, AI config and AI
 * timed-behaviour info. Each record works the same way. The constructor and Clear set the fields
 * to zero or empty. CreateData makes a blank instance. Clone copies by writing the record into a
 * new stream and reading it back. Marshal and UnMarshal must visit the same fields in the same
 * order and widths. MarshalString writes a readable "Name{field = value, ...}" text.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public partial class COctetsStream : IOctetsStream
{
    /// <summary>
    /// Reads an ERankType in three steps. An int is seeded with the current value, base.UnMarshal
    /// overwrites it from the stream, and it is cast back. The cast does no range check, so an int
    /// matching no named member is still stored.
    /// </summary>
    public IOctetsStream UnMarshal(ref ERankType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ERankType)value;
        return this;
    }

    /// <summary>
    /// Each enum Marshal here writes the enum's int value through the base int overload. On the
    /// stream an enum therefore looks exactly like an int, and the reader must call the matching
    /// UnMarshal at the same position.
    /// </summary>
    public IOctetsStream Marshal(ERedPacketRankType e)
    {
        return base.Marshal((int)e);
    }

    /// <summary>
    /// Same read pattern as the other enum overloads. If the stream read changes nothing, the
    /// seeded value keeps the enum's previous contents.
    /// </summary>
    public IOctetsStream UnMarshal(ref ERedPacketRankType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ERedPacketRankType)value;
        return this;
    }

    public IOctetsStream Marshal(ECampaignMissionType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ECampaignMissionType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ECampaignMissionType)value;
        return this;
    }

    public IOctetsStream Marshal(EEnChouType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EEnChouType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EEnChouType)value;
        return this;
    }

    public IOctetsStream Marshal(EMapType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EMapType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EMapType)value;
        return this;
    }

    public IOctetsStream Marshal(EWuShuangType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EWuShuangType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EWuShuangType)value;
        return this;
    }

    public IOctetsStream Marshal(EGoodsType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EGoodsType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EGoodsType)value;
        return this;
    }

    public IOctetsStream Marshal(EShopCurrencyType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EShopCurrencyType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EShopCurrencyType)value;
        return this;
    }

    /// <summary>
    /// Result and reason enums such as ECastSkillResult use the same int form. Renumbering an
    /// enum's members changes what previously written streams decode to.
    /// </summary>
    public IOctetsStream Marshal(ECastSkillResult e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ECastSkillResult e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ECastSkillResult)value;
        return this;
    }

    public IOctetsStream Marshal(EDamageType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EDamageType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EDamageType)value;
        return this;
    }

    public IOctetsStream Marshal(ESkillChargeType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ESkillChargeType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ESkillChargeType)value;
        return this;
    }

    public IOctetsStream Marshal(ESkillResult e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ESkillResult e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ESkillResult)value;
        return this;
    }

    public IOctetsStream Marshal(ESummonBossDifficulty e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ESummonBossDifficulty e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ESummonBossDifficulty)value;
        return this;
    }

    public IOctetsStream Marshal(ETaskFinishType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ETaskFinishType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ETaskFinishType)value;
        return this;
    }

    public IOctetsStream Marshal(ETaskLinkType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ETaskLinkType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ETaskLinkType)value;
        return this;
    }

    public IOctetsStream Marshal(ETaskState e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ETaskState e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ETaskState)value;
        return this;
    }

    public IOctetsStream Marshal(ETaskType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ETaskType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ETaskType)value;
        return this;
    }

    public IOctetsStream Marshal(EInviteRes e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EInviteRes e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EInviteRes)value;
        return this;
    }

    public IOctetsStream Marshal(ELeaveTeamReason e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ELeaveTeamReason e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ELeaveTeamReason)value;
        return this;
    }

    public IOctetsStream Marshal(ETeamChangeLeaderReason e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ETeamChangeLeaderReason e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ETeamChangeLeaderReason)value;
        return this;
    }

    public IOctetsStream Marshal(ETeamType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ETeamType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ETeamType)value;
        return this;
    }

    public IOctetsStream Marshal(EHeroInheritType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EHeroInheritType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EHeroInheritType)value;
        return this;
    }

    public IOctetsStream Marshal(EKungfuPos e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EKungfuPos e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EKungfuPos)value;
        return this;
    }

    public IOctetsStream Marshal(ENpcType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref ENpcType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (ENpcType)value;
        return this;
    }

    /// <summary>
    /// EUnitStatus is also sent as a plain int. A combined flag value passes through unchanged,
    /// because the cast keeps all bits.
    /// </summary>
    public IOctetsStream Marshal(EUnitStatus e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EUnitStatus e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EUnitStatus)value;
        return this;
    }

    public IOctetsStream Marshal(EUnitType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EUnitType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EUnitType)value;
        return this;
    }

    public IOctetsStream Marshal(EGuildWarRankType e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EGuildWarRankType e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EGuildWarRankType)value;
        return this;
    }

    public IOctetsStream Marshal(EYaBiaoEvent e)
    {
        return base.Marshal((int)e);
    }

    public IOctetsStream UnMarshal(ref EYaBiaoEvent e)
    {
        int value = (int)e;
        base.UnMarshal(ref value);
        e = (EYaBiaoEvent)value;
        return this;
    }
}

/// <summary>
/// Holds one row of per-level player settings. It travels as ushort, uint, ushort, ushort in
/// declaration order.
/// </summary>
public class PlayerLevelTableCfg : CData
{
    /// <summary>
    /// A ushort, so the level ranges from 0 to 65535. The exp value beside it is a uint, from 0 to
    /// 4294967295.
    /// </summary>
    public ushort m_wPlayerLevel;
    public uint m_dwLevelUpExp;
    public ushort m_wTiLi;
    public ushort m_wFriendCountLimit;
    public PlayerLevelTableCfg()
    {
        m_wPlayerLevel = 0;
        m_dwLevelUpExp = 0U;
        m_wTiLi = 0;
        m_wFriendCountLimit = 0;
    }

    /// <summary>
    /// Resets to the same values as the constructor, so a reused instance reads the same as a new
    /// one.
    /// </summary>
    public override void Clear()
    {
        m_wPlayerLevel = 0;
        m_dwLevelUpExp = 0U;
        m_wTiLi = 0;
        m_wFriendCountLimit = 0;
    }

    public override CData CreateData()
    {
        return new PlayerLevelTableCfg();
    }

    // copy
    public override CData Clone()
    {
        // Copies by round trip. This record is written into a fresh stream and read back into a
        // new instance from CreateData, so the copy holds exactly what Marshal writes and nothing
        // more.
        COctetsStream os = new COctetsStream();
        CData rstCData = CreateData();
        os.Marshal(this);
        os.UnMarshal(rstCData);
        return rstCData;
    }

    //序列化数据调用
	public override IOctetsStream  Marshal(IOctetsStream os)
    {
        // The cast requires the stream to be a COctetsStream. Any other IOctetsStream
        // implementation throws InvalidCastException here.
        COctetsStream cocts = (COctetsStream)os;
        // The order of these calls is the wire layout. UnMarshal reads the same four fields in the
        // same order, and swapping any two would shift every later value.
        cocts.Marshal(m_wPlayerLevel);
        cocts.Marshal(m_dwLevelUpExp);
        cocts.Marshal(m_wTiLi);
        cocts.Marshal(m_wFriendCountLimit);
        return os;
    }

	//反序列化数据调用
	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocts = (COctetsStream)os;
        // Values are read straight into this instance's fields, overwriting whatever they held.
        cocts.UnMarshal(ref m_wPlayerLevel);
        cocts.UnMarshal(ref m_dwLevelUpExp);
        cocts.UnMarshal(ref m_wTiLi);
        cocts.UnMarshal(ref m_wFriendCountLimit);
        return os;
    }

    //MarshalString
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // Builds text for logging or display only. The cast means a non-CStringBuilder argument
        // throws InvalidCastException.
        CStringBuilder csb = (CStringBuilder)sb;
        csb.Marshal("PlayerLevelTableCfg{");
        csb.Marshal("m_wPlayerLevel = ");
        csb.Marshal(m_wPlayerLevel);
        csb.Marshal(", m_dwLevelUpExp = ");
        csb.Marshal(m_dwLevelUpExp);
        csb.Marshal(", m_wTiLi = ");
        csb.Marshal(m_wTiLi);
        csb.Marshal(", m_wFriendCountLimit = ");
        csb.Marshal(m_wFriendCountLimit);
        csb.Marshal("}");
        return sb;
    }
}

/// <summary>
/// Holds one row of per shen-level settings, including a map from uint keys to ushort values.
/// </summary>
public class PlayerShenLevelTableCfg : CData
{
    public ushort m_wPlayerShenLevel;
    public uint m_dwShenLevelUpExp;
    /// <summary>
    /// SortedDictionary keeps its keys ascending, so enumerating the map gives key order whatever
    /// order entries were added in.
    /// </summary>
    public SortedDictionary<uint, ushort> m_oShenTuPo;
    public ushort m_wTiLi;
    public PlayerShenLevelTableCfg()
    {
        m_wPlayerShenLevel = 0;
        m_dwShenLevelUpExp = 0U;
        m_oShenTuPo = new SortedDictionary<uint, ushort>();
        m_wTiLi = 0;
    }

    public override void Clear()
    {
        m_wPlayerShenLevel = 0;
        m_dwShenLevelUpExp = 0U;
        // Empties the existing dictionary instead of replacing it, so the field never becomes
        // null.
        m_oShenTuPo.Clear();
        m_wTiLi = 0;
    }

    public override CData CreateData()
    {
        return new PlayerShenLevelTableCfg();
    }

    // copy
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData rstCData = CreateData();
        os.Marshal(this);
        os.UnMarshal(rstCData);
        return rstCData;
    }

    //序列化数据调用
	public override IOctetsStream  Marshal(IOctetsStream os)
    {
        COctetsStream cocts = (COctetsStream)os;
        cocts.Marshal(m_wPlayerShenLevel);
        cocts.Marshal(m_dwShenLevelUpExp);
        // The map is written between the exp value and m_wTiLi, so a reader must take it at that
        // same place.
        cocts.Marshal(m_oShenTuPo);
        cocts.Marshal(m_wTiLi);
        return os;
    }

	//反序列化数据调用
	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocts = (COctetsStream)os;
        cocts.UnMarshal(ref m_wPlayerShenLevel);
        cocts.UnMarshal(ref m_dwShenLevelUpExp);
        // The dictionary is passed without ref, so UnMarshal fills the existing instance. That
        // only works because the constructor and Clear keep the field non-null.
        cocts.UnMarshal(m_oShenTuPo);
        cocts.UnMarshal(ref m_wTiLi);
        return os;
    }

    //MarshalString
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        csb.Marshal("PlayerShenLevelTableCfg{");
        csb.Marshal("m_wPlayerShenLevel = ");
        csb.Marshal(m_wPlayerShenLevel);
        csb.Marshal(", m_dwShenLevelUpExp = ");
        csb.Marshal(m_dwShenLevelUpExp);
        csb.Marshal(", m_oShenTuPo = ");
        csb.Marshal(m_oShenTuPo);
        csb.Marshal(", m_wTiLi = ");
        csb.Marshal(m_wTiLi);
        csb.Marshal("}");
        return sb;
    }
}

/// <summary>
/// Holds a signed index paired with the level that unlocks it.
/// </summary>
public class AcupointUnlock : CData
{
    /// <summary>
    /// Signed 32-bit, unlike the unsigned fields elsewhere in this file, so negative values survive
    /// a round trip.
    /// </summary>
    public Int32 m_nIndex;
    public ushort m_wUnlockLevel;
    public AcupointUnlock()
    {
        m_nIndex = 0;
        m_wUnlockLevel = 0;
    }

    public override void Clear()
    {
        m_nIndex = 0;
        m_wUnlockLevel = 0;
    }

    public override CData CreateData()
    {
        return new AcupointUnlock();
    }

    // copy
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData rstCData = CreateData();
        os.Marshal(this);
        os.UnMarshal(rstCData);
        return rstCData;
    }

    //序列化数据调用
	public override IOctetsStream  Marshal(IOctetsStream os)
    {
        COctetsStream cocts = (COctetsStream)os;
        // Written as Int32 then ushort. UnMarshal below reads them back in that order.
        cocts.Marshal(m_nIndex);
        cocts.Marshal(m_wUnlockLevel);
        return os;
    }

	//反序列化数据调用
	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocts = (COctetsStream)os;
        cocts.UnMarshal(ref m_nIndex);
        cocts.UnMarshal(ref m_wUnlockLevel);
        return os;
    }

    //MarshalString
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        csb.Marshal("AcupointUnlock{");
        csb.Marshal("m_nIndex = ");
        csb.Marshal(m_nIndex);
        csb.Marshal(", m_wUnlockLevel = ");
        csb.Marshal(m_wUnlockLevel);
        csb.Marshal("}");
        return sb;
    }
}

/// <summary>
/// Holds AI settings: an id, nested skill lists, two float ranges, timing and rate values, and a
/// list of timed-behaviour entries.
/// </summary>
public class AiCfg : CData
{
    /// <summary>
    /// Read-only view of m_dwID. Code that sets the id writes the public field directly.
    /// </summary>
    public uint AiID { get { return m_dwID; } }
    public uint m_dwID;
    /// <summary>
    /// A list of uint lists. The stream's list overload writes the outer list and every inner list
    /// as one value.
    /// </summary>
    public List<List<uint>> m_oSkillList;
    /// <summary>
    /// Floats go through the stream's float overloads, so fractional ranges such as 12.5 round-trip
    /// without truncation.
    /// </summary>
    public float m_fHuntRange;
    public float m_fWanderRange;
    public uint m_dwMoveNappRate;
    public uint m_dwCheckMoveNappIntervalTime;
    public uint m_dwMoveNappTime;
    public uint m_dwSkillNappRate;
    public uint m_dwSkillNappTime;
    /// <summary>
    /// Each element is a full AiTimeInfo, so only the fields that AiTimeInfo itself marshals are
    /// carried.
    /// </summary>
    public List<AiTimeInfo> m_oVecAiTimeInfo;
    public AiCfg()
    {
        m_dwID = 0U;
        m_oSkillList = new List<List<uint>>();
        m_fHuntRange = 0.0f;
        m_fWanderRange = 0.0f;
        m_dwMoveNappRate = 0U;
        m_dwCheckMoveNappIntervalTime = 0U;
        m_dwMoveNappTime = 0U;
        m_dwSkillNappRate = 0U;
        m_dwSkillNappTime = 0U;
        m_oVecAiTimeInfo = new List<AiTimeInfo>();
    }

    public override void Clear()
    {
        m_dwID = 0U;
        // Clears both lists in place, keeping the instances that UnMarshal fills.
        m_oSkillList.Clear();
        m_fHuntRange = 0.0f;
        m_fWanderRange = 0.0f;
        m_dwMoveNappRate = 0U;
        m_dwCheckMoveNappIntervalTime = 0U;
        m_dwMoveNappTime = 0U;
        m_dwSkillNappRate = 0U;
        m_dwSkillNappTime = 0U;
        m_oVecAiTimeInfo.Clear();
    }

    public override CData CreateData()
    {
        return new AiCfg();
    }

    // copy
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData rstCData = CreateData();
        os.Marshal(this);
        os.UnMarshal(rstCData);
        return rstCData;
    }

    //序列化数据调用
	public override IOctetsStream  Marshal(IOctetsStream os)
    {
        COctetsStream cocts = (COctetsStream)os;
        cocts.Marshal(m_dwID);
        // The nested list is the second field on the wire, after the id and before the two floats.
        cocts.Marshal(m_oSkillList);
        cocts.Marshal(m_fHuntRange);
        cocts.Marshal(m_fWanderRange);
        cocts.Marshal(m_dwMoveNappRate);
        cocts.Marshal(m_dwCheckMoveNappIntervalTime);
        cocts.Marshal(m_dwMoveNappTime);
        cocts.Marshal(m_dwSkillNappRate);
        cocts.Marshal(m_dwSkillNappTime);
        cocts.Marshal(m_oVecAiTimeInfo);
        return os;
    }

	//反序列化数据调用
	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocts = (COctetsStream)os;
        cocts.UnMarshal(ref m_dwID);
        // Passed without ref, so the existing list is filled and must not be null. The constructor
        // and Clear keep it non-null.
        cocts.UnMarshal(m_oSkillList);
        cocts.UnMarshal(ref m_fHuntRange);
        cocts.UnMarshal(ref m_fWanderRange);
        cocts.UnMarshal(ref m_dwMoveNappRate);
        cocts.UnMarshal(ref m_dwCheckMoveNappIntervalTime);
        cocts.UnMarshal(ref m_dwMoveNappTime);
        cocts.UnMarshal(ref m_dwSkillNappRate);
        cocts.UnMarshal(ref m_dwSkillNappTime);
        // The timed-info list is the last field read. Any trailing bytes are left for the caller's
        // next read.
        cocts.UnMarshal(m_oVecAiTimeInfo);
        return os;
    }

    //MarshalString
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        csb.Marshal("AiCfg{");
        csb.Marshal("m_dwID = ");
        csb.Marshal(m_dwID);
        csb.Marshal(", m_oSkillList = ");
        csb.Marshal(m_oSkillList);
        csb.Marshal(", m_fHuntRange = ");
        csb.Marshal(m_fHuntRange);
        csb.Marshal(", m_fWanderRange = ");
        csb.Marshal(m_fWanderRange);
        csb.Marshal(", m_dwMoveNappRate = ");
        csb.Marshal(m_dwMoveNappRate);
        csb.Marshal(", m_dwCheckMoveNappIntervalTime = ");
        csb.Marshal(m_dwCheckMoveNappIntervalTime);
        csb.Marshal(", m_dwMoveNappTime = ");
        csb.Marshal(m_dwMoveNappTime);
        csb.Marshal(", m_dwSkillNappRate = ");
        csb.Marshal(m_dwSkillNappRate);
        csb.Marshal(", m_dwSkillNappTime = ");
        csb.Marshal(m_dwSkillNappTime);
        csb.Marshal(", m_oVecAiTimeInfo = ");
        csb.Marshal(m_oVecAiTimeInfo);
        csb.Marshal("}");
        return sb;
    }
}

/// <summary>
/// Holds one timed AI rule: a check interval, condition and effect strings, an effect count, and
/// two lists.
/// </summary>
public class AiTimeInfo : CData
{
    public uint m_dwCheckConditionIntervalTime;
    public string m_strCondition;
    public string m_strEffect;
    public uint m_dwEffectCount;
    /// <summary>
    /// These two lists are not written by Marshal or read by UnMarshal. A clone or decoded record
    /// therefore starts with them empty, and Clear does not touch them.
    /// </summary>
    public List<CAiCondition> m_oVecAiCondition = new List<CAiCondition>();
    public List<CAiEffect> m_oVecAiEffect = new List<CAiEffect>();

    public AiTimeInfo()
    {
        m_dwCheckConditionIntervalTime = 0U;
        // Strings start as empty rather than null, so the marshal and text calls see a string even
        // on a new instance.
        m_strCondition = "";
        m_strEffect = "";
        m_dwEffectCount = 0U;
    }

    public override void Clear()
    {
        m_dwCheckConditionIntervalTime = 0U;
        // Clear sets the strings back to empty, as the constructor does, instead of leaving old
        // text.
        m_strCondition = "";
        m_strEffect = "";
        m_dwEffectCount = 0U;
    }

    public override CData CreateData()
    {
        return new AiTimeInfo();
    }

    // copy
    public override CData Clone()
    {
        // Only the four fields in Marshal go through the stream. The clone's condition and effect
        // lists are the fresh empty ones from its field initializers.
        COctetsStream os = new COctetsStream();
        CData rstCData = CreateData();
        os.Marshal(this);
        os.UnMarshal(rstCData);
        return rstCData;
    }

    //序列化数据调用
	public override IOctetsStream  Marshal(IOctetsStream os)
    {
        COctetsStream cocts = (COctetsStream)os;
        // Order is interval, condition, effect, count. A uint, two strings and a uint must be read
        // back in exactly this sequence.
        cocts.Marshal(m_dwCheckConditionIntervalTime);
        cocts.Marshal(m_strCondition);
        cocts.Marshal(m_strEffect);
        cocts.Marshal(m_dwEffectCount);
        return os;
    }

	//反序列化数据调用
	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cocts = (COctetsStream)os;
        cocts.UnMarshal(ref m_dwCheckConditionIntervalTime);
        // Strings are read by ref, so the field is given the reference the stream produces,
        // replacing the old one.
        cocts.UnMarshal(ref m_strCondition);
        cocts.UnMarshal(ref m_strEffect);
        cocts.UnMarshal(ref m_dwEffectCount);
        return os;
    }

    //MarshalString
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // The text form includes the four streamed fields but not the condition and effect lists.
        CStringBuilder csb = (CStringBuilder)sb;
        csb.Marshal("AiTimeInfo{");
        csb.Marshal("m_dwCheckConditionIntervalTime = ");
        csb.Marshal(m_dwCheckConditionIntervalTime);
        csb.Marshal(", m_strCondition = ");
        csb.Marshal(m_strCondition);
        csb.Marshal(", m_strEffect = ");
        csb.Marshal(m_strEffect);
        csb.Marshal(", m_dwEffectCount = ");
        csb.Marshal(m_dwEffectCount);
        csb.Marshal("}");
        return sb;
    }
}
