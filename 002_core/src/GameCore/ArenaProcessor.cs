/*
 * Validates a hero team, then sends the client into the arena map or into FuChouMapID, and reports
 * the result of either fight back to the server. CanStartArena is the shared gate. StartArena and
 * StartRevenge both call it first and return false without entering a scene when it fails. Each
 * start builds an EnterSceneInfo with the hero IDs plus either a rank or an enemy account ID, then
 * hands it to CCore.EnterScene. Each finish method sends one protocol carrying the win/lose flag.
 */
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    public class ArenaProcessor
    {
        private CCore m_pCore;
        public ushort ArenaMapID = 8888;
        public ushort FuChouMapID = 59;

        public ArenaProcessor(CCore pCore)
        {
            m_pCore = pCore;
            // The 8888 initializer is only a default: the constructor replaces it with the arena
            // map from global config entry 1, so that entry must exist when the processor is
            // built.
            ArenaMapID = pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wArenaFightMap;
        }

        public bool CanStartArena(List<uint> heroTeam)
        {
            if (heroTeam == null)
            {
                return false;
            }

            // A team needs between 1 and 4 heroes, and every hero ID must belong to the current
            // account.
            if (heroTeam.Count > 4 || heroTeam.Count < 1)
            {
                return false;
            }

            for (int i = 0; i < heroTeam.Count; ++i)
            {
                if (m_pCore.GetAccount().GetSingleHero(heroTeam[i]) == null)
                {
                    return false;
                }
            }

            MapCfg mapCfg = m_pCore.MapTableMgr.GetMap(ArenaMapID);
            // The configured arena map must exist and be one of the two arena types, offline or
            // real.
            if (mapCfg == null || (mapCfg.MapType != EMapType.EMT_OFFLINE_ARENA && mapCfg.MapType != EMapType.EMT_REAL_ARENA))
            {
                return false;
            }

            return true;
        }

        public bool StartArena(uint dwRank, List<uint> heroTeam)
        {
            if (!CanStartArena(heroTeam))
            {
                return false;
            }

            EnterSceneInfo info = new EnterSceneInfo();
            info.m_oVecHeroID = heroTeam;
            info.m_dwRank = dwRank;

            if (!m_pCore.EnterScene(ArenaMapID, info))
            {
                return false;
            }

            return true;
        }

        public bool StartRevenge(ulong qwEnemyAccountID, List<uint> heroTeam)
        {
            if (!CanStartArena(heroTeam))
            {
                return false;
            }

            // Runs the same team checks as the arena start, then enters FuChouMapID with the enemy
            // account instead of a rank.
            EnterSceneInfo info = new EnterSceneInfo();
            info.m_oVecHeroID = heroTeam;
            info.m_qwEnemyAccountID = qwEnemyAccountID;

            if (!m_pCore.EnterScene(FuChouMapID, info))
            {
                return false;
            }
            return true;
        }

        public bool FinishRevenge(bool bResult)
        {
            PtcC2GReq_FinishRevenge msg = new PtcC2GReq_FinishRevenge();
            msg.m_bResult = bResult;

            if (!m_pCore.SendProtocol(msg, false))
            {
                return false;
            }
            return true;
        }

        public bool FinishArena(bool bResult)
        {
            PtcC2GReq_FinishArena msg = new PtcC2GReq_FinishArena();
            msg.m_bResult = bResult;

            if (!m_pCore.SendProtocol(msg, false))
            {
                return false;
            }

            return true;
        }
    }


}
