/*
 * Carries data used around entering and finishing a battle scene. EnterSceneInfo holds the entry
 * parameters, FinishSceneArg wraps a FinishSceneInfo result record, and FinishSceneRes holds a
 * single return code. Each class follows the same CData pattern, in which the constructor and
 * Clear apply identical defaults and Marshal and UnMarshal move the fields through a COctetsStream
 * in one fixed order. Clone deep-copies by marshalling into a fresh stream and unmarshalling into
 * a new instance from CreateData, and MarshalString builds a labelled debug string. The nested
 * CData members, AccountUniformRandData and FinishSceneInfo, are written inline in their owner's
 * stream, so their layout is part of the owner's layout.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class EnterSceneInfo : CData
{
    public bool                     m_bWatchBattle;
    public List<uint>               m_oVecHeroID;
    public uint                     m_dwRank;
    public ulong                    m_qwEnemyAccountID;
    public List<HeroInfo>           m_oEnemyHeros;
    /// <summary>
    /// Defaults to 0, which is outside the 1 and 2 listed, until a value is assigned.
    /// </summary>
    public uint                     m_dwFactionID; //阵营id(1、2)
    public int                      m_nTaoHuaIndex;
    /// <summary>
    /// Created once in the constructor and not reassigned in this class: Clear and UnMarshal both
    /// act on this same instance.
    /// </summary>
    public AccountUniformRandData   m_oAccountUniformRandData;//每个玩家的统一随机数种子
    public bool                     m_bIsGameServerClose; //是否GameServer正在关闭
    public uint                     m_dwCampWarBuffID; // 阵营战buffGroupID
    public bool                     m_bOccupyPost;    // 阵营战 是否占领岗位

    public EnterSceneInfo()
    {
        m_bWatchBattle = false;
        m_oVecHeroID = new List<uint>();
        m_dwRank = 0;
        m_qwEnemyAccountID = 0;
        m_oEnemyHeros = new List<HeroInfo>();
        m_dwFactionID = 0;
        m_nTaoHuaIndex = 0;
        m_oAccountUniformRandData = new AccountUniformRandData();
        m_bIsGameServerClose = false;
        m_dwCampWarBuffID = 0;
        m_bOccupyPost = false;
    }

    #region 重载

    /// <summary>
    /// Resets every field to the constructor's values. The two lists and the random-data object are
    /// emptied in place rather than reallocated, so existing references to them remain valid.
    /// </summary>
    public override void Clear()
    {
        this.m_bWatchBattle = false;
        this.m_oVecHeroID.Clear();
        this.m_dwRank = 0;
        this.m_qwEnemyAccountID = 0;
        this.m_oEnemyHeros.Clear();
        this.m_dwFactionID = 0;
        this.m_nTaoHuaIndex = 0;
        this.m_oAccountUniformRandData.Clear();
        this.m_bIsGameServerClose = false;
        this.m_dwCampWarBuffID = 0;
        this.m_bOccupyPost = false;
    }

    public override CData CreateData()
    {
        return new EnterSceneInfo();
    }

    /// <summary>
    /// CreateData yields a fresh EnterSceneInfo, so the copy owns new lists and a new
    /// AccountUniformRandData, which UnMarshal fills. No collection is shared with the source. The
    /// classes below copy the same way.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oOctetsStream = new COctetsStream();
        CData rNewData = this.CreateData();
        oOctetsStream.Marshal(this);
        oOctetsStream.UnMarshal(rNewData);
        return rNewData;
    }

    /// <summary>
    /// The write order is the wire format: watch flag, hero ID list, rank, enemy account ID, enemy
    /// hero list, faction, index, random data, close flag, buff ID, occupy flag.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException for any IOctetsStream other than COctetsStream;
        // each Marshal and UnMarshal in this file casts the same way.
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(this.m_bWatchBattle);
        oos.Marshal(this.m_oVecHeroID);
        oos.Marshal(this.m_dwRank);
        oos.Marshal(this.m_qwEnemyAccountID);
        oos.Marshal(this.m_oEnemyHeros);
        oos.Marshal(this.m_dwFactionID);
        oos.Marshal(this.m_nTaoHuaIndex);
        oos.Marshal(this.m_oAccountUniformRandData);
        oos.Marshal(this.m_bIsGameServerClose);
        oos.Marshal(this.m_dwCampWarBuffID);
        oos.Marshal(this.m_bOccupyPost);
        return os;
    }

    /// <summary>
    /// Mirrors Marshal step for step. Scalars come back through ref, while the lists and the nested
    /// random data are filled in their existing instances. Reordering any step shifts every later
    /// field; for example, reading the account ID before the rank would take the rank's bytes as
    /// the start of the account ID.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref this.m_bWatchBattle);
        oos.UnMarshal(this.m_oVecHeroID);
        oos.UnMarshal(ref this.m_dwRank);
        oos.UnMarshal(ref this.m_qwEnemyAccountID);
        oos.UnMarshal(this.m_oEnemyHeros);
        oos.UnMarshal(ref this.m_dwFactionID);
        oos.UnMarshal(ref this.m_nTaoHuaIndex);
        oos.UnMarshal(this.m_oAccountUniformRandData);
        oos.UnMarshal(ref this.m_bIsGameServerClose);
        oos.UnMarshal(ref this.m_dwCampWarBuffID);
		oos.UnMarshal(ref this.m_bOccupyPost);
		return os;
    }

    /// <summary>
    /// Produces text shaped like EnterSceneInfo{m_bWatchBattle = ..., m_oVecHeroID = ..., ...},
    /// with labels in the same order as the wire fields.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oCSB = (CStringBuilder)sb;
        oCSB.Marshal("EnterSceneInfo{");

        oCSB.Marshal("m_bWatchBattle = ");
        oCSB.Marshal(this.m_bWatchBattle);

        oCSB.Marshal(", m_oVecHeroID = ");
        oCSB.Marshal(this.m_oVecHeroID);

        oCSB.Marshal(", m_dwRank = ");
        oCSB.Marshal(this.m_dwRank);

        oCSB.Marshal(", m_qwEnemyAccountID = ");
        oCSB.Marshal(this.m_qwEnemyAccountID);

        oCSB.Marshal(", m_oEnemyHeros = ");
        oCSB.Marshal(this.m_oEnemyHeros);

        oCSB.Marshal(", m_dwFactionID = ");
        oCSB.Marshal(this.m_dwFactionID);

        oCSB.Marshal(", m_nTaoHuaIndex = ");
        oCSB.Marshal(this.m_nTaoHuaIndex);

        oCSB.Marshal(", m_oAccountUniformRandData = ");
        oCSB.Marshal(this.m_oAccountUniformRandData);

        oCSB.Marshal(", m_bIsGameServerClose = ");
        oCSB.Marshal(this.m_bIsGameServerClose);

        oCSB.Marshal(", m_dwCampWarBuffID = ");
        oCSB.Marshal(this.m_dwCampWarBuffID);

		oCSB.Marshal(", m_bOccupyPost = ");
		oCSB.Marshal(this.m_bOccupyPost);

		oCSB.Marshal("}");
		return sb;
    }

    #endregion
}

/**
 * 一次战斗结束信息
 * 新战斗结算时，该数据保存在场景中
 */
