/*
 * Client-side state and rules for a ten-stage trial mode. It keeps its own TaoHuaData, reads stage
 * maps and box layout from row 1 of the TaoHua table, and checks each action locally before
 * sending the matching protocol. Entry, stage start, box pickup, refresh and sweep all follow the
 * same pattern: guard checks first, then SendProtocol or EnterScene. New server data is installed
 * through UpdateTaoHuaData, which replaces the object every getter reads. FinishTaoHua and
 * FailTaoHua report a battle's outcome by collecting unit state from the current scene and calling
 * RPC 134.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using core;
using core.unit;
using core.skill;

namespace GameCore
{
    public class TaoHuaProcessor
    {
        private TaoHuaData m_oData = new TaoHuaData();
        /// <summary>
        /// Ten enemies per run; this is also the bound for stage levels and box indices checked
        /// throughout the class.
        /// </summary>
        private const int m_nMaxTaoHuaEnemy = 10;
        private CCore m_pCore;
        CTaoHuaChangeHpTimer m_pChangeHpTimer = new CTaoHuaChangeHpTimer();
        /// <summary>
        /// Index of the enemy chosen by the last StartTaoHua call. It is set before the scene is
        /// entered, so it keeps the new value even if entering fails.
        /// </summary>
        private int m_nCurPlayedIndex;

        /// <summary>
        /// Enemy at the index set by StartTaoHua, or null while that index is outside the enemy
        /// list.
        /// </summary>
        public TaoHuaEnemyInfo EnemyInfo
        {
            get{ return GetEnemyByIndex(m_nCurPlayedIndex); }
        }
        public CCore Core
        {
            get { return m_pCore; }
        }
        public int CurPlayedIndex
        {
            get { return m_nCurPlayedIndex; }
        }
        //config
        private List<ushort> m_nMapID;
        /// <summary>
        /// Per-stage box layout: a non-zero entry at index i means box i exists, and zero means
        /// there is none.
        /// </summary>
        private List<int> m_nDropAfterLevel;
        private int m_nBaoBoxCount;
        private int m_nOpenHighCost;
        private int m_nBigBoxCount;
        /// <summary>
        /// Per-stage big-box layout. Non-zero entries mark stages with a big box, and their value
        /// is matched against TaoHuaDrop.m_nDropLevel when rewards are built.
        /// </summary>
        private List<int> m_nBigBoxAfterLevel;

        /// <summary>
        /// Lazily filled by GetBigBaoBoxCfgs and keyed by stage index; holds one merged reward per
        /// big-box stage.
        /// </summary>
        Dictionary<int, DropConf> m_bigBaoBoxCfgs = new Dictionary<int, DropConf>();
        public TaoHuaProcessor (CCore pCore, TaoHuaData oData)
        {
            // Keeps the result of oData.Clone rather than the caller's object.
            m_oData = (TaoHuaData)oData.Clone();
            m_pCore = pCore;

            //init config
            TaoHua taoHuaCfg = m_pCore.TableMgr.TaoHuaTable.GetTaoHua(1);
            // Without row 1 the constructor stops here: the config lists stay null and the hp
            // timer is never bound, so methods that index those lists cannot be used.
            if (taoHuaCfg == null)
            {
                return;
            }
            m_nMapID = taoHuaCfg.m_oMapID;
            m_nDropAfterLevel = taoHuaCfg.m_oDropAfterLevel;
            m_nBaoBoxCount = 0;
            // Counts stages that carry a box, e.g. [0,3,0,5] gives 2; IsAllOver compares this
            // total with the number of picked boxes.
            for (int i =0; i < taoHuaCfg.m_oDropAfterLevel.Count; i++)
            {
                if (taoHuaCfg.m_oDropAfterLevel[i]!=0)
                {
                    m_nBaoBoxCount++;
                }
            }
            m_nOpenHighCost = taoHuaCfg.m_nOpenHighLevelCost;
            m_nBigBoxAfterLevel = taoHuaCfg.m_oBigDropAfterLevel;
            // Same count for big boxes, also compared in IsAllOver.
            m_nBigBoxCount = 0;
            for (int i = 0; i < taoHuaCfg.m_oBigDropAfterLevel.Count; i++)
            {
                if (taoHuaCfg.m_oBigDropAfterLevel[i] != 0)
                {
                    m_nBigBoxCount++;
                }
            }
            // Binding happens only after the config is read, so StartChangeHp depends on the
            // constructor having run to the end.
            m_pChangeHpTimer.Bind(this);
        }

        public void StartChangeHp()
        {
            // Schedules the timer that the constructor bound to this processor, through the core
            // timer manager.
            m_pCore.TimerMgr.SetTimer((m_pChangeHpTimer), "TaoHuaProcessor::StartChangeHp, ChangeHpTimer timer", 500, 1, 0);
        }

        public TaoHuaData GetTaoHuaData()
        {
            return m_oData;
        }
        public SortedDictionary<uint, float> GetHpInfo()
        {
            return m_oData.m_oHpInfo;
        }
        public float GetHpInfo(uint id)
        {
            // Ids missing from the map read as 0, the same value a dead hero has.
            if (m_oData.m_oHpInfo.ContainsKey(id))
            {
                return m_oData.m_oHpInfo[id];
            }
            return 0f;
        }
        public SortedDictionary<uint, float> GetSpInfo()
        {
            return m_oData.m_oSpInfo;
        }
        public float GetSpInfo(uint id)
        {
            // Skill ids missing from the map read as 0.
            if (m_oData.m_oSpInfo.ContainsKey(id))
            {
                return m_oData.m_oSpInfo[id];
            }
            return 0f;
        }

        public int GetBigBaoBoxLevel()
        {
            // Returns the first stage with a big box, e.g. [0,0,7,...] gives 2. With none it falls
            // back to Count - 1, which is -1 for an empty list.
            for (int i = 0; i < m_nBigBoxAfterLevel.Count; i++)
            {
                if (m_nBigBoxAfterLevel[i] != 0)
                {
                    return i;
                }
            }
            return m_nBigBoxAfterLevel.Count - 1;
        }

        /// <summary>
        /// For each stage i with a non-zero big-box entry, every TaoHuaDrop row whose drop level
        /// equals that entry and whose level range holds the hero's level contributes all its drop
        /// bags. Gold, yuanbao, tili and guild contribution are summed, and items are appended into
        /// one DropConf under key i.
        /// </summary>
        void InitBigBaoBoxCfgs()
        {
            // Hero level is read once here, so the cache reflects the level at build time.
            ushort heroLevel = m_pCore.Account.GetLevel();
            for (int i = 0; i < m_nBigBoxAfterLevel.Count; i++)
            {
                if (m_nBigBoxAfterLevel[i] == 0)
                {
                    continue;
                }
                foreach (KeyValuePair< int, TaoHuaDrop > drop in Core.TableMgr.TaoHuaDropTable.GetAllTaoHuaDrop())
                {
                    if (drop.Value.m_nDropLevel == m_nBigBoxAfterLevel[i] && drop.Value.m_wMinLevel <=heroLevel && drop.Value.m_wMaxLevel >=heroLevel)
                    {
                        foreach (ushort itemBagId in drop.Value.m_oDropBagID)
                        {
                            DropConf dropCfg = Core.TableMgr.DropTable.GetDropConf(itemBagId);
                            // A later matching bag for the same stage adds into the existing entry
                            // instead of replacing it, e.g. bags with 100 and 50 gold give 150.
                            if (m_bigBaoBoxCfgs.ContainsKey(i))
                            {
                                m_bigBaoBoxCfgs[i].m_nGold += dropCfg.m_nGold;
                                m_bigBaoBoxCfgs[i].m_wYuanBao += dropCfg.m_wYuanBao;
                                m_bigBaoBoxCfgs[i].m_dwTili += dropCfg.m_dwTili;
                                m_bigBaoBoxCfgs[i].m_dwGuildContribution += dropCfg.m_dwGuildContribution;
                                for (int j = 0; j < dropCfg.m_oVecDropsItem.Count; j++)
                                {
                                    m_bigBaoBoxCfgs[i].m_oVecDropsItem.Add(dropCfg.m_oVecDropsItem[j]);
                                }
                            }
                            else
                            {
                                DropConf bigBoxCfg = new DropConf();
                                bigBoxCfg.m_nGold += dropCfg.m_nGold;
                                bigBoxCfg.m_wYuanBao += dropCfg.m_wYuanBao;
                                bigBoxCfg.m_dwTili += dropCfg.m_dwTili;
                                bigBoxCfg.m_dwGuildContribution += dropCfg.m_dwGuildContribution;
                                for (int j = 0; j < dropCfg.m_oVecDropsItem.Count; j++)
                                {
                                    bigBoxCfg.m_oVecDropsItem.Add(dropCfg.m_oVecDropsItem[j]);
                                }
                                m_bigBaoBoxCfgs.Add(i, bigBoxCfg);
                            }
                        }
                    }
                }
            }
        }
        public Dictionary<int, DropConf> GetBigBaoBoxCfgs()
        {
            // Built only while empty: once filled it is not rebuilt when the hero levels up, and
            // if nothing matches it is rebuilt on every call.
            if (m_bigBaoBoxCfgs.Count ==0)
            {
                InitBigBaoBoxCfgs();
            }
            return m_bigBaoBoxCfgs;
        }
        public List<uint> GetDeadHeros()
        {
            List<uint> result = new List<uint>();
            foreach (KeyValuePair<uint, float> heroHp in m_oData.m_oHpInfo)
            {
                // Heroes at or below zero hp count as dead; heroes absent from the hp map are not
                // listed.
                if (heroHp.Value <= 0f)
                {
                    result.Add(heroHp.Key);
                }
            }
            return result;
        }
        //get info
        public uint GetMaxCanRefreshTimes()
        {
            // Two refreshes for accounts at or above the VIP level set in global row 1, otherwise
            // one.
            if (m_pCore.Account.GetVipLevel() >= m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwTaoHuaRefreshVip)
            {
                return 2;
            }
            return 1;
        }
        public uint GetRefreshTimes()
        {
            return m_oData.m_dwRefreshTimes;
        }
        public uint GetPlayedCount()
        {
            return m_oData.m_dwPlayedCount;
        }
        public uint GetWeekPassTimes()
        {
            return m_oData.m_dwWeekPassTimes;
        }
        /// <summary>
        /// Out-of-range indices give null rather than throwing.
        /// </summary>
        public TaoHuaEnemyInfo GetEnemyByIndex(int index)
        {
            if (index < 0 || index >= m_oData.m_oEnemys.Count)
            {
                return null;
            }
            return m_oData.m_oEnemys[index];
        }
        /// <summary>
        /// 获取当前的5个敌人（须已开启高阶）
        /// </summary>
        /// <returns></returns>
        public List<TaoHuaEnemyInfo> GetCurFiveEnemy()
        {
            // Needs the full ten enemies and returns null otherwise.
            if (m_oData.m_oEnemys.Count < m_nMaxTaoHuaEnemy)
            {
                return null;
            }
            List<TaoHuaEnemyInfo> result = new List<TaoHuaEnemyInfo>();
            // The first five stages use enemies 0-4 and later stages use 5-9, e.g. a played count
            // of 5 returns indices 5 to 9.
            if (GetPlayedCount() < 5)
            {
                for (int i = 0; i < 5;i++)
                {
                    result.Add(m_oData.m_oEnemys[i]);
                }
            }
            else
            {
                for (int i = 5; i < m_nMaxTaoHuaEnemy; i++)
                {
                    result.Add(m_oData.m_oEnemys[i]);
                }
            }
            return result;
        }

        public bool IsAllOver()
        {
            // Over only when all ten stages are played and the picked small and big box counts
            // equal the configured totals.
            return m_oData.m_dwPlayedCount == 10 && m_oData.m_oBoxInfo.Count == m_nBaoBoxCount && m_oData.m_oBigBoxInfo.Count == m_nBigBoxCount;
        }

        public bool CheckEnter()
        {
            // An unfinished run can always be entered. A finished one can only be entered when the
            // refresh count is at least 1 and below the maximum, e.g. with a maximum of 2, one
            // refresh allows entry while 0 or 2 does not.
            if (!IsAllOver())
            {
                return true;
            }
            if (GetRefreshTimes() >= GetMaxCanRefreshTimes())
            {
                return false;
            }
            if (GetRefreshTimes() == 0)
            {
                return false;
            }
            return true;
        }

        public bool EnterTaoHua()
        {
            PtcC2GReq_EnterTaoHua msg = new PtcC2GReq_EnterTaoHua();
            // The result only tells whether the request went out, not whether entry was granted.
            if (false == m_pCore.SendProtocol(msg, false))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 是否已经打开了vip高阶
        /// </summary>
        /// <returns></returns>
        public bool IsOpenHigh()
        {
            return m_oData.m_btOpenHigh != 0;
        }
        public bool OpenHigh()
        {
            if (m_oData.m_btOpenHigh != 0)
            {
                return false;
            }
            // Local gold check against the configured cost; the request itself carries no amount.
            if (m_pCore.Account.GetGold()<(ulong)m_nOpenHighCost)
            {
                return false;
            }
            PtcC2GReq_OpenHighTaoHua msg = new PtcC2GReq_OpenHighTaoHua();
            if (false == m_pCore.SendProtocol(msg, false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 当前是不是某等级
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public bool IsLevelOpen(int level)
        {
            //1、协议的关卡等级（已通过关卡数）等于已通过关卡数
            if (m_oData.m_dwPlayedCount != (uint)level)
            {
                return false;
            }
            //2、0~10
            if (level < 0 || level >= m_nMaxTaoHuaEnemy)
            {
                // Reached only when level equals the played count, so this rejects level 10 after
                // all ten stages are played. Negative levels already failed above, because the
                // uint cast turns them into large values.
                return false;
            }
            //3、加载等级的地图是不是试炼地图
            MapCfg pMapCfg = m_pCore.MapTableMgr.GetMap(m_nMapID[level]);
            if (pMapCfg == null || pMapCfg.MapType != EMapType.EMT_TAOHUA)
            {
                return false;
            }
            return true;
        }

        public bool CanStartTaoHua(int level, List<uint> heroTeam)
        {
            if (!IsLevelOpen(level))
            {
                return false;
            }
            // A team needs one to four heroes, and each one must be found among the account's
            // heroes.
            if (heroTeam.Count > 4 || heroTeam.Count < 1)
            {
                return false;
            }
            for (int i = 0; i < heroTeam.Count; i++)
            {
                HeroInfo heroInfo = m_pCore.GetAccount().GetSingleHero(heroTeam[i]);
                if (null == heroInfo)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 开始每日试炼
        /// </summary>
        /// <param name="level">要打的关卡等级（已通过关卡数）</param>
        /// <param name="index">要战斗的敌人数</param>
        /// <returns></returns>
        public bool StartTaoHua(int level, List<uint> heroTeam, int index)
        {
            if (!CanStartTaoHua(level, heroTeam))
            {
                return false;
            }
            // The enemy index must lie in the same half as the stage: stages 0-4 fight enemies
            // 0-4, and stages 5-9 fight enemies 5 and up. For example, level 3 with index 6 is
            // refused.
            if (level < 5 && index >=5)
            {
                return false;
            }
            if (level >= 5 && index < 5)
            {
                return false;
            }
            TaoHuaEnemyInfo enemy = GetEnemyByIndex(index);
            // Missing or already beaten enemies cannot be fought again.
            if (null == enemy || enemy.m_bBeated)
            {
                return false;
            }
            m_nCurPlayedIndex = index;
            EnterSceneInfo tmp = new EnterSceneInfo();
            tmp.m_oVecHeroID = heroTeam;
            tmp.m_nTaoHuaIndex = index;
            // The map comes from the stage level, while the enemy index travels in the scene entry
            // info.
            if (false == m_pCore.EnterScene(m_nMapID[level], tmp))
            {
                return false;
            }
            return true;
        }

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
            // Stars are read from the room controller only on EMT_ENCHOU maps; every other map
            // type gives 0.
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_ENCHOU)
            {
                return 0;
            }
            CRoomSceneController roomController = m_pCore.Scene.SceneController as CRoomSceneController;
            return roomController.GetRewardStar();
        }

        /// <summary>
        /// 某天劫宝箱能否领取
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool IsThisBaoBoxCanPick(int index)
        {
            if (index < 0 || index >= m_nMaxTaoHuaEnemy)
            {
                return false;
            }
            // Stages with a zero entry have no box.
            if (m_nDropAfterLevel[index] == 0)
            {
                return false;
            }

            bool isGot = false;
            // A box becomes available once any beaten enemy points to it through m_nBaoBoxIndex,
            // so availability follows enemies rather than the played count.
            foreach(TaoHuaEnemyInfo enemy in m_oData.m_oEnemys)
            {
                if (enemy != null && enemy.m_bBeated && enemy.m_nBaoBoxIndex == index)
                {
                    isGot = true;
                    break;
                }
            }
            if (false == isGot)
            {
                return false;
            }
            // Keys in m_oBoxInfo are boxes already picked.
            if (m_oData.m_oBoxInfo.ContainsKey((byte)index))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 有没有可以领取的天劫宝箱
        /// </summary>
        /// <returns></returns>
        public bool CanPickAnyBaoBox()
        {
            for (int i = 0; i < m_nMaxTaoHuaEnemy;i++)
            {
                // Checks both box kinds for every stage index.
                if (IsThisBaoBoxCanPick(i) || IsThisBigBaoBoxCanPick(i))
                {
                    return true;
                }
            }
            return false;
        }
        public bool PickBaoBox(int index)
        {
            if (false == IsThisBaoBoxCanPick(index))
            {
                return false;
            }
            PtcC2GReq_CheckBaoBox msg = new PtcC2GReq_CheckBaoBox();
            msg.m_btBaoBoxIndex = (byte)index;
            if (false == m_pCore.SendProtocol(msg, false))
            {
                return false;
            }
            return true;
        }

        public bool IsThisBigBaoBoxCanPick(int level)
        {
            if (level < 0 || level >= m_nMaxTaoHuaEnemy)
            {
                return false;
            }
            if (m_nBigBoxAfterLevel[level] == 0)
            {
                return false;
            }
            // A big box at stage i opens only after i+1 stages are played, e.g. stage 4 needs a
            // played count of 5.
            if (m_oData.m_dwPlayedCount <= level)
            {
                return false;
            }
            // Keys in m_oBigBoxInfo are big boxes already picked.
            if (m_oData.m_oBigBoxInfo.ContainsKey((byte)level))
            {
                return false;
            }
            return true;
        }
        public bool PickBigBaoBox(int level)
        {
            if (false == IsThisBigBaoBoxCanPick(level))
            {
                return false;
            }
            PtcC2GReq_CheckBigBaoBox msg = new PtcC2GReq_CheckBigBaoBox();
            msg.m_btBaoBoxIndex = (byte)level;
            if (false == m_pCore.SendProtocol(msg, false))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获取某个等级后有几个大天劫宝箱
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetBigBoxPass(int level)
        {
            // Counts big boxes strictly before level, e.g. entries [0,1,0,1,...] with level 4 give
            // 2; level 0 and out-of-range levels give 0.
            if (level < 0 || level >= m_nMaxTaoHuaEnemy)
            {
                return 0;
            }
            int count = 0;
            for (int i = 0; i < level; i++)
            {
                if (m_nBigBoxAfterLevel[i]!=0)
                {
                    count++;
                }
            }
            return count;
        }
        //refresh taohua
        public bool RefreshTaoHua(bool saoDang = false)
        {
            // Refused when the refresh count is above the maximum, or on a fresh run with no stage
            // played and no hp recorded.
            if (GetRefreshTimes()>GetMaxCanRefreshTimes())
            {
                return false;
            }
            if (m_oData.m_dwPlayedCount == 0 && m_oData.m_oHpInfo.Count == 0)
            {
                return false;
            }
            PtcC2GReq_RequestRefreshTaohua msg = new PtcC2GReq_RequestRefreshTaohua();
            msg.m_bSaoDang = saoDang;
            if (false == m_pCore.SendProtocol(msg, false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 打赢天劫
        /// </summary>
        /// <returns></returns>
        public bool FinishTaoHua()
        {
            if (m_pCore.Scene == null)
            {
                return false;
            }
            if(m_pCore.Scene.MapCfg == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_TAOHUA)
            {
                return false;
            }
            FinishSceneArg tmpData = new FinishSceneArg();
            tmpData.m_oFinishSceneInfo.m_dwGrade = GetRewardStar();
            tmpData.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_TAOHUA;
            tmpData.m_oFinishSceneInfo.m_bIsWin = true;
            tmpData.m_oFinishSceneInfo.m_btAiState = (byte)m_pCore.GetCurAiState();
            // Each own hero reports hp as a fraction of max hp, e.g. 300 of 1200 gives 0.25, plus
            // unit SP keyed by role id.
            for (int i = 0; i < m_pCore.Account.BattleHeros.Count; i++)
            {
                CUnit pUnit = m_pCore.Account.BattleHeros[i];
                IAttributes attrCom = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                float hp = attrCom[EAttribute.ATTR_HP] * 1.0f / attrCom[EAttribute.ATTR_MAX_HP];
                tmpData.m_oFinishSceneInfo.m_oHpInfo[pUnit.RoleItem.ID] = hp;
                tmpData.m_oFinishSceneInfo.m_oUnitSP[pUnit.RoleItem.ID] = attrCom[EAttribute.ATTR_SP];

                List<uint> skillIds = pUnit.GetMainSkill();
                LearnedSkill skillCom = pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
                for (int j = 0; j < skillIds.Count; j++)
                {
                    // Skill SP is keyed by skill id alone, so units sharing a skill id write the
                    // same entry and the later unit's value remains.
                    tmpData.m_oFinishSceneInfo.m_oSpInfo[skillIds[j]] = skillCom.CurrentSP((ushort)(skillIds[j]));
                }
                //技能释放次数统计
                skillCom.SaveCastCount(tmpData.m_oFinishSceneInfo.m_oSkillCastCount);
            }
            // Enemy state is added only when the scene controller is an arena controller;
            // otherwise the enemy maps are sent as FinishSceneArg creates them.
            CArenaSceneController pArenaController = m_pCore.Scene.SceneController as CArenaSceneController;
            if(null != pArenaController)
            {
                for (int i = 0; i < pArenaController.BattleHeros.Count; i++)
                {
                    CUnit pUnit = pArenaController.BattleHeros[i];
                    IAttributes attrCom = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                    float hp = attrCom[EAttribute.ATTR_HP] * 1.0f / attrCom[EAttribute.ATTR_MAX_HP];
                    tmpData.m_oFinishSceneInfo.m_oEnemyHpInfo[pUnit.RoleItem.ID] = hp;
                    tmpData.m_oFinishSceneInfo.m_oEnemyUnitSP[pUnit.RoleItem.ID] = attrCom[EAttribute.ATTR_SP];

                    List<uint> skillIds = pUnit.GetMainSkill();
                    LearnedSkill skillCom = pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
                    for (int j = 0; j < skillIds.Count; j++)
                    {
                        tmpData.m_oFinishSceneInfo.m_oEnemySpInfo[skillIds[j]] = skillCom.CurrentSP((ushort)(skillIds[j]));
                    }
                    //技能释放次数统计
                    skillCom.SaveCastCount(tmpData.m_oFinishSceneInfo.m_oEnemySkillCastCount);
                }
            }
            // Win data goes out through RPC 134, and a false from CallRpc is passed back to the
            // caller.
            if (false == m_pCore.CallRpc(134, tmpData, false))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 打输天劫
        /// </summary>
        /// <returns></returns>
        public bool FailTaoHua()
        {
            if (m_pCore.Scene == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_TAOHUA)
            {
                return false;
            }
            // A loss reports every own hero at 0 hp with no SP, skill SP, cast counts or AI state,
            // while enemies still report their hp ratio and skill SP.
            FinishSceneArg tmpData = new FinishSceneArg();
            tmpData.m_oFinishSceneInfo.m_dwGrade = GetRewardStar();
            tmpData.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_TAOHUA;
            tmpData.m_oFinishSceneInfo.m_bIsWin = false;
            for (int i = 0; i < m_pCore.Account.BattleHeros.Count; i++)
            {
                CUnit pUnit = m_pCore.Account.BattleHeros[i];
                tmpData.m_oFinishSceneInfo.m_oHpInfo[pUnit.RoleItem.ID] = 0;
            }
            CArenaSceneController pArenaController = m_pCore.Scene.SceneController as CArenaSceneController;
            if (null != pArenaController)
            {
                for (int i = 0; i < pArenaController.BattleHeros.Count; i++)
                {
                    CUnit pUnit = pArenaController.BattleHeros[i];
                    IAttributes attrCom = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                    float hp = attrCom[EAttribute.ATTR_HP] * 1.0f / attrCom[EAttribute.ATTR_MAX_HP];
                    tmpData.m_oFinishSceneInfo.m_oEnemyHpInfo[pUnit.RoleItem.ID] = hp;

                    List<uint> skillIds = pUnit.GetMainSkill();
                    LearnedSkill skillCom = pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
                    for (int j = 0; j < skillIds.Count; j++)
                    {
                        tmpData.m_oFinishSceneInfo.m_oEnemySpInfo[skillIds[j]] = skillCom.CurrentSP((ushort)(skillIds[j]));
                    }
                }
            }
            // Same RPC as a win; m_bIsWin set to false tells the two apart.
            if (false == m_pCore.CallRpc(134, tmpData, false))
            {
                return false;
            }
            return true;
        }
        public void debug()
        {
            int index = 0;
            int count = 0;
            index = 0;
            for (; index < m_oData.m_oEnemys.Count; ++index)
            {
                string str = "";
                count = 0;
                for (; count < m_oData.m_oEnemys[index].m_oTeam.Count; ++count)
                {
                    str = str + m_oData.m_oEnemys[index].m_oTeam[count].m_dwTemplateID.ToString() + " ";
                }
            }
        }
        public void UpdateTaoHuaData(TaoHuaData oData)
        {
            // The account receives a clone, while m_oData takes the passed object itself.
            this.m_pCore.Account.AccountInfo.m_oAccountMainData.m_oTaoHuaData = (TaoHuaData)oData.Clone();
            m_oData = oData;
            this.m_pCore.NoticeProcessor.UpdateTaoHuaNotice();
            debug();
        }
        public bool SaoDang(uint dwTimes)
        {
            if (GetRefreshTimes() > GetMaxCanRefreshTimes())
            {
                return false;
            }
            // Sweeping needs at least one pass this week and a run that is not yet finished.
            if (m_oData.m_dwWeekPassTimes < 1)
            {
                return false;
            }
            if (m_oData.m_dwPlayedCount == 10)
            {
                return false;
            }

            PtcC2GReq_SaoDangTaoHua msg = new PtcC2GReq_SaoDangTaoHua();
            msg.m_dwTimes = dwTimes;
            m_pCore.SendProtocol(msg, false);
            return true;
        }
    }
}
