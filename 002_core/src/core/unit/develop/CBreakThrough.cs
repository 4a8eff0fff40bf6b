/*
 * Reads and requests a hero's breakthrough progress, tracked as a current layer and a hole within
 * it, against per-hero breakthrough configuration. An instance holds the core passed to its
 * constructor. GetHolesCfg filters configured holes by layer and feeds both the completed-layer
 * count and the single-hole lookup. GetNextHoleCfg and GetBreakThroughAttr walk the hole list in
 * its stored order up to or past the hero's position. Two request methods send breakthrough and
 * layer-award RPCs without reporting the outcome, and a static AddBuff applies the configured
 * breakthrough buff to the hero's battle unit.
 */
using System;
using System.Collections.Generic;
using GameCore;
using core.buff;

namespace core.unit.develop
{
    public class CBreakThrough
    {
        private CCore m_poCore;
        public CBreakThrough(CCore poCore)
        {
            m_poCore = poCore;
        }

        //获取英雄突破等级
        public int GetBreakThroughCount(uint dwHeroID)
        {
            HeroInfo info = m_poCore.GetAccount().GetSingleHero(dwHeroID);
            if (info != null)
            {
                return GetBreakThroughCount3(dwHeroID, info.m_oBreakThoughInfo);
            }

            // A hero the account does not have counts as 0 completed layers.
            return 0;
        }

        //获取英雄突破等级
        public int GetBreakThroughCount2(HeroInfo heroInfo)
        {
            return GetBreakThroughCount3( heroInfo.m_dwTemplateID, heroInfo.m_oBreakThoughInfo);
        }

        /// <summary>
        /// Counts fully completed layers. The current layer counts only when its hole counter
        /// equals the number of holes configured for it. Example: on layer 3 with 4 configured
        /// holes, m_btHole 4 gives 3 and m_btHole 2 gives 2. A hero with no configuration gives 0.
        /// </summary>
        public int GetBreakThroughCount3(uint heroID, BreakThoughInfo info)
        {
            byte btLayer = info.m_btLayer;//当前层
            List<HoleCfg> holes = GetHolesCfg(heroID, btLayer);
            if (holes != null)
            {
                // If the layer has no configured holes, the list count is 0, so a hole counter of
                // 0 matches and the layer itself is returned.
                if (info.m_btHole == holes.Count)
                {
                    return btLayer;
                }
                else
                {
                    return btLayer - 1;
                }
            }

            return 0;
        }

        //获取英雄突破信息
        public BreakThoughInfo GetHeroBreakThroughInfo(uint dwHeroID)
        {
            HeroInfo info = m_poCore.GetAccount().GetSingleHero(dwHeroID);
            if (info != null)
            {
                return info.m_oBreakThoughInfo;
            }

            return null;
        }

        //获取英雄突破配置
        public List<HoleCfg> GetHolesCfg(uint dwHeroID, byte layerID)
        {
            BreakThroughCfg cfg = m_poCore.TableMgr.BreakThroughTable.GetBreakThroughCfg(dwHeroID);
            if (cfg == null)
            {
                return null;
            }

            // A new list is built on each call. It is empty rather than null when the
            // configuration exists but has no hole on that layer.
            List<HoleCfg> holes = new List<HoleCfg>();
            foreach (HoleCfg hole in cfg.m_oHoles)
            {
                if (hole.m_btLayer == layerID)
                {
                    holes.Add(hole);
                }
            }

            return holes;
        }

        public HoleCfg GetHoleCfg(uint dwHeroID, byte layerID, byte holeID)
        {
            List<HoleCfg> holes = GetHolesCfg(dwHeroID, layerID);
            if (holes == null)
            {
                return null;
            }
            foreach (HoleCfg hole in holes)
            {
                if (hole.m_btHole == holeID)
                {
                    return hole;
                }
            }

            return null;
        }

        //获取下一个可突破的孔
        public HoleCfg GetNextHoleCfg(uint dwHeroID, byte btLayer, byte btHole)
        {
            HoleCfg next = null;
            BreakThroughCfg cfg = m_poCore.TableMgr.BreakThroughTable.GetBreakThroughCfg(dwHeroID);
            if (cfg == null)
            {
                return null;
            }

            foreach (HoleCfg hole in cfg.m_oHoles)
            {
                // Takes the first hole after (btLayer, btHole) in list order, so it is the next
                // hole only when m_oHoles is ordered by layer, then by hole. Null means no
                // configuration or no later hole.
                if (hole.m_btLayer > btLayer || (hole.m_btLayer == btLayer && hole.m_btHole > btHole))
                {
                    next = hole;
                    break;
                }
            }

            return next;
        }

