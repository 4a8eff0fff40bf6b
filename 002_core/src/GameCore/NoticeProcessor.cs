using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using core.unit.develop;
using core.item;
using core.ativity;


namespace GameCore
{
    /// <summary>
    /// Tracks badge markers as a tree of NoticeNode keyed by notice type plus index. A node's
    /// NoticeValue on a leaf is 0 or 1; on an inner node it is the number of set nodes beneath it
    /// along each path, so a badge shows whenever its value is above zero.
    /// </summary>
    public class NoticeProcessor
    {
        /// <summary>
        /// When true, UpdateHeroNotice skips hero ID 0 and, unless forced, heroes already in
        /// m_UpdatedHeroList.
        /// </summary>
        public static bool EnableHeroNoticeOpt = true;

        private CCore m_pCore;
        /// <summary>
        /// The key is the enum name followed by the decimal index with no separator, for example
        /// "NOTICE_TYPE_SKILL" and 12 give "NOTICE_TYPE_SKILL12". Every lookup and removal must
        /// build the key the same way.
        /// </summary>
        private Dictionary<string, NoticeNode> m_oNoticeNodeDict = new Dictionary<string, NoticeNode>();
        private bool m_bGetNoticeNodeFlag;

        /// <summary>
        /// Heroes whose badges were computed since the last currency or item change. GetNoticeNode2
        /// clears it when any change flag is set, so the next lookup recomputes them.
        /// </summary>
        public List<uint> m_UpdatedHeroList = new List<uint>();
        /// <summary>
        /// These three flags are only raised by the On*Change methods. The actual recalculation is
        /// deferred until the next GetNoticeNode/GetNoticeNode2 call, which batches several changes
        /// into one pass.
        /// </summary>
        public bool m_bItemChange;
        public bool m_bGoldChange;
        public bool m_bYuanBaoChange;

        public NoticeProcessor(CCore pCore)
        {
            m_pCore = pCore;
        }

        /// <summary>
        /// Builds the whole tree, then computes every badge. _UpdateNotice must run last, because
        /// SetNotice and CancelNotice do nothing for a node that does not exist yet.
        /// </summary>
        public void Init()
        {
            SortedDictionary<ushort, NoticeTagConf> oNoticeTags = m_pCore.TableMgr.NoticeTagTable.GetAllNoticeTagConf();
            // Tags come out in ascending key order. A parent is looked up when its child is
            // inserted, so a parent tag must have a lower key than its children. Otherwise the
            // lookup returns null and the child becomes a root whose count never reaches the
            // intended badge.
            foreach (KeyValuePair<ushort, NoticeTagConf> kvp in oNoticeTags)
            {
                _InsertNoticeNode(GetNoticeNode3(kvp.Value.m_eParentNoticeType), kvp.Value.m_eNoticeType);
            }
            // The hero, seven-day, VIP and weapon subtrees hang under tag nodes, so they can only
            // be built after the tag loop above.
            _InitAllHeros();
            _InitNeiDan();
            _InitSevenDaysPackage();
            _InitBuyVipPackage();
            _InitAllWeapon();
            _UpdateNotice();
        }

