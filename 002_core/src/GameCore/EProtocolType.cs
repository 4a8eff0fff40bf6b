namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum EProtocolType
    {
        TakeStartSummonBossReward = 1239, // PtcC2GReq_TakeStartSummonBossReward
        StartSummonBossMap = 1242,        // PtcC2GReq_StartSummonBossMap
        TakeEnterSummonBossReward = 1247, // PtcC2GReq_TakeEnterSummonBossReward
        GetSummonBossDamage = 1255,       // RpcC2BReq_GetSummonBossDamage
        GetMySummonBoss = 1256,           // PtcC2GReq_GetMySummonBoss
        GetMyInvite = 1259,               // PtcC2MReq_GetMyInvite
        ReadSummonBossInvite = 1269,      // PtcC2MReq_ReadSummonBossInvite
        GetSummonBossRecommend = 1280,    // PtcC2MReq_GetSummonBossRecommend
        ShowSummonBossNew = 1285,         // PtcC2GReq_ShowSummonBossNew
        BuySummonBossEnterCount = 1293,   // RpcC2GReq_BuySummonBossEnterCount
        BuySummonBossStartCount = 1294,   // RpcC2GReq_BuySummonBossStartCount
        GetEliminationInfo = 1356,        // RpcC2BReq_GetEliminationInfo
        GetChampionOpponent = 1357,       // RpcC2BReq_GetChampionOpponent
        BanHero = 1358,                   // RpcC2BReq_BanHero
        GetBanPickStatus = 1360,          // RpcC2BReq_GetBanPickStatus
        PickHero = 1361,                  // PtcC2MReq_PickHero
        GetHeroStatus = 1367,             // PtcB2CNtf_HeroStatus
        ParticipateChampion = 1374,       // PtcC2BReq_ParticipateChampion
        TakeSummonBossExtraReward = 1379, // PtcC2GReq_TakeSummonBossExtraReward
        GetMaxMilitaryLevel = 1382,       // RpcC2GReq_GetMaxMilitaryLevel
        WatchChampion = 1394,             // RpcC2BReq_WatchChampion
        GetChampionHistory = 1397,        // RpcC2BReq_GetChampionHistory
        GetChampionRecord = 1398,         // RpcC2BReq_GetChampionRecord
        GetChampionCandidate = 1405,      // RpcC2BReq_GetChampionCandidate
        GetChampionHeroList = 1409,       // RpcC2BReq_GetChampionHeroList
    }
}