public class FinishSceneArg : CData
{
    /// <summary>
    /// Created in the constructor and not reassigned here, so Clear, Marshal and UnMarshal all
    /// forward to this one instance.
    /// </summary>
    public FinishSceneInfo m_oFinishSceneInfo;
    
    public FinishSceneArg()
    {
        m_oFinishSceneInfo = new FinishSceneInfo();
    }

    #region 重载

    /// <summary>
    /// Delegates to the inner record, which resets its own scalars and maps.
    /// </summary>
    public override void Clear()
    {
        this.m_oFinishSceneInfo.Clear();
    }

    public override CData CreateData()
    {
        return new FinishSceneArg();
    }

    public override CData Clone()
    {
        COctetsStream oOctetsStream = new COctetsStream();
        CData rNewData = this.CreateData();
        oOctetsStream.Marshal(this);
        oOctetsStream.UnMarshal(rNewData);
        return rNewData;
    }

    /// <summary>
    /// The stream holds only the inner FinishSceneInfo; the wrapper adds no fields, so its layout
    /// equals that record's.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(this.m_oFinishSceneInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(this.m_oFinishSceneInfo);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oCSB = (CStringBuilder)sb;
        oCSB.Marshal("FinishSceneArg{");

        oCSB.Marshal("m_oFinishSceneInfo = ");
        oCSB.Marshal(this.m_oFinishSceneInfo);

