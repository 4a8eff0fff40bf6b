/*
 * Player holds a single static instance that links the Unity scene, Lua scripts and the GameCore
 * singleton's account and config tables. Lua registers one function per MessageType with
 * RegisterLuaHandler, and the static On* callbacks look it up through Instance and forward either
 * the whole message or its result code. Most other methods reach through
 * CSingletonCore.Instance().Core to read tables and account data, and reshape them into lists for
 * the UI, such as hero ID lists, HP rates and UIAttribute lists. Some flows keep state on the
 * instance between calls: RefreshUncalledHeroData fills the lists its two getters return,
 * mUseItemDic is cleared, filled and then handed to a decompose or exchange request, and
 * Begin/Calculate/EndCalculateKungfu share a running exchange value and a usage tally. Update runs
 * hero click detection once per frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using GameCore;
using core;
using core.friend;
using core.buff;
using core.message;
using core.friendship;
using core.guild;
using core.chat;
using core.common.skill;
using BRAVANIA.Data;
using core.ativity;
using OBBENOR;

namespace BRAVANIA
{
    /// <summary>
    /// Members are instance methods used through Instance; only the message callbacks,
    /// FightingComparison and _GetVipGrowthTable are static.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// Created when the type is first initialised; the static On* callbacks read handlers
        /// through this object, so handlers registered on any other Player object would never be
        /// called.
        /// </summary>
        public static readonly Player Instance = new Player();

        public EGameState gameState;
        public bool isConnected = true;

        /// <summary>
        /// Holds one Lua callback per message type; a later registration for the same type replaces
        /// the earlier one, and a stored null counts as no handler.
        /// </summary>
        private Dictionary<MessageType, object> m_luaHandler = new Dictionary<MessageType, object>();

        /// <summary>
        /// Hero objects in the scene; PlayDefaultAction parses each object's name as a hero
        /// template ID, so these names must be numeric.
        /// </summary>
        public List<GameObject> m_kHeroList = new List<GameObject>();
        public List<uint> m_kCampainHeroTeam = new List<uint>();
        /// <summary>
        /// Filled by RefreshUncalledHeroData with unowned heroes whose fragment count already meets
        /// the summon need.
        /// </summary>
        private List<RoleItem> m_kCallingHeros = new List<RoleItem>();
        /// <summary>
        /// Unowned heroes that are short of fragments, each paired with (current fragments, needed
        /// fragments); GetUncalledHeroList can sort this list in place.
        /// </summary>
        private List<KeyValuePair<RoleItem, KeyValuePair<uint, uint>>> m_kUncalledHeros = new List<KeyValuePair<RoleItem, KeyValuePair<uint, uint>>>();

        public void RegisterLuaHandler(MessageType msgType, object luaHandler)
        {
            // Adding a null entry and then assigning makes this an upsert: a new type gets an
            // entry, and an existing type has its handler overwritten.
            if (!m_luaHandler.ContainsKey(msgType))
            {
                m_luaHandler.Add(msgType, null);
            }
            m_luaHandler[msgType] = luaHandler;
        }
        
        public object GetLuaHandler(MessageType msgType)
        {
            // Returns null both for an unregistered type and for a type registered with null, and
            // the callbacks treat both as having no Lua listener.
            if (!m_luaHandler.ContainsKey(msgType))
            {
                return null;
            }
            return m_luaHandler[msgType];
        }
        
        //AIP服务/////////////////////////////////////////////////
        // Lua脚本使用
        public static void OnBuyTiLiResult(Message msg)
        {
            // The cast runs before the handler check, so a message of another type throws
            // NullReferenceException even when no handler is registered; only the error code, not
            // the message, is passed to Lua.
            ECliRetCode eCode = (msg as BuyTiLiResultMessage).ErrCode;
            object func = Instance.GetLuaHandler(msg.Type);
            if (func != null)
            {
                // A registered object that is not a LuaFunction throws InvalidCastException here;
                // the same holds for every callback below.
                LuaFunction luaHandler = (LuaFunction)func;
                luaHandler.Call(new object[] { eCode });
            }
        }

        public static void OnKungfuCompound(Message msg)
        {
            // Forwards the whole message object to Lua; OnKungfuLevelup, OnSkillLevelup,
            // OnBuySkillPoint, OnHeroLevelup, OnMailChanged, OnEquipRefresh and OnHeroCalling all
            // follow this same pattern.
            object func = Instance.GetLuaHandler(msg.Type);
            if (func != null)
            {
                LuaFunction luaHandler = (LuaFunction)func;
                luaHandler.Call(new object[] { msg });
            }
        }

        public static void OnKungfuLevelup(Message msg)
        {
            object func = Instance.GetLuaHandler(msg.Type);
            if (func != null)
            {
                LuaFunction luaHandler = (LuaFunction)func;
                luaHandler.Call(new object[] { msg });
            }
        }

        public static void OnSkillLevelup(Message msg)
        {
            object func = Instance.GetLuaHandler(msg.Type);
            if (func != null)
            {
                LuaFunction luaHandler = (LuaFunction)func;
                luaHandler.Call(new object[] { msg });
            }
        }

        public static void OnBuySkillPoint(Message msg)
        {
            object func = Instance.GetLuaHandler(msg.Type);
            if (func != null)
            {
                LuaFunction luaHandler = (LuaFunction)func;
                luaHandler.Call(new object[] { msg });
            }
        }

        public static void OnHeroLevelup(Message msg)
        {
            object func = Instance.GetLuaHandler(msg.Type);
            if (func != null)
            {
                LuaFunction luaHandler = (LuaFunction)func;
                luaHandler.Call(new object[] { msg });
            }
        }

        public static void OnMailChanged(Message msg)
        {
            object func = Instance.GetLuaHandler(msg.Type);
            if (func != null)
            {
                LuaFunction luaHandler = (LuaFunction)func;
                luaHandler.Call(new object[] { msg });
            }
        }

        public static void OnHeroEvolution(Message msg)
        {
            // As in OnBuyTiLiResult, only the result code reaches Lua; here the cast result is
            // read only after a handler is found, so a message of another type with no handler
            // passes quietly.
            HeroEvolutionMessage ackMsg = msg as HeroEvolutionMessage;
            object func = Instance.GetLuaHandler(msg.Type);
            if (func != null)
            {
                LuaFunction luaHandler = (LuaFunction)func;
                luaHandler.Call(new object[] { ackMsg.Code });
            }
        }

        public static void OnEquipRefresh(Message msg)
        {
            object func = Instance.GetLuaHandler(msg.Type);
            if (func != null)
            {
                LuaFunction luaHandler = (LuaFunction)func;
                luaHandler.Call(new object[] { msg });
            }
        }

        public static void OnHeroCalling(Message msg)
        {
            object func = Instance.GetLuaHandler(msg.Type);
            if (func != null)
            {
                LuaFunction luaHandler = (LuaFunction)func;
                luaHandler.Call(new object[] { msg });
            }
        }

        ///////////////////////////////////////////////////////////
        private bool IsClicked()
        {
            // On a touch release, plays a random or fashion-specific action and sound on the first
            // suitable hero under the touch, and returns true once one has played.
            Vector3 touchPosition = Vector3.zero;
            // Nothing happens until a touch ends; the out parameters fill x and y, z stays 0, and
            // ScreenPointToRay takes that screen point as is.
            if (BRAVANIAInput.GetTouchEnd(out touchPosition.x, out touchPosition.y))
            {                
                if (null != Camera.main)
                {
                    Ray ray = Camera.main.ScreenPointToRay(touchPosition);
                    // Only colliders on the "Player" layer are hit, along the whole ray length;
                    // hits are visited in the order RaycastAll returns them.
                    RaycastHit[] hitResults = Physics.RaycastAll(ray, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Player"));
                    
                    foreach (RaycastHit hit in hitResults)
                    {
                        GameObject obj = hit.collider.gameObject;
                        // Objects with fewer than two children are passed over before the name is
                        // parsed; any object that gets past this check must have a numeric name,
                        // because Convert.ToInt32 throws FormatException on anything else.
                        if (obj.transform.childCount < 2)
                        {
                            continue;
                        }

                        HeroInfo heroInfo = GetHeroInfo(Convert.ToInt32(obj.name));
                        if(null == heroInfo)
                        {
                            continue;
                        }

                        // The display-action entry for the hero's template supplies the idle
                        // action name, the pool of click actions and the sounds that go with them.
                        DisplayActionItem item = DisplayActionTable.Instance.GetRoleDisplayAction((int)heroInfo.m_dwTemplateID);                        
                        
                        Animation anim = obj.GetComponentInChildren<Animation>();
                        if (null == anim)
                        {
                            continue;
                        }

                        // If the hit hero is not in its idle action, the loop stops instead of
                        // trying further hits, so a touch during another action returns false and
                        // does not interrupt it.
                        if (false == anim.IsPlaying(item.DefaultAction))
                        {                            
                            break;
                        }

                        FashionCfg fashionConfig = CSingletonCore.Instance().Core.TableMgr.FashionTable.GetFashionCfg(heroInfo.m_dwFashionID);
                        
                        // One random index picks both the action and the sound, pairing
                        // ActionList[i] with AudioList[i]; AudioList must be at least as long as
                        // ActionList, and an empty ActionList makes Range(0, 0) return 0 and the
                        // indexing throw.
                        int randomIndex = UnityEngine.Random.Range(0, item.ActionList.Count);
                        // A fashion entry with a non-empty action overrides the random pick; the
                        // queued default action returns the hero to idle when the click action
                        // ends.
                        anim.CrossFade((null == fashionConfig || string.IsNullOrEmpty(fashionConfig.m_strAction)) ? item.ActionList[randomIndex] : fashionConfig.m_strAction);
                        anim.CrossFadeQueued(item.DefaultAction);

                        // The sound follows the same rule on its own: the fashion's sound is used
                        // if it is set, otherwise the sound at the shared random index.
                        AudioManager.Instance.Play((null == fashionConfig || string.IsNullOrEmpty(fashionConfig.m_strAudio)) ? item.AudioList[randomIndex] : fashionConfig.m_strAudio, 1.0f);

                        return true;
                    }
                    
                }
            }
            return false;
        }

        // 播放各英雄的idle
        public void PlayDefaultAction()
        {            
            // Snaps every active hero that has an enabled Animation to its default action; a fade
            // time of 0 switches at once, and a hero whose default action is empty keeps its
            // current animation.
            int count = m_kHeroList.Count;
            for (int i = 0; i < count; ++i)
            {
                GameObject kObj = m_kHeroList[i];
                if (!kObj.activeInHierarchy)
                {
                    continue;
                }

                // Each active hero object needs an Animation below it and a matching hero in the
                // account; if either is missing, this loop throws NullReferenceException.
                Animation anim = kObj.GetComponentInChildren<Animation>();
                if(!anim.enabled)
                {
                    continue;
                }

                HeroInfo heroInfo = GetHeroInfo(Convert.ToInt32(kObj.name));
                DisplayActionItem item = DisplayActionTable.Instance.GetRoleDisplayAction((int)heroInfo.m_dwTemplateID);

                if (item.DefaultAction != string.Empty)
                {
                    anim.CrossFade(item.DefaultAction, 0.0f);
                }
            }
        }

        public void Update()
        {
            // Meant to be driven once per frame from outside; the click result is dropped, since
            // IsClicked already plays the action and sound itself.
            IsClicked();
        }


        // 得到上一次副本对应的队伍
        public HeroTeamInfo GetLastCampainHeroTeam(int iMapType, int eWuShuangType = -1)
        {
            // The -1 default is mapped to EWST_INVALID here, whereas GetLastTeamHeroInfoList
            // passes -1 on to GetHeroTeamInfo unchanged.
            if (-1 == eWuShuangType)
            {
                eWuShuangType = (int)EWuShuangType.EWST_INVALID;
            }

            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            return oAccount.GetHeroTeamInfo((EMapType)iMapType, eWuShuangType);
            
        }

        // 得到某个副本对应的队伍
        public List<HeroInfo> GetLastTeamHeroInfoList(EMapType eMapType, int eWuShuangType = -1)
        {

            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            return HeroTeamInfo2HeroInfoList(oAccount.GetHeroTeamInfo(eMapType, eWuShuangType));

        }

        // HeroTeamInfo转成HeroInfoList
        public List<HeroInfo> HeroTeamInfo2HeroInfoList(HeroTeamInfo heroTeamInfo)
        {
            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            
            // A null team gives an empty list; each ID is looked up as is, and whatever
            // GetSingleHero returns, null included, is added, unlike HeroIDList2HeroInfoList,
            // which drops nulls.
            List<HeroInfo> heroInfoList = new List<HeroInfo>();
            if (null != heroTeamInfo)
            {
                foreach (uint key in heroTeamInfo.m_oHeros)
                {                    
                    heroInfoList.Add(oAccount.GetSingleHero(key));
                }
            }

            return heroInfoList;
        }
        
        // 得到公会等级表
        public GuildLevelTable GetGuildLevelTable()
        {
            return CSingletonCore.Instance().Core.TableMgr.GuildLevelTable;
        }

        // 得到所有整体数据
        public CAccount GetAccount()
        {
            return CSingletonCore.Instance().Core.GetAccount();
        }

        // 得到所有整体数据
        public AccountSummary GetAccountSummary()
        {
            return GetAccount().AccountInfo.m_oAccountSummary;
        }

        public AccountMainData GetAccountMainData()
        {
            return GetAccount().AccountInfo.m_oAccountMainData;
        }

        // 获取配置表数据
        public GlobalCfg GetGlobalConfig(uint key)
        {
            return CSingletonCore.Instance().Core.TableMgr.GlobalTable.GetGlobalCfg(1);
        }
        public LotteryConf GetLotteryConfig(uint key)
        {
            return CSingletonCore.Instance().Core.TableMgr.LotteryTable.GetLotteryConf(key);
        }

        // 得到道具使用表配置
        public ItemUseCfg GetItemUseCfg(uint itemID)
        {
            return CSingletonCore.Instance().Core.TableMgr.ItemUseTable.GetItemUseCfg(itemID);
        }
        
        // 得到某个道具
        public ItemConf GetItem(uint itemID)
        {
            ItemTable itemMgr = GetItemMgr();
            return itemMgr.GetItem(itemID);
        }

        // 得到道具数量
        public uint GetItemCount(uint itemID)
        {
            return GetItemBag().GetItemCount(itemID);
        }

        // 得到这个英雄招募道具
        public ItemConf GetHeroFragmentItem(uint heroID)
        {
            // Scans the item-use entries in ascending item ID order and returns the first item
            // whose use type is EIUT_HERO_EVOLUTION and whose numeric value equals the hero ID;
            // returns null if none matches.
            SortedDictionary<uint, ItemUseCfg> kAllItemUseCfg = CSingletonCore.Instance().Core.TableMgr.ItemUseTable.GetAllItemUseCfg();

            // 查找使用道具表
            foreach(KeyValuePair<uint, ItemUseCfg> kPair in kAllItemUseCfg)
            {
                // 类型为招募英雄，并且使用后召唤出该英雄
                if (kPair.Value.m_dwNumerical == heroID && kPair.Value.m_eUseType == EItemUseType.EIUT_HERO_EVOLUTION)
                {
                    return GetItem(kPair.Key);
                }
            }

            return null;
        }

        // 得到英雄信息, 0表示得到他自己的信息
        public HeroInfo GetHeroInfo(int iHeroID, bool bCreate = false)
        {
            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            // The account only finds owned heroes. With bCreate, a placeholder at level 1 and star
            // 1 is built for any ID in the role table; it is returned but not stored by this
            // method. GetFriendshipAttributes relies on this for linked heroes the player lacks.
            HeroInfo kHero = oAccount.GetSingleHero((uint)iHeroID);

            if (null == kHero && bCreate)
            {
                RoleItem kRole = GetRoleTableMgr().GetRole((uint)iHeroID);
                if (null != kRole)
                {
                    kHero = new HeroInfo();
                    kHero.m_wLevel = 1;
                    kHero.m_dwTemplateID = (uint)iHeroID;
                    kHero.m_wStarLevel = 1;
                }
            }

            return kHero;
        }

        // 得到金钱
        public ulong GetGold()
        {
            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            return oAccount.GetGold();
        }

        // 得到玩家是否拥有此英雄
        public bool HasHero(uint iHeroID)
        {
            return CSingletonCore.Instance().Core.HasHero(iHeroID);
        }

        public List<HeroInfo> FilterHeroByLevel(List<HeroInfo> heroInfoList, ushort minLevel, ushort maxLevel)
        {
            // Both bounds are inclusive and the input order is kept: levels 5, 10 and 15 with min
            // 10 and max 15 give 10 and 15, and a min above the max gives an empty list.
            List<HeroInfo> resutlFilter = new List<HeroInfo>();
            foreach (HeroInfo heroInfo in heroInfoList)
            {
                if (heroInfo.m_wLevel >= minLevel && heroInfo.m_wLevel <= maxLevel)
                {
                    resutlFilter.Add(heroInfo);
                }
            }
            return resutlFilter;
        }

        /// 战力比较
        /// <param name="kLHero">左边英雄</param>
        /// <param name="kRHero">右边英雄</param>
        private static int FightingComparison(HeroInfo kLHero, HeroInfo kRHero)
        {
            int nLFigthing = Instance.GetHeroDevelop().GetHeroFightingGradeForU3D(kLHero.m_dwTemplateID);
            int nRFigthing = Instance.GetHeroDevelop().GetHeroFightingGradeForU3D(kRHero.m_dwTemplateID);
            // Returns 1 when the left grade is lower, so a sort with this comparer puts the
            // highest fighting grade first; equal grades compare as 0, and their relative order is
            // left to the sort.
            if (nLFigthing < nRFigthing)
            {
                return 1;
            }
            else if (nLFigthing > nRFigthing)
            {
                return -1;
            }
            return 0;
        }

        // 得到技能组表
        public SkillGroupTable GetSkillGroupTable()
        {
            return CSingletonCore.Instance().Core.TableMgr.SkillGroupTable;
        }

        // 得到英雄名字
        public string GetHeroName(uint iID)
        {
            RoleItem heroItem = CSingletonCore.Instance().Core.RoleTableMgr.GetRole(iID);
            return heroItem.Name;
        }

        // 得到角色表管理器
        public GameCore.RoleTable GetRoleTableMgr()
        {
            return CSingletonCore.Instance().Core.RoleTableMgr;
        }

        // 得到英雄养成
        public HeroDevelop GetHeroDevelop()
        {
            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            return oAccount.HeroDevelop;
        }

        // 得到公会管理
        public core.guild.GuildProcessor GetGuildProcessor()
        {
            core.guild.GuildProcessor oGuildProcessor = CSingletonCore.Instance().Core.GuildProcessor;
            return oGuildProcessor;
        }

        public core.guild.GuardProcessor GetGuardProcessor()
        {            
            core.guild.GuardProcessor oGuarProcessor = CSingletonCore.Instance().Core.GuardProcessor;
            return oGuarProcessor;
        }

        public core.chat.ChatProcessor GetChatProcessor()
        {
            core.chat.ChatProcessor oChatProcessor = CSingletonCore.Instance().Core.ChatProcessor;
            return oChatProcessor;
        }

        public bool EquipRefining(uint dwTemplateID, uint iEquipPart, uint e1, uint num1, uint e2, uint num2, uint e3, uint num3, uint e4, uint num4)
        {
            // Gathers up to four material equips into a map of ID to count. An ID of 0 marks an
            // empty slot and its count is ignored, while the same non-zero ID in two slots makes
            // SortedDictionary.Add throw ArgumentException. The map goes in ascending ID order to
            // HeroDevelop.EquipRefining, whose result is returned.
            SortedDictionary<uint, uint> eatEquips = new SortedDictionary<uint, uint>();
            if (e1 > 0)
            {
                eatEquips.Add(e1, num1);
            }
            if (e2 > 0)
            {
                eatEquips.Add(e2, num2);
            }
            if (e3 > 0)
            {
                eatEquips.Add(e3, num3);
            }
            if (e4 > 0)
            {
                eatEquips.Add(e4, num4);
            }

            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            return oAccount.HeroDevelop.EquipRefining(dwTemplateID, iEquipPart, eatEquips);

        }
        
        // 得到武馆管理器
        public KungfuMgr GetKungfuMgr()
        {
            return CSingletonCore.Instance().Core.KungfuMgr;
        }

        public KungfuTable GetKungfuTable()
        {
            CTableMgr oTableMgr = CSingletonCore.Instance().Core.TableMgr;
            return oTableMgr.KungfuTable;
        }

        public FirstChargeReward GetRechargeCfg(int index)
        {
            SortedDictionary<uint, FirstChargeReward> allCharge = CSingletonCore.Instance().Core.TableMgr.FirstChargeRewardTable.GetAllFirstChargeReward();

            // index is 1-based over the entries in ascending key order: with keys 10, 20 and 30,
            // index 2 returns the entry for 20. Index 0, a negative index or one past the count
            // returns null.
            int count = 1;

            foreach(KeyValuePair<uint, FirstChargeReward> reward in allCharge)
            {
                if (count == index)
                {
                    return reward.Value;
                }
                count++;
            }

            return null;
        }

        // 得到装备表
        public EquipTable GetEquipTableMgr()
        {
            return CSingletonCore.Instance().Core.TableMgr.EquipTable;
        }

        // 得到装备属性列表
        public List<GameCore.EffectItem> GetEquipEffectItems(uint key)
        {
            List<GameCore.EffectItem> attrList = new List<GameCore.EffectItem>();
            EquipCfg config = CSingletonCore.Instance().Core.TableMgr.EquipTable.GetEquipCfg(key);
            // An unknown equip key gives an empty list; otherwise exactly five entries come back
            // in a fixed order (max HP, physical and magical attack, physical and magical
            // defence), even when a value is 0.
            if (null == config)
            {
                return attrList;
            }
            _AddEffectList(attrList, EAttribute.ATTR_MAX_HP, config.m_dwInitAttrMaxHP);
            _AddEffectList(attrList, EAttribute.ATTR_PHYSICS_ATTACK, config.m_dwInitAttrPhysicsAttack);
            _AddEffectList(attrList, EAttribute.ATTR_MAGICAL_ATTACK, config.m_dwInitAttrMagicalAttack);
            _AddEffectList(attrList, EAttribute.ATTR_PHYSICS_DEFENCE, config.m_dwInitAttrPhysicsDefence);
            _AddEffectList(attrList, EAttribute.ATTR_MAGICAL_DEFENCE, config.m_dwInitAttrMagicalDefence);
            return attrList;
        }

        // 添加属性列表
        private void _AddEffectList(List<EffectItem> oEffectList, EAttribute eAttr, uint dwValue)
        {
            EffectItem oEffect = new EffectItem();
            oEffect.nAttrType = eAttr;
            oEffect.dwEffectValue = dwValue;
            oEffectList.Add(oEffect);
        }

        public int GetHeroFightingCapacity(uint iHeroID)
        {
            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            // Uses GetHeroFightingGrade, while the team total and FightingComparison use
            // GetHeroFightingGradeForU3D, so this figure and the team total do not come from the
            // same call.
            return oAccount.HeroDevelop.GetHeroFightingGrade(iHeroID);
        }

        public int GetHeroTeamFightingCapacity(List<uint> heroList)
        {
            if (null == heroList)
            {
                return 0;
            }

            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            // A null list gives 0, and so does an empty one; otherwise the per-hero grades are
            // summed as int, for example 1200 + 900 + 1500 = 3600.
            int fighting = 0;
            for(int i=0; i<heroList.Count; i++)
            {
                fighting += oAccount.HeroDevelop.GetHeroFightingGradeForU3D(heroList[i]);
            }
            
            return fighting;
        }

        public List<uint> GetBestHeroTeam()
        {
            // Takes all owned heroes in the order SortHeroByFighting leaves them and keeps the
            // first four; with four or fewer owned heroes the whole list comes back.
            List<uint> sortedHeroInfoID = GetOwnedHeroIDList(EHeroType.EHERO_TYPE_END, true);
            if (sortedHeroInfoID.Count > 4)
            {
                sortedHeroInfoID.RemoveRange(4, sortedHeroInfoID.Count-4);
            }
            return sortedHeroInfoID;
        }

        public List<uint> HeroInfoList2HeroIDList(List<HeroInfo> heroInfoList)
        {
            // A null input returns null rather than an empty list; the output order matches the
            // input.
            if (null == heroInfoList)
            {
                return null;
            }
            List<uint> heroIDList = new List<uint>();
            for (int i = 0; i < heroInfoList.Count; i++)
            {
                heroIDList.Add(heroInfoList[i].m_dwTemplateID);
            }
            return heroIDList;
        }

        public List<HeroInfo> HeroIDList2HeroInfoList(List<uint> heroIDList)
        {
            // A null input returns null; IDs the account does not hold are dropped, so the result
            // can be shorter than the input.
            if (null == heroIDList)
            {
                return null;
            }
            List<HeroInfo> heroInfoList = new List<HeroInfo>();
            for (int i = 0; i < heroIDList.Count; i++)
            {
                HeroInfo heroInfo = CSingletonCore.Instance().Core.GetAccount().GetSingleHero(heroIDList[i]);
                if (null != heroInfo)
                {
                    heroInfoList.Add(heroInfo);
                }
            }
            return heroInfoList;
        }

        public core.buff.BuffManager GetBuffManager()
        {
            core.buff.BuffManager mgr = CSingletonCore.Instance().Core.BuffManager;
            return mgr;
        }

        public SkillManager GetSkillManager()
        {
            return CSingletonCore.Instance().Core.SkillManager;
        }

        public GameCore.Skill FindSkill(int id)
        {
            // The int ID is narrowed to ushort without a check, so values outside 0 to 65535 wrap
            // before the lookup; for example, 65536 becomes 0.
            return GetSkillManager().Find((ushort)id);
        }

        // 得到道具信息
        public ItemTable GetItemMgr()
        {
            return CSingletonCore.Instance().Core.ItemTableMgr;
        }

        /// 技能等级表管理器
        public SkillLevelTable GetSkillLevelMgr()
        {
            return CSingletonCore.Instance().Core.TableMgr.SkillLevelTable;
        }

        public SystemBuyCostTable GetSystemBuyCostTable()
        {
            CTableMgr tableMgr = CSingletonCore.Instance().Core.TableMgr;
            return tableMgr.SystemBuyCostTable;
        }

        // 得到道具包
        public GameCore.CItemBag GetItemBag()
        {
            return CSingletonCore.Instance().Core.Account.ItemBag;
        }

        // 得到邮箱包
        public CMailBag GetMailBag()
        {
            return CSingletonCore.Instance().Core.Account.MailBag;
        }

        // 得到地图管理
        public GameCore.MapCfgTable GetMapMgr()
        {
            return CSingletonCore.Instance().Core.MapTableMgr;
        }

        // 得到排行榜管理器
        public CRankMgr GetRankMgr()
        {
            return CSingletonCore.Instance().Core.Account.RankMgr;
        }

        public GuildConstructRewardTable GetGuildConstructRewardTable()
        {
            GuildConstructRewardTable mgr = CSingletonCore.Instance().Core.TableMgr.GuildConstructRewardTable;
            return mgr;
        }

        public GuildConstructTable GetGuildConstructTable()
        {
            GuildConstructTable mgr = CSingletonCore.Instance().Core.TableMgr.GuildConstructTable;
            return mgr;
        }

        public List<BRAVANIA.Data.AttributeItem> GetAttributeItem(List<TowersBuffValueInfo> attList)
        {

            List<BRAVANIA.Data.AttributeItem> attItem = new List<BRAVANIA.Data.AttributeItem>();
            AttributeTable attrTable = AttributeTable.Instance;
            // Produces one attribute table item per buff entry, in the same order, looked up by
            // each entry's attribute type.
            for (int i = 0; i < attList.Count; i++)
            {
                attItem.Add(attrTable.GetItem(attList[i].m_etype));
            }

           return attItem;
        }

        public SortedDictionary<uint, float> GetCurrentHeroHPRate(SortedDictionary<uint, uint> hp)
        {
            // Turns absolute HP per hero into a fraction of that hero's current max HP, which is
            // the ATTR_MAX_HP attribute's base plus extra value; for example, 500 HP against base
            // 800 and extra 200 gives 0.5.
            SortedDictionary<uint, float> dic = new SortedDictionary<uint, float>();
            foreach (var item in hp)
            {
                // A hero in hp that has no ATTR_MAX_HP attribute gets no rate here; the loop below
                // then gives it 1 if the player owns it.
                List<UIAttribute> attList  = GetHeroAttributes((int)item.Key);

                for (int i = 0; i < attList.Count; i++)
                {
                    if (attList[i].attrIndex == EAttribute.ATTR_MAX_HP)
                    {
                        dic.Add(item.Key, ((float)item.Value * 1f)/(float)(attList[i].baseValue + attList[i].extraValue));
                        break;
                    }
                }
            }

            // Owned heroes absent from hp are treated as full health with rate 1, so every owned
            // hero has an entry, which SortHeroInfoForSelect relies on when it indexes hpRate.
            List<uint> ownedHeroID = GetOwnedHeroIDList(EHeroType.EHERO_TYPE_END, false);
            for (int i = 0; i < ownedHeroID.Count; i++)
            {
                if (!dic.ContainsKey(ownedHeroID[i]))
                {
                    dic.Add(ownedHeroID[i], 1);
                }
            }
            return dic;
        }

        public SortedDictionary<uint, ushort> GetCurrentHeroReviveCount(SortedDictionary<uint, ushort> reviveCount)
        {
            // Changes the caller's dictionary in place and returns that same object: each owned
            // hero without an entry gets a revive count of 0.
            List<uint> ownedHeroID = GetOwnedHeroIDList(EHeroType.EHERO_TYPE_END, false);
            for (int i = 0; i < ownedHeroID.Count; i++)
            {
                if (!reviveCount.ContainsKey(ownedHeroID[i]))
                {
                    reviveCount.Add(ownedHeroID[i], (ushort)0);
                }
            }
            return reviveCount;
        }

        public List<UIAttribute> GetHeroAttributes(int iHeroID)
        {
            // Wraps each detail attribute from HeroDevelop in a UIAttribute with its display
            // config; attributes with no AttributeTable entry are left out, so the list can be
            // shorter than the detail list.
            List<HeroDevelop.DetailAttribute> detailAttrList = GetHeroDevelop().GetDetailAttributes(iHeroID);
            List<UIAttribute> uiAttrList = new List<UIAttribute>();
            for (int i = 0; i < detailAttrList.Count; i++)
            {
                BRAVANIA.Data.AttributeItem config = AttributeTable.Instance.GetItem(detailAttrList[i].attrIndex);
                if (null == config)
                {
                    continue;
                }
                UIAttribute uiAttr = new UIAttribute(detailAttrList[i], config);
                uiAttrList.Add(uiAttr);
            }
            return uiAttrList;
        }

        /// 添加到羁绊属性
        public List<UIAttribute> GetHeroFriendshipAttributes(uint heroID, uint linkHeroID, ushort level, ushort suitID)
        {
            Dictionary<EAttribute, uint> friendshipAttrDic = new Dictionary<EAttribute, uint>();
            // Computes the bonus from one hero link at an explicitly given level and suit ID;
            // copying into a SortedDictionary orders the result by EAttribute.
            GameCore.CSingletonCore.Instance().Core.GetAccount().HeroDevelop.AddSingleFriendshipAttr(GameCore.CSingletonCore.Instance().Core.GetAccount().GetSingleHero(heroID), GameCore.CSingletonCore.Instance().Core.GetAccount().GetSingleHero(linkHeroID), friendshipAttrDic, level, suitID);
            return EAttributeDic2UIAttributeList(new SortedDictionary<EAttribute, uint>(friendshipAttrDic));
        }

        public List<UIAttribute> GetFriendshipAttributes(uint heroID)
        {
            HeroInfo heroInfo = GameCore.CSingletonCore.Instance().Core.GetAccount().GetSingleHero(heroID);
         
            Dictionary<EAttribute, uint> friendshipAttrDic = new Dictionary<EAttribute, uint>();
            // Sums the bonuses from every link in the hero's friendship config into one
            // dictionary; a hero with no config gets an empty list.
            FriendshipCfg friendshipInfo = CSingletonCore.Instance().Core.TableMgr.FriendshipTable.GetFriendshipCfg(heroInfo.m_dwTemplateID);
            if (null == friendshipInfo)
            {
                return new List<UIAttribute>();
            }
            foreach (FriendshipsCfg linkHeroID in friendshipInfo.m_oFriendships)
            {
                // A link absent from m_oFriendshipBuff keeps level 0, since TryGetValue writes the
                // default on a miss.
                ushort level = 0;
                heroInfo.m_oFriendshipBuff.TryGetValue(linkHeroID.m_dwFriendID, out level);

                // Linked heroes the player lacks come in as level-1 placeholders through
                // GetHeroInfo with bCreate, and the suit level is read for the linked hero's ID.
                GameCore.CSingletonCore.Instance().Core.GetAccount().HeroDevelop.AddSingleFriendshipAttr(GameCore.CSingletonCore.Instance().Core.GetAccount().GetSingleHero(heroID), GetHeroInfo((int)(linkHeroID.m_dwFriendID), true), friendshipAttrDic, level, GetHeroDevelop().GetCurrentSuitLevel(linkHeroID.m_dwFriendID));
            }
            return EAttributeDic2UIAttributeList(new SortedDictionary<EAttribute, uint>(friendshipAttrDic));
        }

        public List<UIAttribute> GetHeroExclusiveEquipAttr(uint heroID)
        {
            HeroInfo heroInfo = GameCore.CSingletonCore.Instance().Core.GetAccount().GetSingleHero(heroID);
            return EAttributeDic2UIAttributeList(heroInfo.m_oExclusiveEquipAttr);
        }

        public List<UIAttribute> GetHeroExclusiveEquipAttrChange(uint heroID)
        {
            HeroInfo heroInfo = GameCore.CSingletonCore.Instance().Core.GetAccount().GetSingleHero(heroID);
            return EAttributeDic2UIAttributeList(heroInfo.m_oExclusiveEquipAttrChange);
        }

        public List<UIAttribute> EAttributeDic2UIAttributeList(SortedDictionary<EAttribute, int> attrDic)
        {
            List<UIAttribute> attrList = new List<UIAttribute>();
            // Copies each pair into a UIAttribute together with its display config, keeping the
            // dictionary's ascending attribute order.
            foreach (KeyValuePair<EAttribute, int> pair in attrDic)
            {
                UIAttribute attr = new UIAttribute();
                attr.attrIndex = pair.Key;
                attr.value = pair.Value;
                attr.config = AttributeTable.Instance.GetItem(pair.Key);
                attrList.Add(attr);
            }
            return attrList;
        }

        public List<UIAttribute> EAttributeDic2UIAttributeList(SortedDictionary<EAttribute, uint> attrDic)
        {
            List<UIAttribute> attrList = new List<UIAttribute>();
            foreach (KeyValuePair<EAttribute, uint> pair in attrDic)
            {
                UIAttribute attr = new UIAttribute();
                attr.attrIndex = pair.Key;
                // Values above int.MaxValue wrap to negative numbers in this unchecked cast; for
                // example, 4294967295 becomes -1.
                attr.value = (int)pair.Value;
                attr.config = AttributeTable.Instance.GetItem(pair.Key);
                attrList.Add(attr);
            }
            return attrList;
        }

        public List<UIAttribute> EffectItemList2UIAttrbuteList(List<EffectItem> attrList)
        {
            List<UIAttribute> uiAttrList = new List<UIAttribute>();
            foreach (EffectItem item in attrList)
            {
                UIAttribute attr = new UIAttribute();
                attr.attrIndex = item.nAttrType;
                // The same unchecked uint-to-int cast as in the dictionary overload applies to
                // each effect value.
                attr.value = (int)item.dwEffectValue;
                attr.config = AttributeTable.Instance.GetItem(item.nAttrType);
                uiAttrList.Add(attr);
            }
            return uiAttrList;
        }

        // 请求任务列表
        public void RequestTaskList()
        {            
            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            oAccount.TaskBag.SendTaskListReq();
        }

        // 发送领奖请求
        public void RequesDrawTaskPrize(ushort wTaskID)
        {            
            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            oAccount.TaskBag.SendDrawTaskPrizeReq(wTaskID);
        }

        public VipTable GetVipTableMgr()
        {
            return CSingletonCore.Instance().Core.TableMgr.VipTable;
        }

        public FriendProcessor GetFriendProcessor()
        {
            return CSingletonCore.Instance().Core.FriendProcessor;
        }

        public FriendshipProcessor GetFriendshipProcessor()
        {
            return CSingletonCore.Instance().Core.FriendshipProcessor;
        }

        public GameCore.NoticeProcessor GetNoticeProcessor()
        {
            return CSingletonCore.Instance().Core.NoticeProcessor;
        }

        public ArenaDBData GetArenaData()
        {
            return CSingletonCore.Instance().Core.Account.AccountInfo.m_oAccountSummary.m_oArenaData;
        }

        public ArenaMainData GetArenaMainData()
        {
            return CSingletonCore.Instance().Core.Account.AccountInfo.m_oAccountMainData.m_oArenaData;
        }

        public OpenFeatureTable GetOpenFeatureTable()
        {
            return CSingletonCore.Instance().Core.TableMgr.OpenFeatureTable;
        }

        public List<ItemChangeInfo> GetItemChangeInfoList()
        {
            List<ItemChangeInfo> itemChangeInfoList = new List<ItemChangeInfo>();
            return itemChangeInfoList;
        }

        public KungfuGrowExtraData GetKungfuGrowExtraData(uint templeID, ushort kungfuLevel)
        {
            KungfuGrowExtraData data = null;
            // Returns null when the role has no config; otherwise looks up the extra data for the
            // role's suit number at kungfuLevel.
            RoleTableCfg heroItem = CSingletonCore.Instance().Core.TableMgr.RoleTable.GetRoleTableCfg(templeID);
            if (null == heroItem)
            {
                return data;
            }
            SortedDictionary<ushort, KungfuGrowExtraData> kMap = CSingletonCore.Instance().Core.TableMgr.KungfuGrowExtraTable.GetKungfuGrowExtraCfg(heroItem.m_wSuitNumber).m_oKungfuGrowExtraMap;
            // A level missing from the map yields a fresh default KungfuGrowExtraData instead of
            // null.
            if (kMap.ContainsKey(kungfuLevel))
            {
                data = kMap[kungfuLevel];
            }
            else
            {
                data = new KungfuGrowExtraData();
            }
            return data;
        }

        private void AddSkillGroupID(ref List<uint> kList, uint iID, bool bIsBuf)
        {
            // Appends iID only if it is non-zero, not yet present, found in the skill group table
            // and has a buff flag equal to bIsBuf; every other case returns quietly, so callers
            // can pass empty unlock slots. On a uint, iID <= 0 is only true for 0.
            if (null == kList)
            {
                return;
            }

            if (iID <= 0)
            {
                return;
            }

            if (kList.Contains(iID))
            {
                return;
            }

            SkillGroupTable kSkillGroupTable = CSingletonCore.Instance().Core.TableMgr.SkillGroupTable;
            SkillGroupConf kSkillGroup = kSkillGroupTable.GetSkillGroupConf((ushort)iID);
            if (null == kSkillGroup  ||  bIsBuf != kSkillGroup.m_bIsBuff)
            {
                return;
            }

            kList.Add(iID);
            
        }

        // 得到当前英雄的所有已解锁主动技能(0表示取自己信息)
        public List<uint> GetActiveSkillGroupList(uint iHeroID, bool includeAwake)
        {
            // Collects non-buff skill groups from all three slots of every unlock entry, in the
            // map's iteration order, keeping each group's first occurrence; a hero with no unlock
            // config gives an empty list.
            List<uint> kList = new List<uint>();

            SkillUnlockCfg kSkillUnlock = CSingletonCore.Instance().Core.TableMgr.SkillUnlockTable.GetSkillUnlockCfg(iHeroID);
            if (null == kSkillUnlock)
            {
                return kList;
            }

            foreach (KeyValuePair<ushort, SkillUnlockData> kVertex in kSkillUnlock.m_oSkillUnlockMap)
            {
                AddSkillGroupID(ref kList, kVertex.Value.m_dwSkillGroupID1, false);
                AddSkillGroupID(ref kList, kVertex.Value.m_dwSkillGroupID2, false);
                AddSkillGroupID(ref kList, kVertex.Value.m_dwSkillGroupID3, false);
            }
            
            // The awake active skill is appended last, and only if the hero has an awake config;
            // without one, the list gathered so far is returned.
            if (includeAwake)
            {
                HeroAwakeCfg heroAwake = CSingletonCore.Instance().Core.TableMgr.HeroAwakeTable.GetHeroAwakeCfg(iHeroID);
                if (null == heroAwake)
                {
                    return kList;
                }

                AddSkillGroupID(ref kList, (uint)heroAwake.m_wActiveSkill, false);
            }
                        
            return kList;
        }

        // 得到当前英雄的所有已解锁被动技能(0表示取自己信息)
        public List<uint> GetPassiveSkillList(uint iHeroID)
        {
            // Walks the unlock entries the same way as GetActiveSkillGroupList but keeps only
            // groups flagged as buff, and never adds an awake skill.
            List<uint> kList = new List<uint>();

            SkillUnlockCfg kSkillUnlock = CSingletonCore.Instance().Core.TableMgr.SkillUnlockTable.GetSkillUnlockCfg(iHeroID);
            if (null == kSkillUnlock)
            {
                return kList;
            }

            foreach (KeyValuePair<ushort, SkillUnlockData> kVertex in kSkillUnlock.m_oSkillUnlockMap)
            {
                AddSkillGroupID(ref kList, kVertex.Value.m_dwSkillGroupID1, true);
                AddSkillGroupID(ref kList, kVertex.Value.m_dwSkillGroupID2, true);
                AddSkillGroupID(ref kList, kVertex.Value.m_dwSkillGroupID3, true);
            }
                        
            return kList;
        }

        public void ClearUseItemDic()
        {
            // The use-item map is shared scratch space: clear it, add each item once, then call
            // one of KungfuFragmentExchange, HeroDecompose or ItemDecompose, which pass it on.
            mUseItemDic.Clear();
        }

        public void AddToUseItemDic(uint itemID, ushort itemCount)
        {
            // Add throws ArgumentException if the same item ID is added twice before
            // ClearUseItemDic.
            mUseItemDic.Add(itemID, itemCount);
        }

        public void KungfuFragmentExchange(uint itemID)
        {
            
            GameCore.CSingletonCore.Instance().Core.GetAccount().HeroDevelop.KungfuFragmentExchange(itemID, mUseItemDic);
        }

        public void HeroDecompose()
        {
            GameCore.CSingletonCore.Instance().Core.GetAccount().HeroDevelop.HeroDecompose(mUseItemDic);
        }

        public void ItemDecompose()
        {
            GameCore.CSingletonCore.Instance().Core.Account.ItemBag.ItemDecomposeReq(mUseItemDic, null);
        }

        public uint GetSaoDangTicket()
        {
            
            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
            // The ticket's item ID comes from global config entry 1, and the method returns how
            // many of that item the bag holds.
            uint itemID = core.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwSaoDangTicket;
            return core.Account.ItemBag.GetItemCount(itemID);
        }


        // 获得传承可以选择的英雄列表
        public List<HeroInfo> GetInheritHeroInfoList(uint heroID, EHeroType filterHeroType, bool sorted)
        {
            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
            // Lists every owned hero except heroID; an optional sort by fighting happens first, so
            // the filter keeps that order. EHERO_TYPE_END means no type filter.
            List<HeroInfo> allHeroInfoList = core.GetAllHeros();
            if (sorted)
            {
                GetHeroDevelop().SortHeroByFighting(allHeroInfoList);
            }

            List<HeroInfo> filterHeroInfoList = new List<HeroInfo>();
            for (int i = 0; i < allHeroInfoList.Count; i++)
            {
                GameCore.RoleItem heroItem = core.RoleTableMgr.GetRole(allHeroInfoList[i].m_dwTemplateID);
                if (filterHeroType == EHeroType.EHERO_TYPE_END || heroItem.nHeroType == filterHeroType)
                {
                    if (heroID != allHeroInfoList[i].m_dwTemplateID)
                    {
                        filterHeroInfoList.Add(allHeroInfoList[i]);
                    }
                }
            }
            return filterHeroInfoList;
        }

        /// <summary>
        /// 获得觉醒列表
        /// </summary>
        public List<HeroInfo> GetAwakeHeroInfoList(uint heroID, EHeroType filterHeroType, bool sorted)
        {
            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
            // Works like GetInheritHeroInfoList, but only heroes that are already awakened
            // qualify.
            List<HeroInfo> allHeroInfoList = core.GetAllHeros();
            if (sorted)
            {
                GetHeroDevelop().SortHeroByFighting(allHeroInfoList);
            }

            List<HeroInfo> filterHeroInfoList = new List<HeroInfo>();
            for (int i = 0; i < allHeroInfoList.Count; i++)
            {
                GameCore.RoleItem heroItem = core.RoleTableMgr.GetRole(allHeroInfoList[i].m_dwTemplateID);
                if (filterHeroType == EHeroType.EHERO_TYPE_END || heroItem.nHeroType == filterHeroType)
                {
                    if (allHeroInfoList[i].m_bIsAwake && heroID != allHeroInfoList[i].m_dwTemplateID)
                    {
                        filterHeroInfoList.Add(allHeroInfoList[i]);
                    }
                }
            }
            return filterHeroInfoList;
        }

        // 获得已经拥有的英雄列表
        public List<HeroInfo> GetOwnedHeroInfoList(EHeroType heroType, bool sorted)
        {
            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;

            // With EHERO_TYPE_END, the list from GetAllHeros is returned as it is, after the
            // optional sort; any other type builds a new filtered list in the same order.
            List<HeroInfo> heroInfoList = core.GetAllHeros();            
            if(sorted)
            {
                GetHeroDevelop().SortHeroByFighting(heroInfoList);
            }

            // 不需要过滤，直接返回
            if (heroType == EHeroType.EHERO_TYPE_END)
            {
                return heroInfoList;
            }

            List<HeroInfo> resutlFilter = new List<HeroInfo>();
            for (int i = 0; i < heroInfoList.Count; i++)
            {                
                GameCore.RoleItem heroItem = core.RoleTableMgr.GetRole(heroInfoList[i].m_dwTemplateID);
                if (heroItem.nHeroType == heroType)
                {
                    resutlFilter.Add(heroInfoList[i]);
                }
            }

            
            return resutlFilter;
        }

        //对发送给服务器的英雄列表进行排序，再由服务器排序
        public List<HeroInfo> SortHeroInfoForSelect(List<HeroInfo> tobeSort, SortedDictionary<uint, float> hpRate, SortedDictionary<uint, ushort> reviveCount)
        {
            // Stable two-pass partition: heroes with an HP rate of exactly 0 come first, then the
            // rest, and each group keeps the input order. For example, A(0.5), B(0), C(1), D(0)
            // becomes B, D, A, C. Every hero must have an hpRate entry, or the indexer throws
            // KeyNotFoundException.
            List<HeroInfo> sortHeroInfoList = new List<HeroInfo>();
            HashSet<uint> deadHeroID = new HashSet<uint>();
            for (int i = 0; i < tobeSort.Count; i++)
            {
                if (hpRate[tobeSort[i].m_dwTemplateID] == 0)
                {
                    sortHeroInfoList.Add(tobeSort[i]);
                    deadHeroID.Add(tobeSort[i].m_dwTemplateID);
                }
            }
            for(int i = 0; i < tobeSort.Count;i++)
            {
                if (!deadHeroID.Contains(tobeSort[i].m_dwTemplateID))
                {
                    sortHeroInfoList.Add(tobeSort[i]);
                }
            }
            return sortHeroInfoList;
        }

        // 获得已经拥有的英雄列表
        public List<uint> GetOwnedHeroIDList(EHeroType heroType, bool sorted)
        {
            return HeroInfoList2HeroIDList(GetOwnedHeroInfoList(heroType, sorted));           
        }


        // 得到所有英雄名字列表
        public List<string> GetAllHeroNameList(EHeroType heroType)
        {
            List<string> resutlFilter = new List<string>();
            // Returns the role name of each hero in the hero item table, in ascending table key
            // order, whether or not the player owns that hero.
            SortedDictionary<uint, HeroItemTableCfg> allHeroItem = CSingletonCore.Instance().Core.TableMgr.HeroItemTable.GetAllHeroItemTableCfg();
            foreach(KeyValuePair<uint, HeroItemTableCfg> heroItem in allHeroItem)
            {
                RoleItem oHeroData = CSingletonCore.Instance().Core.RoleTableMgr.GetRole(heroItem.Value.m_dwHeroID);
                resutlFilter.Add(oHeroData.Name);
            }

            return resutlFilter;            
        }

        //获取称机英雄列表
        public List<uint> GetHomeHeroIDList()
        {
            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            // Tops the home team up to four with the strongest owned heroes not already in it. For
            // example, home [7] with sorted owned [3, 7, 9, 5, 2] gives [7, 3, 9, 5], skipping 7
            // because it is present. Teams of four or more come back unchanged. The added IDs go
            // into the m_oHeros list itself; no copy is made here.
            List<uint> homeHeroIDList = oAccount.GetHeroTeamInfo(EMapType.EMT_HOME, -1).m_oHeros;
            if (homeHeroIDList.Count < 4)
            {
                List<uint> ownedHeroInfoID = GetOwnedHeroIDList(EHeroType.EHERO_TYPE_END, true);
                int index = 0;
                while (homeHeroIDList.Count < 4 && index < ownedHeroInfoID.Count)
                {
                    if (!homeHeroIDList.Contains(ownedHeroInfoID[index]))
                    {
                        homeHeroIDList.Add(ownedHeroInfoID[index]);
                    }
                    index++;
                }
            }
            return homeHeroIDList;
        }

        // 获得已经拥有的英雄列表
        public List<uint> GetAllHeroIDList(EHeroType heroType, bool sorted)
        {
            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
            // Starts from the owned hero IDs and adds every other hero in the hero item table that
            // is not hidden while uncalled and matches the type filter. Summonable heroes are
            // inserted at the front, so they end up ahead of owned heroes in reverse table order;
            // the rest are appended after the owned heroes. For example, owned [A, B], summonable
            // C then D, and short E give [D, C, A, B, E].
            List<uint> heroIDList = GetOwnedHeroIDList(heroType, sorted);
            SortedDictionary<uint, HeroItemTableCfg> allHeroInfoList = core.TableMgr.HeroItemTable.GetAllHeroItemTableCfg();
            foreach (KeyValuePair<uint, HeroItemTableCfg> allHeroInfo in allHeroInfoList)
            {
                if (heroIDList.Contains(allHeroInfo.Value.m_dwHeroID))
                {
                    continue;
                }
                uint heroID = ((HeroItemTableCfg)allHeroInfo.Value).m_dwHeroID;
                GameCore.RoleItem heroItem = core.RoleTableMgr.GetRole(heroID);
                if (heroItem.HideWithUncall)
                {
                    continue;
                }
                if (EHeroType.EHERO_TYPE_END != heroType && heroType != heroItem.nHeroType)
                {
                    continue;
                }

                uint curFragments = this.GetHeroDevelop().GetHeroFragmentCount(heroID);
                // A hero counts as summonable when its fragment count reaches the number
                // GetNeedSoulNumber gives for its star level.
                uint needFragments = this.GetHeroDevelop().GetNeedSoulNumber(heroItem.StarLevel);
                // 未解锁英雄需要排序，可召唤英雄排在目标英雄之前
                if (curFragments >= needFragments)
                {
                    // 能弹出界面召唤
                    heroIDList.Insert(0, heroID);
                }
                else
                {
                    // 否则碎片不够
                    heroIDList.Add(heroID);
                }
            }

            return heroIDList;
        }

        // 刷新英雄数据(未召唤&可召唤)
        public void RefreshUncalledHeroData(EHeroType heroType)
        {
            // Both lists are cleared and refilled, so references handed out earlier by the getters
            // see the new contents. Each table hero that is not owned, not hidden while uncalled
            // and matches the type filter lands in exactly one list, by the same fragment test as
            // GetAllHeroIDList.
            m_kCallingHeros.Clear();
            m_kUncalledHeros.Clear();
            List<uint> heroIDList = GetOwnedHeroIDList(EHeroType.EHERO_TYPE_END, false);
            SortedDictionary<uint, HeroItemTableCfg> allHeroInfoList = CSingletonCore.Instance().Core.TableMgr.HeroItemTable.GetAllHeroItemTableCfg();
            foreach (KeyValuePair<uint, HeroItemTableCfg> allHeroInfo in allHeroInfoList)
            {
                if (heroIDList.Contains(allHeroInfo.Value.m_dwHeroID))
                {
                    continue;
                }
                uint heroID = ((HeroItemTableCfg)allHeroInfo.Value).m_dwHeroID;
                GameCore.RoleItem heroItem = CSingletonCore.Instance().Core.RoleTableMgr.GetRole(heroID);
                if (heroItem.HideWithUncall)
                {
                    continue;
                }
                if (EHeroType.EHERO_TYPE_END != heroType && heroType != heroItem.nHeroType)
                {
                    continue;
                }

                uint curFragments = GetHeroDevelop().GetHeroFragmentCount(heroID);
                uint needFragments = GetHeroDevelop().GetNeedSoulNumber(heroItem.StarLevel);
                if (curFragments >= needFragments)
                {
                    // 能弹出界面召唤
                    m_kCallingHeros.Add(heroItem);
                }
                else
                {
                    // 否则碎片不够
                    m_kUncalledHeros.Add(new KeyValuePair<RoleItem, KeyValuePair<uint, uint>>(heroItem, new KeyValuePair<uint, uint>(curFragments, needFragments)));
                }
            }
        }

        // 获得可召唤英雄列表(当前筛选类型下)
        public List<RoleItem> GetCallingHeroList()
        {
            // Returns the live list filled by RefreshUncalledHeroData; it stays empty until that
            // method has run.
            return m_kCallingHeros;
        }

        // 获得所有英雄未召唤列表(当前筛选类型下)
        public List<KeyValuePair<RoleItem, KeyValuePair<uint, uint>>> GetUncalledHeroList(bool sorted)
        {
            // Sorting reorders the stored list itself, not a copy.
            if (sorted)
            {
                //进行降序排序
                m_kUncalledHeros.Sort((KeyValuePair<RoleItem, KeyValuePair<uint, uint>> hero1, KeyValuePair<RoleItem, KeyValuePair<uint, uint>> hero2) =>
                {
                    // Orders by fragment progress (current / needed), highest first; for example,
                    // 3/4 = 0.75 goes before 5/10 = 0.5. Equal progress falls back to the larger
                    // role ID first.
                    float value1 = (float)hero1.Value.Key / (float)hero1.Value.Value;
                    float value2 = (float)hero2.Value.Key / (float)hero2.Value.Value;
                    if (value1 == value2)
                    {
                        if (hero1.Key.ID == hero2.Key.ID)
                        {
                            return 0;
                        }
                        else if (hero1.Key.ID < hero2.Key.ID)
                        {
                            return 1;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    else if (value1 < value2)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                });
            }
            
            return m_kUncalledHeros;
        }

        public void SetPK3V3HeroID(uint heroID)
        {
            // Only the summary held locally is updated; this method sends no request.
            GetAccountSummary().m_oAccountSummaryInfo.m_dwPK3V3HeroID = heroID;
        }

        public List<HeroInfo> GetPK3V3HeroInfoList()
        {
            List<HeroInfo> kPK3V3HeroInfoList = new List<HeroInfo>();
            // Gives a one-element list with the chosen hero, or an empty list when the account
            // holds no hero with the stored ID.
            uint dwPK3V3HeroID = GetAccountSummary().m_oAccountSummaryInfo.m_dwPK3V3HeroID;
            HeroInfo kPK3V3HeroInfo = GetHeroInfo((int)dwPK3V3HeroID);
            if (null != kPK3V3HeroInfo)
            {
                kPK3V3HeroInfoList.Add(kPK3V3HeroInfo);
            }
            return kPK3V3HeroInfoList;
        }

        public List<HeroInfo> GetEliteMacthHeroInfoList(uint id)
        {
            List<HeroInfo> infoList = new List<HeroInfo>();
            HeroInfo heroinfo = GetHeroInfo((int)id);
            if (null != heroinfo)
            {
                infoList.Add(heroinfo);
            }
            return infoList;
        }

        #region 开放界面接口TianTi and PK3V3
        /// <summary>
        /// 掉落积分转盘开放时间(大于等于开始时间，小于等于结束时间为开放状态)
        /// </summary>
        public bool DuringItemTurnTableOpenTime()
        {
            CSecTime startTime = CSecTime.GetCurTime();
            // The window starts at the configured start time and lasts m_dwDropZhuanPanTimeLen
            // days of 86400 seconds, and both ends count as open; for example, a length of 3 puts
            // the end 259200 seconds after the start.
            startTime.SetTime(CoreProxy.GetGlobalCfg().m_strDropZhuanPanStartTime);
            CSecTime endTime = CSecTime.GetCurTime();
            endTime.SetTime(startTime.GetTimeSec() + 86400 * CoreProxy.GetGlobalCfg().m_dwDropZhuanPanTimeLen);
            CSecTime currentTime = CSecTime.GetCurTime();
            return ((currentTime.GetTimeSec() >= startTime.GetTimeSec()) && (currentTime.GetTimeSec() <= endTime.GetTimeSec()));
        }

        public DateTime NewDateTime(int year,int month,int day)
        {
            // Invalid parts, such as month 13, make the DateTime constructor throw
            // ArgumentOutOfRangeException; the Date overload has the same rule.
            return new DateTime(year, month, day);
        }

        public DateTime NewDateTime(Date date)
        {
            return new DateTime(date.m_wYear, date.m_wMonth, date.m_wDay);
        }

        public bool DuringWeekDay(List<uint> weekList)
        {
            DateTime now = GameCore.CSingletonCore.Instance().Core.GetRoughCurrentServerDateTime();
            // The server date's DayOfWeek is compared as a number, with Sunday as 0 and Saturday
            // as 6, so weekList must use that numbering.
            int dayOfWeek = (int)now.DayOfWeek;
            if (weekList.Contains((uint)dayOfWeek))
            {
                return true;
            }
            return false;
        }

        public bool DuringDayTime(List<string> openTime)
        {
            foreach (string time in openTime)
            {
                // Each entry is a start-end pair that TimeSpan.Parse accepts, such as
                // "10:00-12:00"; the start is inclusive and the end exclusive, so at exactly 12:00
                // that entry no longer matches. An entry whose end is earlier than its start never
                // matches, and one without '-' throws IndexOutOfRangeException.
                string[] times = time.Split('-');
                TimeSpan dawnTime = TimeSpan.Parse(times[0]);
                TimeSpan duskTime = TimeSpan.Parse(times[1]);
                TimeSpan currentTime = GameCore.CSingletonCore.Instance().Core.GetRoughCurrentServerDateTime().TimeOfDay;
                if ((currentTime - dawnTime).Ticks >= 0 && (duskTime - currentTime).Ticks > 0)
                {
                    return true; 
                }
            }
            return false;
        }

        #endregion

        #region VIP成长
        public List<ushort> GetVipGrowth(uint vip)
        {
            VipGrowthTable table = CoreProxy.GetGameCore().VipGrowthTable;
            return _GetVipGrowthTable(table,vip);
        }
        private static List<ushort> _GetVipGrowthTable(VipGrowthTable table, uint vip)
        {
            // The day index divides the gap between the first-zone start day and the start-server
            // day by DayParam in integer math, multiplies by vip, then adds the start-server day.
            // For example, 30 and 10 with DayParam 5 and vip 2 give (20 / 5) * 2 + 10 = 18. A
            // DayParam of 0 throws DivideByZeroException.
            uint day = (CoreProxy.GetShopBag().FirstZoneStartServerDay - CoreProxy.GetShopBag().StartServerDay) / table.DayParam * vip + CoreProxy.GetShopBag().StartServerDay;
            SortedDictionary<uint, List<ushort>> growth = table.VipGrowthMap;

            // A day past the map's entry count is clamped to the key equal to that count; a
            // missing key in either branch returns null.
            if (day > growth.Count)
            {
                List<ushort> list;
                if (growth.TryGetValue((uint)growth.Count, out list))
                {
                    return list;
                }
            }
            else
            {
                List<ushort> list;
                if (growth.TryGetValue(day, out list))
                {
                    return list;
                }
            }
            return null;
        }
        public List<ushort> GetShenVipGrowth(uint vip)
        {
            VipGrowthTable table = CoreProxy.GetGameCore().VipShenGrowthTable;
            return _GetVipGrowthTable(table, vip);
        }
        public bool IsVipSpeedUp()
        {
            // Each growth list is indexed by VIP level and holds a level cap. Speed-up applies
            // while the main level, or otherwise the shen level checked against the second table,
            // is at or below the cap for the player's VIP. For example, caps [20, 30, 40] at VIP 1
            // and level 28 return true.
            ushort vip = CoreProxy.GetGameCore().GetAccount().GetVipLevel();
            List<ushort> growth = GetVipGrowth(vip);
            if (null != growth)
            {
                ushort level = CoreProxy.GetGameCore().GetAccount().GetLevel();
                if (vip < growth.Count && level <= growth[vip])
                {
                    return true;
                }
            }
            List<ushort> growth2 = GetShenVipGrowth(vip);
            if (null != growth2)
            {
                ushort level = CoreProxy.GetGameCore().GetAccount().GetShenLevel();
                if (vip < growth2.Count && level <= growth2[vip])
                {
                    return true;
                }
            }
            return false;
        }

        public bool ShouldVipSpeedUp()
        {
            // Uses the growth list for the top VIP level (table count minus 1) and its last cap,
            // returning true while the level is under that cap plus 5; a cap of 60 gives true up
            // to level 64.
            List<ushort> growth = GetVipGrowth(CoreProxy.GetGameCore().TableMgr.VipTable.GetCount() - 1);
            ushort level = CoreProxy.GetGameCore().GetAccount().GetLevel();
            if (level < growth[growth.Count - 1] + 5)
            {
                return true;
            }

            // When the main level is past its margin, the shen level is checked the same way
            // against the second growth table.
            List<ushort> growth2 = GetShenVipGrowth(CoreProxy.GetGameCore().TableMgr.VipTable.GetCount() - 1);
            ushort shenLevel = CoreProxy.GetGameCore().GetAccount().GetShenLevel();
            if (shenLevel < growth2[growth2.Count - 1] + 5)
            {
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Display form of an attribute: the base part holds the detail values, config carries the
        /// AttributeTable entry, and value is set by the dictionary and effect converters.
        /// </summary>
        public class UIAttribute : HeroDevelop.DetailAttribute
        {
            public BRAVANIA.Data.AttributeItem config;
            public int value;
            /// <summary>
            /// Used by the converters, which fill attrIndex, value and config themselves.
            /// </summary>
            public UIAttribute()
            {
            }
            /// <summary>
            /// Wraps a HeroDevelop detail attribute, passed through the base constructor, together
            /// with its config; value stays at 0.
            /// </summary>
            public UIAttribute(HeroDevelop.DetailAttribute detailAttr, BRAVANIA.Data.AttributeItem config)
                : base(detailAttr)
            {
                this.config = config;
            }
        }

            
        
            
            /// <summary>
            /// Running exchange value shared across CalculateKungfu calls: BeginCalculateKungfu
            /// sets it, and it is passed by ref to _AutoFillKungfuMaterials, which may change it
            /// between calls.
            /// </summary>
            private uint m_InitKungfuExchangValue = 0;
            private List<KeyValuePair<uint, uint>> m_KungfuMaterials = null;
            /// <summary>
            /// Total use per material ID over one calculation session.
            /// </summary>
            public Dictionary<uint, uint> KungfuUseMaterials = new Dictionary<uint, uint>();

            public void BeginCalculateKungfu(List<KeyValuePair<uint, uint>> materials)
            {                               
                m_InitKungfuExchangValue = GetHeroDevelop().GetInitKungfuExchangValue();

                // Stores the caller's list object itself, so later changes the caller makes to it
                // are seen by CalculateKungfu.
                m_KungfuMaterials = materials;

                KungfuUseMaterials = new Dictionary<uint, uint>();
            }

            public void EndCalculateKungfu()
            {
                // Returns the exchange value and the materials reference to their idle values.
                m_InitKungfuExchangValue = 0;
                m_KungfuMaterials = null;
                // After this, KungfuUseMaterials is null until BeginCalculateKungfu, which
                // assigns a new dictionary for the next session.
                KungfuUseMaterials = null;
            }

            public List<KeyValuePair<uint, uint>> CalculateKungfu(int itemID, uint needExchangValue, uint count)
            {                
                uint addKungfuExchangValue = 0;
                // The fill targets needExchangValue times count, but success only needs the added
                // value to reach one unit of needExchangValue; for example, need 100 and count 3
                // ask for 300, and an added 150 still returns the list.
                List<KeyValuePair<uint, uint>> kungfus = GetHeroDevelop()._AutoFillKungfuMaterials(ref m_InitKungfuExchangValue, m_KungfuMaterials, itemID, needExchangValue * count, true, out addKungfuExchangValue);
                if (addKungfuExchangValue < needExchangValue)
                {
                    // A shortfall returns null before the tally, so a failed call leaves
                    // KungfuUseMaterials unchanged, although the by-ref exchange value may already
                    // have moved.
                    return null;
                }

                // Accumulates the material use across calls, keyed by material ID. Begin must run
                // first, because End sets this dictionary to null and an add on it would then
                // throw.
                for (int i = 0; i < kungfus.Count; ++i)
                {
                    KeyValuePair<uint, uint> pair = kungfus[i];

                    // 计算武学消耗
                    if (KungfuUseMaterials.ContainsKey(pair.Key))
                    {
                        KungfuUseMaterials[pair.Key] += pair.Value;
                    }
                    else
                    {
                        KungfuUseMaterials.Add(pair.Key, pair.Value);
                    }
                }
                return kungfus;
            }
            private List<EOpenFeature> m_kOpenFeatureList = new List<EOpenFeature>();
            /// <summary>
            /// Hands out the list object itself, so callers fill and clear it in place.
            /// </summary>
            public List<EOpenFeature> OpenFeatureList
            {
                get
                {
                    return m_kOpenFeatureList;
                }
            }

            /// <summary>
            /// Starts as an empty config object and can be replaced through the setter;
            /// PK3v3ScoreLevelCfg below works the same way.
            /// </summary>
            private TianTiScoreLevelCfg m_kTianTiScoreLevelCfg = new TianTiScoreLevelCfg();
            public TianTiScoreLevelCfg TianTiScoreLevelCfg
            {
                get
                {
                    return m_kTianTiScoreLevelCfg;
                }
                set
                {
                    m_kTianTiScoreLevelCfg = value;
                }
            }

            private PK3V3ScoreLevelCfg m_kPK3v3ScoreLevelCfg = new PK3V3ScoreLevelCfg();
            public PK3V3ScoreLevelCfg PK3v3ScoreLevelCfg
            {
                get
                {
                    return m_kPK3v3ScoreLevelCfg;
                }
                set
                {
                    m_kPK3v3ScoreLevelCfg = value;
                }
            }
        
            /// <summary>
            /// Scratch map of item ID to count for the decompose and exchange requests above, kept
            /// in ascending ID order.
            /// </summary>
            SortedDictionary<uint, ushort> mUseItemDic = new SortedDictionary<uint, ushort>();

    }
}
