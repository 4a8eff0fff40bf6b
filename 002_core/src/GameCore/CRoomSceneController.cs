/*
 * Runs a room-based map. It tracks which region and which wave of NPCs is current, spawns static,
 * pre-group, wave and queued temporary NPCs through one creation helper, and opens or closes each
 * door by remembering the blocking unit the scene returns. It also decides whether a region or
 * wave has been cleared, scores reward-star conditions, handles win or fail, and auto-switches the
 * player's battle hero by HP or by type matchup. The clear checks share state with the spawners:
 * tempNpcs and clearedFromWaveNpcs are emptied each time a wave, a pre-group or new progress is
 * set. Static NPCs must be created before they can be activated or checked, a pre-group must be
 * created before it is activated, and a queued temporary wave set is spawned only once the hero
 * stands inside the rectangle of its first region.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using core;
using core.unit;

namespace GameCore
{
    public class CRoomSceneController : CSceneController
    {
        /// <summary>
        /// Wave data for the whole map. Most methods here index its Regions list from zero and
        /// bound-check against RegionCount.
        /// </summary>
        public RoomMapNpcWaves m_oRoomMapNpcWaves;
        // 当前刷新到第几个关卡
        public int m_nCurRegionIndex;
        // 当前刷新到该关卡的第几波怪物
        public int m_nCurGroupIndex;
        // 当前刷新到的关卡信息
        public RoomMapRegion m_oRoomMapRegion;

        // 给后处理用的数据
        public bool m_bWin;

        // 当活目标低于这个血就换。
        public uint m_dwChangeHeroHpLimit;

        // 只换血量高于这个值的英雄
        public uint m_dwNextHeroHpLimit;

        /// <summary>
        /// Set once by the constructor. Only WinOnTimeout reads it.
        /// </summary>
        public bool m_bWinOnTimeout;

        //当前关卡的门
        public System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<uint>> m_oAllClosedDoor;

        //当前关卡是否是刚进游戏后的第一个关卡
        public bool m_bIsStartRegion;

        // 服务器确认的最后完成的关卡和波数
        public int m_nServerCompleteRegion = -1;
        /// <summary>
        /// Both server-confirmed values start at -1, before any region or wave has been reported.
        /// </summary>
        public int m_nServerCompleteGroup = -1;

        /// <summary>
        /// Holds one list of static NPC unit IDs per region, indexed by region. The constructor
        /// pre-sizes it, CreateStaticNpc appends to it, and nothing in this class removes entries.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<uint>> m_oVecAllStaticNpc = new System.Collections.Generic.List<System.Collections.Generic.List<uint>>();
        /// <summary>
        /// Holds one entry per reward-star condition, in map-config order. RewardStar overwrites
        /// each Success flag.
        /// </summary>
        public List<RewardStarState> m_oVecRewardStarState = new List<RewardStarState>();
        /// <summary>
        /// Holds units spawned from queued temporary waves. Every clear check also counts the
        /// hostile ones here, so a living temporary enemy blocks a region or wave from clearing.
        /// SetProgress, CreatePreNpc and CreateNpcGroup empty it.
        /// </summary>
        public List<CUnit> tempNpcs = new List<CUnit>();
        /// <summary>
        /// Holds units passed to ClearNpcInWave. Clear checks skip them even while they are still
        /// alive. It is emptied at the same points as tempNpcs.
        /// </summary>
        public List<CUnit> clearedFromWaveNpcs = new List<CUnit>();
        /// <summary>
        /// A queue of wave sets loaded by AddTempNpcWave. Each waits here until CheckWait2AddWaves
        /// sees the hero inside the set's first region.
        /// </summary>
        public List<RoomMapNpcWaves> m_oWait2AddWaves = new List<RoomMapNpcWaves>();

        /// <summary>
        /// npcWaves is used straight away, so a null argument throws here. Progress starts at
        /// -1/-1, meaning no region or wave has been spawned yet.
        /// </summary>
        public CRoomSceneController(CCore pCore, CScene pScene, RoomMapNpcWaves npcWaves, bool winOnTimeout)
            : base(pCore, pScene)
        {
            m_bWinOnTimeout = winOnTimeout;
            m_oRoomMapNpcWaves = npcWaves;
            m_nCurRegionIndex = -1;
            m_nCurGroupIndex = -1;

            // Creates one static-NPC list per region, so m_oVecAllStaticNpc[regionIndex] exists
            // for every index below the region count.
            for (int i = 0; i < npcWaves.GetRoomMapRegionCount(); i++)
            {
                m_oVecAllStaticNpc.Add(new List<uint>());
            }

            // Every known door starts with an empty list, which the door methods treat as open. A
            // closed door holds the unit ID returned by Scene.CloseDoor. Only IDs present in
            // AllDoors get an entry, so lookups must first pass GetDoorByID.
            m_oAllClosedDoor = new Dictionary<uint, List<uint>>();
            foreach (KeyValuePair<uint, RoomMapDoorInfo> item in m_oRoomMapNpcWaves.AllDoors)
            {
                m_oAllClosedDoor[item.Key] = new List<uint>();
            }

            // Every condition starts unmet. It is only re-evaluated when RewardStar runs.
            for (int i = 0; i < m_pScene.MapCfg.RewardStarConditionList.Count; i++)
            {
                RewardStarState oState = new RewardStarState();
                oState.RewardStarCondition = m_pScene.MapCfg.RewardStarConditionList[i];
                oState.Success = false;
                m_oVecRewardStarState.Add(oState);
            }

            // Both thresholds come from the global config entry with ID 1. They are compared
            // against HP percentages (0–100) that the hero-change checks compute.
            GlobalCfg oGlobalCfg = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1);
            m_dwChangeHeroHpLimit = oGlobalCfg.m_dwChangeHeroHpLimit;
            m_dwNextHeroHpLimit = oGlobalCfg.m_dwNextHeroHpLimit;
            m_oWait2AddWaves.Clear();
        }

        /// <summary>
        /// Returns the star states as they were last evaluated, without re-checking them.
        /// </summary>
        public List<RewardStarState> VecRewardStarState { get { return m_oVecRewardStarState; } }
        /// <summary>
        /// Re-evaluates every condition first, so the result reflects the scene at the moment of
        /// the call.
        /// </summary>
        public List<RewardStarState> GetCurRewardStarState()
        {
            RewardStar();
            return m_oVecRewardStarState;
        }
	    /// <summary>
	    /// Exposes the flag given to the constructor. This class does not act on it.
	    /// </summary>
	    public bool WinOnTimeout()
	    {
		    return m_bWinOnTimeout;
	    }
        /// <summary>
        /// Counts the conditions whose Success flag is set, as of the last RewardStar call. For
        /// example, three conditions with two met gives 2.
        /// </summary>
        public uint GetRewardStar()
        {
            uint dwReward = 0;

            for (int i = 0; i < m_oVecRewardStarState.Count; i++)
            {
                if (m_oVecRewardStarState[i].Success)
                {
                    dwReward++;
                }
            }
            return dwReward;
        }

        /// <summary>
        /// Each condition is checked by the core's condition manager against this controller, so a
        /// condition can read any state held here.
        /// </summary>
        public void RewardStar()
        {
            for (int i = 0; i < m_oVecRewardStarState.Count; i++)
            {
                m_oVecRewardStarState[i].Success = m_pCore.RewardStarConditionMgr.Check(this, m_oVecRewardStarState[i].RewardStarCondition);
            }
        }

        /// <summary>
        /// True only after OnWinCampaign. It is false before either outcome and after
        /// OnFailCampaign.
        /// </summary>
        public bool Win { get { return m_bWin; } }
        /// <summary>
        /// The stars are evaluated at the moment of victory, before the success message goes out.
        /// After that, the scene's AI is switched over and the scene stops while still posting.
        /// </summary>
        public void OnWinCampaign()
        {
            m_bWin = true;
            RewardStar();
            m_pCore.MessageDispatcher.PostMessage(new SuccessCampaignMessage());

            Scene.ChangeAllAi();
            Scene.StopSceneKeepPost();
        }

        /// <summary>
        /// Unlike a win, this leaves the star flags as they were last evaluated. It stops all AI
        /// rather than switching it.
        /// </summary>
        public void OnFailCampaign()
        {
            m_bWin = false;
            m_pCore.MessageDispatcher.PostMessage(new FailCampaignMessage());
            Scene.StopAllAi();
            Scene.StopSceneKeepPost();
        }

        /// <summary>
        /// The region is looked up with nRegionIndex + 1, while the zero-based index is what gets
        /// stored. If that region is missing, or nGroupIndex is not below its group count, it
        /// returns false and leaves progress unchanged. A negative nGroupIndex is not rejected
        /// here. On success the temporary and excluded unit lists start over.
        /// </summary>
        public bool SetProgress(int nRegionIndex, int nGroupIndex)
        {
            RoomMapRegion pRegion = m_oRoomMapNpcWaves.GetRoomMapRegion(nRegionIndex + 1);

            if (pRegion == null)
            {
                return false;
            }

            if (nGroupIndex >= pRegion.Groups.Count)
            {
                return false;
            }

            m_oRoomMapRegion = pRegion;
            m_nCurRegionIndex = nRegionIndex;
            m_nCurGroupIndex = nGroupIndex;
            tempNpcs.Clear();
            clearedFromWaveNpcs.Clear();

            return true;
        }

        /// <summary>
        /// Passes on the caller's running count of finished waves, together with the scene's last
        /// recorded death position.
        /// </summary>
        public void OnFinishRoomSceneGroup(int nTotalFinishGroupCount)
        {
            CFinishRoomSceneGroupMessage message = new CFinishRoomSceneGroupMessage(nTotalFinishGroupCount, m_pScene.m_oLastDeadPos);
            m_pCore.MessageDispatcher.PostMessage(message);
        }

        // 玩家完成某一个区域的所有波怪物刷新后触发
        public void OnFinishRoomSceneRegion(int nRegionID)
        {
            // The final-region flag treats nRegionID as a zero-based index. For example, with 5
            // regions, ID 4 is reported as the last one.
            CFinishRoomSceneRegionMessage message = new CFinishRoomSceneRegionMessage(nRegionID, m_pScene.m_oLastDeadPos, nRegionID == (RegionCount - 1));
            m_pCore.MessageDispatcher.PostMessage(message);
        }

        /// <summary>
        /// Returns true both when the cutscene is posted and when it is deliberately skipped, so
        /// true means handled rather than played. False means only a bad index or a region without
        /// a cutscene name.
        /// </summary>
        public bool PlayCutScene(int regionIndex)
        {
            // Campaign maps with difficulty value 2 skip every cutscene before any other check
            // runs.
            if (Scene.MapCfg.MapType == EMapType.EMT_CAMPAIGN && Scene.MapCfg.Difficulty == 2)
            {
                return true;
            }

            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }
            RoomMapRegion pRegion = m_oRoomMapNpcWaves.Regions[regionIndex];
            if (pRegion.CutScene == null || (pRegion.CutScene == ""))
            {
                return false;
            }
            // StarToCancel picks the skip rule. With it, the scene is skipped only at grade 3.
            // Without it, any earlier completion of this map skips it.
            if (Scene.MapCfg.StarToCancel)
            {
                if (m_pCore.GetCampaign().GetGrade(Scene.MapID) == 3)
                {
                    //如果是3星，则将其忽略
                    return true;
                }
            }
            else
            {
                if (m_pCore.GetCampaign().HasAccomplished(Scene.MapID))
                {
                    // 如果过过关了那就将它忽略
                    return true;
                }
            }

            // When the cutscene really plays, NPC movement, the hero's current skill and the
            // hero's pathing are all halted, so nothing moves while it runs.
            CutSceneMessage oMessage = new CutSceneMessage(pRegion.CutScene);
            m_pCore.MessageDispatcher.PostMessage(oMessage);

            //停止
            if (m_pCore.Scene != null)
            {
                m_pCore.Scene.StopAllNpcMove();
            }
            if (m_pCore.Account != null)
            {
                if (m_pCore.Account.CurHero != null)
                {
                    if (m_pCore.Account.CurHero.UnitAiMgr != null)
                    {
                        m_pCore.Account.CurHero.UnitAiMgr.StopSkillImmediately();
                    }
                }
            }

            m_pCore.PathMgr.StopMove(m_pCore.Account.CurHero, true);

            return true;
        }
        /// <summary>
        /// Follows the same skip rules and return meaning as PlayCutScene, but uses the region's
        /// chatID and posts a ChatMessage instead.
        /// </summary>
        public bool PlayChat(int regionIndex)
        {
            // Campaign maps with difficulty value 2 skip every chat, just as they skip every
            // cutscene.
            if (Scene.MapCfg.MapType == EMapType.EMT_CAMPAIGN && Scene.MapCfg.Difficulty == 2)
            {
                return true;
            }

            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }

            RoomMapRegion pRegion = m_oRoomMapNpcWaves.Regions[regionIndex];
            if (pRegion.chatID == null || (pRegion.chatID == ""))
            {
                return false;
            }
            
            if (Scene.MapCfg.StarToCancel)
            {
                if (m_pCore.GetCampaign().GetGrade(Scene.MapID) == 3)
                {
                    //如果是3星，则将其忽略
                    return true;
                }
            }
            else
            {
                if (m_pCore.GetCampaign().HasAccomplished(Scene.MapID))
                {
                    // 如果过过关了那就将它忽略
                    return true;
                }
            }

            // When the chat really plays, NPC movement, the hero's current skill and the hero's
            // pathing are all halted.
            ChatMessage oMessage = new ChatMessage(pRegion.chatID);
            m_pCore.MessageDispatcher.PostMessage(oMessage);

            //停止
            if (m_pCore.Scene != null)
            {
                m_pCore.Scene.StopAllNpcMove();
            }
            if (m_pCore.Account != null)
            {
                if (m_pCore.Account.CurHero != null)
                {                    
                    if (m_pCore.Account.CurHero.UnitAiMgr != null)
                    {                        
                        m_pCore.Account.CurHero.UnitAiMgr.StopSkillImmediately();
                    }
                }
            }

            m_pCore.PathMgr.StopMove(m_pCore.Account.CurHero, true);

            return true;
        }
        // 用于激活所有的静态怪，以响应玩家进入该区域的情况
        public bool ActivateStaticNpc(int regionIndex)
        {
            // Returns false only for a bad index. A region with no recorded static NPCs still
            // returns true.
            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }

            System.Collections.Generic.List<uint> vecNpc = m_oVecAllStaticNpc[regionIndex];
            for (int i = 0; i < vecNpc.Count; i++)
            {
                // A recorded ID that the scene no longer resolves is handed to ActivateUnit by ID.
                // A unit that is present gets the OnActivate event on its AI instead.
                CUnit pNpc = m_pScene.GetUnit(vecNpc[i]);
                if (pNpc == null)
                    m_pScene.ActivateUnit(vecNpc[i]);
                else
                    pNpc.UnitAiMgr.FireEvent("OnActivate");
            }

            return true;
        }

        public bool ActivatePreNpc(int regionIndex)
        {
            // Activates the units that CreatePreNpc stored in each pre-group entry. Entries whose
            // Unit is null are skipped, which covers failed creation or a pre-group not yet
            // created. A region without a pre-group returns true.
            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }
            RoomMapRegion pRegion = m_oRoomMapNpcWaves.Regions[regionIndex];

            if (pRegion.PreGroup != null)
            {
                for (int k = 0; k < pRegion.PreGroup.Npcs.Count; k++)
                {
                    RoomMapNpcInfo pNpcInfo = pRegion.PreGroup.Npcs[k];
                    if (pNpcInfo.Unit != null)
                    {
                        pNpcInfo.Unit.UnitAiMgr.IsActivate = true;
                        pNpcInfo.Unit.UnitAiMgr.FireEvent("OnActivate");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns 0 when there is no wave data. Otherwise the wave data does the count.
        /// </summary>
        public int GetAllGroupCount()
        {
            if (m_oRoomMapNpcWaves == null)
                return 0;
            return m_oRoomMapNpcWaves.GetAllGroupCount();
        }

        public int GetAllNpcCount()
        {
            if (m_oRoomMapNpcWaves == null)
                return 0;
            return m_oRoomMapNpcWaves.GetAllNpcCount();
        }

	    public int GetCurRegionIndex()
	    {
		    return m_nCurRegionIndex;
	    }

	    public int GetCurGroupIndex()
	    {
		    return m_nCurGroupIndex;
	    }

	    public RoomMapRegion GetCurRoomMapRegion()
	    {
		    return m_oRoomMapRegion;
	    }

	    /// <summary>
	    /// Passes regionIndex to the wave data unchanged, unlike SetProgress, which adds one.
	    /// Callers must use that lookup's own numbering.
	    /// </summary>
	    public RoomMapRegion GetRoomMapRegion(int regionIndex)
	    {
		    return m_oRoomMapNpcWaves.GetRoomMapRegion(regionIndex);
	    }

	    /// <summary>
	    /// With no current region, it returns lookup 1, the same slot SetProgress(0, …) reads.
	    /// Otherwise it follows the current region's NextRegionID. It returns whatever the lookup
	    /// gives, null included.
	    /// </summary>
	    public RoomMapRegion GetNextRoomMapRegion()
	    {
            if (m_oRoomMapRegion == null)
		        return m_oRoomMapNpcWaves.GetRoomMapRegion(1);
		    else
		    {
                return m_oRoomMapNpcWaves.GetRoomMapRegion(m_oRoomMapRegion.NextRegionID);
		    }
	    }

        /// <summary>
        /// Reads the scene from the singleton core rather than this controller's scene. Online
        /// scenes get the "onlinecampaign" AI, and all others get "roomscene".
        /// </summary>
        protected override string GetAiName()
        {
            var core = CSingletonCore.Instance().Core;
            if(core.Scene!=null&&core.Scene.IsOnlineScene)
                return "onlinecampaign";
            return "roomscene";
        }

        protected override void _UnInit()
        {
            // Releases the units the wave data still references when the controller shuts down.
            if (m_oRoomMapNpcWaves != null)
            {
                m_oRoomMapNpcWaves.ClearUnit();
            }
        }

        /// <summary>
        /// Every regionIndex bounds check in this class compares against this count.
        /// </summary>
        public int RegionCount { get { return m_oRoomMapNpcWaves.Regions.Count(); } }

        // 生成该关卡的静态怪。所有怪在这时生成时此过程不会返回。但怪是否在此过程中活动，不一定
        public bool CreateStaticNpc(int regionIndex)
        {
            // Returns true even when no NPC could be created. Calling it twice spawns a second set
            // and appends those IDs as well.
            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }
            RoomMapRegion pRegion = m_oRoomMapNpcWaves.Regions[regionIndex];
            for (int j = 0; j < pRegion.StaticNpcs.Count; j++)
            {
                RoomMapNpcInfo pNpcInfo = pRegion.StaticNpcs[j];
                // Creation failures are skipped silently. Only units that were actually added to
                // the scene get their ID recorded for later activation and clear checks.
                CUnit pNpc = _CreateNpc(pNpcInfo);
                if (pNpc != null)
                {
                    m_oVecAllStaticNpc[regionIndex].Add(pNpc.UnitID);
                    pNpc.RegionIndex = regionIndex;
                    pNpc.m_nHeroType = pNpcInfo.HeroType;
                }
            }
            return true;
        }

        public bool CreatePreNpc(int regionIndex)
        {
            // Pre-group units are created but not activated here; ActivatePreNpc does that later.
            // Each entry's Unit is overwritten, so an earlier unit for the same entry is no longer
            // referenced by it.
            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }
            RoomMapRegion pRegion = m_oRoomMapNpcWaves.Regions[regionIndex];
            if (pRegion.PreGroup != null)
            {
                SendPriorHeroType(pRegion.PreGroup.m_nHeroType);
                bool bIsFirstHero = true;
                for (int k = 0; k < pRegion.PreGroup.Npcs.Count; k++)
                {
                    RoomMapNpcInfo pNpcInfo = pRegion.PreGroup.Npcs[k];
                    pNpcInfo.Unit = _CreateNpc(pNpcInfo);
                    if (pNpcInfo.Unit != null)
                    {
                        pNpcInfo.Unit.m_nHeroType = pRegion.PreGroup.m_nHeroType;
                        pNpcInfo.Unit.RegionIndex = regionIndex;
                        // Only the first successfully created unit drives the type-based hero
                        // check. If entry 0 fails, entry 1 becomes that first unit.
                        if(bIsFirstHero)
                        {
                            CheckHeroChangeByType(pNpcInfo.Unit);
                            bIsFirstHero = false;
                        }
                    }
                }

                // Decided by the configured entry count, not by how many units were created. A
                // pre-group whose creations all failed still resets the wait time.
                if (pRegion.PreGroup.Npcs.Count > 0)
                {
                    Scene.WaitBeforeEndTime = 0;
                }

                // The checks start over for this pre-group. Temporary units and units excluded
                // earlier no longer count toward or against clearing.
                tempNpcs.Clear();
                clearedFromWaveNpcs.Clear();
            }

            return true;
        }

        // 检查当前区域所有静态怪是否已经清除干净了
        public bool RegionStaticNpcClear(int regionIndex)
        {
            // Returns true when no static or temporary unit still blocks the region. Reads the
            // current hero's relations, so the hero must exist.
            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }

            // Guards the list index separately from RegionCount, since the list was sized from
            // GetRoomMapRegionCount in the constructor.
            if (regionIndex >= m_oVecAllStaticNpc.Count)
            {
                return false;
            }

            CScene pScene = m_pCore.Scene;
            System.Collections.Generic.List<uint> vecUnit = m_oVecAllStaticNpc[regionIndex];
            for (int i = 0; i < vecUnit.Count; ++i)
            {
                CUnit pUnit = pScene.GetUnit(vecUnit[i]);
                // A unit counts as hostile if it is opposed to the hero, or if it was marked
                // hostile earlier and its relation has since become the enum's default value.
                // Marking it here keeps it counted after such a change.
                if (pUnit != null &&
                    (m_pCore.Account.CurHero.GetRelation(pUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE ||
                    (pUnit.HasBecomeEnemy && m_pCore.Account.CurHero.GetRelation(pUnit) == default(EBattleRelation))))
                {
                    pUnit.HasBecomeEnemy = true;

                    if (!clearedFromWaveNpcs.Contains(pUnit))
                    {
                        // A unit blocks unless it is both of NPC type and a trap. A non-NPC unit
                        // blocks whatever its NpcType is. It also blocks only while the scene
                        // reports it as existing.
                        if (pUnit.UnitType != EUnitType.EUT_NPC || pUnit.NpcType != ENpcType.ENT_TRAP)
                            if (pScene.IsExist(pUnit))
                            {
                                return false;
                            }
                    }
                }
            }

            // Temporary units are held as references, so there is no lookup-by-ID null check.
            // IsExist alone decides whether a hostile one is still present.
            for (int i = 0; i < tempNpcs.Count; ++i)
            {
                CUnit pUnit = tempNpcs[i];
                if (m_pCore.Account.CurHero.GetRelation(pUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE ||
                    (pUnit.HasBecomeEnemy && m_pCore.Account.CurHero.GetRelation(pUnit) == default(EBattleRelation)))
                {
                    pUnit.HasBecomeEnemy = true;

                    if (!clearedFromWaveNpcs.Contains(pUnit))
                    {
                        if (pUnit.UnitType != EUnitType.EUT_NPC || pUnit.NpcType != ENpcType.ENT_TRAP)
                            if (pScene.IsExist(pUnit))
                            {
                                return false;
                            }
                    }
                }
            }

            return true;
        }

        public bool RegionPreNpcClear(int regionIndex)
        {
            // Applies the same hostility, exclusion, trap and existence rules as the static check,
            // this time to the pre-group units and then to the temporary units. A region without a
            // pre-group is clear at once.
            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }
            RoomMapRegion pRegion = m_oRoomMapNpcWaves.Regions[regionIndex];
            if (pRegion.PreGroup == null)
                return true;

            CScene pScene = m_pCore.Scene;
            RoomMapNpcGroup pGroup = pRegion.PreGroup;
            for (int j = 0; j < pGroup.Npcs.Count; ++j)
            {
                RoomMapNpcInfo pNpcInfo = pGroup.Npcs[j];
                // As in the static and group checks, a pre-group entry whose creation failed has
                // a null Unit and is skipped.
                if (pNpcInfo.Unit != null &&
                    (m_pCore.Account.CurHero.GetRelation(pNpcInfo.Unit) == EBattleRelation.BATTLE_RELATION_OPPOSITE ||
                    (pNpcInfo.Unit.HasBecomeEnemy && m_pCore.Account.CurHero.GetRelation(pNpcInfo.Unit) == default(EBattleRelation))))
                {
                    pNpcInfo.Unit.HasBecomeEnemy = true;

                    if (!clearedFromWaveNpcs.Contains(pNpcInfo.Unit))
                    {
                        if (pNpcInfo.Unit.UnitType != EUnitType.EUT_NPC || pNpcInfo.Unit.NpcType != ENpcType.ENT_TRAP)
                            if (pScene.IsExist(pNpcInfo.Unit))
                            {
                                return false;
                            }
                    }

                }
            }

            // Temporary enemies can keep a pre-group from clearing even after all of its own units
            // are gone.
            for (int j = 0; j < tempNpcs.Count; ++j)
            {
                CUnit pUnit = tempNpcs[j];
                if (m_pCore.Account.CurHero.GetRelation(pUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE ||
                    (pUnit.HasBecomeEnemy && m_pCore.Account.CurHero.GetRelation(pUnit) == default(EBattleRelation)))
                {
                    pUnit.HasBecomeEnemy = true;

                    if (!clearedFromWaveNpcs.Contains(pUnit))
                    {
                        if (pUnit.UnitType != EUnitType.EUT_NPC || pUnit.NpcType != ENpcType.ENT_TRAP)
                            if (pScene.IsExist(pUnit))
                            {
                                return false;
                            }
                    }
                }
            }
            return true;
        }


        public bool HasPlayerInRegion(int regionIndex)
        {
            // Returns false when there is no hero or the index is bad. Otherwise it tests the hero
            // against the region's rotated rectangle.
            if (m_pCore.Account.CurHero == null)
                return false;

            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }

            CScene pScene = m_pCore.Scene;
            FloatVector3 pos = m_pCore.Account.CurHero.Position.Coordinate;
            // The hero's world X and Z serve as the 2D point, so height is ignored.
            CGeometry2D.CPoint pt = new CGeometry2D.CPoint(pos.m_fX, pos.m_fZ);

            // The corners are built around the origin in the order (+,+), (−,+), (−,−), (+,−),
            // with LandScape as the width along x and Portrait as the height along y.
            CGeometry2D.CPoint[] rect = new CGeometry2D.CPoint[4];
            for (int i = 0; i < 4; ++i)
            {
                rect[i] = new CGeometry2D.CPoint();
            }

            float width = m_oRoomMapNpcWaves.Regions[regionIndex].LandScape;
            float height = m_oRoomMapNpcWaves.Regions[regionIndex].Portrait;
            rect[0].x = width / 2;
            rect[0].y = height / 2;
            rect[1].x = width / -2;
            rect[1].y = height / 2;
            rect[2].x = width / -2;
            rect[2].y = height / -2;
            rect[3].x = width / 2;
            rect[3].y = height / -2;

            // Rotates each corner by Direction degrees and then moves it to the region's X,Y. For
            // example, width 10, height 4 and direction 90 turn corner (5,2) into (−2,5) before
            // the offset is added.
            double rd = m_oRoomMapNpcWaves.Regions[regionIndex].Direction * Math.PI / 180;
            double sinRd = Math.Sin(rd);
            double cosRd = Math.Cos(rd);

            for (int i = 0; i < 4; i++)
            {
                double x = 0;
                double y = 0;
                x = rect[i].x * cosRd - rect[i].y * sinRd;
                y = rect[i].x * sinRd + rect[i].y * cosRd;
                rect[i].x = x + m_oRoomMapNpcWaves.Regions[regionIndex].X;
                rect[i].y = y + m_oRoomMapNpcWaves.Regions[regionIndex].Y;
            }

            return CGeometry2D.InsideConvex(pt, 4, rect);
        }

        /// <summary>
        /// Returns null for an unknown ID instead of letting the dictionary indexer throw. Every
        /// door method relies on this.
        /// </summary>
        public RoomMapDoorInfo GetDoorByID(uint doorID)
        {
            if (!m_oRoomMapNpcWaves.AllDoors.ContainsKey(doorID))
            {
                return null;
            }
            return m_oRoomMapNpcWaves.AllDoors[doorID];
        }


        public void CloseAllDoor()
        {
            // A door with a recorded blocker is skipped, so calling this again never stacks a
            // second blocking unit on the same door.
            foreach (System.Collections.Generic.KeyValuePair<uint, RoomMapDoorInfo> item in m_oRoomMapNpcWaves.AllDoors)
            {

                RoomMapDoorInfo pDoor = item.Value;

                if (m_oAllClosedDoor[item.Key].Count != 0)
                {
                    continue;
                }

                // The scene builds a blocker from the door's position, size and direction. The ID
                // it returns is what opening that door later needs.
                uint closeDoorUnitID = m_pCore.Scene.CloseDoor(pDoor.X, pDoor.Y, pDoor.LandScape, pDoor.Portrait, pDoor.Direction);

                m_oAllClosedDoor[item.Key].Add(closeDoorUnitID);
            }
        }

        public Boolean IsSomeDoorOpen()
        {
            // True if any door has no recorded blocker. False when every door is closed or the map
            // has no doors.
            foreach (System.Collections.Generic.KeyValuePair<uint, RoomMapDoorInfo> item in m_oRoomMapNpcWaves.AllDoors)
            {
                RoomMapDoorInfo pDoor = item.Value;

                if (m_oAllClosedDoor[item.Key].Count == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public Boolean IsStartRegion()
        {
            return m_bIsStartRegion;
        }

        /// <summary>
        /// Any nonzero value counts as true.
        /// </summary>
        public void SetIsStartRegion(Int32 val)
        {
            if (val == 0)
            {
                m_bIsStartRegion = false;
            }
            else
            {
                m_bIsStartRegion = true;
            }
        }
        

        public bool CloseDoor(int regionIndex)
        {
            // Closes only the doors listed for this region. It skips IDs unknown to AllDoors and
            // doors already closed, and returns true even if nothing changed.
            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }

            RoomMapRegion pRegion = m_oRoomMapNpcWaves.Regions[regionIndex];
            for (int i = 0; i < pRegion.Doors.Count; i++)
            {
                uint doorID = pRegion.Doors[i];
                RoomMapDoorInfo pDoor = GetDoorByID(doorID);
                if (pDoor == null)
                {
                    continue;
                }

                if (m_oAllClosedDoor[doorID].Count != 0)
                {
                    continue;
                }

                uint closeDoorUnitID = m_pCore.Scene.CloseDoor(pDoor.X, pDoor.Y, pDoor.LandScape, pDoor.Portrait, pDoor.Direction);

                m_oAllClosedDoor[doorID].Add(closeDoorUnitID);
            }
            return true;
        }

        public bool OpenDoor(int regionIndex)
        {
            // Opens every listed door that has a blocker by removing the first recorded unit.
            // Since the close methods add at most one entry, this returns the door to its open
            // state.
            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }
            
            RoomMapRegion pRegion = m_oRoomMapNpcWaves.Regions[regionIndex];
            for (int i = 0; i < pRegion.Doors.Count; i++)
            {
                uint doorID = pRegion.Doors[i];
                RoomMapDoorInfo pDoor = GetDoorByID(doorID);
                if (pDoor == null)
                {
                    continue;
                }

                if (m_oAllClosedDoor[doorID].Count == 0)
                {                    
                    continue;
                }

                m_pCore.Scene.OpenDoor((m_oAllClosedDoor[doorID])[0]);

                m_oAllClosedDoor[doorID].RemoveAt(0);
            }
            return true;
        }

        public bool CloseDoorByDoorID(uint doorID)
        {
            // Returns false for an unknown ID or a door that is already closed. Either way,
            // nothing is added to the scene.
            RoomMapDoorInfo pDoor = GetDoorByID(doorID);
            
            if (pDoor == null)
            {
                return false;
            }

            if (m_oAllClosedDoor[doorID].Count != 0)
            {
                return false;
            }

            uint unitID = m_pCore.Scene.CloseDoor(pDoor.X, pDoor.Y, pDoor.LandScape, pDoor.Portrait, pDoor.Direction);

            m_oAllClosedDoor[doorID].Add(unitID);

            return true;
        }

        public bool OpenDoorByDoorID(uint doorID)
        {
            // Returns false for an unknown ID or a door that is already open. Otherwise it removes
            // the recorded blocker and forgets its ID.
            RoomMapDoorInfo pDoor = GetDoorByID(doorID);
            if (pDoor == null)
            {
                return false;
            }

            if (m_oAllClosedDoor[doorID].Count == 0)
            {
                return false;
            }

            m_pCore.Scene.OpenDoor((m_oAllClosedDoor[doorID])[0]);

            m_oAllClosedDoor[doorID].RemoveAt(0);
            return true;
        }
        public int GetNpcGroupCount(int regionIndex)
        {
            // A bad index and a region with no waves both give 0.
            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return 0;
            }
            return m_oRoomMapNpcWaves.Regions[regionIndex].Groups.Count();
        }

	    // 创建某个关卡的第几波怪
	    public bool CreateNpcGroup(int regionIndex, int groupIndex)
	    {
            // Spawns one wave, activates it at once and records the progress. SetProgress runs
            // before the group index is checked here, and its result is not used, so spawning
            // depends only on the bounds check below.
            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }

		    SetProgress(regionIndex, groupIndex);

            RoomMapRegion pRegion = m_oRoomMapNpcWaves.Regions[regionIndex];
            
            if (groupIndex < 0 || groupIndex >= pRegion.Groups.Count())
            {
                return false;
            }

            RoomMapNpcGroup pGroup = pRegion.Groups[groupIndex];
            // The priority hint goes out before any unit exists. It is derived from the wave's
            // configured hero type.
            SendPriorHeroType(pGroup.m_nHeroType);
            bool bIsFirstHero = true;
            for (int j = 0; j < pGroup.Npcs.Count; j++)
            {
                RoomMapNpcInfo pNpcInfo = pGroup.Npcs[j];
                pNpcInfo.Unit = _CreateNpc(pNpcInfo);
                if (pNpcInfo.Unit != null)
                {
                    pNpcInfo.Unit.m_nHeroType = pGroup.m_nHeroType;
                    pNpcInfo.Unit.UnitAiMgr.IsActivate = true;
                    // Unlike pre-group units, wave units get their AI activated as soon as they
                    // are created.
                    pNpcInfo.Unit.UnitAiMgr.FireEvent("OnActivate");
                    pNpcInfo.Unit.RegionIndex = regionIndex;
                    // The first successfully created unit is the target for the type-matchup hero
                    // check.
                    if (bIsFirstHero)
                    {
                        CheckHeroChangeByType(pNpcInfo.Unit);
                        bIsFirstHero = false;
                    }
                }
            }

            // Zeroed whenever the wave is configured with NPCs, whether or not their creation
            // succeeded.
            if (pGroup.Npcs.Count > 0)
            {
                Scene.WaitBeforeEndTime = 0;
            }

            // Units excluded or spawned temporarily for the previous wave stop counting toward
            // this wave's clear check.
            tempNpcs.Clear();
            clearedFromWaveNpcs.Clear();

            return true;
	    }

        public void SendPriorHeroType(EHeroType curType)
        {
            // Maps the wave's type to the hero type that is posted: agility gives physics, physics
            // gives control and control gives agility. Any other type posts the invalid value. It
            // is posted through the singleton core's dispatcher.
            core.scene.PriorHeroTypeMessage oPriorHeroTypeMessage = new core.scene.PriorHeroTypeMessage(EHeroType.EHERO_TYPE_INVALIDE);
            if (curType == EHeroType.EHERO_TYPE_AGILITY)
            {
                oPriorHeroTypeMessage.heroType = EHeroType.EHERO_TYPE_PHYSICS;
            }
            else if (curType == EHeroType.EHERO_TYPE_PHYSICS)
            {
                oPriorHeroTypeMessage.heroType = EHeroType.EHERO_TYPE_CONTROL;
            }
            else if (curType == EHeroType.EHERO_TYPE_CONTROL)
            {
                oPriorHeroTypeMessage.heroType = EHeroType.EHERO_TYPE_AGILITY;
            }

            CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(oPriorHeroTypeMessage);
        }

        /// <summary>
        /// The unit stops counting in every clear check until the next wave, pre-group or progress
        /// reset. Duplicates are kept, and the method always returns true.
        /// </summary>
        public bool ClearNpcInWave(CUnit npc)
        {
            clearedFromWaveNpcs.Add(npc);
            return true;
        }

	    public bool RegionClear(int regionIndex, int groupIndex)
	    {
            // Returns false for a bad index or when something still blocks, and true once both the
            // wave's units and the temporary units are clear.
            if (regionIndex < 0 || regionIndex >= RegionCount)
            {
                return false;
            }

            RoomMapRegion pRegion = m_oRoomMapNpcWaves.Regions[regionIndex];
            
            if (groupIndex < 0 || groupIndex >= pRegion.Groups.Count())
            {
                return false;
            }

            CScene pScene = m_pCore.Scene;

            // 我们检查所有的Npc是否死完，不是死完，则这波怪没打完。除PK外死亡的怪再复活然后被杀死本逻辑认为未清除。
            RoomMapNpcGroup pGroup = pRegion.Groups[groupIndex];
		    for (int j = 0; j < pGroup.Npcs.Count; ++j)
		    {
			    RoomMapNpcInfo pNpcInfo = pGroup.Npcs[j];
			    // Entries whose creation failed have a null Unit and are ignored. Hostility, trap
			    // and existence are judged the same way as in the region checks.
			    if (pNpcInfo.Unit != null &&
                    (m_pCore.Account.CurHero.GetRelation(pNpcInfo.Unit) == EBattleRelation.BATTLE_RELATION_OPPOSITE  ||
                    (pNpcInfo.Unit.HasBecomeEnemy && m_pCore.Account.CurHero.GetRelation(pNpcInfo.Unit) == default(EBattleRelation))))
			    {
					pNpcInfo.Unit.HasBecomeEnemy = true;

                    if (!clearedFromWaveNpcs.Contains(pNpcInfo.Unit))
                    {
                        if (pNpcInfo.Unit.UnitType != EUnitType.EUT_NPC || pNpcInfo.Unit.NpcType != ENpcType.ENT_TRAP)
                            if (pScene.IsExist(pNpcInfo.Unit))
                            {
                                return false;
                            }
                    }
			    }
		    }

            for (int j = 0; j < tempNpcs.Count; ++j)
            {
                CUnit pUnit = tempNpcs[j];
                if (m_pCore.Account.CurHero.GetRelation(pUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE ||
                    (pUnit.HasBecomeEnemy && m_pCore.Account.CurHero.GetRelation(pUnit) == default(EBattleRelation)))
                {
                    pUnit.HasBecomeEnemy = true;

                    if (!clearedFromWaveNpcs.Contains(pUnit))
                    {
                        if (pUnit.UnitType != EUnitType.EUT_NPC || pUnit.NpcType != ENpcType.ENT_TRAP)
                            if (pScene.IsExist(pUnit))
                            {
                                return false;
                            }
                    }
                }
            }

            // The clear message is posted on every call that finds the wave clear, so repeated
            // polling posts it again each time.
            core.message.Message pGroupClearMessage = new core.scene.GroupClearMessage(regionIndex, groupIndex);
            Scene.Core.MessageDispatcher.PostMessage(pGroupClearMessage);
                        
		    return true;
	    }

        /// <summary>
        /// Collects the template IDs of every static and wave NPC in every queued set, in queue
        /// order, including duplicates.
        /// </summary>
        public List<uint> GetAllWaitAdd2Npc()
        {
            List<uint> allList = new List<uint>();

            for (int i = 0; i < m_oWait2AddWaves.Count;i++ )
            {
                for (int j = 0; j < m_oWait2AddWaves[i].Regions.Count; j++ )
                {
                    RoomMapRegion pRegion = m_oWait2AddWaves[i].Regions[j];
                    for (int k = 0; k < pRegion.StaticNpcs.Count; k++)
                    {
                        allList.Add(pRegion.StaticNpcs[k].NpcTID);
                    }
                    
                    for(int g = 0;g <pRegion.Groups.Count;g++)
                    {
                        RoomMapNpcGroup pGroup = pRegion.Groups[g];
                        for(int n = 0; n < pGroup.Npcs.Count;n++)
                        {
                            allList.Add(pGroup.Npcs[n].NpcTID);
                        }
        		    }
                }
            }

            return allList;
        }

        public void CheckWait2AddWaves()
        {
            // Nothing happens with an empty queue or without a hero, since the hero's position is
            // required.
            if (m_oWait2AddWaves == null || m_oWait2AddWaves.Count == 0)
                return;

            if (m_pCore.Account.CurHero == null)
                return;

            // An empty set at the head is dropped on its own call, one per call.
            if (m_oWait2AddWaves[0].Regions.Count == 0)
            {
                m_oWait2AddWaves.RemoveAt(0);
                return;
            }

            // Empty sets further back are skipped and stay queued until they reach the head. Each
            // set is tested against its first region only.
            for (int j = 0; j < m_oWait2AddWaves.Count; j++)
            {
                if (m_oWait2AddWaves[j].Regions.Count == 0)
                    continue;

                CScene pScene = m_pCore.Scene;
                FloatVector3 pos = m_pCore.Account.CurHero.Position.Coordinate;
                CGeometry2D.CPoint pt = new CGeometry2D.CPoint(pos.m_fX, pos.m_fZ);

                CGeometry2D.CPoint[] rect = new CGeometry2D.CPoint[4];
                for (int i = 0; i < 4; ++i)
                {
                    rect[i] = new CGeometry2D.CPoint();
                }

                // Uses the same rotated-rectangle construction as HasPlayerInRegion, taken from
                // that set's first region.
                float width = m_oWait2AddWaves[j].Regions[0].LandScape;
                float height = m_oWait2AddWaves[j].Regions[0].Portrait;
                rect[0].x = width / 2;
                rect[0].y = height / 2;
                rect[1].x = width / -2;
                rect[1].y = height / 2;
                rect[2].x = width / -2;
                rect[2].y = height / -2;
                rect[3].x = width / 2;
                rect[3].y = height / -2;

                double rd = m_oWait2AddWaves[j].Regions[0].Direction * Math.PI / 180;
                double sinRd = Math.Sin(rd);
                double cosRd = Math.Cos(rd);

                for (int i = 0; i < 4; i++)
                {
                    double x = 0;
                    double y = 0;
                    x = rect[i].x * cosRd - rect[i].y * sinRd;
                    y = rect[i].x * sinRd + rect[i].y * cosRd;
                    rect[i].x = x + m_oWait2AddWaves[j].Regions[0].X;
                    rect[i].y = y + m_oWait2AddWaves[j].Regions[0].Y;
                }

                // Only the first set whose rectangle contains the hero is spawned and removed, so
                // at most one set is spawned per call.
                if (CGeometry2D.InsideConvex(pt, 4, rect))
                {
                    AddWaitToAddWave(m_oWait2AddWaves[j]);
                    m_oWait2AddWaves.RemoveAt(j);
                    return;
                }
            }
        }

        public void AddTempNpcWave(string waveFileName)
        {
            // The file is read from the "Tables/Scenes/" folder under the resource directory. A
            // failed read is ignored and nothing is queued.
            RoomMapNpcWaves tempNpcWaves = RoomMapNpcWaves.Read(m_pCore, m_pCore.ResourceDirPath + "Tables/Scenes/" + waveFileName);
            if (tempNpcWaves == null)
                return;

            m_oWait2AddWaves.Add(tempNpcWaves);
        }

        public void AddWaitToAddWave(RoomMapNpcWaves tempWaves)
        {
            // Spawns every static and wave NPC of every region in the set at once, and all of them
            // join tempNpcs. They are not activated and get no region index here.
            for (int i = 0; i < tempWaves.Regions.Count; i++)
            {
                RoomMapRegion pRegion = tempWaves.Regions[i];
                for (int j = 0; j < pRegion.StaticNpcs.Count; j++)
                {
                    _AddTempNpc(pRegion.StaticNpcs[j]);
                }

                for (int g = 0; g < pRegion.Groups.Count; g++)
                {
                    RoomMapNpcGroup pGroup = pRegion.Groups[g];
                    // Each group sends its own priority hint before its units are created, so the
                    // last group's hint is posted last.
                    SendPriorHeroType(pGroup.m_nHeroType);
                    for (int n = 0; n < pGroup.Npcs.Count; n++)
                    {
                        CUnit pUnit = _AddTempNpc(pGroup.Npcs[n]);
                        if (pUnit != null)
                        {
                            pUnit.m_nHeroType = pGroup.m_nHeroType;
                        }
                    }
                }
            }
        }

        private CUnit _AddTempNpc(RoomMapNpcInfo npcInfo)
        {
            // Only units that actually joined the scene are tracked. A failed creation returns
            // null and leaves tempNpcs unchanged.
            CUnit npcUnit = _CreateNpc(npcInfo);
            if (npcUnit == null)
                return null;

            tempNpcs.Add(npcUnit);

            return npcUnit;
        }

        /// <summary>
        /// The configured X,Y becomes world X,Z at height 0. It returns null if there is no scene,
        /// the factory fails or the scene rejects the unit, so callers must null-check.
        /// </summary>
        private CUnit _CreateNpc(RoomMapNpcInfo npcInfo)
        {
            FloatVector3 pos = new FloatVector3();
            pos.m_fX = npcInfo.X;
            pos.m_fY = 0;
            pos.m_fZ = npcInfo.Y;

            if (m_pCore.Scene == null)
            {
                return null;
            }

            bool bSpecial = false;
            // Campaign maps with difficulty value 2 ask the factory for the special variant of
            // every NPC.
            if (Scene.MapCfg.MapType == EMapType.EMT_CAMPAIGN && Scene.MapCfg.Difficulty == 2)
            {
                bSpecial = true;
            }

            CUnit pNpc = m_pCore.UnitFactory.CreateNpc(npcInfo.NpcTID, bSpecial);
            if (pNpc == null)
            {
                return null;
            }
            float default_npc_rd = npcInfo.Direction;
            if (m_pCore.Account != null && m_pCore.Account.CurHero != null)
            {
                // Traps keep their configured direction. Any other NPC is turned to face the hero
                // whenever the hero and its position are known.
                if (pNpc.NpcType != ENpcType.ENT_TRAP)
                {
                    //允许陷阱朝向自己配置的朝向
                    CUnit hero = m_pCore.Account.CurHero;
                    if (hero.Position != null && hero.Position.Coordinate != null)
                    {
                        var npc_point = CGeometry2D.FloatV3ToPoint2(pos);
                        var hero_point = CGeometry2D.FloatV3ToPoint2(hero.Position.Coordinate);
                        // The angle is that of the vector from the NPC's spawn point to the hero.
                        default_npc_rd = CGeometry2D.GetAngleByFaceVec(hero_point - npc_point);
                    }
                }
            }
            if (!m_pCore.Scene.AddUnit(pNpc, pos, default_npc_rd, false))
            {
                return null;
            }

            return pNpc;
        }

        public void CheckHeroChange()
        {
            // Swaps a low-HP hero only when the map allows it, the player did not choose the
            // current hero, the hero is on autoplay, and at least 1000 ms have passed since the
            // last change.
            if (!Scene.MapLogic.m_bChangeHeroByLowHp)
                return;

            if (m_pCore.Account.IsChangeByPlayer)
                return;

            CUnit currentHero = m_pCore.Account.CurHero;
            if (currentHero == null)
                return;

            if (currentHero.UnitAiMgr.AiType != EAiType.EAT_AUTOPLAY)
                return;

            int curTick = System.Environment.TickCount;

            if (curTick - m_pCore.Account.m_nHeroChangeTick < 1000)
            {
                return;
            }

            IAttributes pCurrentAttribute = currentHero.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // The HP percentage is computed as HP × 100 / max HP and cast to uint. For example,
            // 250 of 1000 gives 25.
            uint curHp = (uint)((pCurrentAttribute[EAttribute.ATTR_HP] * 100) / pCurrentAttribute[EAttribute.ATTR_MAX_HP]);
            // Starts far below any real coefficient, so the first eligible hero is always taken.
            float fRestrictionSum = -9999.0f;
            uint heroGrade = 0;
            CUnit target = Scene.GetUnit(currentHero.UnitAiMgr.GetAiTarget());
            uint toChangeHero = 0;
            if (curHp < m_dwChangeHeroHpLimit)
            {
                List<CUnit> heros = m_pCore.Account.BattleHeros;
                for (int i = 0; i < heros.Count; i++)
                {
                    CUnit pUnit = heros[i];
                    IAttributes pAttribute = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                    uint hp = (uint)((pAttribute[EAttribute.ATTR_HP] * 100) / pAttribute[EAttribute.ATTR_MAX_HP]);
                    // Candidates need an HP percentage strictly above the limit. With no AI
                    // target, every candidate scores −100, so the choice falls to the grade
                    // tiebreak.
                    if ( hp > m_dwNextHeroHpLimit)
                    {
                        float fCurrentRestriction = -100;
                        if(target != null)
                        {
                            fCurrentRestriction = pUnit.GetRestrictionCoef(target);
                        }
                        if (fCurrentRestriction > fRestrictionSum)
                        {
                            toChangeHero = pUnit.RoleItem.ID;
                            fRestrictionSum = fCurrentRestriction;
                            heroGrade = (uint)m_pCore.Account.HeroDevelop.GetHeroFightingGradeForU3D(pUnit.HeroInfo.m_dwTemplateID);
                        }
                        else if (fCurrentRestriction >= fRestrictionSum - 0.01f)
                        {
                            uint curHeroGrade = (uint)m_pCore.Account.HeroDevelop.GetHeroFightingGradeForU3D(pUnit.HeroInfo.m_dwTemplateID);
                            if (m_pCore.Account.CurHero != null && m_pCore.Account.CurHero.UnitID == pUnit.UnitID)
                            {
                                curHeroGrade = uint.MaxValue;
                            }
                            if (curHeroGrade > heroGrade)
                            {
                                heroGrade = curHeroGrade;
                                toChangeHero = pUnit.RoleItem.ID;
                            }
                        }
                    }
                }

                if (toChangeHero != 0)
                {
                    // Changes only when some candidate was picked. A zero ID means no eligible
                    // hero.
                    m_pCore.Account.ChangeHero(toChangeHero, true, false);
                }

            }
        }

        public void CheckHeroChangeByType(CUnit givenTarget = null)
        {
            // A type-matchup swap only runs when the map allows it and the hero is on autoplay
            // with an autoplay controller. It also needs at least 2000 ms since the last change.
            if (!Scene.MapLogic.m_bChangeHeroByType)
                return;

            CUnit currentHero = m_pCore.Account.CurHero;
            if (currentHero == null)
                return;

            if (currentHero.UnitAiMgr.AiType != EAiType.EAT_AUTOPLAY)
                return;

            if (currentHero.UnitAiMgr.AutoPlayAiCtrl == null)
                return;

            int curTick = System.Environment.TickCount;

            if (curTick - m_pCore.Account.m_nHeroChangeTick < 2000)
            {
                return;
            }

            CScene pScene = Scene;
            if (pScene == null)
                return;

            CUnit target = pScene.GetUnit(currentHero.UnitAiMgr.GetAiTarget());
            // A given unit, such as a freshly spawned wave member, overrides the hero's current AI
            // target.
            if (givenTarget != null)
                target = givenTarget;

            if (target == null)
                return;

            List<CUnit> heros = m_pCore.Account.BattleHeros;
            uint toChangeHero = 0;
            // The baseline is the current hero's own coefficient, so another hero must score
            // strictly higher, or tie within 0.01 with a higher grade. Because the starting grade
            // is 0, a tied candidate with any grade above 0 wins unless the current hero later
            // claims the tie.
            float fRestrictionSum = currentHero.GetRestrictionCoef(target);
            uint heroGrade = 0;
            for (int i = 0; i < heros.Count; i++)
            {
                CUnit pUnit = heros[i];
                // Candidates must pass the change cooldown, be alive and have an HP percentage at
                // or above the limit. This check is inclusive, unlike CheckHeroChange.
                if (m_pCore.Account.CheckChangeHeroCD(pUnit))
                {
                    IAttributes pAttribute = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                    if (pAttribute[EAttribute.ATTR_HP] > 0)
                    {
                        uint hp = (uint)((pAttribute[EAttribute.ATTR_HP] * 100) / pAttribute[EAttribute.ATTR_MAX_HP]);
                        if (hp >= m_dwNextHeroHpLimit)
                        {
                            float fCurrentRestriction = pUnit.GetRestrictionCoef(target);
                            if (fCurrentRestriction > fRestrictionSum)
                            {
                                toChangeHero = pUnit.RoleItem.ID;
                                fRestrictionSum = fCurrentRestriction;
                                heroGrade = (uint)m_pCore.Account.HeroDevelop.GetHeroFightingGradeForU3D(pUnit.HeroInfo.m_dwTemplateID);
                            }
                            else if (fCurrentRestriction >= fRestrictionSum - 0.01f)
                            {                                
                                uint curHeroGrade = (uint)m_pCore.Account.HeroDevelop.GetHeroFightingGradeForU3D(pUnit.HeroInfo.m_dwTemplateID);
                                if (m_pCore.Account.CurHero != null && m_pCore.Account.CurHero.UnitID == pUnit.UnitID)
                                {
                                    curHeroGrade = uint.MaxValue;
                                }
                                if (curHeroGrade > heroGrade)
                                {
                                    heroGrade = curHeroGrade;
                                    toChangeHero = pUnit.RoleItem.ID;
                                    fRestrictionSum = fCurrentRestriction;
                                }
                            }
                        }
                    }
                }                    
            }
                        
            if (toChangeHero != 0)
            {
                // The second argument differs from the low-HP swap, which passes true.
                m_pCore.Account.ChangeHero(toChangeHero, false, false);
            }
        }
        public void CheckLowHp()
        {
            // A buff ID of 0 disables the low-HP buff for this map.
            if (Scene.MapCfg.m_wLowHpBuffID == 0)
                return;
            CUnit currentHero = m_pCore.Account.CurHero;
            if (currentHero == null)
                return;
            IAttributes pCurrentAttribute = currentHero.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            uint curHp = (uint)((pCurrentAttribute[EAttribute.ATTR_HP] * 100) / pCurrentAttribute[EAttribute.ATTR_MAX_HP]);
            // Below 30% HP, for example 29 of 100, the configured buff is added with the hero as
            // its source. Each call that finds low HP adds it again.
            if(curHp < 30)
            {
                core.buff.BuffList pBuffList = currentHero.GetComponent(EUnitComponentType.BuffList) as core.buff.BuffList;
                if (pBuffList != null)
                {
                    pBuffList.AddBuff(Scene.MapCfg.m_wLowHpBuffID, Scene.MapCfg.m_wLowHpBuffLevel, currentHero.UnitID, core.buff.EBuffSource.Skill, 0);
                }
            }
        }
            
        //---------------------------------------------------------------------
        //									新加的
        //---------------------------------------------------------------------
        // 在进入场景删除完老场景之后，添加缺省Npc之前触发，处理一些需要在这个时机处理掉的狗屁的事情
        public override void OnAfterEnterScene(NtfEnterSceneInfo oNtfEnterSceneInfo)
        {
        }

        /// <summary>
        /// Leaving the scene and the hero's death need no handling in this controller; both
        /// overrides have empty bodies.
        /// </summary>
        public override void OnAfterLeaveScene(ushort wMapID)
        {
        }

        public override void OnHeroDead(CUnit pUnit)
        {
        }
    }
}