        oCSB.Marshal("}");
        return sb;
    }

    #endregion
}

/**
 * 一次战斗结束信息
 * 旧战斗结算时，该数据保存在场景中
 */
public class FinishSceneInfo : CData
{
    public uint                             m_dwGrade; //战斗结算星级

    public EMapType                         m_eMapType; //关卡类型
    /// <summary>
    /// All eight maps are SortedDictionary, so iterating them yields keys in ascending order; for
    /// example, keys inserted as 7, 2, 5 come out as 2, 5, 7.
    /// </summary>
    public SortedDictionary<uint, float>    m_oHpInfo;
    public bool                             m_bIsWin;
    public byte                             m_btAiState; //ai chuan params

    public SortedDictionary<uint, float>    m_oSpInfo;
    public SortedDictionary<uint, float>    m_oEnemyHpInfo;
    public SortedDictionary<uint, float>    m_oEnemySpInfo;

    public SortedDictionary<uint, int>      m_oUnitSP;
    public SortedDictionary<ushort, int>    m_oSkillCastCount;

    public SortedDictionary<uint, int>      m_oEnemyUnitSP;
    public SortedDictionary<ushort, int>    m_oEnemySkillCastCount;

    public FinishSceneInfo()
    {
        this.m_dwGrade = 0;
        this.m_eMapType = EMapType.EMT_HOME;
        this.m_oHpInfo = new SortedDictionary<uint, float>();
        this.m_bIsWin = false;
        this.m_btAiState = 0;
        this.m_oSpInfo = new SortedDictionary<uint, float>();
        this.m_oEnemyHpInfo = new SortedDictionary<uint, float>();
        this.m_oEnemySpInfo = new SortedDictionary<uint, float>();
        this.m_oUnitSP = new SortedDictionary<uint, int>();
        this.m_oSkillCastCount = new SortedDictionary<ushort, int>();
        this.m_oEnemyUnitSP = new SortedDictionary<uint, int>();
        this.m_oEnemySkillCastCount = new SortedDictionary<ushort, int>();
    }

    #region 重载

    /// <summary>
    /// Empties all eight maps in place and resets the scalars to the constructor defaults: grade 0,
    /// EMT_HOME, not won, AI state 0.
    /// </summary>
    public override void Clear()
    {
        this.m_dwGrade = 0;
        this.m_eMapType = EMapType.EMT_HOME;
        this.m_oHpInfo.Clear();
        this.m_bIsWin = false;
        this.m_btAiState = 0;
        this.m_oSpInfo.Clear();
        this.m_oEnemyHpInfo.Clear();
        this.m_oEnemySpInfo.Clear();
        this.m_oUnitSP.Clear();
        this.m_oSkillCastCount.Clear();
        this.m_oEnemyUnitSP.Clear();
        this.m_oEnemySkillCastCount.Clear();
    }

    public override CData CreateData()
    {
        return new FinishSceneInfo();
    }

    public override CData Clone()
    {
        COctetsStream oOctetsStream = new COctetsStream();
        CData rNewData = this.CreateData();
        oOctetsStream.Marshal(this);
        oOctetsStream.UnMarshal(rNewData);
        return rNewData;
    }

