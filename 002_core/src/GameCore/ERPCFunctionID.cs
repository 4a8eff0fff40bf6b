namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum ERPCFunctionID
    {
        RPC_EQUIP_LEVELUP = 212,                // RpcC2GReq_EquipLevelup
        RPC_EQUIP_REFINING = 213,               // RpcC2GReq_EquipRefining
        RPC_HERO_EVOLUTION = 214,               // RpcC2GReq_HeroEvolution
        RPC_SKILL_LEVELUP = 215,                // RpcC2GReq_SkillLevelup
        RPC_MERIDIAN_UP = 420,                  // RpcC2GReq_MeridianUp
        RPC_ENCHANT = 422,                      // RpcC2GReq_DoEnchant
        RPC_ONE_CLICK_ENCHANT = 646,            // PtcC2GReq_OneClickEnchant
        EMT_RFID_GetUnlockFeatureRewards = 820, // RpcC2GReq_GetUnlockFeatureRewards
        EMT_RFID_CampWarReviveHero = 1466,      // RpcC2GReq_CampWarReviveHero
        EMT_RFID_BuyCampWarReviveTimes = 1502,  // RpcC2GReq_BuyCampWarReviveTimes
        EMT_RFID_GetCampWarRank = 1503,         // RpcC2BReq_GetCampWarRank
    }
}
