/*
 * Static helpers for the summon-boss feature, plus a request for the maximum military level. Most
 * senders take the core from the CSingletonCore singleton, fetch the outgoing template registered
 * for an EProtocolType, fill in its fields, and send it. Some use SendProtocol for one-way
 * messages, and others use CallRpc, which also passes the type id. EnterSummonBossMap builds a new
 * protocol object instead of using a template. The rest work only on local data: they wrap a
 * single item as a drop config, copy a hero-id set into a list, and merge two battle drop results.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    internal class MongoliaWarProcessor
    {
        /// <summary>
        /// Builds a drop config with exactly one item entry. The count goes only into
        /// m_wItemNumRand1, and every other DropItemConf field keeps its default.
        /// </summary>
        public static DropConf GetDropConf(uint itemid, ushort itemCount)
        {
            DropConf conf = new DropConf();
            DropItemConf diconf = new DropItemConf();
            diconf.m_dwItemID = itemid;
            diconf.m_wItemNumRand1 = itemCount;
            conf.m_oVecDropsItem.Add(diconf);
            return conf;
        }

        /// <summary>
        /// Sends the RPC template as is, without setting any field.
        /// </summary>
        public static void GetMaxMilitaryLevel()
        {
            CCore core = CSingletonCore.Instance().Core;
            // An explicit cast, so it throws if the template registered for this type id is of a
            // different class. The same holds for every template cast below.
            GetMaxMilitaryLevelArg arg = (GetMaxMilitaryLevelArg)core.GetSendProtocolTemplate((uint)EProtocolType.GetMaxMilitaryLevel);
            core.CallRpc((uint)EProtocolType.GetMaxMilitaryLevel, arg, false);
        }

        // 领取大战排名额外奖励
        public static void TakeSummonBossExtraReward()
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2GReq_TakeSummonBossExtraReward send = (PtcC2GReq_TakeSummonBossExtraReward)core.GetSendProtocolTemplate((int)EProtocolType.TakeSummonBossExtraReward);
            core.SendProtocol(send, false);
        }

        public static void GetMyInvite()
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2MReq_GetMyInvite send = (PtcC2MReq_GetMyInvite)core.GetSendProtocolTemplate((int)EProtocolType.GetMyInvite);
            core.SendProtocol(send, false);
        }

        public static void GetMySummonBoss(bool IsHistory)
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2GReq_GetMySummonBoss send = (PtcC2GReq_GetMySummonBoss)core.GetSendProtocolTemplate((int)EProtocolType.GetMySummonBoss);
            // Passes the caller's history flag unchanged.
            send.m_bIsHistory = IsHistory;
            core.SendProtocol(send, false);
        }

        public static void ReadSummonBossInvite(ulong missionID)
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2MReq_ReadSummonBossInvite send = (PtcC2MReq_ReadSummonBossInvite)core.GetSendProtocolTemplate((int)EProtocolType.ReadSummonBossInvite);
            // Only the mission id is set; every other template field keeps whatever the template
            // already holds.
            send.m_qwMissionID = missionID;
            core.SendProtocol(send, false);
        }

        public static void TakeEnterSummonBossReward(ulong missionID)
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2GReq_TakeEnterSummonBossReward send = (PtcC2GReq_TakeEnterSummonBossReward)core.GetSendProtocolTemplate((int)EProtocolType.TakeEnterSummonBossReward);
            send.m_qwMissionID = missionID;
            core.SendProtocol(send, false);
        }

        public static void TakeStartSummonBossReward(ulong missionID)
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2GReq_TakeStartSummonBossReward send = (PtcC2GReq_TakeStartSummonBossReward)core.GetSendProtocolTemplate((int)EProtocolType.TakeStartSummonBossReward);
            send.m_qwMissionID = missionID;
            core.SendProtocol(send, false);
        }

        public static void StartSummonBossMap(ESummonBossDifficulty Dif)
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2GReq_StartSummonBossMap send = (PtcC2GReq_StartSummonBossMap)core.GetSendProtocolTemplate((int)EProtocolType.StartSummonBossMap);
            send.m_eDifficulty = Dif;
            core.SendProtocol(send, false);
        }

        public static void EnterSummonBossMap(ulong missionID, List<uint> HeroID)
        {
            CCore core = CSingletonCore.Instance().Core;
            // Unlike the other senders, it starts from a fresh object, so no preset template field
            // values are carried into this message.
            PtcC2GReq_EnterSummonBossMap send = new PtcC2GReq_EnterSummonBossMap();
            send.m_qwMissionID = missionID;
            send.m_oHeroID = HeroID;
            core.SendProtocol(send, false);
        }

        public static void GetSummonBossRecommend()
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2MReq_GetSummonBossRecommend send = (PtcC2MReq_GetSummonBossRecommend)core.GetSendProtocolTemplate((int)EProtocolType.GetSummonBossRecommend);
            core.SendProtocol(send, false);
        }

        public static void ShowSummonBossNew()
        {
            CCore core = CSingletonCore.Instance().Core;
            PtcC2GReq_ShowSummonBossNew send = (PtcC2GReq_ShowSummonBossNew)core.GetSendProtocolTemplate((int)EProtocolType.ShowSummonBossNew);
            core.SendProtocol(send, false);
        }

        /// <summary>
        /// Copies the set into a new list in the set's enumeration order. An empty set gives an
        /// empty list, and later changes to the list leave the set untouched.
        /// </summary>
        public static List<uint> GetUnavaliableHeroList(OBBENOR.SortedSet<uint> m_oUsedHeroID)
        {
            var data = m_oUsedHeroID.GetEnumerator();
            List<uint> IDList = new List<uint>();
            while (data.MoveNext())
            {
                IDList.Add(data.Current);
            }
            return IDList;
        }

        public static void GetSummonBossDamage(ulong MissionID)
        {
            CCore core = CSingletonCore.Instance().Core;
            GetSummonBossDamageArg arg = (GetSummonBossDamageArg)core.GetSendProtocolTemplate((uint)EProtocolType.GetSummonBossDamage);
            arg.m_qwMissionID = MissionID;
            core.CallRpc((uint)EProtocolType.GetSummonBossDamage, arg, false);
        }

        public static void BuySummonBossEnterCount(ushort count)
        {
            CCore core = CSingletonCore.Instance().Core;
            BuySummonBossEnterCountArg arg = (BuySummonBossEnterCountArg)core.GetSendProtocolTemplate((uint)EProtocolType.BuySummonBossEnterCount);
            // The count is sent as a ushort, so callers cannot request more than 65535.
            arg.m_wCount = count;
            core.CallRpc((uint)EProtocolType.BuySummonBossEnterCount, arg, false);
        }

        public static void BuySummonBossStartCount(ushort count)
        {
            CCore core = CSingletonCore.Instance().Core;
            BuySummonBossStartCountArg arg = (BuySummonBossStartCountArg)core.GetSendProtocolTemplate((uint)EProtocolType.BuySummonBossStartCount);
            arg.m_wCount = count;
            core.CallRpc((uint)EProtocolType.BuySummonBossStartCount, arg, false);
        }

        /// <summary>
        /// Merges two drop results. If both are null it returns null. If only one is null, it
        /// returns the other object itself, not a copy, so changes to the result also change that
        /// input.
        /// </summary>
        public static BattleDropInfo GetCombinedBattleDropInfo(BattleDropInfo conf0, BattleDropInfo conf1)
        {
            if (conf0 == null)
            {
                if (conf1 != null) return conf1;
                else return null;
            }
            if (conf1 == null) return conf0;

            BattleDropInfo result = new BattleDropInfo();
            result.m_nGold = conf0.m_nGold + conf1.m_nGold;
            // The two ushort values are added as int, and Convert.ToUInt16 throws
            // OverflowException when the total exceeds 65535. For example, 40000 + 30000 = 70000
            // throws.
            result.m_wYuanBao = Convert.ToUInt16(conf0.m_wYuanBao + conf1.m_wYuanBao);
            result.m_dwTili = conf0.m_dwTili + conf1.m_dwTili;
            result.m_oItems = new List<ItemChangeInfo>();
            // Items from conf0 come first, then items from conf1. The same item objects are added
            // to the result, and both inputs must have a non-null m_oItems.
            for (int i = 0; i < conf0.m_oItems.Count; i++)
                result.m_oItems.Add(conf0.m_oItems[i]);
            for (int i = 0; i < conf1.m_oItems.Count; i++)
                result.m_oItems.Add(conf1.m_oItems[i]);
            return result;
        }
    }
}