        //请求英雄突破
        public void ReqBreakThrough(uint dwHeroID, EBreakThroughType eType)
        {
            // The CallRpc result is discarded, so callers cannot tell whether the request was
            // sent.
            BreakThoughArg rpc = (BreakThoughArg)m_poCore.GetSendProtocolTemplate((uint)eGameMessageType.EGMT_BREAKTHOUGH_ARG);
            rpc.m_dwHeroID = dwHeroID;
            rpc.m_eType = eType;
            m_poCore.CallRpc((uint)eGameMessageType.EGMT_BREAKTHOUGH_ARG, rpc, false);
        }

        //请求领取单层奖励
        public void ReqAwardLayer(uint dwHeroID, byte btLayer)
        {
            // The layer to claim is sent as given, and as in ReqBreakThrough the send result is
            // ignored.
            GetAwardArg rpc = (GetAwardArg)m_poCore.GetSendProtocolTemplate((uint)eGameMessageType.EGMT_GET_AWARD_ARG);
            rpc.m_dwHeroID = dwHeroID;
            rpc.m_btLayer = btLayer;
            m_poCore.CallRpc((uint)eGameMessageType.EGMT_GET_AWARD_ARG, rpc, false);
        }

        //获取突破属性
        public void GetBreakThroughAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict)
        {
            BreakThoughInfo info = oHeroInfo.m_oBreakThoughInfo;//从网络传回信息

            BreakThroughCfg cfg = m_poCore.TableMgr.BreakThroughTable.GetBreakThroughCfg(oHeroInfo.m_dwTemplateID);
            if (cfg == null)
            {
                return;
            }

            // Adds the attributes of every hole from the start of the list up to and including the
            // hero's current (layer, hole), stopping at the first hole past it. This also relies
            // on layer-then-hole ordering. Example: at layer 1 hole 2, holes 1-1 and 1-2
            // contribute and hole 1-3 ends the loop.
            foreach (HoleCfg hole in cfg.m_oHoles)//突破配置
            {
                if (hole.m_btLayer > info.m_btLayer || (hole.m_btLayer == info.m_btLayer && hole.m_btHole > info.m_btHole))
                {
                    return;
                }

                AttributePackage.AttrCfg attrCfg = m_poCore.AttributePackage.GetAttributePackage(hole.m_dwAttrPacketID);
                if (attrCfg != null)
                {
                    foreach (AttributePackage.SAttrPair pair in attrCfg.baseAttrs)
                    {
                        // Values are added to whatever the caller's dictionary already holds, so
                        // one dictionary can collect attributes from several sources. Each value
                        // is cast to uint.
                        if (oAttrDict.ContainsKey(pair.type))
                        {
                            oAttrDict[pair.type] += (uint)pair.value;
                        }
                        else
                        {
                            oAttrDict.Add(pair.type, (uint)pair.value);
                        }
                    }
                }
            }
        }

        //获取突破属性,对外使用
        public Dictionary<EAttribute, uint> GetBreakThroughAttr(HeroInfo oHeroInfo)
        {
            // Starts from an empty dictionary, so the result holds only breakthrough attributes.
            Dictionary<EAttribute, uint> oAttrDict = new Dictionary<EAttribute, uint>();

            GetBreakThroughAttr(oHeroInfo, oAttrDict);

            return oAttrDict;
        }

        public static bool AddBuff(uint heroID)
        {
            CCore core = CSingletonCore.Instance().Core;
            HeroInfo info = core.Account.GetSingleHero(heroID);
            if (info == null)
            {
                return false;
            }
            // A buff level of 0 means there is nothing to add. That counts as success without
            // needing a battle unit or buff configuration.
            if (info.m_oBreakThoughInfo.m_wBuffLevel == 0)
            {
                return true;
            }

            CUnit hero = core.Account.GetBattleHeroUnit(heroID);
            if (hero == null)
            {
                return false;
            }
            BuffList list = hero.GetComponent(EUnitComponentType.BuffList) as BuffList;
            if (list == null)
            {
                return false;
            }
            BreakThroughCfg cfg = core.TableMgr.BreakThroughTable.GetBreakThroughCfg(heroID);
            if (cfg == null)
            {
                return false;
            }
            if (cfg.m_wBuffID == 0)
            {
                return false;
            }

            // Passes the configured buff ID, the hero's stored buff level, the hero's own UnitID
            // and EBuffSource.Other. Every earlier failure returns false before this call.
            list.AddBuff(cfg.m_wBuffID, info.m_oBreakThoughInfo.m_wBuffLevel, hero.UnitID, EBuffSource.Other, 0);

            return true;
        }
    }
}