        /// <summary>
        /// Builds the neidan subtree with indices packed as hero | vein &lt;&lt; 8 | hole &lt;&lt;
        /// 16. Three veins with five holes each sit under index 1. For example, vein 2, hole 3 is 1
        /// + 512 + 196608 = 197121. UpdateNeidanNotice decodes the same layout.
        /// </summary>
        private void _InitNeiDan()
        {
            NoticeNode oParentNode = GetNoticeNode3(ENoticeType.NOTICE_TYPE_ALL_HEROS);
            // Index 1 alone is the hero-level node. The vein and hole nodes below are attached
            // beside it under ALL_HEROS, not beneath it.
            _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_NEIDAN_DEVELOP, 1);
            for (uint i = 1; i < 4; ++i)
            {
                NoticeNode oVein = _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_NEIDAN_DEVELOP, 1 + (i << 8));
                for (uint j = 1; j < 6; ++j)
                {
                    // Hole nodes are children of their vein, so a set hole raises the vein's count
                    // as well as ALL_HEROS.
                    _InsertNoticeNode(oVein, ENoticeType.NOTICE_TYPE_NEIDAN_DEVELOP, 1 + (i << 8) + (j << 16));
                }
            }
        }

        private void _InitAllHeros()
        {
            //初始化英雄
            SortedDictionary<uint, RoleAbstractCfg> oAllHeros = m_pCore.RoleTableMgr.GetAllHeros();
            // Owned heroes get the full per-hero subtree. Unowned heroes only get a calling node,
            // and none at all when m_bHideWithUncall is set; UpdateHeroCallingNotice applies the
            // same filter.
            foreach (KeyValuePair<uint, RoleAbstractCfg> kvp in oAllHeros)
            {
                if (m_pCore.GetAccount().GetSingleHero(kvp.Key) != null)
                {
                    InsertHero(kvp.Value.m_dwID);
                }
                else
                {
                    if (!kvp.Value.m_bHideWithUncall)
                    {
                        _InsertHeroCalling(kvp.Value.m_dwID);
                    }
                }
            }
        }

        /// <summary>
        /// Creates days 1 to 7 under the activity node, each with four child markers that share the
        /// day number as index. UpdateActivityNotice loops over the same 1 to 7 range.
        /// </summary>
        private void _InitSevenDaysPackage()
        {
            NoticeNode oParentNode = GetNoticeNode3(ENoticeType.NOTICE_TYPE_ACITVITY);
            // Without the parent tag nothing is built, and the later Set and Cancel calls for
            // these types do nothing.
            if (oParentNode == null)
                return;
            for (uint i = 1; i <= 7; ++i)
            {
                NoticeNode oNoticeNode = _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_SEVEN_DAY, i);
                _InsertNoticeNode(oNoticeNode, ENoticeType.NOTICE_TYPE_THEME1_TASK, i);
                _InsertNoticeNode(oNoticeNode, ENoticeType.NOTICE_TYPE_THEME2_TASK, i);
                _InsertNoticeNode(oNoticeNode, ENoticeType.NOTICE_TYPE_DAILY_BENEFIT, i);
                _InsertNoticeNode(oNoticeNode, ENoticeType.NOTICE_TYPE_BUY_PACKAGE, i);
            }
        }

        private void _InitBuyVipPackage()
        {
            NoticeNode oParentNode = GetNoticeNode3(ENoticeType.NOTICE_TYPE_VIP);

            if (oParentNode == null)
                return;

            var oVipTableCfg = m_pCore.TableMgr.VipTable.GetAllVipTableCfg();
            foreach (var value in oVipTableCfg)
            {
                // One node per VIP table key. UpdateVipPackageNotice walks the same table, so the
                // node keys and the update keys match.
                _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_VIP_PACKAGE, value.Key);
            }
        }

        private void _InitAllWeapon()
        {
            NoticeNode oParentNode = GetNoticeNode3(ENoticeType.NOTICE_TYPE_WEAPON);

            if (oParentNode == null)
                return;

            var oWeaponModelCfg = m_pCore.TableMgr.WeaponModelTable.GetAllWeaponModelCfg();
            // Each weapon model gets five sibling markers that share the model key as index.
            // UpdateAllWeaponNotice must use the same five types.
            foreach (var value in oWeaponModelCfg)
            {
                _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_WEAPON_STAR, value.Key);
                _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_WEAPON_LEVEL, value.Key);
                _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_WEAPON_JG, value.Key);
                _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_WEAPON_GODCAST, value.Key);
                _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_WEAPON_GODBLESS, value.Key);
            }
        }



        /// <summary>
        /// Dictionary.Add throws ArgumentException if the key already exists, so each type and
        /// index pair may be inserted only once, including repeat calls to InsertHero for the same
        /// hero. The new node starts at 0, and a null parent makes it a root.
        /// </summary>
        private NoticeNode _InsertNoticeNode(NoticeNode oParentNode, ENoticeType eNoticeType, uint dwIndexID = 0)
        {
            NoticeNode oNoticeNode = new NoticeNode();
            oNoticeNode.ParentNode = oParentNode;

            m_oNoticeNodeDict.Add(eNoticeType.ToString() + dwIndexID.ToString(), oNoticeNode);
            return oNoticeNode;
        }

        /// <summary>
        /// Full recompute of every badge, used once at start-up after the tree exists.
        /// </summary>
        private void _UpdateNotice()
        {
            UpdateMailNotice();
            UpdateLotteryGoldNotice();
            UpdateLotteryYuanbaoNotice();
            UpdateLotterySwordTombNotice();
            UpdateSignNotice();
            UpdateMainTaskNotice();
            UpdateDailyTaskNotice();
            UpdateActivityNotice();
            UpdateGateBoxNotice();
            UpdateEliteGateBoxNotice();
            UpdateArenaNotice();
            UpdateAllHerosNotice();
            UpdateHeroCallingNotice();
            UpdateBiaoCheNotice();
            UpdateThemeShopNotice();
            UpdateRechargeActivityNotice();
            UpdateLimitTimeLevelUpNotice();
            UpdatePackageNotice();
            UpdateGuildNotice();
            UpdateTaoHuaNotice();
            UpdateHundredsTowers();
            UpdateShopNotice();
            UpdateVipPackageNotice();
            UpdateFestivalExchange();
            UpdateLevelReward();
            this.SetLimitLevelGoodsNotice();
            UpdateAllWeaponNotice();
            UpdateShenDiaoGateBoxNotice();
            UpdateShenLevelTupoNotice();
            UpdateAllNeidanNotice();
        }

        public void UpdatePrivateChat(bool set)
        {
            if (set)
                SetNotice(ENoticeType.NOTICE_TYPE_CHAT_PRIVATE);
            else
                CancelNotice(ENoticeType.NOTICE_TYPE_CHAT_PRIVATE);
        }

        public void UpdateGuildChat(bool set)
        {
            if (set)
                SetNotice(ENoticeType.NOTICE_TYPE_CHAT_GUILD);
            else
                CancelNotice(ENoticeType.NOTICE_TYPE_CHAT_GUILD);
        }

        /// <summary>
        /// SetNotice consults this before raising a badge, so a locked feature never shows a
        /// marker. Types not listed are always allowed. CancelNotice does not check it, so clearing
        /// works even when the feature is closed.
        /// </summary>
        private bool _CheckOpenFeature(ENoticeType eNoticeType)
        {
            switch (eNoticeType)
            {
                case ENoticeType.NOTICE_TYPE_EQUIP:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_EQUIP).isOpened;
                case ENoticeType.NOTICE_TYPE_EVOLUTION:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_STAR).isOpened;
                case ENoticeType.NOTICE_TYPE_SKILL:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_SKILL_LEVELUP).isOpened;
                case ENoticeType.NOTICE_TYPE_KUNGFU:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_WUXUE).isOpened;
                case ENoticeType.NOTICE_TYPE_MAIN_TASK:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_TASK).isOpened;
                case ENoticeType.NOTICE_TYPE_DAILY_TASK:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_DAILY_TASK).isOpened;
                case ENoticeType.NOTICE_TYPE_YOKE_SKILL:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_QINGYUAN).isOpened;
                case ENoticeType.NOTICE_TYPE_LOTTERY_GOLD_FREE:
                case ENoticeType.NOTICE_TYPE_LOTTERY_YUANBAO_FREE:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_RECRUITMENT).isOpened;
                case ENoticeType.NOTICE_TYPE_SWORDTOMB_LOTTERY:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_WEAPON).isOpened;
                case ENoticeType.NOTICE_TYPE_GATE_BOX:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_CHAPTER_BOX).isOpened;
                case ENoticeType.NOTICE_TYPE_TAOHUA:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_TAOHUA).isOpened;
                case ENoticeType.NOTICE_TYPE_HUNDREDS_TOWERS:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_HUNDREDS_TOWERS).isOpened;
                case ENoticeType.NOTICE_TYPE_ARENA:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_LUNJIAN).isOpened;
                case ENoticeType.NOTICE_TYPE_BIAOCHE:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_YABIAO).isOpened;
                case ENoticeType.NOTICE_TYPE_ENCHANT:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_ENCHANT).isOpened;
                case ENoticeType.NOTICE_TYPE_MERIDIAN:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_MERIDIAN).isOpened;
                case ENoticeType.NOTICE_TYPE_QIMEN:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_ACUPOINT).isOpened;
                // Festival tasks need both the main-task and daily-task features to be open.
                case ENoticeType.NOTICE_TYPE_FESTIVAL_TASK:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_TASK).isOpened
                    && m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_DAILY_TASK).isOpened;
                case ENoticeType.NOTICE_TYPE_FRIENDSHIP:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_FRIENDSHIP).isOpened;
                case ENoticeType.NOTICE_TYPE_BREAK_THROUGH:
                    return m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_BREAK_THROUGH).isOpened;
            }
            return true;
        }


        /// <summary>
        /// Recomputes the badges that depend on a feature when it opens, since SetNotice suppressed
        /// them while it was locked. Refining shares the equipment badge.
        /// </summary>
        public void UpdateOpenFeature(EOpenFeature eOpenFeature)
        {
            switch (eOpenFeature)
            {
                case EOpenFeature.FEATURE_EQUIP:
                    UpdateAllEquipNotice();
                    break;
                case EOpenFeature.FEATURE_REFINING:
                    UpdateAllEquipNotice();
                    break;
                case EOpenFeature.FEATURE_WUXUE:
                    UpdateAllKungfuNotice();
                    break;
                case EOpenFeature.FEATURE_SKILL_LEVELUP:
                    UpdateAllSkillNotice();
                    break;
                case EOpenFeature.FEATURE_FRIENDSHIP:
                    UpdateAllFriendshipNotice();
                    break;
                case EOpenFeature.FEATURE_STAR:
                    UpdateAllEvolutionNotice();
                    break;
                case EOpenFeature.FEATURE_TASK:
                    UpdateMainTaskNotice();
                    break;
                case EOpenFeature.FEATURE_DAILY_TASK:
                    UpdateDailyTaskNotice();
                    break;
                case EOpenFeature.FEATURE_QINGYUAN:
                    UpdateAllYokeSkillNotice();
                    break;
                case EOpenFeature.FEATURE_RECRUITMENT:
                    UpdateLotteryGoldNotice();
                    UpdateLotteryYuanbaoNotice();
                    break;
                case EOpenFeature.FEATURE_WEAPON:
                    UpdateLotterySwordTombNotice();
                    break;
                case EOpenFeature.FEATURE_CHAPTER_BOX:
                    UpdateGateBoxNotice();
                    UpdateEliteGateBoxNotice();
                    break;
                case EOpenFeature.FEATURE_TAOHUA:
                    UpdateTaoHuaNotice();
                    break;
                case EOpenFeature.FEATURE_HUNDREDS_TOWERS:
                    UpdateHundredsTowers();
                    break;
                case EOpenFeature.FEATURE_LUNJIAN:
                    UpdateArenaNotice();
                    break;
                case EOpenFeature.FEATURE_YABIAO:
                    UpdateBiaoCheNotice();
                    break;
                case EOpenFeature.FEATURE_ENCHANT:
                    UpdateAllEnchantNotice();
                    break;
                case EOpenFeature.FEATURE_MERIDIAN:
                    UpdateAllMeridianNotice();
                    break;
                case EOpenFeature.FEATURE_ACUPOINT:
                    UpdateAllQimenNotice();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Recomputes one neidan node and returns whether it or any node below it has a marker. The
        /// packed index is decoded as hero in bits 0-7, vein in bits 8-15 and hole in bits 16-23.
        /// For example, 197121 gives hero 1, vein 2, hole 3. The most specific nonzero field
        /// decides the level handled.
        /// </summary>
        public bool UpdateNeidanNotice(uint dwBitNumber)
        {
            uint dwHeroBit = dwBitNumber & 0xFF;
            uint dwVeinBit = (dwBitNumber >> 8) & 0xFF;
            uint dwHoleBit = (dwBitNumber >> 16) & 0xFF;

            CNeidan oNeidan = m_pCore.Account.HeroDevelop.Neidan;

            // Update Hole.
            if (dwHoleBit > 0)
            {
                if (oNeidan.CanNeidanHoleRefineForNotice(dwHeroBit, dwVeinBit, dwHoleBit, 1, true) == ECliRetCode.ECRC_SUCCESS)
                {
                    SetNotice(ENoticeType.NOTICE_TYPE_NEIDAN_DEVELOP, dwBitNumber);
                    return true;
                }
                else
                {
                    CancelNotice(ENoticeType.NOTICE_TYPE_NEIDAN_DEVELOP, dwBitNumber);
                    return false;
                }
            }

            // A vein is marked when it can level up itself or when any of its holes is marked. The
            // holes are recomputed first so the result can take them into account.
            if (dwVeinBit > 0)
            {
                bool existNotice = false;
                // Hero and vein numbers are 1-based, hence the - 1 when indexing the stores.
                NDVeinData oVein = m_pCore.Account.AccountInfo.m_oAccountSummary.m_oNeidanStore[(int)dwHeroBit - 1].m_oVein[(int)dwVeinBit - 1];
                dwHoleBit = 1;
                // Hole numbers follow the order of m_oHole starting at 1 and are ORed into bits
                // 16-23. The vein's own hole field is 0 at this point.
                foreach (var _ in oVein.m_oHole)
                {
                    uint dwBit = dwBitNumber | (dwHoleBit << 16);

                    if (UpdateNeidanNotice(dwBit))
                    {
                        existNotice = true;
                    }
                    dwHoleBit++;
                }
                if (oNeidan.CanNeidanVeinUp(dwHeroBit, dwVeinBit) == ECliRetCode.ECRC_SUCCESS)
                {
                    SetNotice(ENoticeType.NOTICE_TYPE_NEIDAN_DEVELOP, dwBitNumber);
                    return true;
                }
                else
                {
                    if (existNotice)
                    {
                        SetNotice(ENoticeType.NOTICE_TYPE_NEIDAN_DEVELOP, dwBitNumber);
                        return true;
                    }
                    else
                    {
                        CancelNotice(ENoticeType.NOTICE_TYPE_NEIDAN_DEVELOP, dwBitNumber);
                        return false;
                    }
                }
            }

            // At hero level the veins are recomputed for their own nodes. The hero node is marked
            // only when the hero itself can level up, but the return value also reports markers
            // found in the veins.
            if (dwHeroBit > 0)
            {
                bool existNotice = false;
                NeidanData oHero = m_pCore.Account.AccountInfo.m_oAccountSummary.m_oNeidanStore[(int)dwHeroBit - 1];
                dwVeinBit = 1;
                foreach (var _ in oHero.m_oVein)
                {
                    // Vein numbers start at 1 and go into bits 8-15 of the hero index.
                    uint dwBit = dwBitNumber | (dwVeinBit << 8);
                    if (UpdateNeidanNotice(dwBit))
                    {
                        existNotice = true;
                    }
                    dwVeinBit++;
                }
                if (oNeidan.CanNeidanLevelUp(dwHeroBit) == ECliRetCode.ECRC_SUCCESS)
                {
                    // Hero升级.
                    SetNotice(ENoticeType.NOTICE_TYPE_NEIDAN_DEVELOP, dwBitNumber);
                    return true;
                }
                else
                {
                    CancelNotice(ENoticeType.NOTICE_TYPE_NEIDAN_DEVELOP, dwBitNumber);
                    // The hero node is cleared, but true is still returned when a vein or hole is
                    // marked, so the caller can raise the per-hero NEIDAN_MAIN badges.
                    return existNotice;
                }
            }
            return false;
        }

        //
        // input:
        //      forceUpdate 是否强制计算改英雄可见的红点
        //
        public void UpdateHeroNotice(uint dwHeroID, bool forceUpdate = true)
        {
            if (EnableHeroNoticeOpt)
            {
                if (dwHeroID == 0)
                {
                    return;
                }

                // The hero is recorded on first sight even when forced, so later unforced calls
                // can skip it.
                if (m_UpdatedHeroList.Contains(dwHeroID))
                {
                    if (!forceUpdate)
                    {
                        return;
                    }
                }
                else
                {
                    m_UpdatedHeroList.Add(dwHeroID);
                }
            }

            _UpdateSkillNotice(dwHeroID);
            UpdateEvolutionNotice(dwHeroID);
            _UpdateEquipNotice(dwHeroID);
            _UpdateKungfuNotice(dwHeroID);
            UpdateHeroLevelUpNotice(dwHeroID);
            UpdateYokeSkillNotice(dwHeroID);
            UpdateFriendshipNotice(dwHeroID);
            _UpdateEnchantNotice(dwHeroID);
            _UpdateMeridianNotice(dwHeroID);
            UpdateQimenNotice(dwHeroID);
            UpdateSuitNotice(dwHeroID);
            UpdateHeroAwakeNotice(dwHeroID);
            UpdateFashionNotice(dwHeroID);
            UpdateBreakThroughNotice(dwHeroID);
        }

        /// <summary>
        /// Builds a hero's subtree under ALL_HEROS. All children share the hero ID as index, so
        /// per-hero types are looked up with that ID. This may run only once per hero, because a
        /// duplicate key makes the insert throw.
        /// </summary>
        public void InsertHero(uint dwHeroID)
        {
            NoticeNode oParentNode = GetNoticeNode3(ENoticeType.NOTICE_TYPE_ALL_HEROS);
            if (oParentNode == null)
                return;
            NoticeNode oHeroNode = _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_ONE_HERO, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_KUNGFU, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_SKILL, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_EQUIP, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_EVOLUTION, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_HERO_LEVEL, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_YOKE_SKILL, dwHeroID);
            // Enchant, meridian and qimen are grouped under their own node, so their counts reach
            // the hero through this node.
            NoticeNode oEQ = _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_MERIDIAN_ENCHANT_QIMEN_ROOT, dwHeroID);
            _InitMeridianQimenEnchantRoot(oEQ, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_SUIT, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_FRIENDSHIP, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_SUBLIMATE, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_FASHION, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_NEIDAN_MAIN, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_BREAK_THROUGH, dwHeroID);

            // The awake-step and exclusive markers count through the awake node before reaching
            // the hero.
            NoticeNode oAwakeNode = _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_AWAKE, dwHeroID);
            _InsertNoticeNode(oAwakeNode, ENoticeType.NOTICE_TYPE_AWAKE_STEP, dwHeroID);
            _InsertNoticeNode(oAwakeNode, ENoticeType.NOTICE_TYPE_EXCLUSIVE_EQUIP, dwHeroID);
            _InsertNoticeNode(oAwakeNode, ENoticeType.NOTICE_TYPE_EXCLUSIVE_KUNGFU, dwHeroID);
        }

        private void _InitMeridianQimenEnchantRoot(NoticeNode parent, uint dwHeroID)
        {
            _InsertNoticeNode(parent, ENoticeType.NOTICE_TYPE_ENCHANT, dwHeroID);
            _InsertNoticeNode(parent, ENoticeType.NOTICE_TYPE_MERIDIAN, dwHeroID);
            _InsertNoticeNode(parent, ENoticeType.NOTICE_TYPE_QIMEN, dwHeroID);
        }

        private void _InsertHeroCalling(uint dwHeroID)
        {
            NoticeNode oParentNode = GetNoticeNode3(ENoticeType.NOTICE_TYPE_ALL_HEROS);
            if (oParentNode == null)
                return;
            _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_HERO_CALLING, dwHeroID);
        }

        /// <summary>
        /// Does nothing when the node is already set, so repeated calls never inflate the ancestor
        /// counts. Otherwise it sets the node to 1 and adds one to each ancestor up to the root.
        /// </summary>
        public void SetNotice(ENoticeType eNoticeType, uint dwIndexID = 0)
        {
            if (!_CheckOpenFeature(eNoticeType))
                return;
            NoticeNode oNoticeNode = GetNoticeNode3(eNoticeType, dwIndexID);
            // A missing node, such as one for an unowned hero or a tag absent from the table, is
            // silently ignored.
            if (oNoticeNode == null || oNoticeNode.NoticeValue > 0)
                return;
            oNoticeNode.NoticeValue = 1;
            while (oNoticeNode.ParentNode != null)
            {
                oNoticeNode = oNoticeNode.ParentNode;
                ++oNoticeNode.NoticeValue;
            }
        }

        /// <summary>
        /// Mirrors SetNotice. The early return on 0 keeps ancestors from being decremented twice,
        /// so each ancestor loses exactly what one SetNotice added.
        /// </summary>
        public void CancelNotice(ENoticeType eNoticeType, uint dwIndexID = 0)
        {
            NoticeNode oNoticeNode = GetNoticeNode3(eNoticeType, dwIndexID);

            if (oNoticeNode == null || oNoticeNode.NoticeValue == 0)
                return;

            oNoticeNode.NoticeValue = 0;
            while (oNoticeNode.ParentNode != null)
            {
                oNoticeNode = oNoticeNode.ParentNode;
                --oNoticeNode.NoticeValue;
            }
        }

        private void UpdateNotice(ENoticeType type, bool result)
        {
            if (result)
                SetNotice(type);
            else
                CancelNotice(type);
        }

        /// <summary>
        /// Public lookup that first flushes pending gold, item and yuanbao recalculations and
        /// refreshes the hero at dwIndexID. Internal code uses GetNoticeNode3 to avoid these side
        /// effects.
        /// </summary>
        public NoticeNode GetNoticeNode(ENoticeType eNoticeType, uint dwIndexID = 0)
        {
            return GetNoticeNode2((eNoticeType).ToString(), dwIndexID);
        }

        public NoticeNode GetNoticeNode2(string noticeType, uint dwIndexID = 0)
        {
            //先统一在这里更新需要实时计算的Node
            if (m_bGoldChange || m_bItemChange || m_bYuanBaoChange)
            {
                m_UpdatedHeroList.Clear();
            }

            // Each of these also refreshes the hero at dwIndexID when it is not cached yet. Index
            // 0 returns early when the hero cache is enabled.
            OnRealGoldChange(dwIndexID);
            OnRealItemChange(dwIndexID);
            OnRealYuanBaoChange(dwIndexID);

            NoticeNode oNoticeNode = GetNoticeNode4(noticeType, dwIndexID);
            return oNoticeNode;
        }

        public NoticeNode GetNoticeNode4(string noticeType, uint dwIndexID = 0)
        {
            // Must produce the same string as _InsertNoticeNode's enum name plus index
            // concatenation.
            string key = string.Format("{0}{1}", noticeType, dwIndexID);
            if (m_oNoticeNodeDict.ContainsKey(key))
                return m_oNoticeNodeDict[key];
            return null;
        }

        /// <summary>
        /// Plain lookup with no refresh side effects, so it is safe to use inside update code.
        /// </summary>
        public NoticeNode GetNoticeNode3(ENoticeType eNoticeType, uint dwIndexID = 0)
        {
            return GetNoticeNode4(eNoticeType.ToString(), dwIndexID);
        }

        public bool HasNotice(ENoticeType type)
        {
            int len = GetNoticeNode3(type).NoticeValue;
            return len > 0;
        }

        /// <summary>
        /// Cancels first so the ancestors lose this node's count before it leaves the dictionary.
        /// Removing it without cancelling would leave the parent badges counting a node that no
        /// longer exists.
        /// </summary>
        public void RemoveNode(ENoticeType eNoticeType, uint dwIndexID = 0)
        {
            CancelNotice(eNoticeType, dwIndexID);
            m_oNoticeNodeDict.Remove(eNoticeType.ToString() + dwIndexID.ToString());
        }

        /// <summary>
        /// These only mark the state as dirty. The recalculation happens on the next GetNoticeNode
        /// or GetNoticeNode2 call.
        /// </summary>
        public void OnGoldChange()
        {
            m_bGoldChange = true;
        }

        public void OnItemChange()
        {
            m_bItemChange = true;
        }

        public void OnYuanBaoChange()
        {
            m_bYuanBaoChange = true;
        }

        /// <summary>
        /// Recalculates only the badges that depend on yuanbao, then clears the flag so the next
        /// lookup does not repeat the work.
        /// </summary>
        void OnRealYuanBaoChange(uint dwIndexID = 0)
        {
            if (m_bYuanBaoChange)
            {
                UpdateActivityNotice();
                UpdateVipPackageNotice();
                UpdateHeroNotice(dwIndexID, false);
                UpdateAllNeidanNotice();
                m_bYuanBaoChange = false;
            }
            else
            {
                UpdateHeroNotice(dwIndexID, false);
            }
        }

        void OnRealGoldChange(uint dwIndexID = 0)
        {
            if (m_bGoldChange)
            {
                UpdateHeroNotice(dwIndexID, false);
                UpdateHeroCallingNotice();
                UpdateAllWeaponNotice();
                UpdateShenLevelTupoNotice();
                UpdateAllNeidanNotice();
                m_bGoldChange = false;
            }
            else
            {
                UpdateHeroNotice(dwIndexID, false);
            }
        }

        void OnRealItemChange(uint dwIndexID = 0)
        {
            if (m_bItemChange)
            {
                UpdateLotteryGoldNotice();
                UpdateLotteryYuanbaoNotice();
                UpdateLotterySwordTombNotice();
                UpdateHeroNotice(dwIndexID, false);
                UpdateHeroCallingNotice();
                UpdateFestivalExchange();
                UpdateAllWeaponNotice();
                UpdateShenLevelTupoNotice();
                UpdateAllNeidanNotice();
                m_bItemChange = false;
            }
            else
            {
                UpdateHeroNotice(dwIndexID, false);
            }
        }

        public void UpdateGateBoxNotice()
        {
            if (m_pCore.GetCampaign().CanBaoBoxNotice(1))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_GATE_BOX);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_GATE_BOX);
            }
        }

        public void UpdateEliteGateBoxNotice()
        {
            if (m_pCore.GetCampaign().CanBaoBoxNotice(2))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_ELITE_GATE_BOX);
            }

            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_ELITE_GATE_BOX);
            }
        }

        public void UpdateShenDiaoGateBoxNotice()
        {
            if (m_pCore.GetCampaign().CanBaoBoxNotice(3))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SHEN_DIAO_GATE_BOX);
            }

            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SHEN_DIAO_GATE_BOX);
            }
        }

        public void UpdateAllHerosNotice()
        {
            var heroList = m_pCore.GetAccount().GetAllHero();
            // 更新每个Node
            foreach (KeyValuePair<uint, HeroInfo> item in heroList)
            {
                UpdateHeroNotice(item.Key);
            }

            UpdateAllNeidanNotice();
        }

        /// <summary>
        /// Packs hero index 1 into the neidan layout and mirrors the result onto every hero's
        /// NEIDAN_MAIN node, so all heroes show the same neidan badge.
        /// </summary>
        public void UpdateAllNeidanNotice()
        {
            uint bit = 1;
            var iter = m_pCore.Account.AccountInfo.m_oAccountSummary.m_oNeidanStore.GetEnumerator();
            var oAllHeroes = m_pCore.GetAccount().GetAllHero();
            while (iter.MoveNext())
            {
                if (UpdateNeidanNotice(bit))
                {
                    foreach (var kvp in oAllHeroes)
                    {
                        SetNotice(ENoticeType.NOTICE_TYPE_NEIDAN_MAIN, kvp.Key);
                    }
                }
                else
                {
                    foreach (var kvp in oAllHeroes)
                    {
                        CancelNotice(ENoticeType.NOTICE_TYPE_NEIDAN_MAIN, kvp.Key);
                    }
                }
                ++bit;
                break;
            }

        }

        public void UpdateHeroCallingNotice()
        {
            SortedDictionary<uint, RoleAbstractCfg> oAllHeros = m_pCore.RoleTableMgr.GetAllHeros();
            foreach (KeyValuePair<uint, RoleAbstractCfg> kvp in oAllHeros)
            {
                if (m_pCore.GetAccount().GetSingleHero(kvp.Key) == null && !kvp.Value.m_bHideWithUncall)
                {
                    if (m_pCore.GetAccount().HeroDevelop.CanHeroCallingNotice(kvp.Key))
                    {
                        SetNotice(ENoticeType.NOTICE_TYPE_HERO_CALLING, kvp.Key);
                    }
                    else
                    {
                        CancelNotice(ENoticeType.NOTICE_TYPE_HERO_CALLING, kvp.Key);
                    }
                }
            }
        }

        public void UpdateActivityNotice()
        {
            for (uint dwDay = 1; dwDay <= 7; dwDay++)
            {
                // Days 1 to 7 match the nodes created in _InitSevenDaysPackage.
                UpdateDailyBenefit(dwDay);
                UpdateThemeTask1(dwDay);
                UpdateThemeTask2(dwDay);
                UpdateBuyPackage(dwDay);
            }
        }

        public void UpdateDailyBenefit(uint dwDay)
        {
            if (m_pCore.Account.CanDailyBenefitNotice(dwDay))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_DAILY_BENEFIT, dwDay);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_DAILY_BENEFIT, dwDay);
            }
        }

        public void UpdateThemeTask1(uint dwDay)
        {
            if (m_pCore.Account.CanThemeTask1Notice(dwDay))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_THEME1_TASK, dwDay);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_THEME1_TASK, dwDay);
            }
        }

        public void UpdateThemeTask2(uint dwDay)
        {

            if (m_pCore.Account.CanThemeTask2Notice(dwDay))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_THEME2_TASK, dwDay);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_THEME2_TASK, dwDay);
            }
        }

        public void UpdateBuyPackage(uint dwDay)
        {
            if (m_pCore.Account.CanBuyPackageNotice(dwDay))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_BUY_PACKAGE, dwDay);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_BUY_PACKAGE, dwDay);
            }
        }

        public void UpdateMainTaskNotice()
        {
            if (m_pCore.GetAccount().TaskBag.CanTaskNotice(ETaskType.TASK_TYPE_MAIN))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_MAIN_TASK);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_MAIN_TASK);
            }
            // The festival badge depends on both main and daily tasks, so it is refreshed whenever
            // either of them changes.
            UpdateFestivalTaskNotice();
        }

        public void UpdateDailyTaskNotice()
        {
            if (m_pCore.GetAccount().TaskBag.CanTaskNotice(ETaskType.TASK_TYPE_DAILY)
                || m_pCore.Account.TaskBag.CanDailyTaskActivityNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_DAILY_TASK);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_DAILY_TASK);
            }
            UpdateFestivalTaskNotice();
        }

        public void UpdateFestivalTaskNotice()
        {
            if (m_pCore.GetAccount().TaskBag.CanFestivalTaskNotice()
                || m_pCore.Account.TaskBag.CanFestivalTaskActivityNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_FESTIVAL_TASK);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_FESTIVAL_TASK);
            }
        }

        public void UpdateSignNotice()
        {
            if (m_pCore.GetAccount().CanSignNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SIGN);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SIGN);
            }
        }

        public void UpdateLotteryGoldNotice()
        {
            if (m_pCore.GetAccount().CanGoldLotteryNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_LOTTERY_GOLD_FREE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_LOTTERY_GOLD_FREE);
            }
        }

        public void UpdateLotteryYuanbaoNotice()
        {
            if (m_pCore.GetAccount().CanYuanbaoLotteryNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_LOTTERY_YUANBAO_FREE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_LOTTERY_YUANBAO_FREE);
            }
        }

        public void UpdateLotterySwordTombNotice()
        {
            if (m_pCore.GetAccount().CanSwordTombLotteryNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SWORDTOMB_FREE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SWORDTOMB_FREE);
            }
        }

        public void UpdateMailNotice()
        {
            if (m_pCore.GetAccount().MailBag.CanMailNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_MAIL);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_MAIL);
            }
        }

        public void UpdateArenaNotice()
        {
            if (m_pCore.GetAccount().ArenaMgr.CanArenaNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_ARENA);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_ARENA);
            }
        }

        public void UpdateBiaoCheNotice()
        {
            if (m_pCore.GetYaBiao().HasNewArrivedBiaoChe()
                || m_pCore.GetYaBiao().HasNewRobTimes()
                || m_pCore.GetYaBiao().HasNotStartedHero())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_BIAOCHE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_BIAOCHE);
            }
        }

        public void UpdateAllEquipNotice()
        {
            var heroList = m_pCore.GetAccount().GetAllHero();

            // 更新每个Node
            foreach (KeyValuePair<uint, HeroInfo> item in heroList)
            {
                UpdateEquipNotice(item.Key);
            }
        }

        public void UpdateEquipNotice(uint dwHeroID)
        {
            _UpdateEquipNotice(dwHeroID);
            UpdateSuitNotice(dwHeroID);
        }

        public void _UpdateEquipNotice(uint dwHeroID)
        {
            if (m_pCore.GetAccount().HeroDevelop.CanEquipNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_EQUIP, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_EQUIP, dwHeroID);
            }
        }

        public void UpdateAllKungfuNotice()
        {
            // 更新每个Node
            var heroList = m_pCore.GetAccount().GetAllHero();
            foreach (KeyValuePair<uint, HeroInfo> item in heroList)
            {
                UpdateKungfuNotice(item.Key);
            }
        }

        public void _UpdateKungfuNotice(uint dwHeroID)
        {
            if (m_pCore.GetAccount().HeroDevelop.CanKungfuNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_KUNGFU, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_KUNGFU, dwHeroID);
            }
        }

        public void UpdateKungfuNotice(uint dwHeroID)
        {
            _UpdateKungfuNotice(dwHeroID);
            UpdateSuitNotice(dwHeroID);
        }


        public void UpdateAllEvolutionNotice()
        {
            // 更新每个Node
            var heroList = m_pCore.GetAccount().GetAllHero();
            foreach (KeyValuePair<uint, HeroInfo> item in heroList)
            {
                UpdateEvolutionNotice(item.Key);
            }
        }

        public void UpdateEvolutionNotice(uint dwHeroID)
        {
            if (m_pCore.GetAccount().HeroDevelop.CanEvolutionNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_EVOLUTION, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_EVOLUTION, dwHeroID);
            }
        }


        public void UpdateHeroLevelUpNotice(uint dwHeroID)
        {
            if (m_pCore.GetAccount().HeroDevelop.CanHeroLevelUp(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_HERO_LEVEL, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_HERO_LEVEL, dwHeroID);
            }
        }

        public void UpdateAllSkillNotice()
        {
            // Below 20 skill points the per-hero skill badges are not recomputed and keep their
            // previous state.
            if (m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wSkillPoint < 20)
            {
                //没有点数，不刷新界面
                return;
            }

            // 更新每个Node
            var heroList = m_pCore.GetAccount().GetAllHero();
            foreach (KeyValuePair<uint, HeroInfo> item in heroList)
            {
                // Calls UpdateSkillNotice rather than _UpdateSkillNotice so the suit badge, which
                // depends on skills, is refreshed too.
                UpdateSkillNotice(item.Key);
            }
        }

        public void UpdateSkillNotice(uint dwHeroID)
        {
            _UpdateSkillNotice(dwHeroID);
            UpdateSuitNotice(dwHeroID);
        }

        public void _UpdateSkillNotice(uint dwHeroID)
        {
            if (m_pCore.GetAccount().HeroDevelop.CanSkillNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SKILL, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SKILL, dwHeroID);
            }
        }

        public void UpdateAllYokeSkillNotice()
        {
            // 更新每个Node
            var heroList = m_pCore.GetAccount().GetAllHero();
            foreach (KeyValuePair<uint, HeroInfo> item in heroList)
            {
                UpdateYokeSkillNotice(item.Key);
            }
        }

        public void UpdateYokeSkillNotice(uint dwHeroID)
        {
            if (m_pCore.GetAccount().HeroDevelop.CanYokeSkillNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_YOKE_SKILL, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_YOKE_SKILL, dwHeroID);
            }
        }

        public void UpdateAllFriendshipNotice()
        {
            var heroList = m_pCore.GetAccount().GetAllHero();
            // 更新每个Node
            foreach (KeyValuePair<uint, HeroInfo> item in heroList)
            {
                UpdateFriendshipNotice(item.Key);
            }
        }

        public void UpdateFriendshipNotice(uint dwHeroID)
        {
            if (CFriendship.CanPromoteFriendship(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_FRIENDSHIP, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_FRIENDSHIP, dwHeroID);
            }
        }

        /// <summary>
        /// Equipment, kungfu, skill, enchant and meridian updates all call this afterwards, because
        /// the suit badge depends on them.
        /// </summary>
        public void UpdateSuitNotice(uint dwHeroID)
        {
            if (m_pCore.Account.HeroDevelop.CanSuitNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SUIT, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SUIT, dwHeroID);
            }
        }

        public void UpdateThemeShopNotice()
        {
            if (m_pCore.Account.ShopBag.CanThemeShopNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_THEME_SHOP);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_THEME_SHOP);
            }
        }

        public void UpdateRechargeActivityNotice()
        {
            UpdateFirstRechargeNotice();
            UpdateAccumulativeRechargeNotice();
            UpdateAccumulativeRechargeNotice2();
            UpdateMonthCardNotice();
            UpdateBuyTiliNotice();
            UpdateGrowthPlayNotice();
            UpdateZhuanPanNotice();
            UpdateTiliWeekCard();
        }

        public void UpdateFirstRechargeNotice()
        {
            if (m_pCore.Account.HasChargePackage() && m_pCore.Account.CanGiveChargePackage())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_FIRST_RECHARGE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_FIRST_RECHARGE);
            }
        }

        public void UpdateAccumulativeRechargeNotice()
        {
            if (m_pCore.Account.CanAccumulativeRechargeNotice(false))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_ACCUMULATIVE_RECHARGE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_ACCUMULATIVE_RECHARGE);
            }
        }

        public void UpdateAccumulativeRechargeNotice2()
        {
            if (m_pCore.Account.CanAccumulativeRechargeNotice(true))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_ACCUMULATIVE_RECHARGE2);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_ACCUMULATIVE_RECHARGE2);
            }
        }

        public void UpdateMonthCardNotice()
        {
            if (m_pCore.Account.CanUseMonthCard() || m_pCore.Account.CanUseForeverCard())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_MONTH_CARD);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_MONTH_CARD);
            }
        }

        public void UpdateGrowthPlayNotice()
        {
            UpdateGrowthFundNotice();
            UpdateNationalWelfareNotice();
        }

        public void UpdateGrowthFundNotice()
        {
            if (m_pCore.Account.CanGrowthFundNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_GROWTH_FUND);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_GROWTH_FUND);
            }
        }

        public void UpdateNationalWelfareNotice()
        {
            if (m_pCore.Account.CanGetNationalWelfare())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_NATIONAL_WELFARE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_NATIONAL_WELFARE);
            }
        }

        public void UpdateBuyTiliNotice()
        {
            if (m_pCore.Account.CanBuyTiliNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_BUY_TILI);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_BUY_TILI);
            }
        }

        public void UpdateTiliWeekCard()
        {
            // The weekly stamina card is marked only when its state is exactly 0.
            if (m_pCore.Account.GetTiliWeekCardTiliState() == 0)
            {
                SetNotice(ENoticeType.NOTICE_TYPE_TILIWEEKCARD);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_TILIWEEKCARD);
            }
        }

        public void UpdateZhuanPanNotice()
        {
            if (m_pCore.Account.CanZhuanPanNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_ZHUANPAN);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_ZHUANPAN);
            }
        }

        public void UpdateLimitTimeLevelUpNotice()
        {
            UpdateLevelTaskNotice();
            UpdateFightingGradeTaskNotice();
        }

        public void UpdateLevelTaskNotice()
        {
            if (m_pCore.Account.CanLevelTaskNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_LEVEL_TASK);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_LEVEL_TASK);
            }
        }

        public void UpdateFightingGradeTaskNotice()
        {
            if (m_pCore.Account.CanFightingGradeTaskNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_FIGHTINGGRADE_TASK);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_FIGHTINGGRADE_TASK);
            }
        }

        public void UpdatePackageNotice()
        {
            if (m_pCore.Account.CanPackageNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_PACKAGE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_PACKAGE);
            }
        }

        public void UpdateGuildNotice()
        {
            UpdateGuildDynamicNotice();
            UpdateGuildActivityNotice();
        }

        public void UpdateGuildDynamicNotice()
        {
            if (m_pCore.GuildProcessor.HasApplierToApprove())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_GUILD_DYNAMIC);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_GUILD_DYNAMIC);
            }
        }

        public void UpdateGuildActivityNotice()
        {
            UpdateGuildJiBaiNotice();
            UpdateGuildDefendKaifengNotice();
        }

        /// <summary>
        /// This badge is inverted: it shows while the guild has not been constructed today.
        /// </summary>
        public void UpdateGuildJiBaiNotice()
        {
            if (m_pCore.GuildProcessor.IsConstructedToday())
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_GUILD_JIBAI);
            }
            else
            {
                SetNotice(ENoticeType.NOTICE_TYPE_GUILD_JIBAI);
            }
        }

        public void UpdateGuildDefendKaifengNotice()
        {
            if (m_pCore.GuardProcessor.CanGetFinalReward() ||
                m_pCore.GuardProcessor.CanGetSpecialReward())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_GUILD_DEFEND_KAIFENG);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_GUILD_DEFEND_KAIFENG);
            }
        }

        public void UpdateTaoHuaNotice()
        {
            if (m_pCore.GetTaoHua().CanPickAnyBaoBox())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_TAOHUA);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_TAOHUA);
            }
        }

        public void UpdateHundredsTowers()
        {
            if (m_pCore.GetHundredsTowers().CanOpenSomeStarsBox())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_HUNDREDS_TOWERS);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_HUNDREDS_TOWERS);
            }
        }

        public void UpdateShopNotice()
        {
            if (m_pCore.Account.ShopBag.CanBlackMarketNotice() || m_pCore.Account.ShopBag.CanShopNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SHOP);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SHOP);
            }
        }

        public void UpdateVipPackageNotice()
        {
            var vipTable = m_pCore.TableMgr.VipTable.GetAllVipTableCfg();
            foreach (var _kvp in vipTable)
            {
                // A VIP package is marked only when the VIP level reaches the table key and either
                // the regular or the weekly package is both purchasable and affordable in yuanbao.
                if (m_pCore.Account.GetVipLevel() >= _kvp.Key
                    && ((m_pCore.Account.CanBuyVipPackage(_kvp.Key) && m_pCore.Account.GetYuanBao() >= _kvp.Value.m_dwVipPackagePrice)
                    || (m_pCore.Account.CanBuyVipWeekPackage(_kvp.Key) && m_pCore.Account.GetYuanBao() >= _kvp.Value.m_dwBuyWeekPackageCostYuanBao)))
                {
                    SetNotice(ENoticeType.NOTICE_TYPE_VIP_PACKAGE, _kvp.Key);
                }
                else
                {
                    CancelNotice(ENoticeType.NOTICE_TYPE_VIP_PACKAGE, _kvp.Key);
                }
            }
        }

        public void UpdateAllEnchantNotice()
        {
            // 更新每个Node
            var heroList = m_pCore.GetAccount().GetAllHero();
            foreach (KeyValuePair<uint, HeroInfo> item in heroList)
            {
                UpdateEnchantNotice(item.Key);
            }
        }

        public void UpdateEnchantNotice(uint dwHeroID)
        {
            _UpdateEnchantNotice(dwHeroID);
            UpdateSuitNotice(dwHeroID);
        }

        /// <summary>
        /// Sublimation is recomputed together with enchanting here, so enchant-driven refreshes
        /// also update the sublimate badge.
        /// </summary>
        public void _UpdateEnchantNotice(uint dwHeroID)
        {
            if (m_pCore.GetAccount().HeroDevelop.CanEnchantForNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_ENCHANT, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_ENCHANT, dwHeroID);
            }
            UpdateSublimateNotice(dwHeroID);
        }

        public void UpdateAllQimenNotice()
        {
            // 更新每个Node
            var heroList = m_pCore.GetAccount().GetAllHero();
            foreach (KeyValuePair<uint, HeroInfo> item in heroList)
            {
                UpdateQimenNotice(item.Key);
            }
        }

        public void UpdateQimenNotice(uint dwHeroID)
        {
            _UpdateQimenNotice(dwHeroID);
        }

        void _UpdateQimenNotice(uint dwHeroID)
        {
            HeroDevelop oDevelop = m_pCore.GetAccount().HeroDevelop;

            if (oDevelop.CanQimenLevelup(dwHeroID) ||
                oDevelop.CanQimenUnlock(dwHeroID) ||
                oDevelop.HaveQimenDiamond(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_QIMEN, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_QIMEN, dwHeroID);
            }
        }

        public void UpdateAllMeridianNotice()
        {
            // 更新每个Node
            var heroList = m_pCore.GetAccount().GetAllHero();
            foreach (KeyValuePair<uint, HeroInfo> item in heroList)
            {
                UpdateMeridianNotice(item.Key);
            }
        }

        public void UpdateMeridianNotice(uint dwHeroID)
        {
            _UpdateMeridianNotice(dwHeroID);
            UpdateSuitNotice(dwHeroID);
        }

        public void _UpdateMeridianNotice(uint dwHeroID)
        {
            if (m_pCore.GetAccount().HeroDevelop.CanMeridianForNotice(dwHeroID) ||
                m_pCore.GetAccount().HeroDevelop.CanCollateralasForNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_MERIDIAN, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_MERIDIAN, dwHeroID);
            }
        }

        public void UpdateFriendNotice()
        {
            if (m_pCore.FriendProcessor.CanFriendNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_FRIEND);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_FRIEND);
            }
        }

        /// <summary>
        /// The exchange is marked only when every required item reaches its needed count. With an
        /// empty requirement list it stays marked; with no festival item it is not.
        /// </summary>
        public void UpdateFestivalExchange()
        {
            var festivalItemCfg = m_pCore.GetAccount().GetSmallFestivalItemCfg();
            if (festivalItemCfg == null)
            {
                UpdateNotice(ENoticeType.NOTICE_TYPE_FESTIVL_EXCHANGE, false);
                return;
            }
            bool hasReward = true;
            for (int i = 0; i < festivalItemCfg.m_oNeedItems.Count; i++)
            {
                if (m_pCore.Account.ItemBag.GetItemCount(festivalItemCfg.m_oNeedItems[i].m_dwItemID) < festivalItemCfg.m_oNeedItems[i].m_wItemDelta)
                {
                    hasReward = false;
                    break;
                }
            }

            UpdateNotice(ENoticeType.NOTICE_TYPE_FESTIVL_EXCHANGE, hasReward);
        }

        public void UpdateLevelReward()
        {
            // Marked when any reward level the player has reached is not yet reported as bought.
            // The loop stops at the first match.
            var list = m_pCore.TableMgr.LevelRewardsTable.GetAllLevelRewardsCfg();
            bool result = false;
            foreach (var item in list)
            {
                if (m_pCore.Account.GetLevel() >= item.Value.m_wLevel
                    && m_pCore.Account.LevelRewards.CanBuy(item.Value.m_wLevel) != LevelRewards.ErrorCode.HasBought)
                {
                    result = true;
                    break;
                }
            }

            UpdateNotice(ENoticeType.NOTICE_TYPE_LEVEL_REWARD, result);
        }

        public void SetLimitLevelGoodsNotice()
        {
            UpdateNotice(ENoticeType.NOTICE_TYPE_LIMIT_LEVEL_GOODS, this.m_pCore.Account.LevelGoods.CanBuyAny());
        }

        public bool HasLimitLevelGoodsNotice()
        {
            return HasNotice(ENoticeType.NOTICE_TYPE_LIMIT_LEVEL_GOODS);
        }

        public void SetShenLevelGoodsNotice()
        {
            UpdateNotice(ENoticeType.NOTICE_TYPE_SHEN_LEVEL_GOODS, this.m_pCore.Account.ShenLevelGoods.CanBuyAny());
        }

        public bool HasShenLevelGoodsNotice()
        {
            return HasNotice(ENoticeType.NOTICE_TYPE_SHEN_LEVEL_GOODS);
        }

        public void UpdateSublimateNotice(uint dwHeroID)
        {
            if (m_pCore.GetAccount().HeroDevelop.CanSublimateForNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SUBLIMATE, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SUBLIMATE, dwHeroID);
            }
        }

        public void UpdateHeroAwakeNotice(uint dwHeroID)
        {
            UpdateHeroAwakeStepNotice(dwHeroID);
            UpdateExclusiveEquipNotice(dwHeroID);
            UpdateExclusiveKungfuNotice(dwHeroID);
        }

        public void UpdateHeroAwakeStepNotice(uint dwHeroID)
        {
            if (m_pCore.Account.HeroDevelop.CanHeroAwakeNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_AWAKE_STEP, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_AWAKE_STEP, dwHeroID);
            }
        }

        public void UpdateExclusiveEquipNotice(uint dwHeroID)
        {
            if (m_pCore.Account.HeroDevelop.CanExclusiveEquipNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_EXCLUSIVE_EQUIP, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_EXCLUSIVE_EQUIP, dwHeroID);
            }
        }

        public void UpdateExclusiveKungfuNotice(uint dwHeroID)
        {
            // Either an exclusive kungfu action or an awake-skill level-up marks this node.
            if (m_pCore.Account.HeroDevelop.CanExclusiveKungfuNotice(dwHeroID) ||
                m_pCore.Account.HeroDevelop.CanAwakeSkillLevelup(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_EXCLUSIVE_KUNGFU, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_EXCLUSIVE_KUNGFU, dwHeroID);
            }
        }

        public void UpdateFashionNotice(uint dwHeroID)
        {
            if (Wardrobe.CanFashionNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_FASHION, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_FASHION, dwHeroID);
            }
        }

        public void UpdateAllWeaponNotice()
        {
            var weaponModelCfg = m_pCore.TableMgr.WeaponModelTable.GetAllWeaponModelCfg();
            foreach (var kvp in weaponModelCfg)
            {
                if (WeaponMgr.CanStarNotice(kvp.Key))
                {
                    SetNotice(ENoticeType.NOTICE_TYPE_WEAPON_STAR, kvp.Key);
                }
                else
                {
                    CancelNotice(ENoticeType.NOTICE_TYPE_WEAPON_STAR, kvp.Key);
                }

                if (WeaponMgr.CanLevelNotice(kvp.Key))
                {
                    SetNotice(ENoticeType.NOTICE_TYPE_WEAPON_LEVEL, kvp.Key);
                }
                else
                {
                    CancelNotice(ENoticeType.NOTICE_TYPE_WEAPON_LEVEL, kvp.Key);
                }

                if (WeaponMgr.CanJGNotice(kvp.Key))
                {
                    SetNotice(ENoticeType.NOTICE_TYPE_WEAPON_JG, kvp.Key);
                }
                else
                {
                    CancelNotice(ENoticeType.NOTICE_TYPE_WEAPON_JG, kvp.Key);
                }

                if (WeaponMgr.CanGodcastNotice(kvp.Key))
                {
                    SetNotice(ENoticeType.NOTICE_TYPE_WEAPON_GODCAST, kvp.Key);
                }
                else
                {
                    CancelNotice(ENoticeType.NOTICE_TYPE_WEAPON_GODCAST, kvp.Key);
                }

                if (WeaponMgr.CanGodblessNotice(kvp.Key))
                {
                    SetNotice(ENoticeType.NOTICE_TYPE_WEAPON_GODBLESS, kvp.Key);
                }
                else
                {
                    CancelNotice(ENoticeType.NOTICE_TYPE_WEAPON_GODBLESS, kvp.Key);
                }
            }
        }

        public void UpdateShenLevelTupoNotice()
        {
            if (m_pCore.Account.CanShenLevelTupoNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SHEN_DIAO_LEVEL_TUPO);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SHEN_DIAO_LEVEL_TUPO);
            }
        }

        public void UpdateBreakThroughNotice(uint dwHeroID)
        {
            if (m_pCore.GetAccount().HeroDevelop.CanBreakThroughNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_BREAK_THROUGH, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_BREAK_THROUGH, dwHeroID);
            }
        }

    }
}
