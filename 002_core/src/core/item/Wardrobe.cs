/*
 * Static helpers for a hero's fashions: looking up owned fashions, wearing and removing them,
 * requesting a star-up, computing their attributes and listing a hero's fashions. Each action
 * first maps a fashion ID to its config, then to the owning hero through the config's hero ID. It
 * then works on that hero's wardrobe dictionary and worn-fashion field. Requests go out through
 * protocol templates 1006 and 1007 or RPC 1008, and PutOn and TakeOff update local state only when
 * sending succeeds. Attribute lists and the hero-to-fashion grouping are cached in static
 * dictionaries shared by all callers.
 */
using System;
using System.Collections.Generic;
using GameCore;

namespace core.item
{
    public class Wardrobe
    {
        /// <summary>
        /// Entries are never removed, so a list, once built, is reused for the rest of the run.
        /// </summary>
        static Dictionary<ulong, List<EffectItem>> cache = new Dictionary<ulong, List<EffectItem>>();

        /// <summary>
        /// Built lazily on the first GetHeroAllFashionCfg call and not rebuilt afterwards.
        /// </summary>
        public static Dictionary<uint, List<FashionCfg>> HeroID2FashionDic;

        /// <summary>
        /// Returns null if the fashion has no config, its hero is not found, or the hero does not
        /// own it.
        /// </summary>
        public static FashionInfo GetFashionInfo(uint fashionID)
        {
            var core = GameCore.CSingletonCore.Instance().Core;
            var cfg = core.TableMgr.FashionTable.GetFashionCfg(fashionID);
            if(null == cfg)
            {
                return null;
            }
            var hero = core.Account.GetSingleHero(cfg.m_dwHeroID);
            if(null == hero)
            {
                return null;
            }

            FashionInfo fi = null;
            if(hero.m_oWardrobe.TryGetValue(fashionID, out fi))
            {
                return fi;
            }

            return null;
        }

        public static void AddNewFashionInfo(uint fashionID)
        {
            var core = GameCore.CSingletonCore.Instance().Core;
            var cfg = core.TableMgr.FashionTable.GetFashionCfg(fashionID);
            if(null == cfg)
            {
                return;
            }
            var hero = core.Account.GetSingleHero(cfg.m_dwHeroID);
            if(null == hero)
            {
                return;
            }

            FashionInfo fi = new FashionInfo();
            fi.m_dwID = fashionID;
            // A newly gained fashion starts at star 1; Dictionary.Add throws if the hero already
            // holds this fashion ID.
            fi.m_wStarCount = 1;

            hero.m_oWardrobe.Add(fashionID, fi);
        }



        public static Boolean PutOn(uint fashionID)
        {
            var core = GameCore.CSingletonCore.Instance().Core;
            var cfg = core.TableMgr.FashionTable.GetFashionCfg(fashionID);
            if(null == cfg)
            {
                return false;
            }
            var hero = core.Account.GetSingleHero(cfg.m_dwHeroID);
            if(null == hero)
            {
                return false;
            }

            // Already wearing it counts as success, and nothing is sent.
            if(fashionID == hero.m_dwFashionID)
            {
                return true;
            }

            var args = core.GetSendProtocolTemplate(1006u) as PtcC2GReq_PutOnFashion;
            args.m_dwFashionID = fashionID;

            // hero.m_dwFashionID changes only if the send succeeds, so a failed send leaves the
            // worn fashion as it was.
            if(core.SendProtocol(args, false))
            {
                hero.m_dwFashionID = fashionID;
                return true;
            }

            return false;
        }

        public static Boolean TakeOff(uint fashionID)
        {
            var core = GameCore.CSingletonCore.Instance().Core;
            var cfg = core.TableMgr.FashionTable.GetFashionCfg(fashionID);
            if(null == cfg)
            {
                return false;
            }
            var hero = core.Account.GetSingleHero(cfg.m_dwHeroID);
            if(null == hero)
            {
                return false;
            }

            // The test is whether the hero wears anything, not whether fashionID is the worn one;
            // with nothing worn it succeeds without a request.
            if(hero.m_dwFashionID == 0)
            {
                return true;
            }

            var args = core.GetSendProtocolTemplate(1007u) as PtcC2GReq_TakeOffFashion;
            args.m_dwFashionID = fashionID;

            if(core.SendProtocol(args, false))
            {
                hero.m_dwFashionID = 0;
                return true;
            }

            return false;
        }

        public static Boolean Compound(uint fashionID)
        {
            var core = GameCore.CSingletonCore.Instance().Core;
            var fi = GetFashionInfo(fashionID);
            // The target is the star after the current one, or star 1 for a fashion not owned yet.
            ushort star = 1;
            if(null != fi)
            {
                star = (ushort)(fi.m_wStarCount + 1);
            }
            var compound = core.FashionCompoundTable.GetCompound(fashionID, star);
            // A missing cost entry for the target star, as at the top star, ends here without a
            // request.
            if(null == compound)
            {
                return false;
            }

            var arg = core.GetSendProtocolTemplate(1008u) as FashionIDArg;
            arg.m_dwFashionID = fashionID;

            // Only the request is sent here. The result is CallRpc's, and this method changes no
            // local star count.
            return core.CallRpc(1008u, arg, false);
        }

