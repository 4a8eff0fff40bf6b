/*
 * Drives the end-of-battle result screen. Start snapshots the team, shen and hero exp and calls
 * the matching processor's Finish method. The ShowStarAndRequirement coroutine then reveals stars,
 * loot and mode-specific rewards. Meanwhile UpdateExp, run from the Ntf_Attrib notification or
 * called directly, fills in current values and starts PlayExpAmiamation to animate the bars. 2v2
 * and 3v3 PK maps take a separate path through Show2V2Result and the per-turn damage popup. The
 * m_progressChange list is shared state with a fixed layout (team, shen, then heroes), and back
 * presses go through OnBackClick, which prefers a popup's handler over the screen's default.
 */
using UnityEngine;
using OBBENOR;
using BRAVANIA.UI;
using GameCore;
using BRAVANIA;
using BRAVANIA.Utility;
using BRAVANIA.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using core;

namespace BRAVANIA
{
    /// <summary>
    /// One MonoBehaviour holds the whole result screen. Awake publishes it through the static
    /// Instance, and each button this class looks up is bound to one of its private handlers with
    /// Client.UIProxy.RegisterClickEvent, so the handlers run with the clicked GameObject as
    /// sender.
    /// </summary>
    public class PveFinishUI : MonoBehaviour
    {
        /// <summary>
        /// Length in seconds of the exp bar animation in PlayExpAmiamation. The bar fraction is
        /// elapsed time divided by this value, so after 0.25 s every changing bar is halfway and
        /// after 0.5 s it reaches its final value.
        /// </summary>
        private const float Duration = 0.5f;

        /// <summary>
        /// Before/after snapshot for one progress bar. InitProgressParam fills the Pre fields,
        /// UpdateExp fills the Cur fields and the UI references, and PlayExpAmiamation reads both
        /// to interpolate between them.
        /// </summary>
        private class ProgressParam
        {
            /// <summary>
            /// Level-up effect restarted each time the bar wraps. Only hero entries set it; the
            /// team and shen entries leave it null.
            /// </summary>
            public GameObject FxLevelUp;
            public GameObject ExpLabel;
            /// <summary>
            /// Amount shown as "+N" on ExpLabel, counted up from 0 while the bar animates.
            /// </summary>
            public uint AddExp;
            public GameObject ProgressBar;
            public GameObject LevelLabel;
            public ushort PreLevel;
            public ushort CurLevel;
            /// <summary>
            /// Fraction of the level's exp at snapshot time, clamped to at most 1.
            /// </summary>
            public float PrePercent;
            public float CurPercent;
            /// <summary>
            /// Bar value drawn in the previous animation frame. It starts equal to PrePercent and
            /// lets PlayExpAmiamation notice when the bar went back, which marks a wrap into the
            /// next level.
            /// </summary>
            public float CurProgress;
            /// <summary>
            /// Set only on the team entry at index 0. ShowTeamLevelUp dereferences it, and
            /// PlayExpAmiamation uses null to tell non-team entries apart.
            /// </summary>
            public TeamLevelUpInfo TeamInfo;
        }

        /// <summary>
        /// Team name plus Tili and max Tili before and after the battle, passed as arguments to the
        /// Lua team level-up popup.
        /// </summary>
        private class TeamLevelUpInfo
        {
            public string TeamName;
            public ushort PreTili;
            public ushort CurTili;
            public ushort PreMaxTili;
            public ushort CurMaxTili;
        }

        /// <summary>
        /// Ordered progress entries: [0] team level, [1] shen level, then one per hero in m_roleIds
        /// order. UpdateExp addresses entries by these positions, so it only works after
        /// InitProgressParam has appended them.
        /// </summary>
        private List<ProgressParam> m_progressChange = new List<ProgressParam>();

        /// <summary>
        /// Becomes true when ShowStarAndRequirement starts the hero info animation.
        /// PlayExpAmiamation polls it before animating so the bars move only once the panel is
        /// playing.
        /// </summary>
        private bool m_headAniBegin;

        /// <summary>
        /// Wait time after the hero info animation starts. It is replaced with that clip's real
        /// length once the clip plays.
        /// </summary>
        private float m_headAniLength = 0.8333333f

            ;
        /// <summary>
        /// Start reads this once to choose between the reward flow and the failure screen, so it
        /// has to be set before Start runs. Exit, RestartMission and StartNextMission also check it
        /// before unregistering UpdateExp, and the gold label shows 0 when it is false.
        /// </summary>
        public bool IsSuccessed = true;

        /// <summary>
        /// True when exp values are expected from the Ntf_Attrib notification. Start clears it for
        /// the arena and PK-style map types, and ShowStarAndRequirement then calls UpdateExp
        /// itself.
        /// </summary>
        private bool m_isUpdateExpByRPC = true;

        /// <summary>
        /// When true, the reward flow in Start runs even if IsSuccessed is false.
        /// </summary>
        public bool IgnoreResult = false;

        /// <summary>
        /// Hero ids of the team used on this map. Their order sets the hero grid slots and the
        /// progress entries from index 2.
        /// </summary>
        private List<uint> m_roleIds = new List<uint>();

        /// <summary>
        /// Lua callbacks resolved by global name. The item, hero and menu ones are looked up in
        /// Start or Show2V2Result; the level-up, next and restart ones are resolved lazily on first
        /// use.
        /// </summary>
        private LuaInterface.LuaFunction m_luaSetItemInfo;
        private LuaInterface.LuaFunction m_luaSetHeroInfo;
        private LuaInterface.LuaFunction m_luaGotoMenu;

        private LuaInterface.LuaFunction m_luaShowTeamLevelUp;
        private LuaInterface.LuaFunction m_luaShowShenLevelUp;
        private LuaInterface.LuaFunction m_luaNextMission;
        private LuaInterface.LuaFunction m_luaRestartMission;

        /// <summary>
        /// Team ids compared against DamageData.m_dwTeamID in the 2v2 statistics. The blue one
        /// fills the first damage column, the left share of the bar and the blue-tinted rows.
        /// </summary>
        private uint blueTeamId = 102;
        private uint redTeamId = 101;

        /// <summary>
        /// Exit button of whichever layout is active. PlayExpAmiamation activates it again when the
        /// bars finish.
        /// </summary>
        private GameObject m_btnExit;

        /// <summary>
        /// Campaign mission status read in Start just before FinishMission is called.
        /// ShowStarAndRequirement only offers the FirstRewardYuanBao popup while this is null, so
        /// non-campaign maps always pass this check.
        /// </summary>
        private CampaignMissionStatus m_cmStatus;
        /// <summary>
        /// Handler for a popup opened on top of the screen. OnBackClick calls it first, and each
        /// such handler sets it back to null when it runs.
        /// </summary>
        private VoidDelegate m_curBackHandler;
        /// <summary>
        /// Screen-level back action, normally Exit. It is one-shot, because OnBackClick clears it
        /// after calling.
        /// </summary>
        private VoidDelegate m_defaultBackHandler;

        /// <summary>
        /// 当前是在哪个队伍
        /// </summary>
        private uint m_2V2TeamID;

        /// <summary>
        /// 2v2对应UI
        /// </summary>
        private enum PK2V2TabType
        {
            My,
            Friend,
            Enemy1,
            Enemy2
        }

        /// <summary>
        /// Static switches for ShowGiftUI. GiftHeroId is the hero whose soul progress that popup
        /// shows.
        /// </summary>
        public static bool AllowShowGiftUI = true;
        public static uint GiftHeroId = 2;

