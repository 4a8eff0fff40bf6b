/*
 * Builds a per-faction table of friendly and hostile faction IDs from the faction configuration
 * and answers relation queries between two factions. Init must run before GetRelation, because the
 * map is null until then. Init rebuilds the map from scratch and stops at the first duplicate
 * faction ID.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    public class CRelationMgr
    {
        public CRelationMgr(CCore pCore)
        {
            m_pCore = pCore;
        }

        //初始化
        public bool Init()
        {
            FactionConf oFactionConf;

            m_oMapFactionRelation = new SortedDictionary<ushort, CFactionRelationInfo>();

            SortedDictionary<UInt16, FactionConf> oAllFactionConf = m_pCore.TableMgr.FactionTable.GetAllFactionConf();
            foreach (KeyValuePair<UInt16, FactionConf> pairFactionConf in oAllFactionConf)
            {
                oFactionConf = pairFactionConf.Value;
                if (!_AddToFactionRelationMap(oFactionConf))
                {
                    return false;
                }
            }
            return true;
        }

        //添加到阵营关系
        private bool _AddToFactionRelationMap(FactionConf roFactionConf)
        {
            // A duplicate ID makes Init return false, and the factions added before it stay in the
            // map.
            if (m_oMapFactionRelation.ContainsKey(roFactionConf.m_wFactionID))
            {
                CLogProcessor.Instance().LOG_CRI("_AddToFactionRelationMap, faction.txt factionid duplicated \" {0} \"", roFactionConf.m_wFactionID);
                return false;
            }

            CFactionRelationInfo oInfo = new CFactionRelationInfo();

            for (int i = 0; i < roFactionConf.m_oAmicableFactions.Count; i++)
            {
                oInfo.m_oSetAmicableFaction.Add(roFactionConf.m_oAmicableFactions[i]);
            }

            for (int i = 0; i < roFactionConf.m_oOppositeFactions.Count; i++)
            {
                oInfo.m_oSetOppositeFactionID.Add(roFactionConf.m_oOppositeFactions[i]);
            }
            m_oMapFactionRelation.Add(roFactionConf.m_wFactionID, oInfo);

            return true;
        }

        //查询阵营关系
        public EBattleRelation GetRelation(UInt16 wLeftFactionID, UInt16 wRightFactionID)
        {
            // Only the left faction's sets are checked, so the relation is one-directional: A
            // listing B as hostile does not make B hostile to A. An unknown left faction is
            // neutral.
            if (!m_oMapFactionRelation.ContainsKey(wLeftFactionID))
            {
                return EBattleRelation.BATTLE_RELATION_NEUTRAL;
            }

            //友好关系
            if (m_oMapFactionRelation[wLeftFactionID].m_oSetAmicableFaction.Contains(wRightFactionID))
            {
                // Friendly is checked before hostile, so an ID listed in both sets counts as
                // friendly.
                return EBattleRelation.BATTLE_RELATION_AMICABLE;
            }

            //敌对关系
            if (m_oMapFactionRelation[wLeftFactionID].m_oSetOppositeFactionID.Contains(wRightFactionID))
            {
                return EBattleRelation.BATTLE_RELATION_OPPOSITE;
            }

            return EBattleRelation.BATTLE_RELATION_NEUTRAL;
        }

        private CCore m_pCore;

        //阵营关系集合
        SortedDictionary<UInt16, CFactionRelationInfo> m_oMapFactionRelation;
    }
}