        public static List<EffectItem> GetAttr(uint fashionID, ushort star)
        {
            // The fashion ID fills the upper 32 bits and the star the lower ones, so fashion 5 at
            // star 3 gives 0x0000000500000003.
            ulong key = (ulong)fashionID << 32 | star;
            List<EffectItem> list;
            if(cache.TryGetValue(key, out list))
            {
                // The cached list is shared, so changes one caller makes show up in later calls.
                return list;
            }

            list = new List<EffectItem>();

            var core = GameCore.CSingletonCore.Instance().Core;
            var sCfg = core.TableMgr.FashionTable.GetFashionCfg(fashionID);
            if(null == sCfg)
            {
                // Lists for missing configs are returned empty and are not cached, so they are
                // rebuilt on each call.
                return list;
            }
            var cfg = core.AttributePackage.GetAttributePackage(sCfg.m_wAttributePackageID);
            if(null == cfg)
            {
                return list;
            }

            // Base values are copied as they are, independent of star.
            for(int i=0; i<cfg.baseAttrs.Count; ++i)
            {
                var attr = new GameCore.EffectItem();
                attr.nAttrType = cfg.baseAttrs[i].type;
                attr.dwEffectValue = (uint)cfg.baseAttrs[i].value;

                list.Add(attr);
            }

            EffectItem a;
            for(int i=0; i<cfg.growthAttrs.Count; ++i)
            {
                // Growth is scaled by star and added to the entry of the same type, or to a new
                // entry. Base 100 and growth 10 at star 3 give 130.
                a = list.Find(ei => ei.nAttrType == cfg.growthAttrs[i].type);
                if(null == a)
                {
                    a = new EffectItem();
                    list.Add(a);
                }
                a.nAttrType = cfg.growthAttrs[i].type;
                a.dwEffectValue += (uint)(cfg.growthAttrs[i].value * star);
            }

            cache.Add(key, list);

            return list;
        }

        public static List<FashionCfg> GetHeroAllFashionCfg(uint heroID, Boolean sorted)
        {
            var c = GameCore.CSingletonCore.Instance().Core;

            // Every fashion config is grouped once by its hero ID; configs added to the table
            // later are not picked up.
            if(null == HeroID2FashionDic)
            {
                HeroID2FashionDic = new Dictionary<uint, List<FashionCfg>>();

                var cfgDic = c.TableMgr.FashionTable.GetAllFashionCfg();
                foreach(var i in cfgDic)
                {
                    if(HeroID2FashionDic.ContainsKey(i.Value.m_dwHeroID))
                        HeroID2FashionDic[i.Value.m_dwHeroID].Add(i.Value);
                    else
                        HeroID2FashionDic.Add(i.Value.m_dwHeroID, new List<FashionCfg> { i.Value });
                }
            }

            List<FashionCfg> cfgList;
            if(!HeroID2FashionDic.TryGetValue(heroID, out cfgList))
            {
                // An unknown hero gets a fresh empty list that is not stored in the dictionary.
                return new List<FashionCfg>();
            }

            if(!sorted)
                return cfgList;

            List<FashionCfg> sortedCfgList = new List<FashionCfg>();
            foreach(var cfg in cfgList)
            {
                // Each fashion the account holds as an item is inserted at index 0, so owned ones
                // come first in reverse order. A owned, B not and C owned give C, A, B.
                if(c.Account.ItemBag.GetItemCount(cfg.m_dwFashionID) > 0)
                    sortedCfgList.Insert(0, cfg);
                else
                    sortedCfgList.Add(cfg);
            }

            return sortedCfgList;
        }

        public static Boolean CanFashionNotice(uint heroID)
        {
            var core = GameCore.CSingletonCore.Instance().Core;

            var walk = GetHeroAllFashionCfg(heroID, false);

            foreach(var cfg in walk)
            {
                FashionInfo info = GetFashionInfo(cfg.m_dwFashionID);
                // An unowned fashion counts as star 0, so its next step is star 1.
                ushort star = null == info ? (ushort)0 : info.m_wStarCount;
                var compound = core.FashionCompoundTable.GetCompound(cfg.m_dwFashionID, (ushort)(star+1));
                if(null == compound)
                    continue;
                // A fashion is skipped if it has no next star or the account's gold is short of
                // the cost.
                if(core.Account.GetGold() < (ulong)compound.gold)
                    continue;
                Boolean ok = true;
                // Every required item must be held in at least its delta amount; with no items,
                // gold alone decides.
                foreach(var item in compound.compoundItems)
                {
                    if(core.Account.ItemBag.GetItemCount(item.m_dwItemID) < item.m_wItemDelta)
                    {
                        ok = false;
                        break;
                    }
                }
                // The first fashion that can be upgraded returns true; false means none of the
                // hero's fashions can.
                if(ok)
                    return true;
            }

            return false;
        }
    }
}
