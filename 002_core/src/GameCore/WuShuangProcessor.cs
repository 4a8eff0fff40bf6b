/*
 * Client-side logic for three kinds of daily instanced dungeon, indexed by EWuShuangType. It loads
 * per-level map IDs, level limits, hero-type rules and weekday schedules from config row 1, and
 * keeps the account's play counts, last levels and best stars in m_oInfo. From these it answers
 * whether a run or a sweep may start. StartWuShuang validates through CanStartWuShuang and then
 * enters the map, while FinishWuShuang and GetRewardStar read the live room scene. Every count
 * check reads m_oInfo, so UpdateWuShuangInfo must run whenever the server pushes new counts;
 * SaoDang only sends the sweep request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameCore
{
	/// <summary>
	/// Snapshot of one dungeon level, built by GetWuShuangMissionInfo for display; TiLiCost holds
	/// entry plus finish stamina.
	/// </summary>
	public class WuShuangMapInfo
	{
		public UInt16 mapID;
		public string MapName;
		public string MapDesc;
		public string MissionName;
		public EWuShuangType wuShuangType;//副本类型
		public int playedTimes;//已挑战次数
		public int maxCanPlay;  //可能挑战次数
		public int level;//等级
		public UInt32 TiLiCost;//消耗体力
		public List<DropItemConf> MaybeDropItemList;
		public List<RoomEnemyRoleInfo> EnemeyRoleIDList; // 敌方队伍
	};
	
	public class WuShuangProcessor
	{
		private CCore m_pCore;
		private WuShuangInfo m_oInfo = new WuShuangInfo(); // 无双信息

		/// <summary>
		/// Map ID per [type, level]; the first index is the EWuShuangType value and has room for
		/// three types.
		/// </summary>
		private UInt16[ , ] m_nMapID; // 副本ID
		private int m_nLevelCount; // 可攻打的副本数量
		private int[] m_nLevelLimit; // 副本等级限制
		private int[] m_nSaoDangLevelLimit; // 副本扫荡等级限制
		private int m_nMaxPlayTimes;
		/// <summary>
		/// Indexed [type, day], with day 0 = Monday through 6 = Sunday, matching the weekday
		/// conversion in GetMaxCanPlayTimes.
		/// </summary>
		private bool[ , ] m_bOpenDay = new bool[3, 7]; // 副本开放时间
		/// <summary>
		/// Hero type that every team member must have for the dungeon type at the same index.
		/// </summary>
		private EHeroType[] m_nHeroTypes = new EHeroType[3];
		private int m_nCurGroup = 0;

		public int LastWuShuangType
		{
			get
			{
				return m_nLastWuShuangType;
			}
		}
		/// <summary>
		/// Type of the last run entered; only StartWuShuang changes it, and only after EnterScene
		/// succeeds.
		/// </summary>
		private int m_nLastWuShuangType = (int)EWuShuangType.EWST_INVALID;

		private UInt16 m_wSaoDangVip; // 扫荡VIP

		public int CurGroup
		{
			get
			{
				return m_nCurGroup;
			}
			set
			{
				m_nCurGroup = value;
			}
		}

		public WuShuangProcessor(CCore pCore, WuShuangInfo oWuShuangInfo)
		{
			m_pCore = pCore;
			UpdateWuShuangInfo(oWuShuangInfo);

			// All settings come from config row 1; its level count sizes the limit arrays and
			// bounds every level check in this class.
			WuShuangCfg cfg = m_pCore.TableMgr.WuShuangTable.GetWuShuangCfg(1);
			m_nLevelCount = cfg.m_nLevelCount;
			m_nLevelLimit = new int[cfg.m_nLevelCount];
			m_nSaoDangLevelLimit = new int[cfg.m_nLevelCount];
			for (int i = 0; i < cfg.m_nLevelCount; ++i)
			{
				m_nLevelLimit[i] = cfg.m_oLevelLimit[i];
				m_nSaoDangLevelLimit[i] = cfg.m_oSaoDangLevelLimit[i];
			}
			m_wSaoDangVip = cfg.m_wSaoDangVip;

			m_nMapID = new UInt16[3, cfg.m_nLevelCount];
			for (int i = 0; i < cfg.m_nLevelCount; ++i)
			{
				// If any of the three map lists is shorter than the level count, the constructor
				// logs and returns here, leaving hero types, play limit and open days at their
				// defaults; with every open day false, GetMaxCanPlayTimes then returns 0.
				if (cfg.m_oYCHGMapID.Count() < i + 1)
				{
					CLogProcessor.Instance().LOG_CRI("Wushuang.txt wrong m_oYCHGMapID is not enough");
					return;
				}
				if (cfg.m_oDNWFMapID.Count() < i + 1)
				{
					CLogProcessor.Instance().LOG_CRI("Wushuang.txt wrong m_oYCHGMapID is not enough");
					return;
				}
				if (cfg.m_oZZDMMapID.Count() < i + 1)
				{
					CLogProcessor.Instance().LOG_CRI("Wushuang.txt wrong m_oYCHGMapID is not enough");
					return;
				}
				m_nMapID[(int)EWuShuangType.EWST_YCHG, i] = cfg.m_oYCHGMapID[i];
				m_nMapID[(int)EWuShuangType.EWST_DNWF, i] = cfg.m_oDNWFMapID[i];
				m_nMapID[(int)EWuShuangType.EWST_ZZDM, i] = cfg.m_oZZDMMapID[i];
			}
			m_nHeroTypes[(int)EWuShuangType.EWST_YCHG] = cfg.m_eYCHGHeroType;
			m_nHeroTypes[(int)EWuShuangType.EWST_DNWF] = cfg.m_eDNWFHeroType;
			m_nHeroTypes[(int)EWuShuangType.EWST_ZZDM] = cfg.m_eZZDMHeroType;
			m_nMaxPlayTimes = cfg.m_nWuShuangTimes;
			for (int i = 0; i < cfg.m_oYCHGOpenDay.Count(); ++i)
			{
				// Config weekdays run 1 to 7 and are shifted to indices 0 to 6; a value outside 1
				// to 7 throws IndexOutOfRangeException.
				m_bOpenDay[(int)EWuShuangType.EWST_YCHG, cfg.m_oYCHGOpenDay[i] - 1] = true; // 开副本ID用的是weekday
			}
			for (int i = 0; i < cfg.m_oDNWFOpenDay.Count(); ++i)
			{
				m_bOpenDay[(int)EWuShuangType.EWST_DNWF, cfg.m_oDNWFOpenDay[i] - 1] = true; // 开副本ID用的是weekday
			}
			for (int i = 0; i < cfg.m_oZZDMOpenDay.Count(); ++i)
			{
				m_bOpenDay[(int)EWuShuangType.EWST_ZZDM, cfg.m_oZZDMOpenDay[i] - 1] = true; // 开副本ID用的是weekday
			}
		}

		/// <summary>
		/// Returns the daily limit if the type is open today, else 0; the day rolls over at 05:00
		/// server time, not at midnight.
		/// </summary>
		public int GetMaxCanPlayTimes(int ewst)
		{
			UInt32 nCurDay;
			int nHour;
			DateTime now;
			now = m_pCore.GetRoughCurrentServerDateTime();
			// DayOfWeek has Sunday = 0, so Sunday is mapped to 7 and the decrement gives Monday =
			// 0 through Sunday = 6.
			nCurDay = (UInt32)(now.DayOfWeek);
			if (nCurDay == 0)
			{
				nCurDay = 7;
			}
			--nCurDay;
			if (nCurDay < 0 || nCurDay > 6)
			{
				return 0;
			}
			nHour = m_pCore.GetRoughCurrentServerDateTime().Hour;
			// Before 05:00 the previous day's schedule applies. Example: Monday 03:00 gives index
			// 0; 0 - 1 wraps in UInt32, adding 7 wraps back to 6, and 6 % 7 = 6, Sunday.
			if (nHour < 5)
			{
				nCurDay = (nCurDay - 1 + 7) % 7;
			}
			if (m_bOpenDay[ewst, (int)nCurDay] == false)
			{
				return 0;
			}
			return m_nMaxPlayTimes;
		}

		/// <summary>
		/// Plays used today for the type, as last pushed into m_oInfo; an unknown type yields 0.
		/// </summary>
		public int GetTimesPlayed(int ewst)
		{
			if (ewst == (int)EWuShuangType.EWST_DNWF)
			{
				return m_oInfo.m_nDNWFCount;
			}
			else if (ewst == (int)EWuShuangType.EWST_YCHG)
			{
				return m_oInfo.m_nYCHGCount;
			}
			else if (ewst == (int)EWuShuangType.EWST_ZZDM)
			{
				return m_oInfo.m_nZZDMCount;
			}
			return 0;
		}

		/// <summary>
		/// Checks run in this order: a non-null team of 1 to 4 heroes, each owned and of the type's
		/// hero type; account level at least the level's limit; a map of type EMT_WUSHUANG; stamina
		/// covering entry plus finish cost; a play left today. The first failure returns false with
		/// no reason given.
		/// </summary>
		private bool CanStartWuShuang(int ewst, int level, List<UInt32> heroTeam)
		{
			int nIndex = 0;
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
			for (nIndex = 0; nIndex < heroTeam.Count; ++nIndex)
			{
				HeroInfo hero = m_pCore.GetAccount().GetSingleHero(heroTeam[nIndex]);
				if (hero == null) // 不存在的英雄不能上阵
				{
					return false;
				}
				RoleItem heroItem = m_pCore.RoleTableMgr.GetRole(hero.m_dwTemplateID);
				if (heroItem.nHeroType != m_nHeroTypes[ewst])
				{
					return false;
				}
			}
			int nLimit = GetLevelLimit(level);
			if (m_pCore.Account.GetLevel() < nLimit) // 账号等级
			{
				return false;
			}
			MapCfg mapCfg = m_pCore.MapTableMgr.GetMap(m_nMapID[ewst, level]);
			if (mapCfg == null || mapCfg.MapType != EMapType.EMT_WUSHUANG)// 检查地图类型
			{
				return false;
			}
			if (m_pCore.Account.GetTili() < mapCfg.EnterTiLiCost + mapCfg.FinishTiLiCost) // 体力够不够
			{
				return false;
			}
			// On a closed day the limit is 0, so this check fails even when no plays have been
			// used.
			if (GetTimesPlayed(ewst) >= GetMaxCanPlayTimes(ewst)) // 次数够不够
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns null outside a wushuang map; otherwise the room controller's live star-state
		/// list.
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
			if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_WUSHUANG)
			{
				return null;
			}
			CRoomSceneController sceneController = m_pCore.Scene.SceneController as CRoomSceneController;
			return sceneController.VecRewardStarState;
		}

		/// <summary>
		/// GetCurRegion, GetRegionCount and GetGroupCount read the current scene's room controller
		/// directly, without the scene checks the neighbouring methods make, so call them only
		/// while a room scene is loaded.
		/// </summary>
		public int GetCurRegion()
		{
			CRoomSceneController sceneController = m_pCore.Scene.SceneController as CRoomSceneController;
			return sceneController.GetCurGroupIndex();
		}

		public int GetRegionCount()
		{
			CRoomSceneController sceneController = m_pCore.Scene.SceneController as CRoomSceneController;
			return sceneController.RegionCount; 
		}

		/// <summary>
		/// Returns the value stored through CurGroup; nothing else in this class changes it.
		/// </summary>
		public int GetCurGroup()
		{
			return m_nCurGroup;
		}

		public int GetGroupCount()
		{
			CRoomSceneController sceneController = m_pCore.Scene.SceneController as CRoomSceneController;
			return sceneController.GetNpcGroupCount(0);
		}
		/// <summary>
		/// Enters the level's map with the chosen hero IDs once every CanStartWuShuang check
		/// passes.
		/// </summary>
		public bool StartWuShuang(int ewst, int level, List<UInt32> heroTeam)
		{
			if (!CanStartWuShuang(ewst, level, heroTeam))
			{
				return false;
			}
			EnterSceneInfo enterSceneInfo = new EnterSceneInfo();
			enterSceneInfo.m_oVecHeroID = heroTeam;
			if (!m_pCore.EnterScene(m_nMapID[ewst, level], enterSceneInfo))
			{
				return false;
			}
			m_nLastWuShuangType = ewst;
			return true;
		}
		/// <summary>
		/// Reports the run through the common finish-scene RPC with the current star grade and AI
		/// state; returns false outside a wushuang map or when the RPC call fails.
		/// </summary>
		public bool FinishWuShuang()
		{
			if (m_pCore.Scene == null)
			{
				return false;
			}
			if (m_pCore.Scene.MapCfg == null)
			{
				return false;
			}
			if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_WUSHUANG)
			{
				return false;
			}
			FinishSceneArg arg = new FinishSceneArg();
			arg.m_oFinishSceneInfo.m_dwGrade = GetRewardStar();
			arg.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_WUSHUANG;
			arg.m_oFinishSceneInfo.m_bIsWin = false;
			arg.m_oFinishSceneInfo.m_btAiState = (byte)m_pCore.GetCurAiState();
			if (!m_pCore.CallRpc((uint)CoreRpcType.CORE_RPC_TYPE_RPC_COMMON_FINISH_SCENE_ARG, arg, false))
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Returns 0 outside a wushuang map, otherwise the room controller's current star count.
		/// </summary>
		public UInt32 GetRewardStar()
		{
			if (m_pCore.Scene == null)
			{
				return 0;
			}
			if (m_pCore.Scene.MapCfg == null)
			{
				return 0;
			}
			if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_WUSHUANG)
			{
				return 0;
			}
			CRoomSceneController sceneController = m_pCore.Scene.SceneController as CRoomSceneController;
			return sceneController.GetRewardStar();
		}
		// 无双副本扫荡信息，只有在进入无双副本最后一阶段界面的时候才能扫
		public WuShuangMapInfo GetWuShuangMissionInfo(int ewst, int nLevel)
		{
			// Returns null for a level outside 0 to levelCount-1 or for a map missing from the
			// table; play counts are copied at call time, so the result does not track later
			// plays.
			if (nLevel < 0 || nLevel >= m_nLevelCount)
			{
				return null;
			}
			UInt16 nMapID = m_nMapID[ewst, nLevel];
			WuShuangMapInfo info = new WuShuangMapInfo();
			MapCfg map = m_pCore.MapTableMgr.GetMap(nMapID);
			if (map == null)
				return null;
			info.mapID = map.ID;
			info.MapName = map.MapName;
			info.MapDesc = map.m_strDesc;
			info.MissionName = map.m_strMissionName;
			info.wuShuangType = (EWuShuangType)ewst;
			info.playedTimes = GetTimesPlayed(ewst);
			info.maxCanPlay = GetMaxCanPlayTimes(ewst);
			info.level = nLevel;
			info.TiLiCost = map.EnterTiLiCost + map.FinishTiLiCost;
			info.EnemeyRoleIDList = map.EnemeyRoleIDList;
			info.MaybeDropItemList = new List<DropItemConf>();
			// Possible drops come from the main drop ID when it is non-zero, otherwise from the
			// first-pass drop ID.
			if (map.m_wMainDropID > 0)
			{
				m_pCore.GetCampaign().GetMaybeDropItemIDList(map.m_wMainDropID, ref info.MaybeDropItemList);
			}
			else
			{
				m_pCore.GetCampaign().GetMaybeDropItemIDList(map.m_wFirstPassDropID, ref info.MaybeDropItemList);
			}
			return info;
		}
		// 返回副本等级限制，如果超出会返回一个极大值
		public int GetLevelLimit(int nLevel)
		{
			if (nLevel < 0)
			{
				return 99999999;
			}
			if (nLevel >= m_nLevelCount)
			{
				return 99999999;
			}
			return m_nLevelLimit[nLevel];
		}

		/// <summary>
		/// Scans from the highest level down and returns the first whose limit the account meets.
		/// Example: limits 10, 20, 30 and account level 25 give 1. Returns 0 both when only level 0
		/// qualifies and when none does.
		/// </summary>
		public int GetMaxLevelCanPlay()
		{
			int nLevel = 0;
			nLevel = (int)(m_nLevelCount - 1);
			for (; nLevel >= 0; --nLevel)
			{
				if (m_pCore.Account.GetLevel() >= m_nLevelLimit[nLevel])
				{
					return nLevel;
				}
			}
			return 0;
		}

		/// <summary>
		/// Last level played for the type, from m_oInfo; an unknown type gives 0.
		/// </summary>
		public int GetLastLevelPlayed(int ewst)
		{
			if (ewst == (int)EWuShuangType.EWST_DNWF)
			{
				return m_oInfo.m_nDNWFLevel;
			}
			else if (ewst == (int)EWuShuangType.EWST_YCHG)
			{
				return m_oInfo.m_nYCHGLevel;
			}
			else if (ewst == (int)EWuShuangType.EWST_ZZDM)
			{
				return m_oInfo.m_nZZDMLevel;
			}
			return 0;
		}

		/// <summary>
		/// Lists every owned hero whose role hero type matches the type's requirement, in the
		/// account's key order; these are the heroes the team check in CanStartWuShuang accepts.
		/// </summary>
		public List<HeroInfo> GetValidHeroList(int ewst)
		{
			List<HeroInfo> oVec = new List<HeroInfo>();
			SortedDictionary<UInt32, HeroInfo> heros = m_pCore.GetAccount().GetAllHero();
			foreach (KeyValuePair<UInt32, HeroInfo> pair in heros)
			{
				HeroInfo hero = pair.Value;
				if (hero == null)
				{
					continue;
				}
				RoleItem heroItem = m_pCore.RoleTableMgr.GetRole(hero.m_dwTemplateID);
				if (heroItem.nHeroType != m_nHeroTypes[ewst])
				{
					continue;
				}
				oVec.Add(hero);
			}
			return oVec;
		}
		/// <summary>
		/// Copies each field of the server's info into the processor's own instance, so later
		/// changes to wsi's counts and levels are not seen until this runs again.
		/// </summary>
		public void UpdateWuShuangInfo(WuShuangInfo wsi)
		{
			m_oInfo.m_nDNWFCount = wsi.m_nDNWFCount;
			m_oInfo.m_nYCHGCount = wsi.m_nYCHGCount;
			m_oInfo.m_nZZDMCount = wsi.m_nZZDMCount;

			m_oInfo.m_nDNWFLevel = wsi.m_nDNWFLevel;
			m_oInfo.m_nYCHGLevel = wsi.m_nYCHGLevel;
			m_oInfo.m_nZZDMLevel = wsi.m_nZZDMLevel;

			m_oInfo.m_oDNWFMaxStar = wsi.m_oDNWFMaxStar;
			m_oInfo.m_oYCHGMaxStar = wsi.m_oYCHGMaxStar;
			m_oInfo.m_oZZDMMaxStar = wsi.m_oZZDMMaxStar;
		}

		/// <summary>
		/// Reverse lookup: returns the first match in type order, then level order, or EWST_INVALID
		/// when the map belongs to no level.
		/// </summary>
		public EWuShuangType GetWSTypeByMap(UInt16 mapID)
		{
			for (int ewst = 0; ewst < (int)EWuShuangType.EWST_COUNT; ++ewst)
			{
				for (int nLevel = 0; nLevel < m_nLevelCount; ++nLevel)
				{
					if (m_nMapID[ewst, nLevel] == mapID)
					{
						return (EWuShuangType)ewst;
					}
				}
			}
			return EWuShuangType.EWST_INVALID;
		}

		// 返回对应副本的地图类型
		public EMapType GetRealMapType(int ewst)
		{
			// Map types follow the dungeon types in order from 7: type value 0 gives 7, 1 gives 8
			// and 2 gives 9.
			return (EMapType)(7 + ewst);
		}

		/// <summary>
		/// Best star count recorded for the type and level; 0 when the level has no entry or the
		/// type is unknown. GetCanSaoDang requires 3.
		/// </summary>
		public int GetMaxStar(int ewst, int level)
		{
			if (ewst == (int)EWuShuangType.EWST_DNWF)
			{
				if (!m_oInfo.m_oDNWFMaxStar.ContainsKey(level))
				{
					return 0;
				}
				return m_oInfo.m_oDNWFMaxStar[level];
			}
			else if (ewst == (int)EWuShuangType.EWST_YCHG)
			{
				if (!m_oInfo.m_oYCHGMaxStar.ContainsKey(level))
				{
					return 0;
				}
				return m_oInfo.m_oYCHGMaxStar[level];
			}
			else if (ewst == (int)EWuShuangType.EWST_ZZDM)
			{
				if (!m_oInfo.m_oZZDMMaxStar.ContainsKey(level))
				{
					return 0;
				}
				return m_oInfo.m_oZZDMMaxStar[level];
			}
			return 0;
		}

		/// <summary>
		/// Returns the largest sweep count that both fits the remaining plays and is covered by
		/// stamina, trying from the daily limit down. Example: limit 3, 1 played, cost 12, stamina
		/// 20: 3 fails on plays, 2 needs 24 stamina, so 1 is returned. Returns 0 if no count fits
		/// or the map is not a wushuang map.
		/// </summary>
		public int GetMaxCanSaoDang(int ewst, int level)
		{
			MapCfg mapCfg = m_pCore.MapTableMgr.GetMap(m_nMapID[ewst, level]);
			if (mapCfg == null || mapCfg.MapType != EMapType.EMT_WUSHUANG)// 检查地图类型
			{
				return 0;
			}
			for (int nCount = GetMaxCanPlayTimes(ewst); nCount > 0; --nCount)
			{
				if (GetTimesPlayed(ewst) + nCount <= GetMaxCanPlayTimes(ewst) // 次数够不够
					&& m_pCore.Account.GetTili() >= (mapCfg.EnterTiLiCost + mapCfg.FinishTiLiCost) * nCount) // 体力够不够
				{
					return nCount;
				}
			}
			return 0;
		}

		public UInt16 GetSaoDangVIP()
		{
			return m_wSaoDangVip;
		}

		/// <summary>
		/// Sweep level limit for a level; an out-of-range level returns 100000 instead of throwing.
		/// </summary>
		public int GetSaoDangLevel(int level)
		{
			if (level < 0 || level >= m_nSaoDangLevelLimit.Length)
				return 100000;
			return m_nSaoDangLevelLimit[level];
		}
		// 这里的等级指的是副本条目，即etc下的simple的副本
		/*
		0 副本不允许扫荡
		1 副本次数不足
		2 副本未打三星
		3 扫荡等级不足
		100 能扫荡
		*/
		public int GetCanSaoDang(int ewst, int level, int count = 1)
		{
			if(level < 0 || level >= m_nLevelCount)
			{
				return 0;
			}
			MapCfg mapCfg = m_pCore.MapTableMgr.GetMap(m_nMapID[ewst, level]);
			if (mapCfg == null || mapCfg.MapType != EMapType.EMT_WUSHUANG)// 检查地图类型
			{
				return 0;
			}
			// count is how many sweeps are requested at once, so the remaining plays must cover
			// all of them.
			if (GetTimesPlayed(ewst) + count > GetMaxCanPlayTimes(ewst)) // 次数够不够
			{
				return 1;
			}
			if (GetMaxStar(ewst, level) < 3)
			{
				return 2;
			}
			// Blocked only when the account level is below the sweep limit and the VIP level is
			// also below m_wSaoDangVip; meeting either one is enough.
			if (m_pCore.Account.GetLevel() < m_nSaoDangLevelLimit[level] && m_pCore.Account.GetVipLevel() < m_wSaoDangVip)
			{
				return 3;
			}
			return 100;
		}

		/// <summary>
		/// Sends the request without local checks, which live in GetCanSaoDang; returns false only
		/// when the send fails.
		/// </summary>
		public bool SaoDang(int ewst, int level, int count)
		{
			PtcC2GReq_SaoDangWuShuang oPtc = new PtcC2GReq_SaoDangWuShuang();
			oPtc.m_eWuShuangType = (EWuShuangType)ewst;
			oPtc.m_nLevel = level;
			oPtc.m_nTimes = count;
			if (!m_pCore.SendProtocol(oPtc, false))
			{
				return false;
			}
			return true;
		}
	}
}
