/*
 * Keeps the client-side state for a seven-type, multi-level stage mode and turns player requests
 * into server messages or scene entry. The constructor copies table row 1 of the mode's config and
 * the hero config rows into lookup arrays indexed by type and level. It also copies a snapshot of
 * progress into m_oInfo, and UpdateEnChouInfo later overwrites that snapshot. Callers check rules
 * with CanStartEnChou or GetCanSaoDang and then act through StartEnChou, SaoDang or FinishEnChou.
 * The scene-based getters read the current room scene's controller. The hero-ordering helpers rank
 * the account's heroes by the per-type buff lists filled in the constructor.
 */
using System.Collections.Generic;
using OBBENOR;
using System.Linq;
namespace GameCore
{
    public class EnChouProcessor
    {

        CCore m_pCore;
        /// <summary>
        /// Map ID grid with one row per type (0 to 6) and one column per level. Row r takes config
        /// list r at index level, so m_nMapID[2, 0] holds the first entry of m_oDNMapID.
        /// </summary>
        ushort[,] m_nMapID;
        int m_nLevelCount;
        /// <summary>
        /// Account level each level index requires; GetMaxLevelCanPlay and GetLevelLimit read it.
        /// </summary>
        int[] m_nLevelLimit;
        /// <summary>
        /// Account level that allows sweeping each level without the VIP requirement; see
        /// GetCanSaoDang.
        /// </summary>
        int[] m_nSaoDangLevelLimit;
        /// <summary>
        /// Daily play cap shared by all types, taken from m_nEnChouTimes.
        /// </summary>
        int m_nMaxPlayTimes;
        /// <summary>
        /// Starts at 8 and changes only when StartEnChou enters a scene, after which it holds that
        /// call's type.
        /// </summary>
        public int LastEnChouType
        {
            get
            {
                return m_nLastEnChouType;
            }
        }

        /// <summary>
        /// Nothing in this class derives it; callers set and read it through CurGroup or
        /// GetCurGroup.
        /// </summary>
        int m_nCurGroup;
        public int CurGroup
        {
            get { return m_nCurGroup; }
            set { m_nCurGroup = value; }
        }
        /// <summary>
        /// Per-type template ID lists indexed by the type value of each hero config row, not by row
        /// order; LowBuffHero is filled the same way from m_oLevel2.
        /// </summary>
        public List<uint>[] HighBuffHero;
        public List<uint>[] LowBuffHero;
        public uint[] m_nBossID;
        /// <summary>
        /// Cost per type change, indexed by how many changes were already made; GetChangeTypeCost
        /// clamps the index to the last entry.
        /// </summary>
        List<uint> m_oChangeTypeYuanBaoCost;
        /// <summary>
        /// VIP level that allows sweeping below the account-level limit.
        /// </summary>
        ushort m_wSaoDangVip;
        /// <summary>
        /// Progress snapshot: played count, today's type, sweep bitmasks, best stars per map, last
        /// levels and type-change count.
        /// </summary>
        EnChouInfo m_oInfo = new EnChouInfo();
        public List<string> heroSelectionTips;
        EEnChouType[] m_oOpenType = new EEnChouType[7];

