/*
 * Tracks everything on one battle map: its units, its timers, its door blocks and the counters
 * that mission logic reads. Units are stored in a sorted dictionary keyed by unit ID, and heroes
 * are also kept in a list and in a map keyed by account ID. The expected call order is Init, which
 * loads the map and logic configs; then SetMapData, which needs the block info that Init creates;
 * then OnStart, which runs once to pick a controller and register the timers; and finally UnInit,
 * which kills the timers and removes every unit. Units are added either at once or through the
 * add-unit timer's buffer, and each add or removal posts an event. Dead-NPC snapshots and the
 * per-template counters stay in the scene so later queries can still answer after the units are
 * gone.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using core;
using core.unit;

namespace GameCore
{
    /// <summary>
    /// One instance per loaded battle. It keeps no reference to the core of its own: every access
    /// goes through the Core property.
    /// </summary>
    public class CScene 
    {
        /// <summary>
        /// Set in Init from the map type and null until then. IsOnlineScene reads it, so online
        /// checks are only meaningful after Init.
        /// </summary>
        public MapLogicCfg MapLogic
        {
            get { return m_oMapLogicCfg; }
        }

        public bool MissionStart
        {
            get { return m_bMissionStart; }
            // The start protocol is sent only on a change from false to true, and only in online
            // scenes. Setting true twice sends once, and setting false never sends. Init resets
            // the flag to false, so a later start sends again.
            set
            {
                if (value && !m_bMissionStart)
                {
                    if (IsOnlineScene)
                    {
                        PtcC2GNtf_SetMissionStart oPtc = new PtcC2GNtf_SetMissionStart();
                        Core.SendProtocol(oPtc, false);
                    }
                }
                m_bMissionStart = value;
            }
        }

        public int WaitBeforeEndTime
        {
            get { return m_nWaitBeforeEndTime; }
            set { m_nWaitBeforeEndTime = value; }
        }

        /// <summary>
        /// Starts at the tick count taken at construction. OpenDoor refreshes it only when a block
        /// is really released; CloseDoor leaves it unchanged.
        /// </summary>
        public int DoorChangeTick
        {
            get { return m_nDoorChangeTick; }
        }

        public ulong SceneID
        {
            get { return m_qwSceneID; }
        }

        /// <summary>
        /// GetRemainTime returns 0 while this is true. SetSceneKeepTime clears it whenever it
        /// re-arms the keep timer.
        /// </summary>
        public bool IsSceneTimeOut
        {
            get { return m_bIsSceneTimeOut; }
            set { m_bIsSceneTimeOut = value; }
        }

        /// <summary>
        /// Taken from the core's frame begin time in the constructor, so it is in the core's own
        /// time units.
        /// </summary>
        public uint CreatedTime { get; private set; }

        // CUnitID -> CUnit  按地图ID顺序排序
        public SortedDictionary<uint, CUnit> m_oMapID2Unit = new SortedDictionary<uint, CUnit>();

        // CAccountID -> CUnit  
        public Dictionary<ulong, CUnit> m_oMapAccountID2HeroUnit = new Dictionary<ulong, CUnit>();

        // 英雄列表
        public List<CUnit> m_oVecHero = new List<CUnit>();

        // 队伍信息
        public uint m_dwSecondTeamWinGameCount;
        public uint m_dwFirstTeamWinGameCount;
        public uint m_dwMyTeamSeq;

        public List<CQueueTeamInfo> m_oVecQueueTeamInfo;


        // 死亡NPC列表
        public List<DeadNpcData> m_oDeadNpcs = new List<DeadNpcData>();

        // key=npcTID value=击中英雄的次数, 用于副本逻辑判定
        // 只针对怪AI说话有效
        public Dictionary<uint, uint> m_oHitByNpcCount = new Dictionary<uint, uint>();

        ///跟随点达到记录
        public Dictionary<uint, uint> m_oFollowPointArrivalRecord = new Dictionary<uint, uint>();

        // 上次门改变的时间
        public int m_nDoorChangeTick = Environment.TickCount;
        /// <summary>
        /// A placeholder until OnStart replaces it with a registered instance. AddUnit and
        /// IsNpcAllCreate read its buffer count even before OnStart.
        /// </summary>
        public CAddUnitTimer m_pAddUnitTimer = new CAddUnitTimer();
        /// <summary>
        /// CloseDoor and OpenDoor queue their door events here. OnStart swaps in a registered
        /// instance.
        /// </summary>
        public CDoorChangeTimer m_pDoorChangeTimer = new CDoorChangeTimer();

        // 关卡通关
        public int m_nStopSceneTime = -1;

        // 敌人到终点的数量 Key = 敌人的TID，Value = 数量
        public Dictionary<uint, uint> m_oReachPointCount = new Dictionary<uint, uint>();

        public int m_nFirstAiTick = Environment.TickCount;

        // 场上统计
        public Dictionary<int, int> m_oSceneValue = new Dictionary<int, int>();

        /// <summary>
        /// Looked up from the map table by Init. If the lookup fails, Init returns false and the
        /// field stays null.
        /// </summary>
        public MapCfg m_pMapCfg;
        /// <summary>
        /// This proxy and the dynamic block proxy are only filled when SetMapData calls
        /// m_poBlockInfo.Init through out parameters. Until then both are null.
        /// </summary>
        public CNavigate m_poNavigateProxy;
        public CDynamicBlockProxy m_poDynamicblockproxy;
        /// <summary>
        /// Created in Init, except for map ID 0x0001, where Init returns before reaching this step
        /// and the field stays null.
        /// </summary>
        public CBlockInfo m_poBlockInfo;
        /// <summary>
        /// Chosen in OnStart from the logic config flags, either a room controller or an arena
        /// controller.
        /// </summary>
        public CSceneController m_pSceneController;
        /// <summary>
        /// OnStart does nothing beyond its once-guard when this is null, for example when Init
        /// returned early.
        /// </summary>
        public MapCfg m_pMapItem;
        public BattleStatisticalData m_oBattleStatisticalData;

        /// <summary>
        /// Created either by OnStart, when the map has a keep time, or by SetSceneKeepTime. UnInit
        /// kills it and sets it to null.
        /// </summary>
        public CSceneKeepTimer m_oSceneKeepTimer;

        public bool m_bIsSceneTimeOut;

        public Dictionary<uint, DPSUnitInfo> m_oTotalDamage = new Dictionary<uint, DPSUnitInfo>();
        public ulong m_qwSceneID;
        public CGeometry2D.CPoint m_oLastDeadPos = new CGeometry2D.CPoint();
        public bool m_bCanAttack = true;
        public int m_nWaitBeforeEndTime = 0;

        public bool m_bMissionStart = false;

        public MapLogicCfg m_oMapLogicCfg;

        /// <summary>
        /// Only created by Init on elite match maps, and null on every other map type.
        /// </summary>
        public EliteWatchingBattleMgr m_EliteWatchingMgr;

        /// <summary>
        /// Only created by Init on champion maps, and null otherwise.
        /// </summary>
        public WatchingChampionMgr m_WatchingChampion;

        /// <summary>
        /// Only sets the ID, the statistics object and the creation time. Map data waits until
        /// Init, so most members stay null or at their defaults until then.
        /// </summary>
        public CScene(UInt64 qwSceneID)
        {
            m_qwSceneID = qwSceneID;
            m_bIsSceneTimeOut = false;
            m_oBattleStatisticalData = new BattleStatisticalData();
            CreatedTime = Core.FrameBeginTime;
        }

        //皇城组队战需求
        public PtcG2CNtf_TianTiSeasonResult m_oTianTiBattleResult;

        public void SetTianTiResult(PtcG2CNtf_TianTiSeasonResult oPtc)
        {
            // Keeps the object returned by Clone, cast back to the protocol type, rather than the
            // instance the caller passed in. The two result setters below follow the same pattern.
            m_oTianTiBattleResult = (PtcG2CNtf_TianTiSeasonResult)oPtc.Clone();
        }

        //2V2结算 
        public PtcG2CNtf_PK2V2Result m_oPK2V2Result;
        public void SetPK2V2Result(PtcG2CNtf_PK2V2Result oPtc)
        {
            m_oPK2V2Result = (PtcG2CNtf_PK2V2Result)oPtc.Clone();
        }

        //3V3组队竞技结算
        public PtcG2CNtf_PK3V3SeasonResult m_oPK3V3BattleResult;
        public void SetPK3V3Result(PtcG2CNtf_PK3V3SeasonResult oPtc)
        {
            m_oPK3V3BattleResult = (PtcG2CNtf_PK3V3SeasonResult)oPtc.Clone();
        }

        /// <summary>
        /// Resolved through the singleton on every read, so the scene always uses whichever core
        /// the singleton currently holds.
        /// </summary>
        public CCore Core
        {
            get
            {
                return CSingletonCore.Instance().Core;
            }
        }

        public Dictionary<UInt32, UInt32> HitByNpcCount
        {
            get { return m_oHitByNpcCount; }
        }

        public BattleStatisticalData BattleStatisticalData
        {
            get { return m_oBattleStatisticalData; }
        }

        public CSceneController SceneController
        {
            get { return m_pSceneController; }
        }

        public MapCfg MapCfg
        {
            get { return m_pMapCfg; }
        }

        // 总伤害统计
        public void RecordTotalDamage(SortedDictionary<uint, DPSUnitInfo> oDa)
        {
            // Replaces the whole table: entries from an earlier call that are missing from the new
            // input disappear, and an empty input leaves the table empty.
            m_oTotalDamage.Clear();
            foreach (KeyValuePair<uint, DPSUnitInfo> kv in oDa)
            {
                m_oTotalDamage[kv.Key] = kv.Value;
            }
        }

        /// <summary>
        /// Returns the live dictionary itself, so a caller holding it sees the changes made by
        /// later RecordTotalDamage calls.
        /// </summary>
        public Dictionary<uint, DPSUnitInfo> GetTotalDamage()
        {
            return m_oTotalDamage;
        }

        /// <summary>
        /// Counts arrivals per role item ID; a null unit is ignored. For example, two enemies of
        /// the same role reaching the end point read back as 2 from GetReachPointCount.
        /// </summary>
        public void RecordReachPoint(CUnit unit)
        {
            if (unit == null)
                return;

            if (m_oReachPointCount.ContainsKey(unit.RoleItem.ID))
            {
                ++m_oReachPointCount[unit.RoleItem.ID];
            }
            else
            {
                m_oReachPointCount[unit.RoleItem.ID] = 1;
            }
        }

        public uint GetReachPointCount(uint roleID)
        {
            if (m_oReachPointCount.ContainsKey(roleID))
            {
                return m_oReachPointCount[roleID];
            }

            return 0;
        }

        /// <summary>
        /// A key that is not present starts from 0. For example, AddSceneValue(5, 3) and then
        /// AddSceneValue(5, -1) leaves 2 under key 5.
        /// </summary>
        public void AddSceneValue(int k, int v)
        {
            if (!m_oSceneValue.ContainsKey(k))
                m_oSceneValue[k] = 0;

            m_oSceneValue[k] += v;
        }

        /// <summary>
        /// Overwrites the value without reading it, and creates the key if it is absent.
        /// </summary>
        public void ChangeSceneValue(int k, int v)
        {
            m_oSceneValue[k] = v;
        }

        /// <summary>
        /// Returns 0 for an absent key, so a caller cannot tell an unset key from one that holds 0.
        /// </summary>
        public int GetSceneValue(int k)
        {
            if (!m_oSceneValue.ContainsKey(k))
                return 0;

            return m_oSceneValue[k];
        }

        /// <summary>
        /// Units owned by the local account get OnWin on their AI; every other unit that has AI is
        /// stopped. Units without AI are skipped.
        /// </summary>
        public void ChangeAllAi()
        {
            foreach (KeyValuePair<uint, CUnit> oKv in m_oMapID2Unit)
            {
                if (oKv.Value.UnitAiMgr != null)
                {
                    if (oKv.Value.AccountID == Core.Account.GetAccountID())
                    {
                        oKv.Value.UnitAiMgr.OnWin();
                    }
                    else
                    {
                        oKv.Value.UnitAiMgr.StopAnything();
                    }
                }
            }
        }

        public void StopAllAi()
        {
            foreach (KeyValuePair<uint, CUnit> oKv in m_oMapID2Unit)
            {
                if (oKv.Value.UnitAiMgr != null)
                {
                    oKv.Value.UnitAiMgr.StopAnything();
                }
            }
        }

        /// <summary>
        /// Units with AI have their current skill cut off. Path movement is stopped for every entry
        /// in the dictionary.
        /// </summary>
        public void StopAllNpcMove()
        {
            foreach (KeyValuePair<uint, CUnit> oKv in m_oMapID2Unit)
            {
                if (oKv.Value != null && oKv.Value.UnitAiMgr != null)
                {
                    oKv.Value.UnitAiMgr.StopSkillImmediately();
                }

                Core.PathMgr.StopMove(oKv.Value, true);
            }
        }

        /// <summary>
        /// Returns a new list, so callers may change it or kill its units while iterating. Units in
        /// the dead state are skipped, and only NPC types whose int value lies from 1 to 3
        /// inclusive are kept.
        /// </summary>
        public List<CUnit> GetAllBattleNpc()
        {
            List<CUnit> oList = new List<CUnit>();
            foreach (KeyValuePair<uint, CUnit> oKv in m_oMapID2Unit)
            {
                if (oKv.Value.UnitState == EUnitState.EUS_DEAD)
                    continue;

                if (1 <= (int)oKv.Value.NpcType && (int)oKv.Value.NpcType <= 3)
                {
                    oList.Add(oKv.Value);
                }
            }

            return oList;
        }

        /// <summary>
        /// With no current hero, every living battle NPC is killed. With a hero, only NPCs whose
        /// relation to it is opposite are killed.
        /// </summary>
        public void KillAllNpc()
        {
            List<CUnit> oList = GetAllBattleNpc();
            CUnit oCurHero = Core.Account.CurHero;
            for (int i = 0; i < oList.Count; ++i)
            {
                CUnit oUnit = oList[i];
                if (oCurHero == null || oCurHero.GetRelation(oUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    core.skill.DamageRecorder oRecorder =
                        oUnit.GetComponent(EUnitComponentType.DamageRecorder) as core.skill.DamageRecorder;
                    if (oRecorder != null)
                    {
                        // Resets the last attacker to 0 before HP is zeroed. _SaveDeadUnitData
                        // compares this ID with the local account to set KilledByPlayer.
                        oRecorder.LastAttackerAccountID = 0;
                    }

                    IAttributes pAttr = oUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                    pAttr[EAttribute.ATTR_HP] = 0;
                    // The current hero is passed as the source and may be null in the branch taken
                    // when there is no hero.
                    core.message.Message oMsg = new core.unit.FlyingBodyMessage(Core.Account.CurHero, oUnit);
                    Core.MessageDispatcher.PostMessage(oMsg);
                }
            }
        }

        /// <summary>
        /// Gives the remaining keep time in the same units as the timer manager. The order of
        /// checks matters: a missing timer or a timeout gives 0, a frozen stop time wins next, and
        /// only then is the live timer read.
        /// </summary>
        public int GetRemainTime()
        {
            if (m_oSceneKeepTimer == null || IsSceneTimeOut)
                return 0;

            if (m_nStopSceneTime >= 0)
                return m_nStopSceneTime;

            uint nextTriggerTime = Core.TimerMgr.GetNextTriggerTime(m_oSceneKeepTimer);
            // OnStart arms the timer with the fight start time plus the keep time as its last
            // argument, so the reported value can exceed the keep time. With a keep time of 180
            // and a fight start of 3, a reading of 183000 is capped to 180000. The four listed map
            // types skip the cap and show the raw value.
            if (MapCfg.MapType != EMapType.EMT_GUILD_BOSS 
                && MapCfg.MapType != EMapType.EMT_SUMMON_BOSS 
                && MapCfg.MapType != EMapType.EMT_GUILD_CAMP 
                && MapCfg.MapType != EMapType.EMT_CAMP_WAR
                && nextTriggerTime > m_pMapCfg.m_dwKeepTime * 1000)
            {
                return (int)(m_pMapCfg.m_dwKeepTime * 1000);
            }

            return (int)nextTriggerTime;
        }

        /// <summary>
        /// True only for the six listed map types; every other map type returns false.
        /// </summary>
        public bool IsNeedWait()
        {
            if (MapCfg.MapType != EMapType.EMT_CHAMPION &&
                MapCfg.MapType != EMapType.EMT_ONLINE_ARENA &&
                MapCfg.MapType != EMapType.EMT_PK2V2 &&
                MapCfg.MapType != EMapType.EMT_NEW_PK2V2 &&
                MapCfg.MapType != EMapType.EMT_BATTLE_FIELD &&
                MapCfg.MapType != EMapType.EMT_ELITE_MATCH )
            {
                return false;
            }

            return true;
        }

        public void StopSceneKeepPost()
        {
            if (m_oSceneKeepTimer != null)
            {
                m_oSceneKeepTimer.StopPost();
            }
        }

        private bool m_bOnStart = false;
        /// <summary>
        /// The flag is set before any check, so an OnStart that stops early, for example on a null
        /// map item or a failed controller Init, is never retried on this scene.
        /// </summary>
        public void OnStart()
        {
            if (m_bOnStart)
            {
                return;
            }

            m_bOnStart = true;

            if (m_pMapItem == null)
                return;

            // A room controller gets the map's NPC waves and its win-on-timeout flag. If neither
            // the room flag nor the arena flag is set, no controller is assigned here.
            if (m_oMapLogicCfg.m_bIsRoomScene)
            {
                m_pSceneController = new CRoomSceneController(Core, this, m_pMapCfg.NpcWaves, m_pMapCfg.m_bWinOnTimeout);
            }
            else if (m_oMapLogicCfg.m_bIsArenaScene)
            {
                m_pSceneController = new CArenaSceneController(Core, this);
            }

            // A failed controller Init returns before the statistics are reset and before any
            // timer is registered. The field-initialized add-unit timer is then left in place.
            if (!m_pSceneController.Init())
            {
                return;
            }

            if (m_oMapLogicCfg.m_bResetAiState)
            {
                Core.SetCurAiState(EAutoPlayState.EAPS_NOAI);
            }

            m_oBattleStatisticalData.Init();

            if (m_pMapCfg.m_dwKeepTime > 0)
            {
                // An existing keep timer is kept while HasWait reports true, for example one that
                // SetSceneKeepTime armed before OnStart. Otherwise a fresh timer replaces it.
                if (m_oSceneKeepTimer == null || !m_oSceneKeepTimer.HasWait())
                {
                    m_oSceneKeepTimer = new CSceneKeepTimer();
                    Core.TimerMgr.SetTimer(m_oSceneKeepTimer, "m_oSceneKeepTimer", m_pMapCfg.m_dwKeepTime * 1000, 1, (uint)(MapCfg.m_wFightStartTime * 1000 + m_pMapCfg.m_dwKeepTime * 1000));
                }
            }

            // Both timers below are fresh instances that replace the ones created with the scene.
            // Anything queued in the earlier instances can no longer be reached through these
            // fields.
            m_pAddUnitTimer = new CAddUnitTimer();
            Core.TimerMgr.SetTimer(m_pAddUnitTimer, "m_pAddUnitTimer", 200, 0x0FFFFFFF, 0);

            m_pDoorChangeTimer = new CDoorChangeTimer();
            Core.TimerMgr.SetTimer(m_pDoorChangeTimer, "m_pDoorChangeTimer", 100, 0x0FFFFFFF, 0);
        }

        /// <summary>
        /// Returns false when the map config, the logic config or the map item is missing. Members
        /// set before the failing step stay assigned.
        /// </summary>
        public bool Init(ushort wMapID)
        {           
            m_pMapCfg = Core.MapTableMgr.GetMap(wMapID);
            if (m_pMapCfg == null)
            {
                return false;
            }

            m_oMapLogicCfg = Core.TableMgr.MapLogicCfgTable.GetMapLogicCfg(m_pMapCfg.MapType);
            if (m_oMapLogicCfg == null)
            {
                return false;
            }

            // For this map ID, Init succeeds right after the configs load, with no path manager,
            // block info or map item. SetMapData also returns early for it, and OnStart stops at
            // its map item check.
            if (wMapID == (UInt16)0x0001)
            {
                return true;
            }

            Core.PathMgr.Init();

            m_poBlockInfo = new CBlockInfo();

            // Goes through the property. Because the value is false, no protocol is sent; the only
            // effect is to allow a later start notification.
            MissionStart = false;

            m_pMapItem = Core.GetMapItem(wMapID);
            if (m_pMapItem == null)
            {
                return false;
            }

            if(m_pMapCfg.MapType == EMapType.EMT_ELITE_MATCH)
            {
                m_EliteWatchingMgr = new EliteWatchingBattleMgr(Core);
            }

            if(m_pMapCfg.MapType == EMapType.EMT_CHAMPION)
            {
                m_WatchingChampion = new WatchingChampionMgr(Core);
            }

            return true;

        }
        /// <summary>
        /// Order of teardown: skills are unloaded first, then the add-unit and door timers are
        /// killed, then the controller and the path manager are shut down, then every unit is
        /// removed, and the keep timer is killed last.
        /// </summary>
        public void UnInit()
        {
            Core.SkillManager.UnloadAllSkills();

            if (m_pAddUnitTimer != null)
            {
                Core.TimerMgr.KillTimer(m_pAddUnitTimer);
            }

            if (m_pDoorChangeTimer != null)
            {
                Core.TimerMgr.KillTimer(m_pDoorChangeTimer);
            }

            if (m_pSceneController != null)
            {
                m_pSceneController.UnInit();
            }

            Core.PathMgr.UnInit();

            // The keys are copied first because RemoveUnit deletes from m_oMapID2Unit. Removing
            // entries while enumerating the sorted dictionary would throw an
            // InvalidOperationException.
            List<uint> oKey = new List<uint>();
            foreach (KeyValuePair<UInt32, CUnit> kv in m_oMapID2Unit)
            {
                oKey.Add(kv.Key);
            }

            for (int i = 0; i < oKey.Count; ++i)
            {
                RemoveUnit(oKey[i]);
            }

            if (m_oSceneKeepTimer != null)
            {
                Core.TimerMgr.KillTimer(m_oSceneKeepTimer);
                m_oSceneKeepTimer = null;
            }
        }

        /// <summary>
        /// Loads every ID collected by GetAllSkillID, casting each one to ushort for the skill
        /// manager.
        /// </summary>
        public void LoadSkills()
        {
            List<uint> oSkills = GetAllSkillID();
            for (int i = 0; i < oSkills.Count; ++i)
            {
                Core.SkillManager.LoadSkill((ushort)oSkills[i]);
            }
        }

        //根据战场ID得到地图ID
        public ushort MapID
        {
            // Returns 0 until Init has found a map config.
            get
            {
                if (m_pMapCfg == null)
                    return 0;

                return m_pMapCfg.ID;
            }
        }

        // 根据ID获取指定单位
        public CUnit GetUnit(uint dwUnitID)
        {
            CUnit pUnit = null;
            if (!m_oMapID2Unit.TryGetValue(dwUnitID, out pUnit))
                return null;

            return pUnit;
        }

        // 根据账号获取单位
        public CUnit GetUnitByAccoutID(ulong qwAccountID)
        {
            foreach (KeyValuePair<uint, CUnit> kv in m_oMapID2Unit)
            {
                if (kv.Value.AccountID == qwAccountID)
                {
                    return kv.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the hero index built by RealAddUnit, which keeps only the first hero registered
        /// for each account.
        /// </summary>
        public CUnit GetHeroUnitByAccountID(ulong qwAccountID)
        {
            CUnit pUnit = null;
            if (m_oMapAccountID2HeroUnit.TryGetValue(qwAccountID, out pUnit))
            {
                return pUnit;
            }

            return null;
        }

        //判断Npc是否全部创建
        public bool IsNpcAllCreate()
        {
            // False when there is no add-unit timer. Otherwise true once the timer's buffer is
            // empty.
            if (m_pAddUnitTimer == null)
            {
                return false;
            }

            return m_pAddUnitTimer.GetBufferCount() == 0;
        }

        // 添加单位
        public bool RealAddUnit(CUnit oUnit, FloatVector3 oVector3, float fFaceTo)
        {
            if (oUnit == null)
                return false;

            if (m_oMapID2Unit.ContainsKey(oUnit.UnitID))
                return false;

            m_oMapID2Unit[oUnit.UnitID] = oUnit;

            if (oUnit.UnitType == EUnitType.EUT_HERO)
            {
                m_oVecHero.Add(oUnit);
                // A second hero with the same account is still added to the hero list and the unit
                // map, but the account index keeps pointing at the first one.
                if (!m_oMapAccountID2HeroUnit.ContainsKey(oUnit.AccountID))
                {
                    m_oMapAccountID2HeroUnit.Add(oUnit.AccountID, oUnit);
                }
            }

            // The birth position and the current position are set from the same vector, field by
            // field.
            oUnit.BirthPos.m_fX = oVector3.m_fX;
            oUnit.BirthPos.m_fY = oVector3.m_fY;
            oUnit.BirthPos.m_fZ = oVector3.m_fZ;

            oUnit.Position.Coordinate.m_fX = oVector3.m_fX;
            oUnit.Position.Coordinate.m_fY = oVector3.m_fY;
            oUnit.Position.Coordinate.m_fZ = oVector3.m_fZ;
            oUnit.Position.FaceTo = fFaceTo;
            oUnit.OnEnterScene();

            // 发送添加对象事件
            CNewUnitEvent oEvt = new CNewUnitEvent(oUnit);
            Core.EventHandler.PostEvent(oEvt);

            if (oUnit.UnitType == EUnitType.EUT_NPC)
            {
                oUnit.GetComponent(EUnitComponentType.Attribute);
            }
            return true;
        }

        /// <summary>
        /// An empty buffer forces an immediate add. A non-empty buffer queues the unit behind the
        /// units already waiting, which keeps their order. A queued unit returns true at once, even
        /// though a later RealAddUnit may still reject it.
        /// </summary>
        public bool AddUnit(CUnit oUnit, FloatVector3 oVector3, float fFaceTo, bool immediately = false)
        {
            if (m_pAddUnitTimer.GetBufferCount() == 0)
            {
                immediately = true;
            }

            if (immediately)
            {
                return RealAddUnit(oUnit, oVector3, fFaceTo);
            }

            m_pAddUnitTimer.AddUnit(oUnit, oVector3, fFaceTo);
            return true;
        }

        /// <summary>
        /// Any current keep timer is killed and replaced, with keepTime × 1000 passed as both the
        /// period and the last argument. Clearing the timeout flag and the frozen stop time lets
        /// GetRemainTime count down again.
        /// </summary>
        public void SetSceneKeepTime(uint keepTime)
        {
            if (m_oSceneKeepTimer != null)
            {
                Core.TimerMgr.KillTimer(m_oSceneKeepTimer);
            }

            m_oSceneKeepTimer = new CSceneKeepTimer();
            Core.TimerMgr.SetTimer(m_oSceneKeepTimer, "m_oSceneKeepTimer", keepTime * 1000, 1, keepTime * 1000);

            m_bIsSceneTimeOut = false;
            m_nStopSceneTime = -1;
        }

        public void ActivateUnit(uint unitID)
        {
            m_pAddUnitTimer.ActivateUnAddedNpc(unitID);
        }

        /// <summary>
        /// Appends a snapshot for every call, so the same unit reported twice gets two records and
        /// is counted twice by the killed-count queries.
        /// </summary>
        public void _OnNpcDie(CUnit unit)
        {
            m_oDeadNpcs.Add(_SaveDeadUnitData(unit));
        }

        /// <summary>
        /// KilledByPlayer is true only when the last recorded attacker equals the local account ID.
        /// IsKilled is true whenever the unit has a damage recorder at all, whoever attacked it.
        /// </summary>
        private DeadNpcData _SaveDeadUnitData(CUnit unit)
        {
            DeadNpcData data = new DeadNpcData();

            {
                data.Unit = unit;
                data.TemplateID = unit.UnitTemplate.ID;
                data.Buffs = new List<DeadNpcBuffData>();

                core.skill.DamageRecorder recorder = unit.GetComponent(EUnitComponentType.DamageRecorder) as core.skill.DamageRecorder;
                if (recorder != null && recorder.LastAttackerAccountID == Core.Account.GetAccountID())
                {
                    data.KilledByPlayer = true;
                }
                else
                {
                    data.KilledByPlayer = false;
                }

                if (recorder != null)
                {
                    data.IsKilled = true;
                }
                else
                {
                    data.IsKilled = false;
                }
            }

            {
                core.buff.BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as core.buff.BuffList;
                if (buffList != null)
                {
                    // Declared without an initializer and then filled field by field, which means
                    // DeadNpcBuffData is a struct. Each Add therefore stores its own copy of the
                    // ID and level.
                    DeadNpcBuffData buffData;
                    foreach (core.buff.IBuffWrapper buff in buffList)
                    {
                        buffData.ID = buff.Buff.ID;
                        buffData.Level = buff.Level;
                        data.Buffs.Add(buffData);
                    }
                }
            }

            return data;
        }

        public bool RecordFollowPointArrival(CUnit unit)
        {
            if (m_oFollowPointArrivalRecord.ContainsKey(unit.UnitTemplate.ID))
            {
                ++m_oFollowPointArrivalRecord[unit.UnitTemplate.ID];
            }
            else
            {
                // A template seen for the first time is stored as 1, so the count matches the
                // arrivals: three arrivals read back as 3.
                m_oFollowPointArrivalRecord.Add(unit.UnitTemplate.ID, 1);
            }
            // Always returns true.
            return true;
        }

        public uint GetFollowPointArrivalCount(uint npcTID)
        {
            if (m_oFollowPointArrivalRecord.ContainsKey(npcTID))
            {
                return m_oFollowPointArrivalRecord[npcTID];
            }
            return 0;
        }

        /// <summary>
        /// Adds up the arrivals of every template. With counts of 2 for one template and 3 for
        /// another, it returns 5.
        /// </summary>
        public uint GetFollowPointArrivalCount()
        {
            uint count = 0;
            foreach (uint number in m_oFollowPointArrivalRecord.Values)
            {
                count += number;
            }
            return count;
        }

        /// <summary>
        /// Reads counts that other code writes through the HitByNpcCount property. An absent
        /// template gives 0.
        /// </summary>
        public uint GetHitByNpcCount(uint npcTID)
        {
            if (m_oHitByNpcCount.ContainsKey(npcTID))
            {
                return m_oHitByNpcCount[npcTID];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Only the first dead record with a matching template is checked. If that record lacks the
        /// buff and level, the method returns false even when a later record of the same template
        /// has them.
        /// </summary>
        public bool CheckNpcBuffWhenDie(uint npcTID, ushort buffID, ushort buffLevel)
        {
            for (int i = 0; i < m_oDeadNpcs.Count; ++i)
            {
                DeadNpcData data = m_oDeadNpcs[i];
                if (npcTID == data.TemplateID)
                {
                    for (int j = 0; j < data.Buffs.Count; ++j)
                    {
                        DeadNpcBuffData buffData = data.Buffs[j];
                        if (buffID == buffData.ID && buffLevel == buffData.Level)
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// The first unit in unit ID order with the template decides the result, including units
        /// still registered while dead. The percentage is HP × 100 / max HP: 450 of 1000 gives 45,
        /// which passes a threshold of 45 but fails one of 50. No matching unit gives false.
        /// </summary>
        public bool CheckNpcHP(uint npcTID, int hpThreshold)
        {
            foreach (CUnit unit in m_oMapID2Unit.Values)
            {
                if (unit.UnitTemplate.ID == npcTID)
                {
                    Attributes atr = unit.GetComponent(EUnitComponentType.Attribute) as Attributes;
                    uint npcHpPercent = (uint)(atr[EAttribute.ATTR_HP] * 100 / atr[EAttribute.ATTR_MAX_HP]);
                    if ((long)npcHpPercent >= hpThreshold)
                        return true;
                    else
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// With isByPlayer true, it counts this template's records that were killed by the local
        /// account. With false, it counts every record that had a damage recorder, whoever the
        /// attacker was.
        /// </summary>
        public uint GetKilledNpcCount(uint npcTID, bool isByPlayer = true)
        {
            uint count = 0;
            for (int i = 0; i < m_oDeadNpcs.Count; ++i)
            {
                DeadNpcData data = m_oDeadNpcs[i];

                if (isByPlayer)
                {
                    if (data.TemplateID == npcTID && data.KilledByPlayer)
                    {
                        ++count;
                    }
                }
                else
                {
                    if (data.TemplateID == npcTID && data.IsKilled)
                    {
                        ++count;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// The same two counting modes as the overload above, applied to every dead record
        /// regardless of template.
        /// </summary>
        public uint GetKilledNpcCount(bool isByPlayer = true)
        {
            uint count = 0;
            for (int i = 0; i < m_oDeadNpcs.Count; ++i)
            {
                DeadNpcData data = m_oDeadNpcs[i];

                if (isByPlayer)
                {
                    if (data.KilledByPlayer)
                    {
                        ++count;
                    }
                }
                else
                {
                    if (data.IsKilled)
                    {
                        ++count;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Matches on the instance unit ID stored in the snapshot, not on the template, so it can
        /// tell apart two NPCs of the same template.
        /// </summary>
        public bool IsUnitKilledByPlayer(uint unitID)
        {
            for (int i = 0; i < m_oDeadNpcs.Count; ++i)
            {
                DeadNpcData data = m_oDeadNpcs[i];
                if (data.Unit.UnitID == unitID && data.KilledByPlayer)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The earliest dead record of the template decides. Later kills of the same template are
        /// never consulted.
        /// </summary>
        public bool CheckNpcKilledByPlayer(uint npcTID)
        {
            for (int i = 0; i < m_oDeadNpcs.Count; ++i)
            {
                DeadNpcData data = m_oDeadNpcs[i];
                if (data.TemplateID == npcTID)
                {
                    return data.KilledByPlayer;
                }
            }

            return false;
        }

        /// <summary>
        /// Any registered unit with the template counts, including one in the dead state that has
        /// not yet been removed. GetAllBattleNpc, by contrast, filters out dead units.
        /// </summary>
        public bool CheckNpcSurvival(uint npcTID)
        {
            foreach (CUnit unit in m_oMapID2Unit.Values)
            {
                if (unit.UnitTemplate.ID == npcTID)
                {
                    return true;
                }
            }

            return false;
        }

        // 移除单位
        public bool RemoveUnit(uint dwUnitID, int aniID = -500)
        {
            CUnit pUnit = null;
            if (!m_oMapID2Unit.TryGetValue(dwUnitID, out pUnit))
                return false;

            // 移除角色之前停止移动
            pUnit.Core.PathMgr.StopMove(pUnit, true);
            IAttributes pAttr = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // A unit at 0 HP or below has its whole AI stopped; every removed unit with AI has its
            // current skill cut off.
            if (pAttr[EAttribute.ATTR_HP] <= 0 && pUnit.UnitAiMgr != null)
            {
                pUnit.UnitAiMgr.StopAnything();
            }
            if (pUnit.UnitAiMgr != null)
                pUnit.UnitAiMgr.StopSkillImmediately();
            if (pUnit.UnitType == EUnitType.EUT_HERO)
            {
                m_oMapAccountID2HeroUnit.Remove(pUnit.AccountID);
            }
            pUnit.OnLeaveScene();
            m_oVecHero.Remove(pUnit);
            m_oMapID2Unit.Remove(dwUnitID);

            // 发送移除对象事件
            CUnitLeaveEvent oEvt = new CUnitLeaveEvent(pUnit, aniID, pUnit.RoleItem.DisappearSoon);
            Core.EventHandler.PostEvent(oEvt);
            return true;
        }

        /// <summary>
        /// Measures a 2D distance from sc to each hero's position, with the radius inclusive.
        /// Heroes are checked in the order they were added, and their state is not considered.
        /// </summary>
        public bool HasHeroInRange(CGeometry2D.CPoint sc, float r)
        {
            for (int i = 0; i < m_oVecHero.Count; ++i)
            {
                float distance = (float)CGeometry2D.Distance(sc, CGeometry2D.FloatV3ToPoint2(m_oVecHero[i].Position.Coordinate));
                if (distance <= r)
                {
                    return true;
                }
            }
            return false;
        }

        public UInt32 CloseDoor(double dPosX, double dPosY, double dWidth, double dHeight, double dAngle)
        {
            // The angle is flipped twice. With an input of 30, the block is built at 330 degrees
            // converted to radians, while the event carries 360 - 330 = 30, the input angle.
            dAngle = (360 - dAngle);

            CDoorChangeEvent evt = new CDoorChangeEvent(0, null,
                (float)dWidth, (float)dHeight);
            evt.X = (float)dPosX;
            evt.Y = (float)dPosY;
            evt.Angle = (float)(360 - dAngle);
            evt.IsClose = true;

            dAngle = dAngle * CGeometry2D.PI / 180.0;

            // Shifts the door position from world coordinates to block-grid coordinates, using the
            // ground start X and Z. The grid index is the shifted position times CoordXiShu,
            // truncated to short.
            dPosX -= m_poBlockInfo.m_fGroundStartX;
            dPosY -= m_poBlockInfo.m_fGroundStartZ;

            CMouldBlock oMouldBlock = m_poDynamicblockproxy.CreateBoundBoxMouldBlock(dPosX, dPosY, dWidth, dHeight, dAngle);
            uint unBlockID = m_poDynamicblockproxy.AddMouldBlock(oMouldBlock, 4, 4, new CIndex(
                    (short)(dPosX * m_poBlockInfo.CoordXiShu),
                    (short)(dPosY * m_poBlockInfo.CoordXiShu)));

            // The ID of the dynamic block doubles as the door ID. Callers pass this same value to
            // OpenDoor.
            evt.DoorID = unBlockID;

            m_pDoorChangeTimer.AddEvent(evt);

            return unBlockID;
        }

        /// <summary>
        /// A failed release queues no event and leaves DoorChangeTick unchanged. A successful one
        /// updates the tick and queues an open event with a zero size.
        /// </summary>
        public bool OpenDoor(UInt32 dwBlockID)
        {
            //门开
            bool bRet = m_poDynamicblockproxy.ReleaseDynamicMouldBlock(dwBlockID);
            if (bRet == true)
            {
                m_nDoorChangeTick = Environment.TickCount;

                CDoorChangeEvent evt = new CDoorChangeEvent(0, null, 0, 0);
                evt.IsClose = false;
                evt.DoorID = dwBlockID;

                m_pDoorChangeTimer.AddEvent(evt);
            }

            return bRet;
        }

        /// <summary>
        /// Compares by unit ID only, so a different unit object that carries the same ID also
        /// counts as present.
        /// </summary>
        public bool IsExist(CUnit poUnit)
        {
            return (GetUnit(poUnit.UnitID) != null);
        }

        /// <summary>
        /// Needs Init to have created m_poBlockInfo. The block info fills the dynamic block proxy
        /// and the navigate proxy through out parameters.
        /// </summary>
        public void SetMapData(bool[,] mapData, int gridNumPerMeter, float groundStartX, float groundLevelY, float groundStartZ)
        {
            if (m_pMapCfg.ID == (ushort)0x0001)
            {
                return;
            }

            m_poBlockInfo.Init(Core, out m_poDynamicblockproxy, out m_poNavigateProxy,
                mapData, gridNumPerMeter, groundStartX, groundLevelY, groundStartZ);
        }

        public bool IsInScene(uint uID)
        {
            return m_oMapID2Unit.ContainsKey(uID);
        }

        /// <summary>
        /// Enumerates the live sorted dictionary, so a unit's Update must not add or remove scene
        /// units during the loop, or the enumerator throws.
        /// </summary>
        public void Update()
        {
            foreach (KeyValuePair<uint, CUnit> kv in m_oMapID2Unit)
            {
                kv.Value.Update();
            }
        }

        public CNavigate GetNavigate()
        {
            return m_poNavigateProxy;
        }

        public CDynamicBlockProxy GetDynamicblockproxy()
        {
            return m_poDynamicblockproxy;
        }

        public CBlockInfo GetBlockInfo()
        {
            return m_poBlockInfo;
        }

        /// <summary>
        /// Returns the dictionary's live value collection, which reflects later adds and removals.
        /// </summary>
        public ICollection<CUnit> GetAllUnits()
        {
            return m_oMapID2Unit.Values;
        }

        public void PrintAllNpc()
        {
            foreach (KeyValuePair<UInt32, CUnit> kv in m_oMapID2Unit)
            {
            }
        }

        public void PrintAllDeadNpc()
        {
            for (int i = 0; i < m_oDeadNpcs.Count; ++i)
            {
                DeadNpcData data = m_oDeadNpcs[i];
            }
        }

        /// <summary>
        /// Returns null when the core has no current scene. The enemy skills come from Core.Scene's
        /// map config and are appended without de-duplication, so an enemy list of [5, 5] keeps
        /// both entries. Every later source is added only if its ID is not already in the list.
        /// </summary>
        public List<uint> GetAllSkillID(bool skipEnemy = false)
        {
            if (Core.Scene == null)
                return null;

            List<uint> skills = new List<uint>();

            if (!skipEnemy)
            {
                foreach (uint skill in Core.Scene.MapCfg.EnemySkillList)
                {
                    skills.Add(skill);
                }
            }



            foreach (CUnit unit in Core.Account.BattleHeros)
            {
                uint dwAiCfgID = unit.RoleItem.AiCfgID;
                AiCfg pAiCfg = CSingletonCore.Instance().Core.AiCfgMgr.GetAiCfg(dwAiCfgID);
                // The AI skill lists are used only when the AI config ID is nonzero and the config
                // is found. The develop, regular, normal and extra skills are added in either
                // case.
                if (dwAiCfgID != 0u && pAiCfg != null)
                {
                    for (int i = 0; i < pAiCfg.m_oSkillList.Count; ++i)
                    {
                        for (int j = 0; j < pAiCfg.m_oSkillList[i].Count; j++)
                        {
                            // Contains is a linear scan, so the whole collection grows
                            // quadratically with the number of skills gathered.
                            if (!skills.Contains(pAiCfg.m_oSkillList[i][j]))
                            {
                                skills.Add(pAiCfg.m_oSkillList[i][j]);
                            }
                        }
                    }
                }

                List<UInt16> devSkills = CSingletonCore.Instance().Core.Account.HeroDevelop.GetAllCanCastSkill(unit.HeroInfo);
                foreach (UInt16 skill in devSkills)
                {
                    if (!skills.Contains(skill))
                    {
                        skills.Add(skill);
                    }
                }

                if (!skills.Contains((uint)unit.RoleItem.RegularSkill))
                {
                    skills.Add((uint)unit.RoleItem.RegularSkill);
                }

                foreach (int skill in unit.RoleItem.Skill)
                {
                    if (!skills.Contains((uint)skill))
                    {
                        skills.Add((uint)skill);
                    }
                }

                foreach (int skill in unit.RoleItem.ExtraSkill)
                {
                    if (!skills.Contains((uint)skill))
                    {
                        skills.Add((uint)skill);
                    }
                }
            }

            //skip pve enemy skill.
            if (SceneController == null)
                return skills;

            // Only an arena controller contributes opponent heroes, and only when enemy skills are
            // not skipped.
            CArenaSceneController ctrl = SceneController as CArenaSceneController;

            if (ctrl != null && skipEnemy == false)
            {
                foreach (CUnit unit in ctrl.BattleHeros)
                {
                    uint dwAiCfgID = unit.RoleItem.AiCfgID;
                    AiCfg pAiCfg = CSingletonCore.Instance().Core.AiCfgMgr.GetAiCfg(dwAiCfgID);
                    if (dwAiCfgID != 0u && pAiCfg != null)
                    {
                        for (int i = 0; i < pAiCfg.m_oSkillList.Count; ++i)
                        {
                            for (int j = 0; j < pAiCfg.m_oSkillList[i].Count; j++)
                            {
                                if (!skills.Contains(pAiCfg.m_oSkillList[i][j]))
                                {
                                    skills.Add(pAiCfg.m_oSkillList[i][j]);
                                }
                            }
                        }
                    }

                    List<UInt16> devSkills = CSingletonCore.Instance().Core.Account.HeroDevelop.GetAllCanCastSkill(unit.HeroInfo);
                    foreach (UInt16 skill in devSkills)
                    {
                        if (!skills.Contains(skill))
                        {
                            skills.Add(skill);
                        }
                    }

                    if (!skills.Contains((uint)unit.RoleItem.RegularSkill))
                    {
                        skills.Add((uint)unit.RoleItem.RegularSkill);
                    }

                    foreach (int skill in unit.RoleItem.Skill)
                    {
                        if (!skills.Contains((uint)skill))
                        {
                            skills.Add((uint)skill);
                        }
                    }

                    foreach (int skill in unit.RoleItem.ExtraSkill)
                    {
                        if (!skills.Contains((uint)skill))
                        {
                            skills.Add((uint)skill);
                        }
                    }
                }

                // Team entries have no unit, so their skills are resolved from the role table by
                // template ID. The same five sources are used as for the units above.
                foreach (HeroInfo info in ctrl.GetHeroTeamInfo())
                {
                    RoleTableCfg role = Core.TableMgr.RoleTable.GetRoleTableCfg(info.m_dwTemplateID);
                    uint dwAiCfgID = role.m_dwAiCfgID;
                    AiCfg pAiCfg = CSingletonCore.Instance().Core.AiCfgMgr.GetAiCfg(dwAiCfgID);
                    if (dwAiCfgID != 0u && pAiCfg != null)
                    {
                        for (int i = 0; i < pAiCfg.m_oSkillList.Count; ++i)
                        {
                            for (int j = 0; j < pAiCfg.m_oSkillList[i].Count; j++)
                            {
                                if (!skills.Contains(pAiCfg.m_oSkillList[i][j]))
                                {
                                    skills.Add(pAiCfg.m_oSkillList[i][j]);
                                }
                            }
                        }
                    }

                    List<UInt16> devSkills = CSingletonCore.Instance().Core.Account.HeroDevelop.GetAllCanCastSkill(info);
                    foreach (UInt16 skill in devSkills)
                    {
                        if (!skills.Contains(skill))
                        {
                            skills.Add(skill);
                        }
                    }

                    if (!skills.Contains((uint)role.m_nRegularSkill))
                    {
                        skills.Add((uint)role.m_nRegularSkill);
                    }

                    foreach (int skill in role.m_oSkill)
                    {
                        if (!skills.Contains((uint)skill))
                        {
                            skills.Add((uint)skill);
                        }
                    }

                    foreach (int skill in role.m_oExtraSkill)
                    {
                        if (!skills.Contains((uint)skill))
                        {
                            skills.Add((uint)skill);
                        }
                    }
                }

            }

            return skills;
        }

        /// <summary>
        /// Reads MapLogic, so it can only be evaluated after Init has assigned the logic config.
        /// </summary>
        public bool IsOnlineScene
        {
            get { return MapLogic.m_bIsOnLineScene; }
        }

        public bool IsOfflineScene
        {
            get { return !IsOnlineScene; }
        }

    }
}