    /// <summary>
    /// Writes twelve fields, with the scalars interleaved among the maps: grade and map type come
    /// first, and m_bIsWin and m_btAiState sit between m_oHpInfo and m_oSpInfo. UnMarshal must
    /// follow this exact sequence.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(this.m_dwGrade);
        oos.Marshal(this.m_eMapType);
        oos.Marshal(this.m_oHpInfo);
        oos.Marshal(this.m_bIsWin);
        oos.Marshal(this.m_btAiState);
        oos.Marshal(this.m_oSpInfo);
        oos.Marshal(this.m_oEnemyHpInfo);
        oos.Marshal(this.m_oEnemySpInfo);
        oos.Marshal(this.m_oUnitSP);
        oos.Marshal(this.m_oSkillCastCount);
        oos.Marshal(this.m_oEnemyUnitSP);
        oos.Marshal(this.m_oEnemySkillCastCount);
        return os;
    }

    /// <summary>
    /// Reads the same twelve fields in the same sequence, adding map entries into the existing
    /// dictionaries.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref this.m_dwGrade);
        oos.UnMarshal(ref this.m_eMapType);
        oos.UnMarshal(this.m_oHpInfo);
        oos.UnMarshal(ref this.m_bIsWin);
        oos.UnMarshal(ref this.m_btAiState);
        oos.UnMarshal(this.m_oSpInfo);
        oos.UnMarshal(this.m_oEnemyHpInfo);
        oos.UnMarshal(this.m_oEnemySpInfo);
        oos.UnMarshal(this.m_oUnitSP);
        oos.UnMarshal(this.m_oSkillCastCount);
        oos.UnMarshal(this.m_oEnemyUnitSP);
        oos.UnMarshal(this.m_oEnemySkillCastCount);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oCSB = (CStringBuilder)sb;
        oCSB.Marshal("FinishSceneInfo{");

        oCSB.Marshal("m_dwGrade = ");
        oCSB.Marshal(this.m_dwGrade);

        oCSB.Marshal(", m_eMapType = ");
        oCSB.Marshal(this.m_eMapType.ToString());

        oCSB.Marshal(", m_oHpInfo = ");
        oCSB.Marshal(this.m_oHpInfo);

        oCSB.Marshal(", m_bIsWin = ");
        oCSB.Marshal(this.m_bIsWin);

        oCSB.Marshal(", m_btAiState = ");
        // The byte goes through the Int32 overload rather than a byte one.
        oCSB.Marshal((Int32)this.m_btAiState);

        oCSB.Marshal(", m_oSpInfo = ");
        oCSB.Marshal(this.m_oSpInfo);

        oCSB.Marshal(", m_oEnemyHpInfo = ");
        oCSB.Marshal(this.m_oEnemyHpInfo);

        oCSB.Marshal(", m_oEnemySpInfo = ");
        oCSB.Marshal(this.m_oEnemySpInfo);

        oCSB.Marshal(", m_oUnitSP = ");
        oCSB.Marshal(this.m_oUnitSP);

        oCSB.Marshal(", m_oSkillCastCount = ");
        oCSB.Marshal(this.m_oSkillCastCount);

        oCSB.Marshal(", m_oEnemyUnitSP = ");
        oCSB.Marshal(this.m_oEnemyUnitSP);

        oCSB.Marshal(", m_oEnemySkillCastCount = ");
        oCSB.Marshal(this.m_oEnemySkillCastCount);

        oCSB.Marshal("}");
        return sb;
    }

    #endregion
}

public class FinishSceneRes : CData
{
    /// <summary>
    /// Starts as ECRC_SUCCESS, so a new or cleared result reports success until another code is
    /// assigned.
    /// </summary>
    public ECliRetCode m_eResult;

    public FinishSceneRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    #region 重载

    public override void Clear()
    {
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new FinishSceneRes();
    }

    public override CData Clone()
    {
        COctetsStream oOctetsStream = new COctetsStream();
        CData rNewData = this.CreateData();
        oOctetsStream.Marshal(this);
        oOctetsStream.UnMarshal(rNewData);
        return rNewData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(this.m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref this.m_eResult);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oCSB = (CStringBuilder)sb;
        oCSB.Marshal("FinishSceneRes{");

        oCSB.Marshal("m_eResult = ");
        // Prints the enum member name, e.g. ECRC_SUCCESS for the default.
        oCSB.Marshal(this.m_eResult.ToString());

        oCSB.Marshal("}");
        return sb;
    }

    #endregion
}