        /// <summary>
        /// Initial value reported by LastEnChouType before any successful StartEnChou.
        /// </summary>
        int m_nLastEnChouType = 8;
        /// <summary>
        /// Copies progress from the passed info and builds every lookup table from config. If a map
        /// list or hero row is too short, it logs a critical message and returns at once, so arrays
        /// and fields assigned after that point keep what they held.
        /// </summary>
        public EnChouProcessor(CCore pCore, EnChouInfo oEnChouInfo)
        {
            m_pCore = pCore;

            //必须要深拷贝，否则m_oInfo.m_oLastLevel会和原来的指向的是同一个字典
            foreach (var p in oEnChouInfo.m_oLastLevel)
            {
                m_oInfo.m_oLastLevel[p.Key] = p.Value;
            }

            m_oInfo.m_nPlayedCount = oEnChouInfo.m_nPlayedCount;
            m_oInfo.m_eTypeToday = oEnChouInfo.m_eTypeToday;
            m_oInfo.m_oCanSaoDang = oEnChouInfo.m_oCanSaoDang;
            m_oInfo.m_oMaxStar = oEnChouInfo.m_oMaxStar;
            m_oInfo.m_dwChangeTypeTimes = oEnChouInfo.m_dwChangeTypeTimes;

            // Only config row 1 is read; all level counts, limits, costs and map lists come from
            // it.
            EnChouCfg oEnChouCfg = m_pCore.TableMgr.EnChouTable.GetEnChouCfg(1);
            {
                m_oChangeTypeYuanBaoCost = new List<uint>();
                foreach (var p in oEnChouCfg.m_oChangeTypeYuanBaoCost)
                {
                    m_oChangeTypeYuanBaoCost.Add(p);
                }

                // m_nLevelCount sizes all per-level arrays, and every bounds check in this class
                // compares against it.
                m_nLevelCount = oEnChouCfg.m_nLevelCount;
                m_nLevelLimit = new int[oEnChouCfg.m_nLevelCount];
                m_nSaoDangLevelLimit = new int[oEnChouCfg.m_nLevelCount];
                {
                    for (int i = 0; i < oEnChouCfg.m_nLevelCount; i++)
                    {
                        m_nLevelLimit[i] = oEnChouCfg.m_oLevelLimit[i];
                        m_nSaoDangLevelLimit[i] = oEnChouCfg.m_oSaoDangLevelLimit[i];
                    }
                }
                
                m_wSaoDangVip = oEnChouCfg.m_wSaoDangVip;
                // The grid always has 7 rows, matching the seven map lists checked below.
                m_nMapID = new ushort[7, oEnChouCfg.m_nLevelCount];

                {
                    for (int i = 0; i < oEnChouCfg.m_nLevelCount; i++)
                    {
                        // A list counts as short when it has fewer than i + 1 entries. With 5
                        // levels and 4 entries in a list, the check fails at i = 4 and
                        // construction stops there.
                        if (Enumerable.Count(oEnChouCfg.m_oYYLMapID) < i + 1)
                        {
                            CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oYYLMapID is not enough");
                            return;
                        }
                        if (Enumerable.Count(oEnChouCfg.m_oCMMapID) < i + 1)
                        {
                            CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oCMMapID is not enough");
                            return;
                        }
                        if (Enumerable.Count(oEnChouCfg.m_oDNMapID) < i + 1)
                        {
                            CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oDNMapID is not enough");
                            return;
                        }
                        if (Enumerable.Count(oEnChouCfg.m_oTHDMapID) < i + 1)
                        {
                            CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oTHDMapID is not enough");
                            return;
                        }
                        if (Enumerable.Count(oEnChouCfg.m_oSZZTMapID) < i + 1)
                        {
                            CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oSZZTMapID is not enough");
                            return;
                        }
                        if (Enumerable.Count(oEnChouCfg.m_oBWZQMapID) < i + 1)
                        {
                            CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oBWZQMapID is not enough");
                            return;
                        }
                        if (Enumerable.Count(oEnChouCfg.m_oNZQTMapID) < i + 1)
                        {
                            CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oNZQTMapID is not enough");
                            return;
                        }
                        m_nMapID[0, i] = oEnChouCfg.m_oYYLMapID[i];
                        m_nMapID[1, i] = oEnChouCfg.m_oCMMapID[i];
                        m_nMapID[2, i] = oEnChouCfg.m_oDNMapID[i];
                        m_nMapID[3, i] = oEnChouCfg.m_oTHDMapID[i];
                        m_nMapID[4, i] = oEnChouCfg.m_oSZZTMapID[i];
                        m_nMapID[5, i] = oEnChouCfg.m_oBWZQMapID[i];
                        m_nMapID[6, i] = oEnChouCfg.m_oNZQTMapID[i];
                    }
                }
                
                // The same cap applies to every type, but GetMaxCanPlayTimes gives it only for
                // today's type.
                m_nMaxPlayTimes = oEnChouCfg.m_nEnChouTimes;

                {
                    // Copies seven weekday entries; the config list must have at least seven.
                    for (int i = 0; i < 7; i++)
                    {
                        m_oOpenType[i] = oEnChouCfg.m_oWeekOpenType[i];
                    }
                }
                

                HighBuffHero = new List<uint>[7];
                LowBuffHero = new List<uint>[7];
                m_nBossID = new uint[7];
               {
                   for (int i = 0; i < 7; i++)
                    {
                        // Hero rows are looked up by byte IDs 1 to 7, one per loop pass. A missing
                        // row stops construction.
                        EnChouHeroCfg oHeroCfg = m_pCore.TableMgr.EnChouHeroTable.GetEnChouHeroCfg((byte)(i + 1));
                        if (oHeroCfg == null)
                        {
                            CLogProcessor.Instance().LOG_CRI("enchouhero.txt wrong line is not enough");
                            return;
                        }

                        // The row's own type value picks the slot, so two rows that share a type
                        // overwrite each other's lists and boss ID.
                        HighBuffHero[(int)oHeroCfg.m_eEnChouType] = new List<uint>();
                        LowBuffHero[(int)oHeroCfg.m_eEnChouType] = new List<uint>();
                        m_nBossID[(int)oHeroCfg.m_eEnChouType] = oHeroCfg.m_dwBossID;
                        {
                            // m_oLevel1 feeds the high-buff list and m_oLevel2 the low-buff list;
                            // entries keep config order.
                            for (int j = 0; j < oHeroCfg.m_oLevel1.Count; j++)
                            {
                                HighBuffHero[(int)oHeroCfg.m_eEnChouType].Add(oHeroCfg.m_oLevel1[j]);
                            }
                            for (int j = 0; j < oHeroCfg.m_oLevel2.Count; j++)
                            {
                                LowBuffHero[(int)oHeroCfg.m_eEnChouType].Add(oHeroCfg.m_oLevel2[j]);
                            }
                        }
                    }
               }
               // Takes the config's own list object rather than a copy.
               heroSelectionTips = oEnChouCfg.m_oHeroSelectTips;
            }
        }


