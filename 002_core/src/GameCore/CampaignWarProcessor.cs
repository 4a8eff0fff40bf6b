/*
 * Turns camp-war actions into outgoing messages through the shared core, sending some as one-way
 * protocols and others as RPC calls by function ID. It also reads the account's camp boss hero
 * data to price the next revive purchase and to build per-hero HP fractions. The only state it
 * keeps is the core reference.
 */
using System.Collections.Generic;

namespace GameCore
{
    /// <summary>
    /// 阵营战相关处理器
    /// </summary>
    public class CampaignWarProcessor
    {
        CCore mCore;
        public CampaignWarProcessor(CCore pCore)
        {
            mCore = pCore;
        }

        //获取阵营战信息
        public void GetCamignWarInfo()
        {
            PtcC2MReq_GetCampWarInfo ptc = new PtcC2MReq_GetCampWarInfo();
            mCore.SendProtocol(ptc);
        }

        //选择阵营
        public void RegisterGuildCamp(ECellCamp camp)
        {
            PtcC2MReq_RegisterGuildCamp ptc = new PtcC2MReq_RegisterGuildCamp();
            ptc.m_eGuildCamp = camp;
            mCore.SendProtocol(ptc);
        }

        //进入阵营战地图
        public void EnterCellMap(ushort cellID, List<uint> heroIDs)
        {
            PtcC2GReq_EnterCellMap ptc = new PtcC2GReq_EnterCellMap();
            ptc.m_wCellID = cellID;
            ptc.m_oHeroID = heroIDs;
            mCore.SendProtocol(ptc);
        }

        //获取阵营战排行覅
        public void GetCampWarRank()
        {
            var arg = new GetCampWarRankArg();
            arg.m_qwAccountID = mCore.Account.GetAccountID();
            // The server gets the account ID read from the core's account at call time.
            mCore.CallRpc((ushort) ERPCFunctionID.EMT_RFID_GetCampWarRank, arg);
        }

        public void TakeCampWarReward()
        {
            PtcC2GReq_TakeCampWarReward ptc = new PtcC2GReq_TakeCampWarReward();
            mCore.SendProtocol(ptc);
        }

        //购买复活次数
        public void BuyCampWarReviveTimes()
        {
            BuyCampWarReviveTimesArg arg = new BuyCampWarReviveTimesArg();
            mCore.CallRpc((ushort) ERPCFunctionID.EMT_RFID_BuyCampWarReviveTimes, arg);
        }

        public uint GetBuyCost()
        {
            // The price is keyed by the next purchase number, not the count already bought: after
            // 2 purchases it looks up key 3. If the map has no such key, TryGetValue leaves gold
            // at 0.
            var globalCfg = mCore.TableMgr.GlobalCampTable.GetGlobalCampCfg(1);
            uint gold = 0;
            globalCfg.m_oBuyReviveCost.TryGetValue((GetCampBossHeroInfo().m_dwBuyReviveCount + 1), out gold);

            return gold;
        }

        //复活死亡英雄
        public void CampWarReviveHero(uint heroID)
        {
            CampWarReviveHeroArg arg = new CampWarReviveHeroArg();
            arg.m_dwRoleID = heroID;
            mCore.CallRpc((ushort) ERPCFunctionID.EMT_RFID_CampWarReviveHero, arg);
        }

        public CampBossHeroInfo GetCampBossHeroInfo()
        {
            return mCore.Account.m_oAccountInfo.m_oAccountMainData.m_oCampBossHeroList;
        }

        
        /// <summary>
        /// Builds a map from hero ID to current HP over max HP, ordered by hero ID. For example, HP
        /// 300 with max 1200 gives 0.25.
        /// </summary>
        public SortedDictionary<uint, float> GetCurrentHeroHPRate()
        {
            var heroinfo = GetCampBossHeroInfo();
            SortedDictionary<uint, float> heroHpRateList = new SortedDictionary<uint, float>();
            foreach (var pair in heroinfo.m_oHP)
            {
                // Zero HP gives 0 without needing a max-HP entry.
                if (pair.Value == 0)
                {
                    heroHpRateList.Add(pair.Key, 0.0f);
                    continue;
                }
                
                uint maxHP = 1;
                // A hero with HP but no max-HP entry is left out here, so the second loop can
                // still add it at 1.0.
                if (heroinfo.m_oMaxHP.TryGetValue(pair.Key, out maxHP))
                {
                    heroHpRateList.Add(pair.Key, (float)pair.Value / (float)maxHP);
                }
            }

            // Any account hero with no camp-war HP record counts as full health (1.0).
            foreach (var pair in mCore.Account.AccountInfo.m_oAccountSummary.m_oHeroList)
            {
                if (!heroHpRateList.ContainsKey(pair.Key))
                {
                    heroHpRateList.Add(pair.Key, 1.0f);
                }
            }

            return heroHpRateList;
        }
    }
}