        /// <summary>
        /// Returns true when a back handler consumed the press. A popup handler wins over the
        /// default: while the first-reward popup is open, back closes it and moves on to ShowGiftUI
        /// instead of leaving the scene. Both handlers are called with a null sender.
        /// </summary>
        public bool OnBackClick()
        {
            if (m_curBackHandler != null)
            {
                m_curBackHandler(null);
                return true;
            }
            if (m_defaultBackHandler != null)
            {
                m_defaultBackHandler(null);
                m_defaultBackHandler = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Last instance that ran Awake; OnDestroy resets it to null.
        /// </summary>
        public static PveFinishUI Instance;
        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Removes the UpdateExp handler in every case, including failure and 2v2 screens that
        /// never added it.
        /// </summary>
        void OnDestroy()
        {
            Instance = null;
            GameCore.CSingletonCore.Instance().Core.RemoveRpcHandlerDelegate((uint)ENetRPC.Ntf_Attrib, UpdateExp);
        }

        // Use this for initialization
        void Start()
        {
            // Both back handlers start empty. In the reward branch they stay empty until
            // ShowStarAndRequirement reaches its end, so back does nothing while the reveal plays
            // unless a popup sets its own handler.
            m_curBackHandler = null;
            m_defaultBackHandler = null;

            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;

            MapCfg mapCfg = core.Scene.MapCfg;
            // 2v2 and 3v3 PK maps use the separate 2v2 layout and skip all hero, exp and processor
            // handling below.
            if (mapCfg.m_eMapType == EMapType.EMT_PK2V2 || mapCfg.m_eMapType == EMapType.PVE_PK3V3)
            {
                Show2V2Result();
                return;
            }

            // The hero team is looked up by map type plus a sub-type: the last EnChou or WuShuang
            // type for those modes, and -1 for all others.
            if (core.Scene.MapCfg.m_eMapType == EMapType.EMT_ENCHOU)
            {
                m_roleIds = core.Account.GetHeroTeamInfo(core.Scene.MapCfg.m_eMapType, core.GetEnChou().LastEnChouType).m_oHeros;
            }
            else if (core.Scene.MapCfg.m_eMapType == EMapType.EMT_WUSHUANG)
            {
                m_roleIds = core.Account.GetHeroTeamInfo(core.Scene.MapCfg.m_eMapType, core.GetWuShuang().LastWuShuangType).m_oHeros;
            }
            else
            {
                m_roleIds = core.Account.GetHeroTeamInfo(core.Scene.MapCfg.m_eMapType, -1).m_oHeros;
            }

            // The reward flow runs on success or when IgnoreResult is set. Otherwise only the
            // failure screen is wired, with its exit button and three upgrade shortcuts.
            if (IsSuccessed || IgnoreResult)
            {
                // Snapshots exp before the notification handler is registered and before the
                // Finish call below, so UpdateExp has Pre values to compare against.
                InitProgressParam(core);

                // The damage ranking button only appears when the map logic asks for it.
                if (core.Scene.MapLogic.m_bDamageRankBtn)
                {
                    GameObject bn04 = transform.Find("Loot_Item/Loot/bn04").gameObject;
                    bn04.SetActive(true);
                    Client.UIProxy.RegisterClickEvent(bn04, ShowStatistic);
                }

                // This exit button is active from the start, but no back handler exists until the
                // reveal ends.
                m_btnExit = transform.Find("Loot_Item/Loot/bn").gameObject;
                m_btnExit.SetActive(true);
                Client.UIProxy.RegisterClickEvent(m_btnExit, Exit);
                m_defaultBackHandler = null;

                // bn02 restarts the mission and bn03 starts the next one. Both stay hidden unless
                // the next-battle feature is open and the campaign checks below pass.
                GameObject bn02 = transform.Find("Loot_Item/Loot/bn02").gameObject;
                GameObject bn03 = transform.Find("Loot_Item/Loot/bn03").gameObject;

                GameCore.CAccount.FeatureResult result = GameCore.CSingletonCore.Instance().Core.Account.IsFeatureOpened(EOpenFeature.FEATURE_NEXT_BATTLE);
                if (result.isOpened == true)
                {
                    m_luaGotoMenu = LuaScriptMgr.Instance.GetLuaFunction("gCacheGotoMenu");
                    bn02.SetActive(false);
                    bn03.SetActive(false);
                    // Only campaign maps can show the buttons, and restart additionally needs a
                    // minor, major or boss mission.
                    if (PVEState.Instance.CurrentMapCfg.m_eMapType == EMapType.EMT_CAMPAIGN)
                    {
                        if (PVEState.Instance.CurrentMapCfg.m_eCampaignMissionType == ECampaignMissionType.ECMT_MINOR
                            || PVEState.Instance.CurrentMapCfg.m_eCampaignMissionType == ECampaignMissionType.ECMT_MAJOR
                            || PVEState.Instance.CurrentMapCfg.CampaignMissionType == ECampaignMissionType.ECMT_BOSS)
                        {
                            bn02.SetActive(true);
                        }

                        // Next is offered when the current map appears in its chapter's mission
                        // list for this difficulty. The scan leaves myIndex at missions.Count on
                        // no match; for example, 5 missions without the current map give 5, and
                        // bn03 stays hidden.
                        List<CampaignMissionBriefInfo> missions = GameCore.CSingletonCore.Instance().Core.GetCampaign().GetMissionsInChapter(PVEState.Instance.CurrentMapCfg.m_wChapterID, PVEState.Instance.CurrentMapCfg.m_wDifficulty);
                        int myIndex = 0;
                        for (; myIndex < missions.Count; myIndex++)
                        {
                            if (missions[myIndex].MissionID == PVEState.Instance.CurrentMapCfg.m_wMapID)
                            {
                                break;
                            }
                        }
                        if (myIndex >= missions.Count)
                        {
                            bn03.SetActive(false);
                        }
                        else
                        {
                            bn03.SetActive(true);
                        }
                    }

                    // Click handlers are bound even when a button stays hidden, so only visibility
                    // decides whether they can be used.
                    Client.UIProxy.RegisterClickEvent(bn02, this.RestartMission);
                    Client.UIProxy.RegisterClickEvent(bn03, this.StartNextMission);
                }
                else
                {
                    bn02.SetActive(false);
                    bn03.SetActive(false);
                }


                

                // Item and hero rendering is done by Lua. SetItemInfo and SetHeroInfo skip their
                // work while these are null.
                m_luaSetItemInfo = LuaScriptMgr.Instance.GetLuaFunction("gSetItemInfo");
                m_luaSetHeroInfo = LuaScriptMgr.Instance.GetLuaFunction("gSetHeroInfo2");

                // Current exp values are filled in when the Ntf_Attrib notification arrives. Exit,
                // RestartMission, StartNextMission and OnDestroy remove this handler again.
                core.AddRpcHandlerDelegate((uint)ENetRPC.Ntf_Attrib, UpdateExp);
                m_isUpdateExpByRPC = true;

                // Each PvE mode's processor is told the battle finished. For campaign maps the
                // mission status is read before FinishMission is called.
                if (mapCfg.MapType == EMapType.EMT_CAMPAIGN)
                {
                    CampaignProcessor campaignProcessor = GameCore.CSingletonCore.Instance().Core.GetCampaign();
                    m_cmStatus = campaignProcessor.GetCampaignMissionStatus(mapCfg.ID);
                    campaignProcessor.FinishMission();
                }
                else if (mapCfg.MapType == EMapType.EMT_WUSHUANG)
                {
                    WuShuangProcessor wuShuangProcessor = GameCore.CSingletonCore.Instance().Core.GetWuShuang();
                    wuShuangProcessor.FinishWuShuang();
                }
                else if (mapCfg.MapType == EMapType.EMT_ENCHOU)
                {
                    EnChouProcessor enChouProcessor = GameCore.CSingletonCore.Instance().Core.GetEnChou();
                    enChouProcessor.FinishEnChou();
                }
                else if (mapCfg.MapType == EMapType.EMT_TAOHUA)
                {
                    TaoHuaProcessor TaoHuaProcessor = GameCore.CSingletonCore.Instance().Core.GetTaoHua();
                    TaoHuaProcessor.FinishTaoHua();
                }
                else if (mapCfg.MapType == EMapType.EMT_HUNDREDS_TOWERS)
                {
                    HundredsTowersProcessor HundredsTowersProcessor = GameCore.CSingletonCore.Instance().Core.GetHundredsTowers();
                    HundredsTowersProcessor.FinishHundredsTowers();
                }
                else if (mapCfg.MapType == EMapType.EMT_OFFLINE_ARENA || mapCfg.MapType == EMapType.EMT_ONLINE_ARENA || mapCfg.MapType == EMapType.DIVINE6
                    || mapCfg.MapType == EMapType.EMT_ONLINE_CAMPAIGN || mapCfg.MapType == EMapType.EMT_REAL_ARENA || mapCfg.MapType == EMapType.EMT_REAL_ZHENGBA
                    || mapCfg.MapType == EMapType.EMT_ZHENGBA || mapCfg.MapType == EMapType.DIVINE7 || mapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS
                    || mapCfg.MapType == EMapType.DIVINE2 || mapCfg.MapType == EMapType.DIVINE5 || mapCfg.MapType == EMapType.DIVINE7
                    || mapCfg.MapType == EMapType.DIVINE3 || mapCfg.MapType == EMapType.EMT_BATTLE_FIELD || mapCfg.MapType == EMapType.PVE_GRABTREASURE
                    || mapCfg.MapType == EMapType.EMT_SHEN_DIAO_MAP_COPY || mapCfg.MapType == EMapType.EMT_SHEN_DIAO_MAP_COPY || mapCfg.MapType == EMapType.DIVINE4)
                {
                    // These arena and PK-style modes get no Finish call here. Clearing the flag
                    // makes ShowStarAndRequirement call UpdateExp directly instead of waiting for
                    // a notification.
                    m_isUpdateExpByRPC = false;
                }
                else if (mapCfg.MapType == EMapType.EMT_DEFEND_KAIFENG)
                {
                    global::core.guild.GuardProcessor guardProcessor = GameCore.CSingletonCore.Instance().Core.GetGuard();
                    guardProcessor.FinishGuard();
                }
                else
                {
                    // Unsupported map types log and return before ShowStarAndRequirement starts.
                    // The screen then gets no stars, loot animation or default back handler,
                    // although UpdateExp stays registered.
                    Logger.LogError("Not support this map type: " + mapCfg.MapType.ToString());
                    return;
                }

                StartCoroutine(ShowStarAndRequirement());
            }
            else
            {
                // On the failure path only TaoHua and hundreds-towers processors are called, with
                // FailTaoHua and FinishHundredsTowers respectively.
                if (mapCfg.MapType == EMapType.EMT_TAOHUA)
                {
                    TaoHuaProcessor TaoHuaProcessor = GameCore.CSingletonCore.Instance().Core.GetTaoHua();
                    TaoHuaProcessor.FailTaoHua();
                }
                else if (mapCfg.MapType == EMapType.EMT_HUNDREDS_TOWERS)
                {
                    HundredsTowersProcessor HundredsTowersProcessor = GameCore.CSingletonCore.Instance().Core.GetHundredsTowers();
                    HundredsTowersProcessor.FinishHundredsTowers();
                }
                // The failure layout's back button and the back key both lead to Exit. The three
                // Requests_bn buttons open HeroRaise through GotoMenu when the hero level-up
                // feature is open.
                m_luaGotoMenu = LuaScriptMgr.Instance.GetLuaFunction("gCacheGotoMenu");
                GameObject btn_back = transform.Find("bn").gameObject;
                Client.UIProxy.RegisterClickEvent(btn_back, Exit);
                m_defaultBackHandler = Exit;

                GameObject grid = transform.Find("BattleFailure/Grid").gameObject;
                GameObject info0_bn_skill = grid.transform.Find("Info0/Requests_bn").gameObject;
                GameObject info1_bn_wuxue = grid.transform.Find("Info1/Requests_bn").gameObject;
                GameObject info2_bn_equip = grid.transform.Find("Info2/Requests_bn").gameObject;
                Client.UIProxy.RegisterClickEvent(info0_bn_skill, GotoSkill);
                Client.UIProxy.RegisterClickEvent(info1_bn_wuxue, GotoWuxue);
                Client.UIProxy.RegisterClickEvent(info2_bn_equip, GotoEquip);
            }
        }

        /// <summary>
        /// Fills one 2v2 loot slot. The count label shows the delta, and the icon name has every
        /// "Item_" replaced by "Coin_", so "Item_X" becomes "Coin_X".
        /// </summary>
        void SetItemInfo2v2UI(GameObject go, uint itemId, ushort delta)
        {
            Client.UIProxy.SetLabelText(go.transform.Find("number_have").gameObject, delta.ToString());
            ItemConf itemCfg = Player.Instance.GetItemMgr().GetItem(itemId);
            string str_icon = IconTable.Instance.GetIcon((int)itemCfg.m_dwIconID).Name;
            str_icon = str_icon.Replace("Item_", "Coin_");
            Client.UIProxy.SetTexture(go.transform.Find("Icon").gameObject, str_icon);
        }

        /// <summary>
        /// 2v2结算界面
        /// </summary>
        void Show2V2Result()
        {
            // In the 2v2 layout the exit is active at once and doubles as the default back action,
            // because there is no reveal to wait for.
            m_luaGotoMenu = LuaScriptMgr.Instance.GetLuaFunction("gCacheGotoMenu");

            m_btnExit = transform.Find("2v2/Hero_Info/bn").gameObject;
            m_btnExit.SetActive(true);
            Client.UIProxy.RegisterClickEvent(m_btnExit, Exit);
            m_defaultBackHandler = Exit;

            // bn02 opens the per-turn damage popup, which depends on m_2V2TeamID set further down
            // in this method.
            GameObject bn02 = transform.Find("2v2/Hero_Info/bn02").gameObject;
            bn02.SetActive(true);
            Client.UIProxy.RegisterClickEvent(bn02, Show2V2Statistic);

            // Without a PK result the whole loot block is hidden. With one, the Up or Down marker
            // follows m_bIsWin and the score is printed as it is.
            if (CoreProxy.GetGameCore().PK2V2Processor.result != null)
            {
                transform.Find("2v2/Loot/Number/Up").gameObject.SetActive(CoreProxy.GetGameCore().PK2V2Processor.result.m_bIsWin);
                transform.Find("2v2/Loot/Number/Down").gameObject.SetActive(!CoreProxy.GetGameCore().PK2V2Processor.result.m_bIsWin);
                Client.UIProxy.SetLabelText(transform.Find("2v2/Loot/Number/number_have").gameObject, CoreProxy.GetGameCore().PK2V2Processor.result.m_nScore.ToString());

                GameObject go_loot = transform.Find("2v2/Loot").gameObject;
                GameObject itemTemplate = go_loot.transform.GetChild(0).gameObject;

                //判断掉落是否可领取
                List<ItemChangeInfo> listItems = CoreProxy.GetGameCore().PK2V2Processor.result.m_oDropInfo.m_oItems;
                // Sum of all drop deltas. A sum of 0, which includes an empty drop list, shows a
                // localized text and hides the icon instead of item slots.
                int expNum = 0;

                for (int i = 0; i < listItems.Count; i++)
                {
                    expNum += listItems[i].m_wItemDelta;
                }
                if (expNum == 0)
                {
                    Client.UIProxy.SetLabelText(transform.Find("2v2/Loot/Gem/number_have").gameObject, MultiLang.GetText("今日获得已满"));
                    transform.Find("2v2/Loot/Gem/Icon").gameObject.SetActive(false);
                }
                else
                {
                    // The first slot reuses the template already under Loot. Each further item is
                    // a clone parented to Loot at the origin with the template's scale, and the
                    // grid is laid out afterwards.
                    for (int i = 0; i < listItems.Count; i++)
                    {
                        GameObject itemObj = null;
                        if (i == 0)
                        {
                            itemObj = itemTemplate;
                        }
                        else
                        {
                            itemObj = Instantiate(itemTemplate) as GameObject;
                            itemObj.transform.parent = go_loot.transform.transform;
                            itemObj.transform.localPosition = Vector3.zero;
                            itemObj.transform.localScale = itemTemplate.transform.localScale;
                        }
                        ItemChangeInfo item = listItems[i];
                        SetItemInfo2v2UI(itemObj, item.m_dwItemID, item.m_wItemDelta);
                    }
                }
                Client.UIProxy.GridRepositionNow(go_loot);
            }
            else
            {
                transform.Find("2v2/Loot").gameObject.SetActive(false);
            }
           


            // Hides the PvE panels so only the 2v2 panel and the Win or Fail title remain visible.
            transform.Find("Loot_Item").gameObject.SetActive(false);
            transform.Find("Medal_Requirement").gameObject.SetActive(false);
            transform.Find("Hero_Info").gameObject.SetActive(false);

            transform.Find("2v2").gameObject.SetActive(true);
            transform.Find("Map_Name/Win").gameObject.SetActive(IsSuccessed);
            transform.Find("Map_Name/Fail").gameObject.SetActive(!IsSuccessed);

            List<DamageData> listDamageData = CoreProxy.GetGameCore().PK2V2Processor.DamageDatas;

            if (listDamageData == null)
            {
                UnityEngine.Debug.LogError("PK2V2ResultData is nil");
                return;
            }

            // Finds this account's team id among the damage rows. If the account is absent,
            // m_2V2TeamID keeps its earlier value, which is 0 on a fresh screen, and then every
            // row counts as the other team.
            ulong accountID = GameCore.CSingletonCore.Instance().Core.Account.GetAccountID();
            for (int i = 0; i < listDamageData.Count; i++)
            {
                if (accountID == listDamageData[i].m_qwAccountID)
                {
                    m_2V2TeamID = listDamageData[i].m_dwTeamID;
                }
            }

            LuaInterface.LuaFunction m_luaSetPlayerInfoByPlaceHolder = LuaScriptMgr.Instance.GetLuaFunction("gSetPlayerInfoByPlaceHolder");

            // Own-team players fill Hero01 upward and the other team fills Hero03 upward. Four
            // rows split two and two land in Hero01 to Hero04. Rows are placed in list order, so
            // the local player is not necessarily Hero01.
            int index1 = 1;
            int index2 = 3;
            for (int i = 0; i < listDamageData.Count; i++)
            {
                DamageData damageData = listDamageData[i];

                if (m_2V2TeamID == damageData.m_dwTeamID)
                {
                    GameObject go_hero = transform.Find(string.Format("2v2/Hero_Info/Hero0{0}", index1)).gameObject;
                    go_hero.SetActive(true);
                    Client.UIProxy.SetLabelText(go_hero.transform.Find("Number/Number").gameObject, damageData.m_dwAccountDamage.ToString());
                    Client.UIProxy.SetLabelText(go_hero.transform.Find("Name").gameObject, damageData.m_strName);

                    m_luaSetPlayerInfoByPlaceHolder.Call(go_hero.transform.FindChild("Hero_Head").gameObject, damageData.m_qwHeadImageID, damageData.m_dwHeadFrameID, damageData.m_wLevel, false, false, damageData.m_btVipLevel);
                    index1++;
                }
                else
                {
                    GameObject go_hero = transform.Find(string.Format("2v2/Hero_Info/Hero0{0}", index2)).gameObject;
                    go_hero.SetActive(true);
                    Client.UIProxy.SetLabelText(go_hero.transform.Find("Number/Number").gameObject, damageData.m_dwAccountDamage.ToString());
                    Client.UIProxy.SetLabelText(go_hero.transform.Find("Name").gameObject, damageData.m_strName);

                    m_luaSetPlayerInfoByPlaceHolder.Call(go_hero.transform.FindChild("Hero_Head").gameObject, damageData.m_qwHeadImageID, damageData.m_dwHeadFrameID, damageData.m_wLevel, false, false, damageData.m_btVipLevel);
                    index2++;
                }
            }
        }

        /// <summary>
        /// Coroutine that reveals the result in order. It shows the team level and hero heads, then
        /// stars and requirements one by one, an optional first-reward popup, and finally the hero
        /// info and loot animations with mode-specific rewards. The default back handler is set
        /// only at the very end.
        /// </summary>
        private IEnumerator ShowStarAndRequirement()
        {
            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
            MapCfg mapCfg = core.Scene.MapCfg;

            GameObject uiMapName = transform.Find("Map_Name/Title").gameObject;

            // team
            GameObject teamLevelObj = transform.Find("Hero_Info/Grid/Team_Title/Team_Level/number").gameObject;
            // The team level label first shows the current account level; UpdateExp later rewrites
            // labels through the progress entries.
            Client.UIProxy.SetLabelText(teamLevelObj, core.Account.GetLevel().ToString());

            GameObject heros = transform.Find("Hero_Info/Hero_Grid").gameObject;
            // The hero grid has four slots. Slots past the team size are hidden, and filled ones
            // get their head through the Lua gSetHeroInfo2 callback.
            for (int i = 0; i < 4; i++)
            {
                GameObject hero = heros.transform.GetChild(i).gameObject;
                if (i < m_roleIds.Count)
                {
                    HeroInfo heroInfo = core.Account.GetRawSingleHero(m_roleIds[i]);
                    GameObject attachHead = hero.transform.Find("Hero_Head").gameObject;
                    SetHeroInfo(attachHead, heroInfo);
                }
                else
                {
                    hero.SetActive(false);
                }
            }

            // Only modes with star conditions return a list. For every other mode it stays null,
            // the map name is hidden and the plain Win or Fail title is used.
            List<RewardStarState> rewardStarStates = null;
            if (mapCfg.MapType == EMapType.EMT_CAMPAIGN
                && (mapCfg.CampaignMissionType == ECampaignMissionType.ECMT_MINOR || mapCfg.CampaignMissionType == ECampaignMissionType.ECMT_MAJOR || mapCfg.CampaignMissionType == ECampaignMissionType.ECMT_BOSS))
            {
                CampaignProcessor cp = core.GetCampaign();
                rewardStarStates = cp.GetRewardStarState();
                
                
            }
            else if (mapCfg.MapType == EMapType.EMT_WUSHUANG)
            {
                WuShuangProcessor wsp = GameCore.CSingletonCore.Instance().Core.GetWuShuang();
                rewardStarStates = wsp.GetRewardStarState();
            }
            else if (mapCfg.MapType == EMapType.EMT_ENCHOU)
            {
                EnChouProcessor ecp = GameCore.CSingletonCore.Instance().Core.GetEnChou();
                rewardStarStates = ecp.GetRewardStarState();
            }
            else if (mapCfg.MapType == EMapType.EMT_HUNDREDS_TOWERS)
            {
                HundredsTowersProcessor htp = GameCore.CSingletonCore.Instance().Core.GetHundredsTowers();
                rewardStarStates = htp.GetRewardStarState();
            }
            else if (mapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS)
            {
                HundredsTowersProcessor htp = GameCore.CSingletonCore.Instance().Core.GetHundredsTowers();
                rewardStarStates = htp.GetRewardStarState();
            }
            else if (mapCfg.MapType == EMapType.EMT_DEFEND_KAIFENG)
            {
                global::core.guild.GuardProcessor gp = GameCore.CSingletonCore.Instance().Core.GetGuard();
                rewardStarStates = gp.GetRewardStarState();
            }

            GameObject medalRequire = transform.Find("Medal_Requirement").gameObject;
            GameObject medalBg = transform.Find("Map_Name/Medal_bg").gameObject;

            if (rewardStarStates != null)
            {
                uiMapName.SetActive(true);
                Client.UIProxy.SetLabelText(uiMapName.transform.Find("Text").gameObject, mapCfg.MapName);

                // Stars
                int starIndex = 0;
                // Stars light from child 0 upward, one per fulfilled condition, capped at three.
                int starCount = 3;
                GameObject stars = transform.Find("Map_Name/Medal_Grid").gameObject;

                GameObject reqGrid = medalRequire.transform.Find("Requirement_Grid").gameObject;
                GameObject reqTemplate = reqGrid.transform.Find("Requirement_Info").gameObject;
                // The first requirement row reuses the template. reqObj is reset to null at the
                // end of every iteration, so each later pass clones a new row into the grid.
                GameObject reqObj = reqTemplate;
                foreach (RewardStarState state in rewardStarStates)
                {
                    medalBg.SetActive(true);

                    string requirement = string.Empty;
                    // MCCondition parses the condition expression, and the row text is its Key
                    // followed by its Value.
                    MCCondition.Instance.SetExpression(state.RewardStarCondition);
                    requirement = MCCondition.Instance.Key + MCCondition.Instance.Value;

                    if (reqObj == null)
                    {
                        reqObj = Instantiate(reqTemplate) as GameObject;
                        reqObj.transform.parent = reqGrid.transform;
                        reqObj.transform.localPosition = Vector3.zero;
                        reqObj.transform.localScale = reqGrid.transform.localScale;
                        Client.UIProxy.GridRepositionNow(reqGrid);
                    }
                    GameObject completeObj = reqObj.transform.Find("Complete").gameObject;
                    GameObject normalObj = reqObj.transform.Find("Normal").gameObject;

                    if (state.Success)
                    {
                        completeObj.SetActive(true);
                        GameObject textObj = completeObj.transform.Find("Info").gameObject;
                        Client.UIProxy.SetLabelText(textObj, requirement);
                        normalObj.SetActive(false);

                        if (starIndex < starCount)
                        {
                            GameObject star = stars.transform.GetChild(starIndex).gameObject;
                            star.SetActive(true);
                            starIndex++;
                        }
                    }
                    else
                    {
                        completeObj.SetActive(false);
                        normalObj.SetActive(true);
                        GameObject textObj = normalObj.transform.Find("Info").gameObject;
                        Client.UIProxy.SetLabelText(textObj, requirement);
                    }
                    // Hundreds-towers modes add stars from the previous challenge mode. Above 1
                    // lights child 1 and above 2 lights child 2, so mode 3 with a met condition
                    // shows all three stars, counting child 0 from the normal path.
                    if (mapCfg.MapType == EMapType.EMT_HUNDREDS_TOWERS
                  || mapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS)
                    {
                        if (state.Success)
                        {
                            HundredsTowersProcessor htp = GameCore.CSingletonCore.Instance().Core.GetHundredsTowers();
                            uint mode = htp.GetPreChallengeMod();
                            if (mode > 1)
                            {
                                GameObject star = stars.transform.GetChild(1).gameObject;
                                star.SetActive(true);
                            }
                            if (mode > 2)
                            {
                                GameObject star = stars.transform.GetChild(2).gameObject;
                                star.SetActive(true);
                            }
                        }
                    }

                    // Each condition appears half a second after the previous one. Hundreds-towers
                    // modes stop after the first condition.
                    yield return new WaitForSeconds(0.5f);
                    if (mapCfg.MapType == EMapType.EMT_HUNDREDS_TOWERS
                        || mapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS)
                    {
                        break;
                    }
                    reqObj = null;
                }

                // After the conditions come a 1 s pause, the requirement panel animation, and 0.8
                // s more before the next step.
                yield return new WaitForSeconds(1.0f);
                medalRequire.animation.Play("Loot_Medal_Requirement");
                yield return new WaitForSeconds(0.8f);
            }
            else
            {
                uiMapName.SetActive(false);
                if (IsSuccessed)
                {
                    transform.Find("Map_Name/Win").gameObject.SetActive(true);
                }
                else
                {
                    transform.Find("Map_Name/Fail").gameObject.SetActive(true);
                }

                medalRequire.SetActive(false);
                medalBg.SetActive(false);
            }

            // A first-reward popup appears on success when the map grants FirstRewardYuanBao and
            // no campaign status was captured. Clicking its background or pressing back destroys
            // it and then calls ShowGiftUI.
            if (IsSuccessed && m_cmStatus == null && mapCfg.m_dwFirstRewardYuanBao > 0)
            {
                GameObject ybFx = Client.UIProxy.AttachtUI("UI/Widget/UI_GetGem");
                GameObject ybNum = ybFx.transform.Find("GetGem/Number/Number").gameObject;
                Client.UIProxy.SetLabelText(ybNum, mapCfg.m_dwFirstRewardYuanBao.ToString());

                GameObject btnBG = ybFx.transform.Find("black_bg").gameObject;
                m_curBackHandler = delegate(GameObject obj)
                {
                    m_curBackHandler = null;
                    Destroy(ybFx);
                    ShowGiftUI(mapCfg);
                };
                Client.UIProxy.RegisterClickEvent(btnBG, m_curBackHandler);

                // The popup is hidden for one frame and shown again on the next.
                ybFx.SetActive(false);
                yield return null;
                ybFx.SetActive(true);
            }

            // hero
            GameObject herosInfo = transform.Find("Hero_Info").gameObject;
            // The clip length replaces the default wait, so PlayExpAmiamation starts after the
            // hero info animation has played once.
            herosInfo.animation.Play("Loot_Hero_Info");
            m_headAniBegin = true;
            m_headAniLength = herosInfo.animation["Loot_Hero_Info"].length;

            // loot
            GameObject lootItem = transform.Find("Loot_Item/Loot").gameObject;
            lootItem.SetActive(true);
            lootItem.animation.Play("Loot_Item");

            // Modes without an exp notification get their exp bars filled here, using dummy
            // arguments.
            if (!m_isUpdateExpByRPC)
            {
                UpdateExp(0, null, null, null);
            }

            GameObject gridNode = lootItem.transform.Find("Grid").gameObject;
            BattleDropInfo dropInfo = core.GetBattleDrop(mapCfg.ID);
            GameObject goldObj = lootItem.transform.Find("Grid/Gold").gameObject;

            // The gold slot shows whenever the drop has gold, but its label reads 0 unless the
            // battle was won.
            goldObj.SetActive(dropInfo.m_nGold > 0);
            Client.UIProxy.SetLabelText(goldObj.transform.Find("number_have").gameObject, IsSuccessed ? dropInfo.m_nGold.ToString() : "0");

            GameObject diamondObj = lootItem.transform.Find("Grid/Gem").gameObject;
            diamondObj.SetActive(false);

            GameObject currencyObj = lootItem.transform.Find("Grid/Currency").gameObject;
            currencyObj.SetActive(false);

            Client.UIProxy.GridRepositionNow(gridNode);
            GameObject itemGrid = lootItem.transform.Find("Item_ScrollView/Item_Grid").gameObject;

            // From here each mode decides what the loot area shows. The fallback is the battle
            // drop list.
            if (mapCfg.MapType == EMapType.EMT_OFFLINE_ARENA || mapCfg.MapType == EMapType.EMT_REAL_ARENA)
            {
                ShowDropItem(itemGrid, dropInfo);
                gridNode.SetActive(false);
                if (IsSuccessed)
                {
                    // The rank change label is shown only for a won arena fight that is not a
                    // revenge.
                    GameCore.CArenaSceneController oArenaSceneController = core.Scene.SceneController as GameCore.CArenaSceneController;
                    if (oArenaSceneController != null && !oArenaSceneController.IsRevenge)
                    {
                        GameObject labelNode = lootItem.transform.Find("HSLJ").gameObject;
                        labelNode.SetActive(true);
                        GameObject label = labelNode.transform.Find("Number").gameObject;
                        Client.UIProxy.SetLabelText(label, core.Account.ArenaMgr.GetRankChanged().ToString());
                    }
                }
            }
            else if (mapCfg.MapType == EMapType.EMT_ONLINE_ARENA)
            {
                PtcG2CNtf_TianTiSeasonResult tianTiBattleResult = CoreProxy.GetGameCore().TianTiProcessor.TianTiBattleResult;

                // When m_bMatchedRoleQueue is false, the team exp grid is swapped for a credits
                // panel showing season gold, YuanBao and items. When it is true, the loot area
                // keeps its battle-drop gold slot and shows no item list.
                if (!tianTiBattleResult.m_bMatchedRoleQueue)
                {
                    transform.Find("Hero_Info/Grid").gameObject.SetActive(false);
                    GameObject creditsNode = transform.Find("Loot_Item/Loot/Credits").gameObject;
                    creditsNode.SetActive(true);

                    goldObj.SetActive(tianTiBattleResult.m_oBattleRewardDropInfo.m_nGold > 0);
                    Client.UIProxy.SetLabelText(goldObj.transform.Find("number_have").gameObject, tianTiBattleResult.m_oBattleRewardDropInfo.m_nGold.ToString());

                    diamondObj.SetActive(tianTiBattleResult.m_oBattleRewardDropInfo.m_wYuanBao > 0);
                    Client.UIProxy.SetLabelText(diamondObj.transform.Find("number_have").gameObject, tianTiBattleResult.m_oBattleRewardDropInfo.m_wYuanBao.ToString());

                    Client.UIProxy.GridRepositionNow(gridNode);

                    GameObject itemTemplate = itemGrid.transform.GetChild(0).gameObject;
                    List<ItemChangeInfo> items = tianTiBattleResult.m_oBattleRewardDropInfo.m_oItems;
                    for (int i = 0; i < items.Count; i++)
                    {
                        GameObject itemObj = null;
                        if (i == 0)
                        {
                            itemObj = itemTemplate;
                        }
                        else
                        {
                            itemObj = Instantiate(itemTemplate) as GameObject;
                            itemObj.transform.parent = itemGrid.transform.transform;
                            itemObj.transform.localPosition = Vector3.zero;
                            itemObj.transform.localScale = itemTemplate.transform.localScale;
                        }
                        ItemChangeInfo item = items[i];
                        SetItemInfo(itemObj, item.m_dwItemID, item.m_wItemDelta);
                    }
                    Client.UIProxy.GridRepositionNow(itemGrid);

                    // A non-negative score change uses the UP marker and the Number label. A
                    // negative one uses Down and Number02, so -12 prints "-12" in Number02.
                    int creditsDelta = tianTiBattleResult.m_nRewardScore;
                    if (creditsDelta >= 0)
                    {
                        creditsNode.transform.Find("UP").gameObject.SetActive(true);
                        GameObject labelNum = creditsNode.transform.Find("Number").gameObject;
                        labelNum.SetActive(true);
                        Client.UIProxy.SetLabelText(labelNum, creditsDelta.ToString());
                    }
                    else
                    {
                        creditsNode.transform.Find("Down").gameObject.SetActive(true);
                        GameObject labelNum = creditsNode.transform.Find("Number02").gameObject;
                        labelNum.SetActive(true);
                        Client.UIProxy.SetLabelText(labelNum, creditsDelta.ToString());
                    }
                }
            }
            else if (mapCfg.MapType == EMapType.EMT_BATTLE_FIELD)
            {
                // Battle-field results always show the credits panel, in the same layout as the
                // online arena season result.
                PtcG2CNtf_PK3V3SeasonResult PK3V3BattleResult = CoreProxy.GetGameCore().PK3V3Processor.PK3V3BattleResult;

                transform.Find("Hero_Info/Grid").gameObject.SetActive(false);
                GameObject creditsNode = transform.Find("Loot_Item/Loot/Credits").gameObject;
                creditsNode.SetActive(true);

                goldObj.SetActive(PK3V3BattleResult.m_oBattleRewardDropInfo.m_nGold > 0);
                Client.UIProxy.SetLabelText(goldObj.transform.Find("number_have").gameObject, PK3V3BattleResult.m_oBattleRewardDropInfo.m_nGold.ToString());

                diamondObj.SetActive(PK3V3BattleResult.m_oBattleRewardDropInfo.m_wYuanBao > 0);
                Client.UIProxy.SetLabelText(diamondObj.transform.Find("number_have").gameObject, PK3V3BattleResult.m_oBattleRewardDropInfo.m_wYuanBao.ToString());

                Client.UIProxy.GridRepositionNow(gridNode);

                GameObject itemTemplate = itemGrid.transform.GetChild(0).gameObject;
                List<ItemChangeInfo> items = PK3V3BattleResult.m_oBattleRewardDropInfo.m_oItems;
                for (int i = 0; i < items.Count; i++)
                {
                    GameObject itemObj = null;
                    if (i == 0)
                    {
                        itemObj = itemTemplate;
                    }
                    else
                    {
                        itemObj = Instantiate(itemTemplate) as GameObject;
                        itemObj.transform.parent = itemGrid.transform.transform;
                        itemObj.transform.localPosition = Vector3.zero;
                        itemObj.transform.localScale = itemTemplate.transform.localScale;
                    }
                    ItemChangeInfo item = items[i];
                    SetItemInfo(itemObj, item.m_dwItemID, item.m_wItemDelta);
                }
                Client.UIProxy.GridRepositionNow(itemGrid);

                int creditsDelta = PK3V3BattleResult.m_nRewardScore;
                if (creditsDelta >= 0)
                {
                    creditsNode.transform.Find("UP").gameObject.SetActive(true);
                    GameObject labelNum = creditsNode.transform.Find("Number").gameObject;
                    labelNum.SetActive(true);
                    Client.UIProxy.SetLabelText(labelNum, creditsDelta.ToString());
                }
                else
                {
                    creditsNode.transform.Find("Down").gameObject.SetActive(true);
                    GameObject labelNum = creditsNode.transform.Find("Number02").gameObject;
                    labelNum.SetActive(true);
                    Client.UIProxy.SetLabelText(labelNum, creditsDelta.ToString());
                }
            }
            else if (mapCfg.MapType == EMapType.EMT_ZHENGBA || mapCfg.MapType == EMapType.EMT_REAL_ZHENGBA)
            {
                // Zhengba maps show the Over title in place of Win or Fail, hide the currency grid
                // and print the total damage from the arena scene controller.
                transform.Find("Map_Name/Over").gameObject.SetActive(true);
                transform.Find("Map_Name/Win").gameObject.SetActive(false);
                transform.Find("Map_Name/Fail").gameObject.SetActive(false);

                gridNode.SetActive(false);

                ShowDropItem(itemGrid, dropInfo);

                GameCore.CArenaSceneController sceneCtrl = core.Scene.SceneController as GameCore.CArenaSceneController;
                GameObject labelNode = lootItem.transform.Find("QXZB").gameObject;
                labelNode.SetActive(true);
                GameObject label = labelNode.transform.Find("Number").gameObject;
                Client.UIProxy.SetLabelText(label, sceneCtrl.AllDamage.ToString());
            }
            else if (mapCfg.MapType == EMapType.EMT_ONLINE_CAMPAIGN || mapCfg.MapType == EMapType.EMT_DEFEND_KAIFENG)
            {
                // Online campaign and defend maps show the guild contribution as currency item 107
                // next to the gold slot.
                uint guildContribution = Player.Instance.GetGuardProcessor().GetChallengedGuildContribution();
                SetCurrencyItem(currencyObj, 107, guildContribution);
                Client.UIProxy.GridRepositionNow(gridNode);
            }
            else if (mapCfg.MapType == EMapType.PVE_GRABTREASURE)
            {
                transform.Find("Map_Name/Over").gameObject.SetActive(true);
                transform.Find("Map_Name/Win").gameObject.SetActive(false);
                transform.Find("Map_Name/Fail").gameObject.SetActive(false);

                ShowDropItem(itemGrid, dropInfo);
            }
            else
            {
                ShowDropItem(itemGrid, dropInfo);
            }

            // Back becomes Exit only now, after the whole reveal has run.
            m_defaultBackHandler = this.Exit;
        }

        /// <summary>
        /// Shows the soul progress popup for GiftHeroId. It returns early when it is disabled, when
        /// the map is not a difficulty-1 campaign, when the hero is already owned, or when more
        /// souls are held than its star level needs.
        /// </summary>
        private void ShowGiftUI(MapCfg mapCfg)
        {
            if (!AllowShowGiftUI)
            {
                return;
            }
            if (mapCfg.MapType != EMapType.EMT_CAMPAIGN
                || mapCfg.m_wDifficulty != 1)
            {
                return;
            }
            if (CSingletonCore.Instance().Core.Account.GetRawSingleHero(GiftHeroId) != null)
            { 
                //  已经获得该英雄
                return;
            }

            RoleItem template = CoreProxy.GetGameCore().GetRoleItem(GiftHeroId);
            int needSoul = (int)Player.Instance.GetHeroDevelop().GetNeedSoulNumber(template.StarLevel);
            int haveSoul = (int)Player.Instance.GetHeroDevelop().GetHeroFragmentCount(GiftHeroId);

            // Equal counts still show the popup, with a full bar. For example, 30 of 80 souls
            // fills 0.375 of the bar.
            if (haveSoul > needSoul)
            {
                return;
            }

            GameObject uiGift = Client.UIProxy.AttachtUI("UI/Widget/UI_Herogift");
            GameObject number01 = uiGift.transform.Find("Herogift/Number/01").gameObject;
            GameObject spFill = uiGift.transform.Find("Herogift/pr/pr_f").gameObject;
            GameObject bnGift = uiGift.transform.Find("Black_bg").gameObject;

            // The popup takes over back handling until it is closed by back or its background.
            m_curBackHandler = delegate(GameObject obj)
            {
                m_curBackHandler = null;
                Destroy(uiGift);
            };
            Client.UIProxy.RegisterClickEvent(bnGift, m_curBackHandler);
           
            Client.UIProxy.SetLabelText(number01, haveSoul.ToString());
            Client.UIProxy.SetFillAmount(spFill, (float)haveSoul / needSoul);
        }

        // 显示战斗获得道具
        private void ShowDropItem(GameObject itemGrid, BattleDropInfo dropInfo)
        {
            // Shared drop list filler. Slot 0 is the existing template child, each further item is
            // a clone with the template's scale, and SetItemInfo fills each slot through Lua. An
            // empty list leaves the template untouched.
            GameObject itemTemplate = itemGrid.transform.GetChild(0).gameObject;

            List<ItemChangeInfo> items = dropInfo.m_oItems;
            for (int i = 0; i < items.Count; i++)
            {
                GameObject itemObj = null;
                if (i == 0)
                {
                    itemObj = itemTemplate;
                }
                else
                {
                    itemObj = Instantiate(itemTemplate) as GameObject;
                    itemObj.transform.parent = itemGrid.transform.transform;
                    itemObj.transform.localPosition = Vector3.zero;
                    itemObj.transform.localScale = itemTemplate.transform.localScale;
                }
                ItemChangeInfo item = items[i];
                SetItemInfo(itemObj, item.m_dwItemID, item.m_wItemDelta);
            }
            Client.UIProxy.GridRepositionNow(itemGrid);
        }

        // 显示货币
        private void SetCurrencyItem(GameObject uiItem, uint itemID, uint count)
        {
            // Activates the slot, uses the item's icon with "Item_" swapped for "Coin_", and
            // prints the count.
            uiItem.SetActive(true);
            ItemConf itemCfg = Player.Instance.GetItemMgr().GetItem(itemID);
            string str_icon = IconTable.Instance.GetIcon((int)itemCfg.m_dwIconID).Name;
            str_icon = str_icon.Replace("Item_", "Coin_");
            Client.UIProxy.SetTexture(uiItem.transform.Find("Icon").gameObject, str_icon);
            Client.UIProxy.SetLabelText(uiItem.transform.Find("number_have").gameObject, count.ToString());
        }

        /// <summary>
        /// Leaves the scene. It clears both back handlers so later back presses fall through,
        /// unregisters UpdateExp only when IsSuccessed, requests the scene change and drops the
        /// stored 2v2 damage rows.
        /// </summary>
        private void Exit(GameObject obj)
        {
            m_curBackHandler = null;
            m_defaultBackHandler = null;
            if (IsSuccessed)
            {
                GameCore.CSingletonCore.Instance().Core.RemoveRpcHandlerDelegate((uint)ENetRPC.Ntf_Attrib, UpdateExp);
            }
            CoreProxy.RequestLeaveScene(PVEState.Instance.LeaveSceneCallback);

            //清除数据
            CoreProxy.GetGameCore().PK2V2Processor.DamageDatas = null;
        }

        /// <summary>
        /// Sends the Lua menu to HomeUI before leaving. m_luaGotoMenu is assigned in the failure
        /// branch, in Show2V2Result, or when the next-battle feature is open.
        /// </summary>
        private void ToMain(GameObject obj)
        {
            m_luaGotoMenu.Call("HomeUI");
            Exit(null);
        }

        private void ToNext(GameObject obj)
        {
            Exit(null);
        }

        /// <summary>
        /// Passes the first team hero to the Lua menu, or the fixed id 7 when the team list is
        /// empty, then leaves the scene through Exit.
        /// </summary>
        private void GotoMenu(string menu)
        {
            uint heroID = (m_roleIds.Count > 0) ? m_roleIds[0] : 7;
            m_luaGotoMenu.Call(menu, heroID);
            Exit(null);
        }

        /// <summary>
        /// Opens HeroRaise when the hero level-up feature is open, and otherwise shows the
        /// feature's hint tip without leaving.
        /// </summary>
        private void GotoSkill(GameObject obj)
        {
            GameCore.CAccount.FeatureResult result = GameCore.CSingletonCore.Instance().Core.Account.IsFeatureOpened(EOpenFeature.FEATURE_HERO_LEVELUP);
            if (result.isOpened == true)
            {
                GotoMenu("HeroRaise");
            }
            else
            {
                Client.UIProxy.ShowTip(result.hintTip);
            }
        }

        /// <summary>
        /// Same feature check and target as GotoSkill.
        /// </summary>
        private void GotoWuxue(GameObject obj)
        {
            GameCore.CAccount.FeatureResult result = GameCore.CSingletonCore.Instance().Core.Account.IsFeatureOpened(EOpenFeature.FEATURE_HERO_LEVELUP);
            if (result.isOpened == true)
            {
                GotoMenu("HeroRaise");
            }
            else
            {
                Client.UIProxy.ShowTip(result.hintTip);
            }
        }

        /// <summary>
        /// Same feature check and target as GotoSkill.
        /// </summary>
        private void GotoEquip(GameObject obj)
        {
            GameCore.CAccount.FeatureResult result = GameCore.CSingletonCore.Instance().Core.Account.IsFeatureOpened(EOpenFeature.FEATURE_HERO_LEVELUP);
            if (result.isOpened == true)
            {
                GotoMenu("HeroRaise");
            }
            else
            {
                Client.UIProxy.ShowTip(result.hintTip);
            }
        }

        /// <summary>
        /// Forwards to the Lua item renderer with the trailing flag set to true. It does nothing
        /// while gSetItemInfo has not been looked up, as on the failure and 2v2 screens.
        /// </summary>
        private void SetItemInfo(GameObject attach, uint itemId, ushort count)
        {
            if (m_luaSetItemInfo != null)
            {
                m_luaSetItemInfo.Call(attach, itemId, count, true);
            }
        }

        /// <summary>
        /// Forwards to the Lua gSetHeroInfo2 callback with three false flags. It does nothing while
        /// that function has not been looked up.
        /// </summary>
        private void SetHeroInfo(GameObject attach, HeroInfo heroInfo)
        {
            if (m_luaSetHeroInfo != null)
            {
                m_luaSetHeroInfo.Call(attach, heroInfo, false, false, false);
            }
        }

        /// <summary>
        /// Records Pre values for the team, the shen level and each hero, appending them in the
        /// order UpdateExp expects. Each percentage is exp divided by the level's requirement and
        /// capped at 1, so 450 of 600 exp gives 0.75.
        /// </summary>
        private void InitProgressParam(GameCore.CCore core)
        {
            // team level progress
            ProgressParam param = new ProgressParam();
            param.TeamInfo = new TeamLevelUpInfo();
            param.TeamInfo.TeamName = core.Account.GetAccountName();
            param.TeamInfo.PreTili = core.Account.GetTili();
            param.TeamInfo.PreMaxTili = core.Account.GetCurMaxTiLi();
            param.PreLevel = core.Account.GetLevel();
            param.PrePercent = Mathf.Min(1.0f, (float)core.Account.GetExp() / (float)core.Account.GetLevelExp(param.PreLevel));
            m_progressChange.Add(param);

            //shen  level 亲善等级进度条
            param = new ProgressParam();
            param.TeamInfo = null;
            param.PreLevel = core.Account.GetShenLevel();
            param.PrePercent = Mathf.Min(1.0f, (float)core.Account.GetShenExp() / (float)core.Account.GetLevelShenExp(param.PreLevel));
            m_progressChange.Add(param);

            // roles progress
            foreach (uint roleId in m_roleIds)
            {
                param = new ProgressParam();
                param.TeamInfo = null;
                HeroInfo heroInfo = core.Account.GetRawSingleHero(roleId);
                float totalExp = (float)core.Account.GetHeroLevelExp(heroInfo.m_wLevel);
                param.PreLevel = heroInfo.m_wLevel;
                param.PrePercent = Mathf.Min(1.0f, (float)heroInfo.m_dwHeroExp / totalExp);
                m_progressChange.Add(param);
            }
        }

        /// <summary>
        /// Ntf_Attrib handler, also called directly with zeros. It reads the account's current
        /// values into m_progressChange, wires each entry to its labels and bars, opens level-up
        /// popups and starts PlayExpAmiamation. It assumes InitProgressParam has filled entries for
        /// the team, the shen level and every hero.
        /// </summary>
        private void UpdateExp(uint rpcID, object oArg1, object oRes1, object oRes2)
        {

            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
            if (core.Scene == null)
            {
                Logger.LogError("core.Scene is null");
                return;
            }
            MapCfg mapCfg = core.Scene.MapCfg;

            // team level progress
            m_progressChange[0].ExpLabel = transform.Find("Hero_Info/Grid/Team_Title/Team_EXP/number").gameObject;
            // The team bar's "+N" is the map's enter Tili cost plus its finish Tili cost.
            m_progressChange[0].AddExp = (uint)mapCfg.EnterTiLiCost + mapCfg.FinishTiLiCost;

            ushort curTeamLevel = core.Account.GetLevel();
            float curTeamExp = (float)core.Account.GetExp();
            float totalTeamExp = (float)core.Account.GetLevelExp(curTeamLevel);
            m_progressChange[0].ProgressBar = transform.Find("Hero_Info/Grid/Team_Title/Team_EXP/pr_bg").gameObject;
            m_progressChange[0].LevelLabel = transform.Find("Hero_Info/Grid/Team_Title/Team_Level/number").gameObject;
            m_progressChange[0].CurLevel = curTeamLevel;
            m_progressChange[0].CurPercent = Mathf.Min(1.0f, curTeamExp / totalTeamExp);
            m_progressChange[0].CurProgress = m_progressChange[0].PrePercent;

            m_progressChange[0].TeamInfo.CurTili = core.Account.GetTili();
            m_progressChange[0].TeamInfo.CurMaxTili = core.Account.GetCurMaxTiLi();

            //升级特效
            if (m_progressChange[0].CurLevel - m_progressChange[0].PreLevel > 0)
            {
                // The ushort operands are promoted to int, so the difference is signed and only a
                // real team level gain opens the popup.
                ShowTeamLevelUp(m_progressChange[0]);
            }

            //亲善经经验
            uint _shenExpSum = (mapCfg.m_eMapType == EMapType.EMT_SHEN_DIAO_MAP_COPY || mapCfg.m_eCampaignMissionType == ECampaignMissionType.ECMT_BOSS) ? mapCfg.m_dwShenExp + mapCfg.m_dwEnterTiLiCost + mapCfg.m_dwFinishTiLiCost : mapCfg.m_dwShenExp;
            // The shen row is revealed only when its feature is open and exp was gained. Then
            // every child of the grid is made visible and the grid is laid out again.
            if (core.Account.IsFeatureOpened(EOpenFeature.FEATURE_SHEN_DIAO).isOpened && _shenExpSum > 0)
            {
                GameObject gridShen = transform.Find("Hero_Info/Grid").gameObject;
                Client.UIProxy.SetAllChildrenVisible(gridShen, true);
                Client.UIProxy.GridRepositionNow(gridShen);

                // Pre shen values are rebuilt from the current exp minus the gain. A negative
                // result means the gain crossed a level. For example, 20 current exp and a gain of
                // 50 give -30, so PreLevel drops by one; if that level needs 100, the start exp
                // becomes 70, which is 0.7, and the shen popup opens.
                int preExp = (int)core.Account.GetShenExp() - (int)_shenExpSum;
                if (preExp < 0)
                {
                    m_progressChange[1].PreLevel = (ushort)(core.Account.GetShenLevel() - 1);
                    preExp = (int)core.Account.GetLevelShenExp(m_progressChange[1].PreLevel) + preExp;
                    ShowShenLevelUp();
                }
                // This overwrites the PrePercent that InitProgressParam recorded, so the bar
                // starts from the rebuilt value.
                m_progressChange[1].PrePercent = Mathf.Min(1.0f, (float)preExp / core.Account.GetLevelShenExp(m_progressChange[1].PreLevel));
            }
            m_progressChange[1].ExpLabel = transform.Find("Hero_Info/Grid/Team_Title2/Team_EXP/number").gameObject;
            m_progressChange[1].AddExp = _shenExpSum;

            // shen level progress
            ushort curShenLevel = core.Account.GetShenLevel();
            float curShenExp = (float)core.Account.GetShenExp();
            float totalShenExp = (float)core.Account.GetLevelShenExp(curShenLevel);
            m_progressChange[1].ProgressBar = transform.Find("Hero_Info/Grid/Team_Title2/Team_EXP/pr_bg").gameObject;
            m_progressChange[1].LevelLabel = transform.Find("Hero_Info/Grid/Team_Title2/Team_Level/number").gameObject;
            m_progressChange[1].CurLevel = curShenLevel;
            m_progressChange[1].CurPercent = Mathf.Min(1.0f, curShenExp / totalShenExp);
            m_progressChange[1].CurProgress = m_progressChange[1].PrePercent;

            // The shen level label starts at the old level so the animation can step it up.
            Client.UIProxy.SetLabelText(m_progressChange[1].LevelLabel, m_progressChange[1].PreLevel.ToString());

            // role progress
            GameObject heroGrid = transform.Find("Hero_Info/Hero_Grid").gameObject;
            // Hero entries start at index 2. A team larger than the grid logs an error and stops
            // filling.
            for (int i = 0; i < m_roleIds.Count; i++)
            {
                if (i >= heroGrid.transform.childCount)
                {
                    Logger.LogError("heros out of range 0, i = {0}, count = {1}", i, heroGrid.transform.childCount);
                    break;
                }
                GameObject heroObj = heroGrid.transform.GetChild(i).gameObject;

                HeroInfo heroInfo = core.Account.GetRawSingleHero(m_roleIds[i]);
                // Each hero entry gets its level-up effect, exp label and bar, and the same map
                // HeroExp as its "+N".
                m_progressChange[i + 2].FxLevelUp = heroObj.transform.Find("FxLevelUp").gameObject;
                m_progressChange[i + 2].ExpLabel = heroObj.transform.Find("EXP/number").gameObject;
                m_progressChange[i + 2].AddExp = (uint)mapCfg.HeroExp;

                float totalExp = (float)core.Account.GetHeroLevelExp(heroInfo.m_wLevel);
                GameObject progressBar = heroObj.transform.Find("EXP/pr_bg").gameObject;
                m_progressChange[i + 2].ProgressBar = progressBar;
                // This path expects a Hero_Head(Clone) child under Hero_Head, so the hero's head
                // has to be attached before this runs.
                m_progressChange[i + 2].LevelLabel = heroObj.transform.Find("Hero_Head/Hero_Head(Clone)/Lv/Number").gameObject;
                m_progressChange[i + 2].CurLevel = heroInfo.m_wLevel;
                m_progressChange[i + 2].CurPercent = Mathf.Min(1.0f, (float)heroInfo.m_dwHeroExp / totalExp);
                m_progressChange[i + 2].CurProgress = m_progressChange[i + 2].PrePercent;
            }

            // Destroys unused slots from the last child down to the team size; a team of 2
            // destroys children 3 and 2. Unity defers Destroy to the end of the frame, so
            // childCount does not shrink inside this loop.
            for (int i = 3; i >= m_roleIds.Count; i--)
            {
                if (i >= heroGrid.transform.childCount)
                {
                    Logger.LogError("heros out of range 1, i = {0}, count = {1}", i, heroGrid.transform.childCount);
                    break;
                }
                GameObject heroObj = heroGrid.transform.GetChild(i).gameObject;
                Destroy(heroObj);
            }
            Client.UIProxy.GridRepositionNow(heroGrid);

            StartCoroutine(PlayExpAmiamation());
        }

        /// <summary>
        /// Waits until the hero info animation has started, plus its length, then animates every
        /// bar for Duration seconds and finally shows the exit button. If the animation already
        /// began, it starts at once.
        /// </summary>
        private IEnumerator PlayExpAmiamation()
        {
            // wait animation end
            if (!m_headAniBegin)
            {
                while (!m_headAniBegin) yield return null;
                yield return new WaitForSeconds(m_headAniLength);
            }
            float cur = 0.0f;
            float percent = 0.0f;
            do
            {
                cur += Time.deltaTime;
                // Time is accumulated per frame, so the last frame clamps percent to 1 and every
                // bar lands on its final value.
                percent = Mathf.Min(1.0f, cur / Duration);

                foreach (ProgressParam param in m_progressChange)
                {
                    // Entries with no change are drawn at their final value and level each frame,
                    // and their "+N" label is not touched.
                    if (param.CurLevel == param.PreLevel
                        && param.CurPercent == param.PrePercent)
                    {
                        Client.UIProxy.SetProgressValue(param.ProgressBar, param.CurPercent);
                        Client.UIProxy.SetLabelText(param.LevelLabel, param.CurLevel.ToString());
                        continue;
                    }
                    // The "+N" label counts up linearly; AddExp 30 at half time shows +15.
                    int expAdd = (int)(param.AddExp * percent);
                    Client.UIProxy.SetLabelText(param.ExpLabel, string.Format("+{0}", expAdd.ToString()));

                    // total is the distance in bars, one bar per level. Pre 0.6 at level 5 and Cur
                    // 0.3 at level 6 give 0.7. At half time the value is 0.95, and at the end it
                    // is 1.3, which wraps once to 0.3 with one level gained.
                    float total = param.CurPercent + param.CurLevel - param.PreLevel - param.PrePercent;
                    float value = total * percent + param.PrePercent;
                    int levelUpCount = 0;
                    // A value of exactly 1 wraps only when the final fraction is below 1, so a bar
                    // that ends full stays full instead of dropping to 0.
                    while (value > 1.0f || (value == 1.0f && param.CurPercent < 1.0f))
                    {
                        value -= 1.0f;
                        levelUpCount++;
                        // The effect is restarted by switching it off and on. This only happens
                        // for entries without TeamInfo that own an effect, which means the hero
                        // entries.
                        if (param.TeamInfo == null && param.FxLevelUp != null)
                        {
                            param.FxLevelUp.SetActive(false);
                            param.FxLevelUp.SetActive(true);
                        }
                    }

                    Client.UIProxy.SetProgressValue(param.ProgressBar, value);

                    // The level label changes only when the bar went back or stayed put since the
                    // last frame, as after a wrap. Going from 0.95 to 0.3 switches the label to
                    // PreLevel + 1.
                    if (value <= param.CurProgress)
                    {
                        Client.UIProxy.SetLabelText(param.LevelLabel, (param.PreLevel + levelUpCount).ToString());
                    }
                    // The value stored here is compared against on the next frame to detect the
                    // next wrap.
                    param.CurProgress = value;
                }
                yield return null;
            } while (cur < Duration);

            // Shows the exit button once the bars have finished.
            m_btnExit.SetActive(true);
        }

        /// <summary>
        /// Damage of the hero this row used in the given turn. The turn's hero id from m_oHeroSort
        /// is the key into m_oHeroDamages. Null rows, and turns past either list, give 0.
        /// </summary>
        private uint GetArrayDamage(DamageData data, int turn)
        {
            if (data != null)
            {
                if (turn < data.m_oHeroDamages.Count && turn < data.m_oHeroSort.Count)
                {
                    return data.m_oHeroDamages[data.m_oHeroSort[turn]];
                }
            }

            return 0;
        }

        /// <summary>
        /// Fills one turn's tab of the damage popup. The first two rows are treated as one team and
        /// the last two as the other. The team numbers and bar are laid out with blue first and red
        /// second.
        /// </summary>
        private void Show2V2StatisticTab(GameObject root, DamageData damageData0, DamageData damageData1, DamageData damageData2, DamageData damageData3, int turn)
        {
            GameObject grid = root.transform.Find("Grid").gameObject;
            //隐藏全部
            Client.UIProxy.SetAllChildrenVisible(grid, false);
            // If any of the four players is missing, every row stays hidden and the team numbers
            // keep whatever they showed before.
            if (damageData0 == null || damageData1 == null || damageData2 == null || damageData3 == null)
            {
                return;
            }

            uint blueTeamDamage = 0;
            uint redTeamDamage = 0;

            // Each team total takes the pair whose team matches. When damageData0 is on the red
            // team, blue takes rows 2 and 3 and red takes rows 0 and 1. Turns past damageData0's
            // damage list leave both totals at 0.
            if (turn < damageData0.m_oHeroDamages.Count)
            {
                blueTeamDamage = damageData0.m_dwTeamID == blueTeamId ? GetArrayDamage(damageData0, turn) + GetArrayDamage(damageData1, turn) : GetArrayDamage(damageData2, turn) + GetArrayDamage(damageData3, turn);
                redTeamDamage = damageData0.m_dwTeamID == redTeamId ? GetArrayDamage(damageData0, turn) + GetArrayDamage(damageData1, turn) : GetArrayDamage(damageData2, turn) + GetArrayDamage(damageData3, turn);
            }

            GameObject number01 = root.transform.Find("Info/number/Number01").gameObject;
            GameObject number02 = root.transform.Find("Info/number/Number02").gameObject;

            Client.UIProxy.SetLabelText(number01, blueTeamDamage.ToString());
            Client.UIProxy.SetLabelText(number02, redTeamDamage.ToString());

            // The bar fill is blue's share, so 300 blue and 100 red give 0.75. A zero total gives
            // 0 and hides the Info block.
            float value = (blueTeamDamage + redTeamDamage == 0) ? 0 : (float)blueTeamDamage / ((float)blueTeamDamage + (float)redTeamDamage);
            Client.UIProxy.SetProgressValue(root.transform.Find("Info/pr/pr_bg").gameObject, value);

            if ((blueTeamDamage + redTeamDamage == 0))
            {
                root.transform.Find("Info").gameObject.SetActive(false);
            }
            else
            {
                root.transform.Find("Info").gameObject.SetActive(true);
            }

            
            

            //不满足条件都是平局
            if (turn < damageData0.m_oWinTeamSort.Count)
            {
                // The winning side gets the Win texture. Any team id other than blue is shown as a
                // red win.
                uint teamID = damageData0.m_oWinTeamSort[turn];
                if (teamID == blueTeamId)
                {
                    Client.UIProxy.SetTexture(root.transform.Find("Info/Win01").gameObject, "Win");
                    Client.UIProxy.SetTexture(root.transform.Find("Info/Win02").gameObject, "Lose");
                }
                else
                {
                    Client.UIProxy.SetTexture(root.transform.Find("Info/Win01").gameObject, "Lose");
                    Client.UIProxy.SetTexture(root.transform.Find("Info/Win02").gameObject, "Win");
                }
            }


            // Rows are filled for every damage row, not just the four arguments, so the popup grid
            // needs at least as many children as DamageDatas has entries.
            for (int i = 0; i < CoreProxy.GetGameCore().PK2V2Processor.DamageDatas.Count; i++)
            {
                DamageData data = CoreProxy.GetGameCore().PK2V2Processor.DamageDatas[i];
                // Each row's hero is looked up by turn, and a row with no hero for that turn stays
                // hidden. Grid rows follow the order of DamageDatas, not the order of the arguments.
                if (turn >= data.m_oHeroSort.Count)
                {
                    continue;
                }
                uint heroID = data.m_oHeroSort[turn];

                uint heroDamage = 0;
                // TryGetValue leaves heroDamage at 0 when the hero has no damage entry.
                data.m_oHeroDamages.TryGetValue(heroID, out heroDamage);

                GameObject go = grid.transform.GetChild(i).gameObject;
                go.SetActive(true);

                GameObject goHead = null;
                // The head widget is attached once and found again by its clone name on later tab
                // switches, so switching tabs does not stack heads.
                Transform trHead = go.transform.Find("Hero_head/Hero_Head2(Clone)");
                if (trHead == null)
                {
                    goHead = Client.UIProxy.AttachtUI("UI/Widget/Hero_Head2", go.transform.Find("Hero_head").gameObject);
                }
                else
                {
                    goHead = trHead.gameObject;
                }

                // The hero's icon comes from its role item, replaced by the fashion icon when both
                // an awake entry and its fashion entry exist.
                RoleItem roleItemInfo = CoreProxy.GetGameCore().GetRoleItem(heroID);

                int icon = (int)roleItemInfo.IconID;
                HeroAwakeCfg cfgHeroAwake = CoreProxy.GetGameCore().TableMgr.HeroAwakeTable.GetHeroAwakeCfg(heroID);
                if (cfgHeroAwake != null)
                {
                    FashionCfg cfgFashion = CoreProxy.GetGameCore().TableMgr.FashionTable.GetFashionCfg(cfgHeroAwake.m_dwFashionID);
                    if (cfgFashion != null)
                    {
                        icon = (int)cfgFashion.m_dwIconID;
                    }
                }

                BRAVANIA.Data.IconItem iconInfo = BRAVANIA.Data.IconTable.Instance.GetIcon((int)icon);
                if (iconInfo != null)
                {
                    Client.UIProxy.SetTexture(goHead, iconInfo.Name);
                }
                Client.UIProxy.SetLabelText(go.transform.Find("Name/text").gameObject, data.m_strName);


                // Each hero's share is taken of its own team's total; 120 damage in a team total
                // of 300 prints 40.00%.
                uint totalDamage = data.m_dwTeamID == blueTeamId ? blueTeamDamage : redTeamDamage;

                float heroPercent = totalDamage == 0 ? 0 : (float)heroDamage / (float)totalDamage;
                Client.UIProxy.SetLabelText(go.transform.Find("Info/number/Number01").gameObject, string.Format("{0:F2}%", heroPercent * 100.0f));
                Client.UIProxy.SetLabelText(go.transform.Find("Info/number/Number02").gameObject, heroDamage.ToString());

                Client.UIProxy.SetProgressValue(go.transform.Find("Info/pr/pr_bg").gameObject, heroPercent);

                // Blue-team bars get a light blue fill, the others a red one.
                Color color = new Color(96f / 255f, 189 / 255f, 1f);
                color = data.m_dwTeamID == blueTeamId ? new Color(96f / 255f, 189 / 255f, 1f) : new Color(1f, 96 / 255f, 96 / 255f);

                Client.UIProxy.SetSpriteColor(go.transform.Find("Info/pr/pr_f").gameObject, color);


            }
        }

        /// <summary>
        /// Closes a popup by destroying the clicked object's parent, so close targets have to be
        /// direct children of the popup root.
        /// </summary>
        private void CloseStatisticUI(GameObject obj)
        {
            GameObject view = obj.transform.parent.gameObject;
            Destroy(view);
        }

        /// <summary>
        /// Splits the damage rows into me, teammate and two enemies, then opens the popup with
        /// three turn tabs and starts on turn 0. m_2V2TeamID from Show2V2Result decides which rows
        /// count as my team.
        /// </summary>
        private void Show2V2Statistic(GameObject sender)
        {


            List<DamageData> listDamageData = CoreProxy.GetGameCore().PK2V2Processor.DamageDatas;

            if (listDamageData == null)
            {
                UnityEngine.Debug.LogError("PK2V2DamageDatas is nil");
                return;
            }

            DamageData myDamage = null;
            DamageData friendDamage = null;
            DamageData enemyDamage1 = null;
            DamageData enemyDamage2 = null;

            ulong accountID = GameCore.CSingletonCore.Instance().Core.Account.GetAccountID();

            for (int i = 0; i < listDamageData.Count; i++)
            {

                DamageData damageData = listDamageData[i];
                if (damageData.m_dwTeamID == m_2V2TeamID)
                {
                    if (damageData.m_qwAccountID == accountID)
                    {
                        myDamage = damageData;
                    }
                    else
                    {
                        // With more than one other player on my team, the last one in list order
                        // ends up as friendDamage.
                        friendDamage = damageData;
                    }
                }
                else
                {
                    //敌方第一个对手
                    if (enemyDamage1 == null)
                    {
                        enemyDamage1 = damageData;
                    }
                    else
                    {
                        enemyDamage2 = damageData;
                    }
                }
            }

            GameObject root = Client.UIProxy.AttachtUI("UI/PK2/UI_PK2_Hurt");

            GameObject goBG = root.transform.Find("black_bg").gameObject;
            GameObject goClose = root.transform.Find("Close_bn").gameObject;

            Client.UIProxy.RegisterClickEvent(goBG, CloseStatisticUI);
            Client.UIProxy.RegisterClickEvent(goClose, CloseStatisticUI);

            GameObject goTabs = root.transform.Find("Tabs").gameObject;
            goTabs.SetActive(true);

            GameObject btn0 = goTabs.transform.Find("Rankinglist_bn01").gameObject;
            GameObject btn1 = goTabs.transform.Find("Rankinglist_bn02").gameObject;
            GameObject btn2 = goTabs.transform.Find("Rankinglist_bn03").gameObject;

            // The tab lambdas capture the popup root and the four rows found here. The grid rows
            // inside each tab still read DamageDatas when the tab is clicked.
            Client.UIProxy.RegisterClickEvent(btn0, (obj) => Show2V2StatisticTab(root, myDamage, friendDamage, enemyDamage1, enemyDamage2, 0));
            Client.UIProxy.RegisterClickEvent(btn1, (obj) => Show2V2StatisticTab(root, myDamage, friendDamage, enemyDamage1, enemyDamage2, 1));
            Client.UIProxy.RegisterClickEvent(btn2, (obj) => Show2V2StatisticTab(root, myDamage, friendDamage, enemyDamage1, enemyDamage2, 2));

            Show2V2StatisticTab(root, myDamage, friendDamage, enemyDamage1, enemyDamage2, 0);

        }

        /// <summary>
        /// Damage ranking popup for PvE. It picks the unit list by map type, sums the DPS of the
        /// listed units present in the scene's damage table, and fills up to four rows with head,
        /// name, share and value.
        /// </summary>
        private void ShowStatistic(GameObject obj)
        {
            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
            Dictionary<uint, DPSUnitInfo> damageData = core.Scene.GetTotalDamage();
            List<GameCore.CUnit> units;
            if (core.Scene.MapCfg.m_eMapType == EMapType.EMT_ONLINE_CAMPAIGN || core.Scene.MapCfg.m_eMapType == EMapType.EMT_SHEN_DIAO_MAP_COPY)
            {
                units = core.Account.TeamHeros;
                // On online campaign and SHEN_DIAO copy maps with fewer than four own heroes but
                // four damage entries, a new list is built that adds the other units from the
                // factory. TeamHeros itself is left unchanged.
                if (units.Count < 4 && damageData.Count == 4)
                {
                    units = new List<CUnit>();
                    units.AddRange(core.Account.TeamHeros);
                    foreach (var pair in damageData)
                    {
                        var temp = core.UnitFactory.GetUnit(pair.Key);
                        if (temp != null && !units.Contains(temp))
                        {
                            units.Add(temp);
                        }
                    }
                }
            }
            else if (core.Scene.MapCfg.m_eMapType == EMapType.EMT_BATTLE_FIELD)
            {
                units = PVEState.Instance.Pk3v3Team1;
            }
            else
            {
                units = core.Account.BattleHeros;
            }

            // Only units that appear in the damage table count toward the total, so the shares are
            // relative to the units that are shown.
            uint totalDamage = 0;
            for (int i = 0; i < units.Count; i++)
            {
                DPSUnitInfo damageInfo = null;
                if (damageData.TryGetValue(units[i].UnitID, out damageInfo))
                {
                    totalDamage += damageInfo.m_dwDPS;
                }
            }
            GameObject uiDamage = Client.UIProxy.AttachtUI("UI/Battle/UI_Loot_DamageStatistics");

            GameObject goBG = uiDamage.transform.Find("black_bg").gameObject;
            GameObject bnClose = uiDamage.transform.Find("Close_bn").gameObject;

            Client.UIProxy.RegisterClickEvent(goBG, CloseStatisticUI);
            Client.UIProxy.RegisterClickEvent(bnClose, CloseStatisticUI);

            GameObject grid = uiDamage.transform.Find("Grid").gameObject;

            // Rows past the unit count, or for units without a damage entry, are hidden. A unit
            // with 250 of 1000 total prints 25.00% and fills a quarter of its bar.
            for (int i = 0; i < 4; i++)
            {
                DPSUnitInfo info = null;
                GameObject rankItem = grid.transform.GetChild(i).gameObject;

                if (i < units.Count)
                {
                    GameCore.CUnit unit = units[i];

                    if (damageData.TryGetValue(unit.UnitID, out info))
                    {
                        HeroInfo heroInfo = unit.HeroInfo;

                        GameObject heroHead = rankItem.transform.Find("Hero_head").gameObject;
                        SetHeroInfo(heroHead, heroInfo);
                        RoleItem roleItemInfo = CoreProxy.GetGameCore().GetRoleItem(heroInfo.m_dwTemplateID);
                        GameObject name = rankItem.transform.Find("Name/text").gameObject;
                        // Multiplayer maps show the player's account name; all others show the
                        // hero template name.
                        if (core.Scene.MapCfg.m_eMapType == EMapType.EMT_ONLINE_CAMPAIGN || core.Scene.MapCfg.m_eMapType == EMapType.EMT_SHEN_DIAO_MAP_COPY)
                        {
                            Client.UIProxy.SetLabelText(name, unit.AccountName);
                        }
                        else
                        {
                            Client.UIProxy.SetLabelText(name, roleItemInfo.Name);
                        }

                        GameObject attackPercent = rankItem.transform.Find("Info/number/Number01").gameObject;
                        GameObject attackValue = rankItem.transform.Find("Info/number/Number02").gameObject;
                        double percent = totalDamage == 0 ? 0.0 : (double)info.m_dwDPS / (double)totalDamage;

                        Client.UIProxy.SetLabelText(attackPercent, string.Format("{0:F2}%", percent * 100.0));
                        Client.UIProxy.SetLabelText(attackValue, info.m_dwDPS.ToString());

                        GameObject progressBar = rankItem.transform.Find("Info/pr/pr_bg").gameObject;
                        Client.UIProxy.SetProgressValue(progressBar, (float)percent);

                        continue;
                    }
                }
                rankItem.SetActive(false);
            }
        }

        /// <summary>
        /// Leaves the scene like Exit, but without clearing back handlers or 2v2 data. It then
        /// calls Lua gRestartMission with MissionInfo and the current difficulty.
        /// </summary>
        private void RestartMission(GameObject obj)
        {
            if (IsSuccessed)
            {
                GameCore.CSingletonCore.Instance().Core.RemoveRpcHandlerDelegate((uint)ENetRPC.Ntf_Attrib, UpdateExp);
            }
            CoreProxy.RequestLeaveScene(PVEState.Instance.LeaveSceneCallback);

            if (m_luaRestartMission == null)
            {
                m_luaRestartMission = LuaScriptMgr.Instance.GetLuaFunction("gRestartMission");
            }

            uint missionDiff = PVEState.Instance.CurrentMapCfg.m_wDifficulty;
            m_luaRestartMission.Call("MissionInfo", missionDiff);
        }

        /// <summary>
        /// Same leave-scene step, after which gGoToNextMission receives MissionInfo and the current
        /// difficulty.
        /// </summary>
        private void StartNextMission(GameObject obj)
        {
            if (IsSuccessed)
            {
                GameCore.CSingletonCore.Instance().Core.RemoveRpcHandlerDelegate((uint)ENetRPC.Ntf_Attrib, UpdateExp);
            }
            CoreProxy.RequestLeaveScene(PVEState.Instance.LeaveSceneCallback);
            if (m_luaNextMission == null)
            {
                m_luaNextMission = LuaScriptMgr.Instance.GetLuaFunction("gGoToNextMission");
            }

            uint missionDiff = PVEState.Instance.CurrentMapCfg.m_wDifficulty;
            m_luaNextMission.Call("MissionInfo", missionDiff);
        }

        /// <summary>
        /// Lazily resolves gShowTeamLevelUpUI. param has to be the team entry, because this reads
        /// TeamInfo.
        /// </summary>
        private void ShowTeamLevelUp(ProgressParam param)
        {
            if (m_luaShowTeamLevelUp == null)
            {
                m_luaShowTeamLevelUp = LuaScriptMgr.Instance.GetLuaFunction("gShowTeamLevelUpUI");
            }
            m_luaShowTeamLevelUp.Call(param.TeamInfo.TeamName, param.PreLevel, param.CurLevel, param.TeamInfo.PreTili, param.TeamInfo.CurTili, param.TeamInfo.PreMaxTili, param.TeamInfo.CurMaxTili);
        }

        /// <summary>
        /// Lazily resolves gShowShenLevelUpUI and calls it without arguments.
        /// </summary>
        private void ShowShenLevelUp()
        {
            if (m_luaShowShenLevelUp == null)
            {
                m_luaShowShenLevelUp = LuaScriptMgr.Instance.GetLuaFunction("gShowShenLevelUpUI");
            }
            m_luaShowShenLevelUp.Call();
        }
    }
}
