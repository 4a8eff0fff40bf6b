/*
 * Identifies the kind of map or battle instance. Implicit numbering runs from the home map at 0 to
 * camp war at 33, and EMT_COUNT, at 34, equals that number of kinds. The later block is numbered
 * on from 100, so its values lie well clear of EMT_COUNT.
 */
using System.ComponentModel;
/// <summary>
/// 地图类型
/// </summary>
public enum EMapType
{
    [Description("家地图")]
    EMT_HOME = 0,
    [Description("推图关卡")]
    EMT_CAMPAIGN,
    [Description("副本")]
    EMT_MAP_COPY,
    [Description("离线竞技场")]
    EMT_OFFLINE_ARENA,
    [Description("在线竞技场，天梯1v1")]
    EMT_ONLINE_ARENA,
    [Description("在线竞技场，华山论剑")]
    EMT_REAL_ARENA,
    [Description("在线盖世五侠")]
    EMT_REAL_ZHENGBA,
    [Description("天下无双")]
    EMT_WUSHUANG,
    [Description("天下无双占位1")]
    EMT_WUSHUANG1,
    [Description("天下无双占位2")]
    EMT_WUSHUANG2,
    [Description("群侠争霸")]
    EMT_ZHENGBA,
    [Description("射雕恩仇录")]
    EMT_ENCHOU,
    [Description("射雕恩仇录占位1")]
    EMT_ENCHOU1,
    [Description("射雕恩仇录占位2")]
    EMT_ENCHOU2,
    [Description("射雕恩仇录占位3")]
    EMT_ENCHOU3,
    [Description("射雕恩仇录占位4")]
    EMT_ENCHOU4,
    [Description("射雕恩仇录占位5")]
    EMT_ENCHOU5,
    [Description("射雕恩仇录占位6")]
    EMT_ENCHOU6,
    [Description("桃花迷阵")]
    EMT_TAOHUA,
    [Description("百层塔")]
    EMT_HUNDREDS_TOWERS,
    [Description("守卫开封在线战斗")]
    EMT_ONLINE_CAMPAIGN,
    [Description("守卫开封离线战斗")]
    EMT_DEFEND_KAIFENG,
    [Description("帮派Boss战")]
    EMT_GUILD_BOSS,
    [Description("在线百层塔")]
    EMT_REAL_HUNDREDS_TOWERS,
    [Description("帮派基地")]
    EMT_GUILD_CAMP,
    [Description("3vs3")]
    EMT_BATTLE_FIELD,
    [Description("帮派战")]
    EMT_GUILD_WAR,
    [Description("神雕精英副本")]
    EMT_SHEN_DIAO_MAP_COPY,
    [Description("2vs2")]
    EMT_PK2V2,
    [Description("精英战")]
    EMT_ELITE_MATCH,
    [Description("好友召唤BOSS")]
    EMT_SUMMON_BOSS,
    [Description("冠军联赛")]
    EMT_CHAMPION,
    /// <summary>
    /// EMT_PK2V2 (28) and EMT_NEW_PK2V2 (32) share the label 2vs2, so the Description alone does
    /// not tell them apart.
    /// </summary>
    [Description("2vs2")]
    EMT_NEW_PK2V2,
    [Description("阵营战")]
    EMT_CAMP_WAR,
    [Description("数量")]
    EMT_COUNT,

    /// <summary>
    /// Kinds the client tests for that no table or protocol of this core carries; they come after
    /// the end marker, so every value above stays.
    /// </summary>
    PK = 100, PVE_PK3V3, PVE_GRABTREASURE, Hundred_Code, EM_DAILY_MISSION_BELL,
    /// <summary>
    /// DIVINE2 through DIVINE7 take 105 to 110, after EM_DAILY_MISSION_BELL at 104.
    /// </summary>
    DIVINE2, DIVINE3, DIVINE4, DIVINE5, DIVINE6, DIVINE7,
    EAIT_PLOT, EAIT_PVP, TYPE_WPJF,
    /// <summary>
    /// These six take 114 to 119, following TYPE_WPJF at 113.
    /// </summary>
    EMapType_Jungle, EMapType_DunHuang, EMapType_SnowMonkeyHot, EMapType_Defence, EMapType_Arena, EMapType_Guild,
    MTSlave2, MTUnion1, MTDemolishTower, MTArena, MTNightMare,
    /// <summary>
    /// EMAPTYPE_BLOOD_CRYSTAL closes the list at 129.
    /// </summary>
    EMAPTYPE_TOLLGATE, EMAPTYPE_ENDURANCE, EMAPTYPE_ECUMENICAL, EMAPTYPE_TOWER, EMAPTYPE_BLOOD_CRYSTAL,
}