        /// <summary>
        /// Sends a change-type request without local checks. True means only that the message was
        /// handed to SendProtocol.
        /// </summary>
        public bool ChangeEnChouType()
        {
            PtcC2GReq_ChangeEnChouType ptc = new PtcC2GReq_ChangeEnChouType();
            if (!m_pCore.SendProtocol(ptc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns today's open type as an int so callers can compare it with the int type
        /// arguments used elsewhere.
        /// </summary>
        public int GetTypeToday()
        {
            return (int)m_oInfo.m_eTypeToday;
        }
        public bool IsToday(int type)
        {
            bool bIsToday = type == GetTypeToday();
            return bIsToday;
        }
        public void debug()
        {
            string str = "";
            str = "";
            for (int i = 0; i < 7; ++i)
            {
                str += m_oInfo.m_oLastLevel[(byte)i] + " ";
            }

        }

        /// <summary>
        /// Only today's type gets the cap; any other type gets 0, which blocks it in CanStartEnChou
        /// and GetCanSaoDang.
        /// </summary>
        public int GetMaxCanPlayTimes(int eect)
        {
            if ((int)m_oInfo.m_eTypeToday != eect)
            {
                return 0;
            }
            return m_nMaxPlayTimes;
        }

		/// <summary>
		/// Gives the cap whatever the type.
		/// </summary>
		public int GetMaxCanPlayTimes2()
		{
			return m_nMaxPlayTimes;
		}

        /// <summary>
        /// The argument is ignored; one played count is kept for the day, not one per type.
        /// </summary>
        public int GetTimesPlayed(int eect)
        {
            return m_oInfo.m_nPlayedCount;
        }

        /// <summary>
        /// Rejects, in order: a null team, a level outside 0 to m_nLevelCount - 1, a team size
        /// outside 1 to 4, any hero the account does not own, a map that is missing or not of the
        /// mode's map type, and no plays left.
        /// </summary>
        bool CanStartEnChou(int eect, int level, List<uint> heroTeam)
        {
            if (heroTeam == null)
            {
                return false;
            }
            if (level < 0 || level >= m_nLevelCount)
            {
                return false;
            }

            if (heroTeam.Count > 4 || heroTeam.Count < 1)
            {
                return false;
            }

            {
                 // Each ID must resolve through the account, so duplicate IDs pass this check.
                 for (int i = 0; i < heroTeam.Count; i++)
                {
                    var oHeroInfo = m_pCore.GetAccount().GetSingleHero(heroTeam[i]);
                    if (oHeroInfo == null)
                    {
                        return false;
                    }
                }

                 // The type value also indexes the map grid row, so it must lie in 0 to 6.
                 MapCfg oMapCfg = m_pCore.MapTableMgr.GetMap(m_nMapID[(int)eect, level]);
                 if (oMapCfg == null || oMapCfg.MapType != EMapType.EMT_ENCHOU)
                 {
                     return false;
                 }

                 // For a type other than today's the cap is 0, so this returns false even with
                 // zero plays.
                 if (GetTimesPlayed(eect) >= GetMaxCanPlayTimes(eect))
                 {
                     return false;
                 }
            }

            return true;
        }

        /// <summary>
        /// Returns null unless the current scene has a map config of the mode's map type; only then
        /// is the scene controller cast to a room controller.
        /// </summary>
        public List<RewardStarState> GetRewardStarState()
        {
            if (m_pCore.Scene == null)
            {
                return null;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return null;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_ENCHOU)
            {
                return null;
            }
            // The 'as' cast yields null if the controller is of another kind.
            CRoomSceneController oController = m_pCore.Scene.SceneController as CRoomSceneController;
            return oController.VecRewardStarState;
        }

        public int GetCurRegion()
        {
           
            {
                CRoomSceneController oController = m_pCore.Scene.SceneController as CRoomSceneController;
                return oController.GetCurGroupIndex();
            }
        }

        public int GetRegionCount()
        {
            CRoomSceneController oController = m_pCore.Scene.SceneController as CRoomSceneController;
            return oController.RegionCount;
        }

        public int GetCurGroup()
        {
            return m_nCurGroup;
        }

        /// <summary>
        /// Takes the NPC group count of group index 0 from the current room controller.
        /// </summary>
        public int GetGroupCount()
        {
            CRoomSceneController oController = m_pCore.Scene.SceneController as CRoomSceneController;
            return oController.GetNpcGroupCount(0);
        }

        //返回1，表示次数已经达标
        //返回2，表示没到恩仇等级，不能扫荡
        //返回3，表示不是vip，不能扫荡
        public int SaoDang(int eect, int level, int times)
        {
            // Any code below 100 is returned unchanged, and no message is sent. That covers 0 for
            // a bad level or map, and 1, 2 or 3 as listed above. A send failure returns 0, and
            // success returns 100.
            int isCan = GetCanSaoDang(eect, level, times);
            if (isCan < 100)
            {
                return isCan;
            }

            PtcC2GReq_SaoDangEnChou ptc = new PtcC2GReq_SaoDangEnChou();
            ptc.m_eEnChouType = (EEnChouType)eect;
            ptc.m_nLevel = level;
            ptc.m_nTimes = times;
            if (!m_pCore.SendProtocol(ptc))
            {
                return 0;
            }

            return 100;
        }

        /// <summary>
        /// Out-of-range levels get 100000 instead of a real requirement.
        /// </summary>
        public int GetSaoDangLevel(int level)
        {
            if (level < 0 || level >= m_nLevelCount)
            {
                return 100000;
            }
            return m_nSaoDangLevelLimit[level];
        }

        //返回1，表示次数已经达标
        //返回2，表示没到恩仇等级，不能扫荡
        //返回3，表示不是vip，不能扫荡
        public int GetCanSaoDang(int eect, int level, int times = 1)
        {
            // Checks run in this order and the first failure wins: 0 for a bad level or map, 1 for
            // too few plays left, 2 when the level's sweep bit is missing, 3 when both level and
            // VIP are too low. 100 means the sweep is allowed.
            if (level < 0 || level >= m_nLevelCount)
            {
                return 0;
            }

            MapCfg oMapCfg = m_pCore.MapTableMgr.GetMap(m_nMapID[(int)eect, level]);
            if (oMapCfg == null || oMapCfg.MapType != EMapType.EMT_ENCHOU)
            {
                return 0;
            }

            // Counts the requested sweeps too. With 3 played, times = 2 and a cap of 4, 3 + 2 > 4
            // gives 1. For a type other than today's the cap is 0, so any positive times gives 1.
            if (GetTimesPlayed(eect) + times > GetMaxCanPlayTimes(eect))
            {
                return 1;
            }

            // A type with no entry in the sweep map is treated like a level without its bit.
            if (!m_oInfo.m_oCanSaoDang.ContainsKey((byte)eect))
            {
                return 2;
            }

            ulong qwData = m_oInfo.m_oCanSaoDang[(byte)eect];
            // Each level has one bit in the type's 64-bit mask. Level 2 tests mask bit 4 (1 << 2),
            // so a mask of 5 (binary 101) allows levels 0 and 2 only.
            bool bInfo = (qwData & ((ulong)(1) << level)) != 0;
            if (!bInfo)
            {
                return 2;
            }

            // Code 3 needs both conditions. Meeting either the level limit or the VIP level is
            // enough to sweep.
            if (m_pCore.Account.GetLevel() < m_nSaoDangLevelLimit[level]
                && m_pCore.Account.GetVipLevel() < m_wSaoDangVip)
            {
                return 3;
            }

            return 100;
        }

        /// <summary>
        /// Checks with CanStartEnChou, then enters the level's map with the chosen hero IDs as the
        /// scene argument.
        /// </summary>
        public bool StartEnChou(int eect, int level, List<uint> heroTeam)
        {
            if (!CanStartEnChou(eect, level, heroTeam))
            {
                return false;
            }

            EnterSceneInfo oArg = new EnterSceneInfo();
            oArg.m_oVecHeroID = heroTeam;
            if (!m_pCore.EnterScene(m_nMapID[eect, level], oArg))
            {
                return false;
            }

            // The type is recorded only after the scene entry is accepted.
            m_nLastEnChouType = eect;
            return true;
        }

        /// <summary>
        /// Best stars are stored per map ID, so the type and level are first turned into a map
        /// through the grid. An unknown map or out-of-range level gives 0.
        /// </summary>
        public uint GetMaxStar(int eect, int level)
        {
            if (level < 0 || level >= m_nLevelCount)
            {
                return 0;
            }

            if (!m_oInfo.m_oMaxStar.ContainsKey(m_nMapID[eect,level]))
            {
                return 0;
            }

            return m_oInfo.m_oMaxStar[m_nMapID[eect, level]];
        }

        /// <summary>
        /// Works only inside a scene of this mode's map type; otherwise it returns false without
        /// sending.
        /// </summary>
        public bool FinishEnChou()
        {
            if (m_pCore.Scene == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_ENCHOU)
            {
                return false;
            }

            FinishSceneArg oFinishSceneArg = new FinishSceneArg();
            // The grade sent is the controller's current reward star count. The win flag is always
            // false here, and the AI state comes from the core.
            oFinishSceneArg.m_oFinishSceneInfo.m_dwGrade = GetRewardStar();
            oFinishSceneArg.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_ENCHOU;
            oFinishSceneArg.m_oFinishSceneInfo.m_bIsWin = false;
            oFinishSceneArg.m_oFinishSceneInfo.m_btAiState = (byte)m_pCore.GetCurAiState();

            // Calls RPC ID 134. False means the call could not be made, not that the server
            // refused it.
            if (!m_pCore.CallRpc(134u, oFinishSceneArg))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns 0 outside a scene of the mode's map type, otherwise the controller's star count.
        /// </summary>
        public uint GetRewardStar()
        {
            if (m_pCore.Scene == null)
            {
                return 0;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return 0;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_ENCHOU)
            {
                return 0;
            }
            CRoomSceneController oController = m_pCore.Scene.SceneController as CRoomSceneController;
            return oController.GetRewardStar();
        }

        //all items of one sceneGroup, only used for UI to show
        public List<DropItemConf> GetEnChouTypeAllDropItems(int eect)
        {
            // Walks every level of the type in order and collects first-pass drop items. An item
            // ID already seen is skipped, so the first level's entry for an item wins.
            HashSet<uint> alreadyProcessedItems = new HashSet<uint>();
            List<DropItemConf> dropItemConfs = new List<DropItemConf>();
            for (int i = 0; i < m_nLevelCount; i++)
            {
                ushort mapID = m_nMapID[(int)eect, i];
                MapCfg oMapCfg = m_pCore.MapTableMgr.GetMap(mapID);
                // Neither lookup here is null-checked, so every level's map must exist and have a
                // drop config.
                DropConf oDropCfg = m_pCore.TableMgr.DropTable.GetDropConf(oMapCfg.m_wFirstPassDropID);
                for (int j = 0; j < oDropCfg.m_oVecDropsItem.Count; j++)
                {
                    if (!alreadyProcessedItems.Contains(oDropCfg.m_oVecDropsItem[j].m_dwItemID))
                    {
                        dropItemConfs.Add(oDropCfg.m_oVecDropsItem[j]);
                        alreadyProcessedItems.Add(oDropCfg.m_oVecDropsItem[j].m_dwItemID);
                    }
                }
            }
            return dropItemConfs;
        }


        /// <summary>
        /// Builds a display record for one type and level, or returns null for a bad level or
        /// missing map.
        /// </summary>
        public EnChouMapInfo GetEnChouMissionInfo(int eect, int nLevel)
        {
            if (nLevel < 0 || nLevel >= m_nLevelCount)
            {
                return null;
            }
            ushort mapid = m_nMapID[(int)eect, nLevel];
            EnChouMapInfo enChouInfo = new EnChouMapInfo();
            MapCfg oMapCfg = m_pCore.MapTableMgr.GetMap(mapid);
            if (oMapCfg == null)
            {
                return null;
            }
            enChouInfo.mapID = oMapCfg.ID;
            enChouInfo.MapName = oMapCfg.MapName;
            enChouInfo.MapDesc = oMapCfg.m_strDesc;
            enChouInfo.MissionName = oMapCfg.m_strMissionName;
            enChouInfo.enChouType = (EEnChouType)eect;
            enChouInfo.playedTimes = GetTimesPlayed(eect);
            enChouInfo.maxCanPlay = GetMaxCanPlayTimes(eect);
            enChouInfo.level = nLevel;
            // Stamina shown is entry cost plus finish cost, for example 6 + 4 = 10.
            enChouInfo.TiLiCost = oMapCfg.EnterTiLiCost + oMapCfg.FinishTiLiCost;
            enChouInfo.MaybeDropItemIDList = oMapCfg.MaybeDropItemIDList;
            enChouInfo.EnemeyRoleIDList = oMapCfg.EnemeyRoleIDList;
            // The buff lists are the processor's own list objects, not copies.
            enChouInfo.HighBuffHero = HighBuffHero[eect];
            enChouInfo.LowBuffHero = LowBuffHero[eect];
            enChouInfo.BossID = m_nBossID[eect];
            return enChouInfo;
        }
        /// <summary>
        /// Negative levels give -1 and levels past the end give 99999999, so comparisons against
        /// the account level behave as never-blocked and always-blocked.
        /// </summary>
        public int GetLevelLimit(int nLevel)
        {
            if (nLevel < 0)
            {
                return -1;
            }
            if (nLevel >= m_nLevelCount)
            {
                return 99999999;
            }
            return m_nLevelLimit[nLevel];
        }


        //排序规则，显在ui中
        //排序规则，1，先按是否是黄金英雄。2，按战斗力排序
        public List<HeroInfo> GetSortedHeroList(int ewst)
        {
            // Splits the account's heroes into high-buff, low-buff and other groups by template
            // ID, checking the high list first. The result puts high, then low, then others. Only
            // the others group is reordered; the first two keep the account list's key order.
            List<HeroInfo> newOrdered = new List<HeroInfo>();

            List<HeroInfo> higher = new List<HeroInfo>();
            List<HeroInfo> lower = new List<HeroInfo>();
            List<HeroInfo> others = new List<HeroInfo>();
            SortedDictionary<uint, HeroInfo> oldHeroList = m_pCore.GetAccount().GetAllHero();
            foreach (var p in oldHeroList)
            {
                HeroInfo oHeroInfo = p.Value;
                if (oHeroInfo == null)
                {
                    continue;
                }

                if (HighBuffHero[ewst].Contains(oHeroInfo.m_dwTemplateID))
                {
                    higher.Add(oHeroInfo);
                }
                else if (LowBuffHero[ewst].Contains(oHeroInfo.m_dwTemplateID))
                {
                    lower.Add(oHeroInfo);
                }
                else
                {
                    others.Add(oHeroInfo);
                }
            }

            // Reorders the list in place by fighting grade, highest first.
            GetFightingOrder(others);
            
            for (int i = 0; i < higher.Count; i++)
            {
                newOrdered.Add(higher[i]);
            }

            for (int i = 0; i < lower.Count; i++)
            {
                newOrdered.Add(lower[i]);
            }

            for (int i = 0; i < others.Count; i++)
            {
                newOrdered.Add(others[i]);
            }

            return newOrdered;
        }
        /// <summary>
        /// For each position i it compares against every later entry and swaps whenever the later
        /// grade is higher. Grades [3, 7, 5] become [7, 3, 5] at i = 0, then [7, 5, 3] at i = 1.
        /// Grades are fetched again inside the inner loop, so the cost grows with the square of the
        /// count.
        /// </summary>
        public void GetFightingOrder(List<HeroInfo> old)
        {

            for (int i = 0; i < old.Count; i++)
            {
                int baseInt = m_pCore.GetAccount().HeroDevelop.GetHeroFightingGradeForU3D(old[i].m_dwTemplateID);
                for (int j = i + 1; j < old.Count; j++)
                {
                    int fightingGrade = m_pCore.GetAccount().HeroDevelop.GetHeroFightingGradeForU3D(old[j].m_dwTemplateID);
                    // baseInt tracks the grade now at position i, so later entries are compared
                    // against the new front entry after a swap.
                    if (baseInt < fightingGrade)
                    {
                        int heroTempId = baseInt;
                        baseInt = fightingGrade;
                        fightingGrade = heroTempId;
                        HeroInfo temp = old[i];
                        old[i] = old[j];
                        old[j] = temp;
                    }
                }
            }
        }
        /// <summary>
        /// Scans from the top level down and returns the first index whose limit the account meets.
        /// When none is met it also returns 0.
        /// </summary>
        public int GetMaxLevelCanPlay()
        {
            for (int i = m_nLevelCount - 1; i >= 0; --i)
            {
                if (m_pCore.Account.GetLevel() >= m_nLevelLimit[i])
                {
                    return i;
                }
            }
            return 0;
        }

        public int GetLastLevelPlayed(int eect)
        {
            // The range check uses the dictionary's count, so types are expected as keys 0 to
            // Count - 1.
            if (eect < 0 || eect >= m_oInfo.m_oLastLevel.Count)
            {
                return 0;
            }
            return m_oInfo.m_oLastLevel[(byte)eect];
        }
        /// <summary>
        /// Replaces the stored snapshot fields with those of the given info; only the constructor
        /// copies m_oLastLevel entry by entry.
        /// </summary>
        public void UpdateEnChouInfo(EnChouInfo eci)
        {
            m_oInfo.m_eTypeToday = eci.m_eTypeToday;
            m_oInfo.m_nPlayedCount = eci.m_nPlayedCount;
            m_oInfo.m_oLastLevel = eci.m_oLastLevel;
            m_oInfo.m_oCanSaoDang = eci.m_oCanSaoDang;
            m_oInfo.m_oMaxStar = eci.m_oMaxStar;
            m_oInfo.m_dwChangeTypeTimes = eci.m_dwChangeTypeTimes;
        }

        public uint GetChangeTypeTimes()
        {
            return m_oInfo.m_dwChangeTypeTimes;
        }

        /// <summary>
        /// Uses the number of changes already made as the index into the cost list. With costs [10,
        /// 20, 50] and 5 prior changes, the index clamps to 2 and the cost is 50.
        /// </summary>
        public uint GetChangeTypeCost()
        {
            int nTimes = (int)GetChangeTypeTimes();
            if (nTimes > m_oChangeTypeYuanBaoCost.Count - 1)
            {
                nTimes = m_oChangeTypeYuanBaoCost.Count - 1;
            }
            return m_oChangeTypeYuanBaoCost[nTimes];
        }

        /// <summary>
        /// Searches types 0 to 6, then levels, and returns the first type whose grid holds the map;
        /// INVALID when none does.
        /// </summary>
        public EEnChouType GetECTypeByMap(ushort mapID)
        {
            {
                for (int i = 0; i < 7; i++)
                {
                    for (int j = 0; j < m_nLevelCount; j++)
                    {
                        if (m_nMapID[i, j] == mapID)
                        {
                            return (EEnChouType)i;
                        }
                    }
                }
            }
            return EEnChouType.EECT_INVALID;
        }

        /// <summary>
        /// Maps a type to a map type by offset: type 2 gives map type value 13.
        /// </summary>
        public EMapType GetRealMapType(int eect)
        {
            return (EMapType)(11 + eect);
        }

		// 副本组队相关...因为单人模式中没有相关服务器数据，因此只能U3D这边模拟，建议传进来数据，而不是从服务器读取数据
		public static int HeroInfoCompareWithStarLevel(HeroInfo lhs, HeroInfo rhs)
		{
			// Subtracts lhs from rhs so higher star levels sort first. lhs 3 and rhs 5 gives 2,
			// which places lhs after rhs.
			return rhs.m_wStarLevel - lhs.m_wStarLevel;
		}

		/// <summary>
		/// Orders a given hero list for team setup without reading server data. High-buff matches
		/// come first, then low-buff matches, each sorted by star level, then every other hero in
		/// input order. Each hero appears once.
		/// </summary>
		public List<HeroInfo> GetMissionSortedTeam(List<HeroInfo> allHeros, List<uint> highBuffHeroIDs, List<uint> lowBuffHeroIDs)
		{
			Dictionary<uint, bool> usedHashSet = new Dictionary<uint, bool>();
			List<HeroInfo> HighBuffHeros = new List<HeroInfo>();
			for (int i = 0; i < allHeros.Count; ++i)
			{
				uint heroID = allHeros[i].m_dwTemplateID;
				for (int j = 0; j < highBuffHeroIDs.Count; ++j)
				{
					if (heroID == highBuffHeroIDs[j])
					{
						HighBuffHeros.Add(allHeros[i]);
						// Keys are list indices, not template IDs. A template in both buff lists
						// stays in the high group only.
						usedHashSet.Add((uint)i, true);
						break;
					}
				}
			}
			// List.Sort does not keep the input order of heroes with equal star levels.
			HighBuffHeros.Sort(HeroInfoCompareWithStarLevel);

			List<HeroInfo> LowBuffHeros = new List<HeroInfo>();
			for (int i = 0; i < allHeros.Count; ++i)
			{
				// Skipping used indices keeps a hero in at most one group, so the Add below never
				// meets a key that already exists.
				if (usedHashSet.ContainsKey((uint)i)) continue;
				uint heroID = allHeros[i].m_dwTemplateID;
				for (int j = 0; j < lowBuffHeroIDs.Count; ++j)
				{
					if (heroID == lowBuffHeroIDs[j])
					{
						LowBuffHeros.Add(allHeros[i]);
						usedHashSet.Add((uint)i, true);
						break;
					}
				}
			}
			LowBuffHeros.Sort(HeroInfoCompareWithStarLevel);

            List<HeroInfo> ResultTeam = new List<HeroInfo>();
			for (int i = 0; i < HighBuffHeros.Count; ++i)
			{
				ResultTeam.Add(HighBuffHeros[i]);
			}

			for (int i = 0; i < LowBuffHeros.Count; ++i)
			{
				ResultTeam.Add(LowBuffHeros[i]);
			}

			// Heroes in neither list are appended in their original order.
			for (int i = 0; i < allHeros.Count; ++i)
			{
				// 注意排除重复的情况
				if (!usedHashSet.ContainsKey((uint)i))
				{
					ResultTeam.Add(allHeros[i]);
				}
			}

			return ResultTeam;
		}
    }
}
