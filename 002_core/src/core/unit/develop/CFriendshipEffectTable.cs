/*
 * Loads a tab-separated attribute table into a map from friendship ID to a list of attribute sets
 * indexed by quality, then answers lookups on it. Init first turns the header into a template of
 * column indexes, separating base attributes from growth attributes marked with an EATTRIBUTE::
 * prefix. It then reads each row's values through that template into the AttrCfg for the row's
 * friendship ID and quality. The queries return the raw list, one quality's set, or a per-level
 * total. GetFriendshipEffectByFriend maps a hero and partner to their friendship ID through the
 * friendship table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;
using GameCore;
using core;

namespace core.unit.develop
{
    public class CFriendshipEffectTable
    {
        public class SAttrPair
        {
            public EAttribute type;
            public int value;
        };

        public class AttrCfg
        {
            public List<SAttrPair> baseAttrs = new List<SAttrPair>();
            public List<SAttrPair> growthAttrs = new List<SAttrPair>();
        }

        /// <summary>
        /// For each friendship ID, a list indexed by quality. Entries for qualities that no row
        /// named stay as empty AttrCfg objects.
        /// </summary>
        private Dictionary<ushort, List<AttrCfg>> attrMap = new Dictionary<ushort, List<AttrCfg>>();

        public bool Init(string filename)
        {
            string strFile = GameCore.CSingletonCore.Instance().Core.ReadFile(filename);

            // An empty or unreadable file fails before any parsing.
            if (strFile == null || strFile == "")
            {
                CLogProcessor.Instance().LOG_CRI("Open file '{0}' fail", filename);
                return false;
            }

            TxtTabFile table = new TxtTabFile(false);
            if (!table.LoadContent(strFile))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", filename);
                return false;
            }

            int errorCount = 0;

            AttrCfg attrTemplate = new AttrCfg();

            string strPrefix = "EATTRIBUTE::";
            // Header pass: each title's Value is stored in SAttrPair.value as a column index for
            // the row pass, not as an attribute value. The prefix match ignores case because the
            // title is upper-cased first.
            foreach (var title in table.Header)
            {
                string strAttrName = title.Key;
                bool bBaseAttr = true;

                if (strAttrName.ToUpper().StartsWith(strPrefix))
                {
                    strAttrName = strAttrName.Substring(strPrefix.Length);
                    bBaseAttr = false;
                }

                try
                {
                    EAttribute eAttr = (EAttribute)Enum.Parse(typeof(EAttribute), strAttrName, true);

                    SAttrPair pair = new SAttrPair();

                    pair.type = eAttr;
                    pair.value = title.Value;
                    if (bBaseAttr)
                    {
                        attrTemplate.baseAttrs.Add(pair);
                    }
                    else
                    {
                        attrTemplate.growthAttrs.Add(pair);
                    }
                }
                catch (ArgumentException)
                {
                    // Titles that do not parse as an EAttribute are skipped silently. Only unknown
                    // names beginning with ATTR_ count as errors.
                    if (strAttrName.ToUpper().StartsWith("ATTR_"))
                    {
                        CLogProcessor.Instance().LOG_CRI("Unknown attribute name '{0}'", strAttrName);
                        ++errorCount;
                    }
                }
            }

            ushort friendshipID = 0;

            for (int i = 0; i < table.GetRowCount(); ++i)
            {
                // The previous row's friendshipID is passed as the default, so a row whose
                // FriendshipID cell cannot be read keeps the previous row's ID. An ID of 0 is
                // logged and counted as an error.
                table.GetValue(i, "FriendshipID", friendshipID, out friendshipID);

                if (friendshipID == 0)
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid FriendshipID {0} at line {1}", friendshipID, i + 3);
                    ++errorCount;
                }

                List<AttrCfg> friendshipEffects = null;
                if (!attrMap.TryGetValue(friendshipID, out friendshipEffects))
                {
                    friendshipEffects = new List<AttrCfg>();
                    attrMap[friendshipID] = friendshipEffects;
                }

                ushort nQuality = 0;
                // Quality must be readable and below QUALITY_END; otherwise an error is counted.
                if (!table.GetValue(i, "Quality", (ushort)0, out nQuality) || nQuality >= (ushort)EQuality.QUALITY_END)
                {
                    CLogProcessor.Instance().LOG_CRI("Quality Level {0} at line {1}", nQuality, i + 3);
                    ++errorCount;
                }
                // Pads the list so that index nQuality exists. Example: the first row for an ID
                // with quality 3 adds four empty sets and fills index 3; a later quality 1 row
                // reuses index 1 without adding any.
                for (int j = friendshipEffects.Count; j < nQuality + 1; j++)
                {
                    friendshipEffects.Add(new AttrCfg());
                }

                Action<List<SAttrPair>, List<SAttrPair>> func = null;
                AttrCfg effect = friendshipEffects[nQuality];

                // The delegate captures the row index i and errorCount. For each template column
                // it reads row i and appends a new pair with that value, so rows that repeat an ID
                // and quality add to the same lists.
                func = delegate(List<SAttrPair> cfg, List<SAttrPair> container)
                {
                    for (int j = 0; j < cfg.Count; j++)
                    {
                        int value = 0;
                        if (!table.FastGetValue(i, cfg[j].value, 0, out value))
                        {
                            CLogProcessor.Instance().LOG_CRI("Invalid attribute value {0} at line {1}, column {2}",
                                value, i + 3, cfg[j].value);
                            ++errorCount;
                        }
                        SAttrPair attrPair = new SAttrPair();
                        attrPair.type = cfg[j].type;
                        attrPair.value = value;
                        container.Add(attrPair);
                    }
                };
                func(attrTemplate.baseAttrs, effect.baseAttrs);
                func(attrTemplate.growthAttrs, effect.growthAttrs);
            }

            if (errorCount > 0)
            {
                CLogProcessor.Instance().LOG_CRI("Loading file '{0}' fail, {1} errors", filename, errorCount);
            }

            // Rows read despite errors stay in attrMap. Only the return value reports whether any
            // error was counted.
            return (errorCount == 0);
        }

        /// <summary>
        /// 缘分属性查询接口
        /// </summary>
        /// <param name="friendshipID">缘分ID</param>
        /// <returns>缘分属性列表</returns>
        public List<AttrCfg> GetFriendshipEffectAttr(ushort friendshipID)
        {
            List<AttrCfg> lst = null;
            attrMap.TryGetValue(friendshipID, out lst);
            return lst;
        }

        /// <summary>
        /// 缘分属性查询接口
        /// </summary>
        public AttrCfg GetFriendshipEffectAttr(ushort friendshipID, ushort quality)
        {
            List<AttrCfg> lst = GetFriendshipEffectAttr(friendshipID);
            // Quality is a list index, so a quality that no row padded up to gives null.
            if (lst != null && lst.Count > quality)
            {
                return lst[quality];
            }
            return null;
        }

        public Dictionary<EAttribute, uint> GetFriendshipEffectAttr(ushort friendshipID, ushort quality, ushort level)
        {
            Dictionary<EAttribute, uint> attrDict = new Dictionary<EAttribute, uint>();
            AttrCfg lst = GetFriendshipEffectAttr(friendshipID, quality);
            if (lst != null)
            {
                for (int i = 0; i < lst.baseAttrs.Count; i++)
                {
                    // Base values are assigned, not added, so a type repeated in the base list
                    // keeps its last value.
                    attrDict[lst.baseAttrs[i].type] = (uint)lst.baseAttrs[i].value;
                }
                for (int i = 0; i < lst.growthAttrs.Count; i++)
                {
                    // A growth type with no base entry starts from 0.
                    uint baseValue = 0;
                    attrDict.TryGetValue(lst.growthAttrs[i].type, out baseValue);
                    // Growth scales linearly with level. Example: for one type, base 100 and
                    // growth 10 at level 3 give 130; at level 0 only the base value remains.
                    attrDict[lst.growthAttrs[i].type] = baseValue + (uint)(lst.growthAttrs[i].value * level);
                }
            }

            return attrDict;
        }

        public List<AttrCfg> GetFriendshipEffectByFriend(uint heroID, uint friendID)
        {
            FriendshipCfg friendshipCfg = GameCore.CSingletonCore.Instance().Core.TableMgr.FriendshipTable.GetFriendshipCfg(heroID);
            if (friendshipCfg != null)
            {
                // Takes the first entry for friendID in the hero's friendship configuration and
                // looks up that entry's friendship ID. No configuration or no matching entry gives
                // null.
                FriendshipsCfg cfg = friendshipCfg.m_oFriendships.FirstOrDefault(f => f.m_dwFriendID == friendID);
                if (cfg != null)
                {
                    return GetFriendshipEffectAttr(cfg.m_wFriendshipID);
                }
            }
            return null;
        }
    }
}
