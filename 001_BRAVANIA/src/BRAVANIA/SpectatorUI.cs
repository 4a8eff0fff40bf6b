/*
 * Runs a spectator overlay for a watched battle. Awake attaches the UI_JYZ prefab and wires its
 * widgets according to which of two modes PVEState reports, IsJYZ or IsChampion. Eight head slots
 * (0-3 blue, 4-7 red) are filled from the scene's queue team info in Start and kept current by
 * protocol handlers and a repeating UpdateHead. The selected slot m_selected drives the indicator,
 * CurrentUnit and which account receives flowers or planes. In IsJYZ mode, each refresh redraws
 * support bars, the flower count, box progress and a top-four support ranking from the elite
 * watching manager's state. A chat panel keeps the newest MaxMessageCount messages of one channel,
 * and an optional ReplayKit button records with an elapsed-time label; OnDestroy removes handlers
 * under the same mode checks, so the mode must not change while the object lives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameCore;
using core.unit;
using BRAVANIA.UI;

namespace BRAVANIA
{
    /// <summary>
    /// Awake sets the static Instance and OnDestroy clears it, so outside code can reach this
    /// overlay through Instance only while it exists.
    /// </summary>
    public class SpectatorUI : MonoBehaviour
    {
        private const string uiPath = "UI/Battle/UI_JYZ";
        public static SpectatorUI Instance;

        /// <summary>
        /// Defaults to 100 but Awake overwrites it with the first key of the global config's
        /// m_oEliteBuyFlightCost. StrPlaneCost is kept in step for the dialog's cost label; both
        /// are static, so the value carries over to later instances.
        /// </summary>
        public static uint PlaneCost = 100;
        public static string StrPlaneCost = "100";
        /// <summary>
        /// Divisor for the box progress bar: two boxes received gives 2 / 4 = 0.5 fill. It also
        /// matches the four entries of m_uiBox.
        /// </summary>
        public static int MaxBoxCount = 4;
        /// <summary>
        /// Caps the chat rows kept on screen; InitMessages, OnMessageReceived and AddMessage all
        /// read it.
        /// </summary>
        public static int MaxMessageCount = 20;
        /// <summary>
        /// Compared with CQueueTeamInfo.m_dwBattleTeamID: the blue id maps to head slots 0-3 and
        /// support panel 0, and any other team id is treated as red (slots 4-7, support panel 1).
        /// </summary>
        public static uint BlueTeamId = 102;
        public static uint RedTeamId = 101;

        private Transform m_root;
        /// <summary>
        /// Index order is relied on throughout: 0-3 come from the left grid (blue) and 4-7 from the
        /// right grid (red). InitHeadInfo, OnQueueTeamInfoChanged and SelectHeroClick all split on
        /// the boundary at 4.
        /// </summary>
        private JYHeadUI[] m_uiHeadList = new JYHeadUI[8];
        private GameObject m_uiIndicator;
        private JYSupport[] m_uiSupportList = new JYSupport[2];
        private JYRank[] m_uiRankList = new JYRank[4];
        private JYBox[] m_uiBox = new JYBox[4];
        /// <summary>
        /// Local position the indicator takes each time UpdateIndicator reparents it under a head
        /// slot's root.
        /// </summary>
        public static Vector3 IndicatorOffset = new Vector3(6, -132, 0);
        /// <summary>
        /// Index into m_uiHeadList of the slot the spectator is following. It is read by
        /// CurrentUnit and by the flower and plane actions at the moment they run.
        /// </summary>
        private int m_selected = 0;

        // For Messaging
        private int messageCount = 0;
        /// <summary>
        /// Height of the voice-row template, used as the row height when scrolling the chat to its
        /// newest rows.
        /// </summary>
        private float messageUIHeight;
        private GameObject m_messageTableUI;
        private GameObject m_messageVoiceUI;
        private GameObject m_messageTextUI;
        private GameObject m_messageScrollUI;
        private EChatChannel channel = EChatChannel.CC_ELITE_IN_BATTLE;
        private GameObject m_uiBoxProgress;

        //Buy Flower And Plane
        private GameObject m_uiGiveFlower;
        private GameObject m_uiFlowerNum;

        private GameObject m_uiGivePlane;

        private GameObject m_uiExit;

        //Msg Box
        private GameObject m_uiMsg;
        private GameObject m_uiMsgOK;
        private GameObject m_uiMsgTitle;
        private GameObject m_uiMsgContent;
        private GameObject m_uiMsgItemCTH;
        private GameObject m_uiMsgItemTH;
        private GameObject m_uiMsgCost;

        //Video
        private GameObject m_btnVideo;
        private GameObject m_videoTips;
        private GameObject m_videoTipsText;
        /// <summary>
        /// Start time is set when recording begins and reset to -1 on stop. The duration starts at
        /// -1 so that the first timer tick, which increments before printing, shows 00:00.
        /// </summary>
        private float m_videoStartTime = -1;
        private int m_videoDuration = -1;

        /// <summary>
        /// Looked up once in Awake. It is called with a head container and a hero's info, and its
        /// first return value is taken as the created hero GameObject with an "HH" child.
        /// </summary>
        private LuaInterface.LuaFunction m_gSetHeroInfo;

        private CCore m_core;
        private EliteWatchingBattleMgr m_EliteWatchingMgr;
		private WatchingChampionMgr m_WatchingChampionMgr;
        private bool m_enableVideo;
        /// <summary>
        /// Last flower count the server reported for this account. While it is zero,
        /// SendFlowerClick shows a tip instead of the dialog.
        /// </summary>
        private uint m_flowerCount = 0;
        /// <summary>
        /// Number of boxes already announced. A tip and box animation happen only when the server's
        /// count rises above this value.
        /// </summary>
        private int m_boxCount = 0;
        /// <summary>
        /// Reused buffer that each refresh clears, refills from the rank info and sorts by
        /// descending value.
        /// </summary>
        private List<KeyValuePair<ulong, uint>> m_supportRank = new List<KeyValuePair<ulong, uint>>();
        private ushort MaxSupportBuffID;
        /// <summary>
        /// -1 means champion heads have not been set up. After InitHeadInfoForChampion it counts
        /// heroes already processed, and UpdateHead stops binding once it reaches 8.
        /// </summary>
        private int m_initHeadCount = -1;
        /// <summary>
        /// Blocks a second exit request while DoExit's two-second window is running.
        /// </summary>
        private bool m_isExiting;
        
        /// <summary>
        /// Order matters here: Instance is set first, the prefab is attached before any Find, and
        /// all eight head slots are built before UpdateIndicator(0), which parents the indicator to
        /// slot 0.
        /// </summary>
        void Awake()
        {
            Instance = this;

            GlobalCfg globalCfg = CoreProxy.GetGlobalCfg();
            // The break takes only the first key the dictionary enumerates. If the dictionary is
            // empty, PlaneCost keeps whatever static value it already had.
            foreach (uint key in globalCfg.m_oEliteBuyFlightCost.Keys)
            {
                PlaneCost = key;
                StrPlaneCost = PlaneCost.ToString();
                break;
            }
            m_gSetHeroInfo = LuaScriptMgr.Instance.GetLuaFunction("gSetHeroInfo2");
            m_core = GameCore.CSingletonCore.Instance().Core;

            m_root = Client.UIProxy.AttachtUI(uiPath).transform;

            // Each grid must have at least four children, because GetChild(i) throws for a missing
            // index. Every slot gets Root, Head, Name and HP bound in the same way.
            Transform head_l = m_root.Find("AP_Head_SL/Head_SL/Grid");
            for (int i = 0; i < 4; ++i)
            {
                Transform child = head_l.GetChild(i);
                JYHeadUI headUI = new JYHeadUI();
                headUI.Root = child.gameObject;
                headUI.Head = child.Find("Hero_Head").gameObject;
                // All eight heads share SelectHeroClick, which finds the clicked slot by comparing
                // the GameObject with each slot's Head.
                Client.UIProxy.RegisterClickEvent(headUI.Head, SelectHeroClick);
                headUI.Name = child.Find("Name").gameObject;
                headUI.HP = child.Find("HP/pr_bg").gameObject;
                m_uiHeadList[i] = headUI;
            }

            Transform head_r = m_root.Find("AP_Head_SR/Head_SR/Grid");
            for (int i = 0; i < 4; ++i)
            {
                Transform child = head_r.GetChild(i);
                JYHeadUI headUI = new JYHeadUI();
                headUI.Root = child.gameObject;
                headUI.Head = child.Find("Hero_Head").gameObject;
                Client.UIProxy.RegisterClickEvent(headUI.Head, SelectHeroClick);
                headUI.Name = child.Find("Name").gameObject;
                headUI.HP = child.Find("HP/pr_bg").gameObject;
                // The offset of 4 puts right-grid slots in the red half of the array.
                m_uiHeadList[i + 4] = headUI;
            }

            m_uiIndicator = m_root.Find("Indicator").gameObject;

            if (PVEState.Instance.IsJYZ())
            {
                m_EliteWatchingMgr = m_core.Scene.m_EliteWatchingMgr;
                MaxSupportBuffID = m_EliteWatchingMgr.GetMaxSupportBuffID();
                
                // Both support panels show the same localized tip text; OnBuffBtnPress shows it
                // only while the button is held.
                String buffTip = MultiLang.GetText("JYZBuffTip");
                JYSupport support = new JYSupport();
                support.SupportNum = m_root.Find("Support01/info/SupportNum").gameObject;
                support.NextNum = m_root.Find("Support01/info/NextNum").gameObject;
                support.Progress = m_root.Find("Support01/LV_bn/CD").gameObject;
                support.CDFx = m_root.Find("Support01/LV_bn/FX").gameObject;
                support.BuffTip = m_root.Find("Support01/LV_Tip").gameObject;
                Client.UIProxy.SetLabelText(support.BuffTip, buffTip);
                support.BuffBtn = m_root.Find("Support01/LV_bn").gameObject;
                Client.UIProxy.RegistePressEvent(support.BuffBtn, OnBuffBtnPress);
                m_uiSupportList[0] = support;

                support = new JYSupport();
                support.SupportNum = m_root.Find("Support02/info/SupportNum").gameObject;
                support.NextNum = m_root.Find("Support02/info/NextNum").gameObject;
                support.Progress = m_root.Find("Support02/LV_bn/CD").gameObject;
                support.CDFx = m_root.Find("Support02/LV_bn/FX").gameObject;
                support.BuffTip = m_root.Find("Support02/LV_Tip").gameObject;
                Client.UIProxy.SetLabelText(support.BuffTip, buffTip);
                support.BuffBtn = m_root.Find("Support02/LV_bn").gameObject;
                Client.UIProxy.RegistePressEvent(support.BuffBtn, OnBuffBtnPress);
                m_uiSupportList[1] = support;

                Transform rank = m_root.Find("Ranking/Grid");
                for (int i = 0; i < 4; ++i)
                {
                    Transform child = rank.GetChild(i);
                    JYRank r = new JYRank();
                    r.Name = child.Find("Name").gameObject;
                    r.Number = child.Find("Number").gameObject;
                    m_uiRankList[i] = r;
                }

                Transform boxes = m_root.Find("Box");
                for (int i = 0; i < 4; ++i)
                {
                    m_uiBox[i] = new JYBox();
                    // Each box child is expected to hold its closed visual at index 0 and its open
                    // visual at index 1.
                    m_uiBox[i].Close = boxes.GetChild(i).GetChild(0).gameObject;
                    m_uiBox[i].Open = boxes.GetChild(i).GetChild(1).gameObject;
                }

                m_uiBoxProgress = m_root.Find("Box/Pr_bg/Pr").gameObject;

                // These four handlers exist only in this mode. OnDestroy removes the same set
                // under the same IsJYZ check.
                m_core.AddProtocolHandlerDelegate(1214u, OnUpdateWatchingBattleInfo);
                m_core.AddProtocolHandlerDelegate(1219u, OnEliteBuyFlower);
                m_core.AddProtocolHandlerDelegate(1221u, OnEliteBuyPlane);
                m_core.AddProtocolHandlerDelegate(1223u, OnGetBaoBox);

                // The indicator starts on slot 0, matching m_selected's default.
                UpdateIndicator(0);
            }
            else if(PVEState.Instance.IsChampion())
            {
                m_WatchingChampionMgr = m_core.Scene.m_WatchingChampion;
                // Hides JYZ-only panels. In this mode the support, rank and box arrays stay empty,
                // so code that reads them must only run under IsJYZ.
                m_root.Find("Support01").gameObject.SetActive(false);
                m_root.Find("Support02").gameObject.SetActive(false);
                m_root.Find("Ranking").gameObject.SetActive(false);
                m_root.Find("Box").gameObject.SetActive(false);

                m_core.AddProtocolHandlerDelegate(1391u, OnWatchingChampionInfo);
                m_core.AddProtocolHandlerDelegate(1385u, OnBuyFlower);
                m_core.AddProtocolHandlerDelegate(1387u, OnBuyPlane);

                m_uiIndicator.transform.parent = m_root.Find("ap_indicator");
                m_uiIndicator.transform.localPosition = Vector3.zero;
                m_uiIndicator.transform.localRotation = Quaternion.identity;
                m_uiIndicator.transform.localScale = Vector3.one;

                UpdateIndicator(0);
            }
            
            // Chat is set up in both modes, after the mode-specific widgets.
            InitMessages();
            // UpdateHead first runs after one refresh interval and then repeats at that interval
            // until the object is destroyed.
            InvokeRepeating("UpdateHead", PVEState.UI_Refresh_Interval, PVEState.UI_Refresh_Interval);

            m_uiGiveFlower = m_root.Find("Flower_bn").gameObject;
            m_uiGiveFlower.SetActive(false);
            m_uiFlowerNum = m_root.Find("Flower_bn/Text").gameObject;

            m_uiGivePlane = m_root.Find("Money_bn").gameObject;
            m_uiGivePlane.SetActive(false);

            m_uiExit = m_root.Find("Quit_bn").gameObject;

            Client.UIProxy.RegisterClickEvent(m_uiGiveFlower, SendFlowerClick);
            Client.UIProxy.RegisterClickEvent(m_uiGivePlane, SendPlaneClick);
            Client.UIProxy.RegisterClickEvent(m_uiExit, ExitClick);
            
            m_btnVideo = m_root.Find("Video").gameObject;
            // Recording needs both the pause UI's flag and ReplayKit support. When either is off,
            // the tips stay null and StopVideo does nothing because it checks m_enableVideo.
            m_enableVideo = PvePauseUI.EnableVideo && ReplayKit.IsSupportReplay();
            if (m_enableVideo)
            {
                m_btnVideo.SetActive(true);
                m_videoTips = m_root.Find("Video/Time").gameObject;
                m_videoTipsText = m_root.Find("Video/Time/Number").gameObject;
                Client.UIProxy.RegisterClickEvent(m_btnVideo, VideoClick);
            }
            else
            {
                m_btnVideo.SetActive(false);
                m_videoTips = null;
                m_videoTipsText = null;
            }

            // Chat arrivals are handled in both modes and filtered by channel in
            // OnMessageReceived.
            m_core.MessageDispatcher.AddHandler(core.message.MessageType.ChatMsgComing, OnMessageReceived);
        }

        /// <summary>
        /// Runs after every Awake, when the scene's queue team info is available. It fills the head
        /// slots, then forces one refresh with empty protocol arguments.
        /// </summary>
        void Start()
        {
            if (PVEState.Instance.IsJYZ())
                {
                    InitHeadInfo();
                    // Safe with zeros and nulls because the handler reads only
                    // m_EliteWatchingMgr's state and never its parameters.
                    OnUpdateWatchingBattleInfo(0, null, null);
                }
                else if (PVEState.Instance.IsChampion())
                {
                    InitHeadInfoForChampion();
                    OnWatchingChampionInfo(0, null, null);
                }
        }

        /// <summary>
        /// Stops any recording before removing handlers. The chat handler is removed in both modes.
        /// </summary>
        void OnDestroy()
        {
            Instance = null;
            StopVideo();

            if (PVEState.Instance.IsJYZ())
            {
                // This handler is registered in InitHeadInfo, not Awake, but is removed here
                // together with the Awake ones.
                m_core.RemoveProtocolHandlerDelegate(1331u, OnQueueTeamInfoChanged);
                m_core.RemoveProtocolHandlerDelegate(1214u, OnUpdateWatchingBattleInfo);
                m_core.RemoveProtocolHandlerDelegate(1219u, OnEliteBuyFlower);
                m_core.RemoveProtocolHandlerDelegate(1221u, OnEliteBuyPlane);
                m_core.RemoveProtocolHandlerDelegate(1223u, OnGetBaoBox);
            }
            else if (PVEState.Instance.IsChampion())
            {
                m_core.RemoveProtocolHandlerDelegate(1391u, OnWatchingChampionInfo);
                m_core.RemoveProtocolHandlerDelegate(1385u, OnBuyFlower);
                m_core.RemoveProtocolHandlerDelegate(1387u, OnBuyPlane);
            }

            m_core.MessageDispatcher.RemoveHandler(core.message.MessageType.ChatMsgComing, OnMessageReceived);
        }

        /// <summary>
        /// Redraws every JYZ widget from m_EliteWatchingMgr's current info rather than from the
        /// pushed packet. This is why Start can call it directly to draw the initial state.
        /// </summary>
        void OnUpdateWatchingBattleInfo(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            int indangerSupportCurrent = 0;
            int indangerSupportMax = 0;
            // "indanger" values are for the red team and fill support panel 1; "fangan" values are
            // for blue and fill panel 0.
            uint indangerNextBuffId = m_EliteWatchingMgr.GetCurrentSupportBuffID(RedTeamId, out indangerSupportCurrent, out indangerSupportMax);

            int fanganSupportCurrent = 0;
            int fanganSupportMax = 0;
            uint fanganNextBuffId = m_EliteWatchingMgr.GetCurrentSupportBuffID(BlueTeamId, out fanganSupportCurrent, out fanganSupportMax);

            Client.UIProxy.SetLabelText(m_uiSupportList[0].SupportNum, fanganNextBuffId.ToString());
            // A max of zero means there is no next level: the label shows the localized MAX text,
            // the bar is emptied and division by zero is avoided. With current 3 and max 4 the
            // label reads "3/4", the fill is 0.75 and the effect is off; at 4/4 the fill reaches 1
            // and the effect turns on.
            if (fanganSupportMax > 0)
            {
                Client.UIProxy.SetLabelText(m_uiSupportList[0].NextNum, string.Format("{0}/{1}", fanganSupportCurrent, fanganSupportMax));
                float fillAmount = (float)fanganSupportCurrent / fanganSupportMax;
                Client.UIProxy.SetFillAmount(m_uiSupportList[0].Progress, fillAmount);
                m_uiSupportList[0].CDFx.SetActive(fillAmount >= 1);
            }
            else
            {
                Client.UIProxy.SetLabelText(m_uiSupportList[0].NextNum, MultiLang.GetText("MAX"));
                Client.UIProxy.SetFillAmount(m_uiSupportList[0].Progress, 0f);
                m_uiSupportList[0].CDFx.SetActive(false);
            }

            Client.UIProxy.SetLabelText(m_uiSupportList[1].SupportNum, indangerNextBuffId.ToString());

            if (indangerSupportMax > 0)
            {
                Client.UIProxy.SetLabelText(m_uiSupportList[1].NextNum, string.Format("{0}/{1}", indangerSupportCurrent, indangerSupportMax));
                float filledAmount = (float)indangerSupportCurrent / indangerSupportMax;
                Client.UIProxy.SetFillAmount(m_uiSupportList[1].Progress, filledAmount);
                m_uiSupportList[1].CDFx.SetActive(filledAmount >= 1);
            }
            else
            {
                Client.UIProxy.SetLabelText(m_uiSupportList[1].NextNum, MultiLang.GetText("MAX"));
                Client.UIProxy.SetFillAmount(m_uiSupportList[1].Progress, 0f);
                m_uiSupportList[1].CDFx.SetActive(false);
            }

            ulong accountId = m_core.GetAccount().GetAccountID();
            // The flower label changes only when the server info contains this account; otherwise
            // the previous count and label stay.
            if(m_EliteWatchingMgr.m_pInfo.m_oFlowerCanBuy.ContainsKey(accountId))
            {
                m_flowerCount = m_EliteWatchingMgr.m_pInfo.m_oFlowerCanBuy[accountId];
                string text = MultiLang.GetTextF("送花 x{0}", m_flowerCount);
                Client.UIProxy.SetLabelText(m_uiFlowerNum, text);
            }

            if(m_EliteWatchingMgr.m_pInfo.m_oBaoBoxGot.ContainsKey(accountId))
            {
                int boxCount = m_EliteWatchingMgr.m_pInfo.m_oBaoBoxGot[accountId].Count;
                // The count only moves upward. For example, with m_boxCount 1 and a server list of
                // 2, the tip shows, the bar fills to 0.5 and box index 1 switches to its open
                // visual. The range check skips the box toggle for counts above four.
                if(m_boxCount < boxCount)
                {
                    Client.UIProxy.ShowTip(MultiLang.GetText("恭喜您获得宝箱奖励，请在邮件中领取！") , 1);
                    m_boxCount = boxCount;
                    float filledAmount = (float)boxCount / MaxBoxCount;
                    Client.UIProxy.SetFillAmount(m_uiBoxProgress, filledAmount);
                    if (m_boxCount > 0 && m_boxCount <= m_uiBox.Length)
                    {
                        m_uiBox[m_boxCount - 1].Close.SetActive(false);
                        m_uiBox[m_boxCount - 1].Open.SetActive(true);
                    }
                }
            }
            
            m_supportRank.Clear();
            m_supportRank.AddRange(m_EliteWatchingMgr.m_pInfo.m_oRankInfo.m_oSupport);
            // Sorts by descending value so index 0 is the top supporter. List.Sort is not stable,
            // so equal values may appear in any order.
            m_supportRank.Sort(delegate(KeyValuePair<ulong, uint> p1, KeyValuePair<ulong, uint> p2)
            {
                return p2.Value.CompareTo(p1.Value);
            });

            // Fills at most four rows. When the ranking has fewer entries the loop stops early,
            // and the remaining rows keep whatever text they had before.
            for (int index = 0; index < m_uiRankList.Length; ++index)
            {
                JYRank rank = m_uiRankList[index];
                if (index >= m_supportRank.Count)
                {
                    break;
                }

                string accountName = string.Empty;
                // When the account has no name entry, TryGetValue leaves accountName null and the
                // label gets that value.
                m_EliteWatchingMgr.m_pInfo.m_oNameInfo.TryGetValue(m_supportRank[index].Key, out accountName);
                Client.UIProxy.SetLabelText(rank.Name, accountName);
                Client.UIProxy.SetLabelText(rank.Number, MultiLang.GetTextF("窜天猴X{0}", m_supportRank[index].Value));
            }
        }

        /// <summary>
        /// Registered from InitHeadInfo for JYZ. Each queued account missing from its team's half
        /// is placed in the first slot of that half whose AccountId is 0, named and shown. Accounts
        /// already present are skipped, an account is dropped when its half has no empty slot, and
        /// slots are never cleared here.
        /// </summary>
        public void OnQueueTeamInfoChanged(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            PtcG2CNtf_QueueTeamInfo pNtf = oProtocol as PtcG2CNtf_QueueTeamInfo;
            if (pNtf == null)
            {
                Logger.LogError("PtcG2CNtf_QueueTeamInfo protocol error.");
                return;
            }
            List<CQueueTeamInfo> queueInfo = pNtf.m_oQueueTeam;
            for (int i = 0; i < queueInfo.Count; i++)
            {
                CQueueTeamInfo info = queueInfo[i];
                if (info.m_dwBattleTeamID == BlueTeamId)
                {
                    bool find = false;
                    for (int j = 0; j < 4; ++j)
                    {
                        JYHeadUI head = m_uiHeadList[j];
                        if (head.AccountId == info.m_qwAccountID)
                        {
                            find = true;
                            break;
                        }
                    }
                    if (!find)
                    {
                        for (int j = 0; j < 4; ++j)
                        {
                            JYHeadUI head = m_uiHeadList[j];
                            if (head.AccountId == 0)
                            {
                                head.AccountId = info.m_qwAccountID;
                                Client.UIProxy.SetLabelText(head.Name, info.m_strAccountName);
                                head.Root.SetActive(true);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    bool find = false;
                    for (int j = 4; j < 8; ++j)
                    {
                        JYHeadUI head = m_uiHeadList[j];
                        if (head.AccountId == info.m_qwAccountID)
                        {
                            find = true;
                            break;
                        }
                    }
                    if (!find)
                    {
                        for (int j = 4; j < 8; ++j)
                        {
                            JYHeadUI head = m_uiHeadList[j];
                            if (head.AccountId == 0)
                            {
                                head.AccountId = info.m_qwAccountID;
                                Client.UIProxy.SetLabelText(head.Name, info.m_strAccountName);
                                head.Root.SetActive(true);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// used for jyz
        /// </summary>
        public void InitHeadInfo()
        {
            //groups are in an specific order
            //0-3: blue team
            //4-7: red team
            int idx1 = 0;
            // idx1 walks blue slots 0-3 and idx2 walks red slots 4-7. A fifth member of either
            // team is logged and not shown.
            int idx2 = 4;
            List<CQueueTeamInfo> queueInfo = m_core.Scene.m_oVecQueueTeamInfo;
            for (int i = 0; i < queueInfo.Count; ++i)
            {
                CQueueTeamInfo info = queueInfo[i];
                if (info.m_dwBattleTeamID == BlueTeamId)
                {
                    if (idx1 < 4)
                    {
                        JYHeadUI head = m_uiHeadList[idx1];
                        head.AccountId = info.m_qwAccountID;
                        Client.UIProxy.SetLabelText(head.Name, info.m_strAccountName);
                        idx1++;
                    }
                    else
                    {
                        Logger.LogError("Blue Team count more than 4.");
                    }
                }
                else
                {
                    if (idx2 < 8)
                    {
                        JYHeadUI head = m_uiHeadList[idx2];
                        head.AccountId = info.m_qwAccountID;
                        Client.UIProxy.SetLabelText(head.Name, info.m_strAccountName);
                        idx2++;
                    }
                    else
                    {
                        Logger.LogError("Red Team count more than 4.");
                    }
                }
            }
            // Hides slots left without an account. For example, with three blue and four red
            // entries only slot 3 is hidden.
            for (int i = idx1; i < 4; ++i)
            {
                m_uiHeadList[i].Root.SetActive(false);
            }
            for (int i = idx2; i < 8; ++i)
            {
                m_uiHeadList[i].Root.SetActive(false);
            }
            // Registered only after the initial fill, so later queue updates only add accounts to
            // empty slots.
            m_core.AddProtocolHandlerDelegate(1331u, OnQueueTeamInfoChanged);
            // After DelayCheckPlayerDeadStatus seconds, CheckJYZHead gives a dead-head widget to
            // every assigned slot that still has no hero image.
            Invoke("CheckJYZHead", SpectatorUI.DelayCheckPlayerDeadStatus);
        }
        /// <summary>
        /// Delay in seconds before CheckJYZHead runs.
        /// </summary>
        public static int DelayCheckPlayerDeadStatus = 5;

        /// <summary>
        /// A head with no children means SetHeadInfo never attached a hero object to it, so the
        /// placeholder widget is attached instead. A later SetHeadInfo destroys that first child
        /// before building the hero.
        /// </summary>
        private void CheckJYZHead()
        {
            for (int i = 0; i < m_uiHeadList.Length; ++i)
            {
                JYHeadUI head = m_uiHeadList[i];
                if (head.AccountId > 0 && head.Head.transform.childCount == 0)
                {
                    Client.UIProxy.AttachtUI("UI/Widget/Hero_DeadHead", head.Head);
                }
            }
        }

        /// <summary>
        /// used for champion
        /// </summary>
        private void InitHeadInfoForChampion()
        {
            // Expects exactly two entries, one per team. Each entry's account id is written to all
            // four slots of its half, and the slots start hidden with no unit. UpdateHead then
            // binds that account's heroes to those slots one by one.
            List<CQueueTeamInfo> queueInfo = m_core.Scene.m_oVecQueueTeamInfo;
            if (queueInfo.Count != 2)
            {
                Logger.LogError("teamInfo count is not 2, count={0}", queueInfo.Count);
                return;
            }
            CQueueTeamInfo blueTeamInfo, redTeamInfo;
            // If the first entry is not the blue team, the second is taken as blue without
            // checking its id.
            if (queueInfo[0].m_dwBattleTeamID == BlueTeamId)
            {
                blueTeamInfo = queueInfo[0];
                redTeamInfo = queueInfo[1];
            }
            else
            {
                blueTeamInfo = queueInfo[1];
                redTeamInfo = queueInfo[0];
            }
            for (int i = 0; i < 4; ++i)
            {
                JYHeadUI head = m_uiHeadList[i];
                head.AccountId = blueTeamInfo.m_qwAccountID;
                head.Unit = null;
                Client.UIProxy.SetLabelText(head.Name, string.Empty);
                m_uiHeadList[i].Root.SetActive(false);
            }
            for (int i = 4; i < 8; ++i)
            {
                JYHeadUI head = m_uiHeadList[i];
                head.AccountId = redTeamInfo.m_qwAccountID;
                head.Unit = null;
                Client.UIProxy.SetLabelText(head.Name, string.Empty);
                m_uiHeadList[i].Root.SetActive(false);
            }
            // Switches UpdateHead's champion binding on, starting from zero heroes processed.
            m_initHeadCount = 0;
        }

        /// <summary>
        /// Binds the unit to the first slot with the same account. It replaces any existing first
        /// child of the head, such as a dead-head placeholder or an earlier hero, with a new hero
        /// object built through the Lua function. If no slot matches, nothing changes.
        /// </summary>
        public void SetHeadInfo(GameCore.CUnit unit)
        {
            for (int i = 0; i < m_uiHeadList.Length; ++i)
            {
                if (unit.AccountID == m_uiHeadList[i].AccountId)
                {
                    JYHeadUI head = m_uiHeadList[i];
                    head.Unit = unit;
                    head.Attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                    if (head.Head.transform.childCount > 0)
                    {
                        Destroy(head.Head.transform.GetChild(0).gameObject);
                    }
                    // The Lua call returns an array; its first element is the created hero, and
                    // its "HH" child is stored as the slot's head image.
                    GameObject hero = m_gSetHeroInfo.Call(head.Head, unit.HeroInfo, false, true, true)[0] as GameObject;
                    head.HeadImage = hero.transform.Find("HH").gameObject;
                    head.IsGrey = false;
                    head.LeaveFlag = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Only marks the first slot with the unit's account as left. The unit and the head image
        /// stay bound.
        /// </summary>
        public void OnLeave(GameCore.CUnit unit)
        {
            for (int i = 0; i < m_uiHeadList.Length; ++i)
            {
                if (unit.AccountID == m_uiHeadList[i].AccountId)
                {
                    JYHeadUI head = m_uiHeadList[i];
                    head.LeaveFlag = true;
                    break;
                }
            }
        }

        void OnWatchingChampionInfo(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {

        }

        /// <summary>
        /// Champion-mode acknowledgement; a tip is shown only on success, and other results are
        /// silent.
        /// </summary>
        void OnBuyFlower(uint dwProtocolID, object oProtocol, object oExtendProtoco)
        {
            PtcG2CAck_BuyFlower pNtf = oProtocol as PtcG2CAck_BuyFlower;
            if (pNtf.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("您送出了一朵桃花！"), 1);
            }
        }

        /// <summary>
        /// Shows a tip on success or when the account lacks currency; any other result is silent.
        /// </summary>
        void OnBuyPlane(uint dwProtocolID, object oProtocol, object oExtendProtoco)
        {
            PtcG2CAck_BuyFlight pNtf = oProtocol as PtcG2CAck_BuyFlight;
            if (pNtf.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("您送出了一个窜天猴！"), 1);
            }
            else if (pNtf.m_eResult == ECliRetCode.ECRC_NOT_ENOUGH_YUANBAO)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("对不起， 您的钻石不足！"), 1);
            }
        }

        /// <summary>
        /// JYZ-mode flower acknowledgement. The displayed count is not changed here; it updates on
        /// the next battle-info refresh.
        /// </summary>
        void OnEliteBuyFlower(uint dwProtocolID, object oProtocol, object oExtendProtoco)
        {
            PtcG2CAck_EliteBuyFlower pNtf = oProtocol as PtcG2CAck_EliteBuyFlower;
            if (pNtf.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("您送出了一朵桃花！"), 1);
            }
        }

        /// <summary>
        /// JYZ counterpart of OnBuyPlane with the same two tips.
        /// </summary>
        void OnEliteBuyPlane(uint dwProtocolID, object oProtocol, object oExtendProtoco)
        {
            PtcG2CAck_EliteBuyFlight pNtf = oProtocol as PtcG2CAck_EliteBuyFlight;
            if (pNtf.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("您送出了一个窜天猴！"), 1);
            }
            else if (pNtf.m_eResult == ECliRetCode.ECRC_NOT_ENOUGH_YUANBAO)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("对不起， 您的钻石不足！"), 1);
            }
        }

        /// <summary>
        /// Only a successful box acknowledgement shows a tip. Box visuals are driven by
        /// OnUpdateWatchingBattleInfo.
        /// </summary>
        void OnGetBaoBox(uint dwProtocolID, object oProtocol, object oExtendProtoco)
        {
            PtcG2CAck_EliteGetBaoBox pNtf = oProtocol as PtcG2CAck_EliteGetBaoBox;
            if (pNtf.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("恭喜您获得宝箱，请在邮件中查收！"), 1);
            }
        }

        /// <summary>
        /// In champion mode, each time the hero list has grown past m_initHeadCount, every hero is
        /// matched to the first slot of its account that has no unit yet. The second check stops
        /// the search when the hero is already bound to a slot. For example, two blue heroes of one
        /// account fill slot 0 and then slot 1, and a later pass skips both.
        /// </summary>
        private void UpdateHead()
        {
            if (PVEState.Instance.IsChampion() &&
                m_initHeadCount >= 0 && m_initHeadCount < 8 && m_core.Scene != null)
            {
                var unitList = m_core.UnitFactory.GetAllHeroList();
                if (m_initHeadCount < unitList.Count)
                {
                    for (int i = 0; i < unitList.Count; i++)
                    {
                        CUnit unit = unitList[i];
                        for (int j = 0; j < m_uiHeadList.Length; j++)
                        {
                            JYHeadUI head = m_uiHeadList[j];
                            if (unit.AccountID == head.AccountId && head.Unit == null)
                            {
                                head.Unit = unit;
                                head.Attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                                GameObject hero = m_gSetHeroInfo.Call(head.Head, unit.HeroInfo, false, true, true)[0] as GameObject;
                                head.HeadImage = hero.transform.Find("HH").gameObject;
                                head.IsGrey = false;
                                head.LeaveFlag = false;
                                head.Root.SetActive(true);
                                break;
                            }
                            if (unit.AccountID == head.AccountId && head.Unit == unit)
                            {
                                break;
                            }
                        }
                    }
                    // Records how many heroes were seen. Once this reaches 8, the champion block
                    // stops running.
                    m_initHeadCount = unitList.Count;
                }
            }

            // Every tick, in both modes, lets each of the eight slots refresh itself.
            for (int i = 0; i < m_uiHeadList.Length; ++i)
            {
                m_uiHeadList[i].Update();
            }
        }

        #region Mouse

        /// <summary>
        /// Unit of the followed slot; it is null until a hero has been bound to that slot.
        /// </summary>
        public CUnit CurrentUnit
        {
            get { return m_uiHeadList[m_selected].Unit; }
        }

        /// <summary>
        /// Moves the indicator under the chosen slot's root at IndicatorOffset. Rotation and scale
        /// are reset after reparenting so the indicator does not inherit the previous parent's
        /// transform.
        /// </summary>
        private void UpdateIndicator(int index)
        {
            m_selected = index;
            m_uiIndicator.transform.parent = m_uiHeadList[index].Root.transform;
            m_uiIndicator.transform.localPosition = IndicatorOffset;
            m_uiIndicator.transform.localRotation = Quaternion.identity;
            m_uiIndicator.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// In JYZ mode the clicked slot becomes selected. In champion mode the first slot in the
        /// clicked team's half whose unit is in the scene is selected, so clicking slot 2 while
        /// slot 0's unit is in the scene selects slot 0 and shows a tip. If no unit in that half is
        /// in the scene, nothing changes.
        /// </summary>
        private void SelectHeroClick(GameObject go)
        {
            if (PVEState.Instance.IsJYZ())
            {
                for (int i = 0; i < m_uiHeadList.Length; ++i)
                {
                    if (m_uiHeadList[i].Head == go)
                    {
                        UpdateIndicator(i);
                        break;
                    }
                }
            }
            else if (PVEState.Instance.IsChampion())
            {
                int index = -1;
                for (int i = 0; i < m_uiHeadList.Length; ++i)
                {
                    if (m_uiHeadList[i].Head == go)
                    {
                        index = i;
                        break;
                    }
                }
                if (index >= 0 && index < 8)
                {
                    int newIndex = -1;
                    if (index < 4)
                    {
                        for (int i = 0; i < 4; ++i)
                        {
                            if (m_uiHeadList[i].Unit != null && m_uiHeadList[i].Unit.m_bIsInScene)
                            {
                                newIndex = i;
                                UpdateIndicator(i);
                                break;
                            }
                        }
                    }
                    else if (index < 8)
                    {
                        for (int i = 4; i < 8; ++i)
                        {
                            if (m_uiHeadList[i].Unit != null && m_uiHeadList[i].Unit.m_bIsInScene)
                            {
                                newIndex = i;
                                UpdateIndicator(i);
                                break;
                            }
                        }
                    }
                    if (newIndex >= 0 && newIndex != index)
                    {
                        Client.UIProxy.ShowTip(MultiLang.GetText("只能观看在场上的英雄"), 1);
                    }
                }
            }

        }

        #endregion
        
        #region Flower And Plane

        /// <summary>
        /// Attaches the dialog the first time it is needed and caches its widgets; Cancel only
        /// hides it. Each call binds OK to the given action. With showCost, the plane cost and the
        /// CTH item are shown; otherwise the TH item is shown.
        /// </summary>
        private void ShowMessageBox(string title, string content, VoidDelegate onOK, bool showCost)
        {
            if (m_uiMsg == null)
            {
                m_uiMsg = Client.UIProxy.AttachtUI("UI/Battle/UI_Msg", m_root.gameObject);
                Transform root =  m_uiMsg.transform;
                m_uiMsgOK = root.Find("OK").gameObject;
                m_uiMsgTitle = root.Find("Title/Name").gameObject;
                m_uiMsgContent = root.Find("Content/Text").gameObject;
                m_uiMsgItemCTH = root.Find("Content/ItemAP/CTH").gameObject;
                m_uiMsgItemTH = root.Find("Content/ItemAP/TH").gameObject;
                m_uiMsgCost = root.Find("Content/Cost").gameObject;
                GameObject back = root.Find("Cancel").gameObject;
                Client.UIProxy.RegisterClickEvent(back, delegate(GameObject go)
                                                     {
                                                         m_uiMsg.SetActive(false);
                                                     });
            }
            m_uiMsg.SetActive(true);
            Client.UIProxy.RegisterClickEvent(m_uiMsgOK, onOK);
            Client.UIProxy.SetLabelText(m_uiMsgTitle, title);
            Client.UIProxy.SetLabelText(m_uiMsgContent, content);
            if (showCost)
            {
                Client.UIProxy.SetLabelText(m_uiMsgCost, StrPlaneCost);
                m_uiMsgCost.SetActive(true);
                m_uiMsgItemCTH.SetActive(true);
                m_uiMsgItemTH.SetActive(false);
            }
            else
            {
                m_uiMsgCost.SetActive(false);
                m_uiMsgItemCTH.SetActive(false);
                m_uiMsgItemTH.SetActive(true);
            }
        }


        /// <summary>
        /// The tip follows the press state: it is visible while the button is held and hidden on
        /// release.
        /// </summary>
        void OnBuffBtnPress(GameObject go, Boolean state)
        {
            if (go == m_uiSupportList[0].BuffBtn)
            {
                m_uiSupportList[0].BuffTip.SetActive(state);
            }
            else if (go == m_uiSupportList[1].BuffBtn)
            {
                m_uiSupportList[1].BuffTip.SetActive(state);
            }
        }

        /// <summary>
        /// Needs a bound unit in the selected slot. A zero flower count shows a tip and no dialog;
        /// otherwise the dialog is titled with that player's account name.
        /// </summary>
        void SendFlowerClick(GameObject go)
        {
            JYHeadUI head = m_uiHeadList[m_selected];
            if (head.Unit != null)
            {
                if(m_flowerCount == 0)
                {
                    Client.UIProxy.ShowTip(MultiLang.GetText("您当前桃花数量为0，请等待..."), 1);
                    return;
                }
                ShowMessageBox(head.Unit.AccountName, MultiLang.GetText("一朵桃花"), SendFlower, false);
            }
        }

        /// <summary>
        /// OK action. It reads m_selected at confirm time, sends the request through the manager
        /// for the current mode and hides the dialog whether or not a request was sent.
        /// </summary>
        void SendFlower(GameObject go)
        {
            JYHeadUI head = m_uiHeadList[m_selected];
            if (head.AccountId > 0)
            {
                if (PVEState.Instance.IsJYZ())
                {
                    m_EliteWatchingMgr.BuyFlower(head.AccountId);
                }
                else if (PVEState.Instance.IsChampion())
                {
                    m_WatchingChampionMgr.BuyFlower(head.AccountId);
                }
            }
            m_uiMsg.SetActive(false);
        }


        /// <summary>
        /// Unlike flowers, planes have no local count check. The dialog shows PlaneCost and the
        /// server replies with a not-enough-currency tip if needed.
        /// </summary>
        void SendPlaneClick(GameObject go)
        {
            JYHeadUI head = m_uiHeadList[m_selected];
            if (head.Unit != null)
            {
                ShowMessageBox(head.Unit.AccountName, MultiLang.GetText("一个窜天猴"), SendPlane, true);
            }
        }

        /// <summary>
        /// Sends PlaneCost, the value read from config in Awake, along with the selected account.
        /// </summary>
        void SendPlane(GameObject go)
        {
            JYHeadUI head = m_uiHeadList[m_selected];
            if (head.AccountId > 0)
            {
                if (PVEState.Instance.IsJYZ())
                {
                    m_EliteWatchingMgr.BuyFlight(head.AccountId, PlaneCost);
                }
                else if (PVEState.Instance.IsChampion())
                {
                    m_WatchingChampionMgr.BuyFlight(head.AccountId, PlaneCost);
                }
            }
            m_uiMsg.SetActive(false);
        }

        /// <summary>
        /// Ignores clicks while a previous exit is still inside DoExit's wait.
        /// </summary>
        void ExitClick(GameObject go)
        {
            if (m_isExiting)
            {
                return;
            }
            StartCoroutine(DoExit());
        }

        /// <summary>
        /// Requests leaving the scene and stops any recording. After two seconds it clears the
        /// guard, so a later exit click is accepted again.
        /// </summary>
        private IEnumerator<WaitForSeconds> DoExit()
        {
            m_isExiting = true;
            CoreProxy.RequestLeaveScene(PVEState.Instance.LeaveSceneCallback);
            StopVideo();
            yield return new WaitForSeconds(2f);
            m_isExiting = false;
        }
        #endregion

        #region Video
        /// <summary>
        /// Registered only when video is enabled, so m_videoTips is non-null here. Each click
        /// toggles recording on or off.
        /// </summary>
        void VideoClick(GameObject go)
        {
            if (ReplayKit.IsRecording())
            {
                m_videoTips.SetActive(false);
                StopVideo();
            }
            else
            {
                ReplayKit.StartRecording();

                m_videoTips.SetActive(true);
                m_videoStartTime = Time.realtimeSinceStartup;
                m_videoDuration = -1;
                // The first call runs immediately and moves the duration from -1 to 0, then the
                // timer ticks once per second.
                InvokeRepeating("UpdateVideoTimer", 0.0f, 1.0f);
            }
        }

        /// <summary>
        /// Does nothing when video is disabled. It is called from VideoClick, DoExit and OnDestroy,
        /// so stopping twice must be harmless for ReplayKit.
        /// </summary>
        void StopVideo()
        {
            if (m_enableVideo)
            {
                CancelInvoke("UpdateVideoTimer");
                ReplayKit.StopRecording();
                m_videoStartTime = -1;
                m_videoDuration = -1;
            }
        }

        /// <summary>
        /// Prints minutes and seconds from the tick count; 75 ticks shows "01:15".
        /// </summary>
        void UpdateVideoTimer()
        {
            m_videoDuration++;
            Client.UIProxy.SetLabelText(m_videoTipsText, string.Format("{0:D2}:{1:D2}", m_videoDuration / 60, m_videoDuration % 60));
        }
        #endregion

        #region Message Handling

        /// <summary>
        /// Text is sent on this panel's channel only when UIProxy.GameStringValid accepts it. The
        /// input is cleared only after a send, so rejected text stays for editing.
        /// </summary>
        private void SendTextMessage(GameObject go)
        {
            GameObject input = m_root.FindChild("Message_bn01/TextMessage/Inputbox").gameObject;
            string text = Client.UIProxy.GetInputboxText(input);
            // validate
            if (Client.UIProxy.GameStringValid(text, MultiLang.GetText("发言"), 1, 20, true))
            {
                m_core.ChatProcessor.SendMessage((int) channel, text, null, 0, 0);
                Client.UIProxy.SetInputboxText(input, string.Empty);
            }
        }

        /// <summary>
        /// Hides the two row templates, then replays recent history on the channel. With 35 stored
        /// messages and a cap of 20, total is 15, so messages 15 to 34 are added and messageCount
        /// becomes 20.
        /// </summary>
        void InitMessages()
        {
            m_messageScrollUI = m_root.FindChild("Player_Message/Scroll View").gameObject;
            m_messageTableUI = m_messageScrollUI.transform.FindChild("Table").gameObject;
            m_messageTextUI = m_messageTableUI.transform.FindChild("Pleyer02").gameObject;
            m_messageTextUI.SetActive(false);
            m_messageVoiceUI = m_messageTableUI.transform.FindChild("Pleyer").gameObject;
            m_messageVoiceUI.SetActive(false);
            // Every row is assumed to have the voice template's height when scroll offsets are
            // computed.
            messageUIHeight = Client.UIProxy.GetWidgetHeight(m_messageVoiceUI);
            List<core.chat.ChatMessage> list = m_core.ChatProcessor.GetMessages((int) channel);
            if (list != null && list.Count > 0)
            {
                int total = Math.Max((int)list.Count - MaxMessageCount, 0);
                for (int i = total; i < list.Count; ++i)
                {
                    AddMessage(list[i]);
                }
                messageCount = list.Count - total;
                Client.UIProxy.TableRepositionNow(m_messageTableUI);
                // Scrolling waits one frame so the table layout is applied first. The offset is
                // (count - 4) rows, so 20 rows scroll by 16 row heights and four rows or fewer do
                // not scroll.
                Client.UIProxy.CallFunctionAfterFrames(delegate(GameObject go) { Client.UIProxy.SpringPanelToTargetPostion(m_messageScrollUI, 0, (messageCount > 4 ? messageCount - 4 : 0) * messageUIHeight); }, 1);
            }

            GameObject btnSpeech = m_root.FindChild("Message_bn01/TextMessage/SM_bn").gameObject;
            Client.UIProxy.EnsureUISpeechButton(btnSpeech);
            Client.UIProxy.SetUISpeechButtonChannel(btnSpeech, (uint)channel, 0);

            GameObject btnSend = m_root.FindChild("Message_bn01/TextMessage/Send_bn").gameObject;
            Client.UIProxy.RegisterClickEvent(btnSend, SendTextMessage);
        }

        /// <summary>
        /// Drops messages from other channels. The count is capped at MaxMessageCount to match the
        /// rows AddMessage keeps, and the view springs to the newest rows right away.
        /// </summary>
        void OnMessageReceived(core.message.Message msg)
        {
            core.chat.CChatMsgComingMessage chat = msg as core.chat.CChatMsgComingMessage;
            if (chat.Channel != channel)
                return;
            AddMessage(chat.Msg);
            messageCount = Mathf.Min(MaxMessageCount, messageCount + 1);
            Client.UIProxy.TableRepositionNow(m_messageTableUI);
            Client.UIProxy.SpringPanelToTargetPostion(m_messageScrollUI, 0, (messageCount > 4 ? messageCount - 4 : 0) * messageUIHeight);
        }

        /// <summary>
        /// Chooses the voice template when the message carries voice data, clones it into the table
        /// and fills the name, text and, for voice, the duration label and play button.
        /// </summary>
        void AddMessage(core.chat.ChatMessage msg)
        {
            bool hasVoice = msg.Voice != null && msg.Voice.Count > 0;
            // remove old if required
            if (m_messageTableUI.transform.childCount >= MaxMessageCount + 2 && MaxMessageCount > 0)
            {
                GameObject oldGo = m_messageTableUI.transform.GetChild(2).gameObject;
                Destroy(oldGo);
            }
            GameObject originalMsg = hasVoice ? m_messageVoiceUI : m_messageTextUI;
            // The clone copies the template's local transform after reparenting, so it lines up
            // the same way inside the table.
            GameObject newMsg = (GameObject)Instantiate(originalMsg);
            newMsg.SetActive(true);
            newMsg.transform.parent = m_messageTableUI.transform;
            newMsg.transform.localPosition = originalMsg.transform.localPosition;
            newMsg.transform.localRotation = originalMsg.transform.localRotation;
            newMsg.transform.localScale = originalMsg.transform.localScale;
            if (hasVoice)
            {
                // The audio is saved when the row is created; the click handler captures this
                // message so it plays its own clip.
                Client.UIProxy.SaveAudioFile(msg);
                Client.UIProxy.SetLabelText(newMsg.transform.FindChild("SM_bn/Time").gameObject, MultiLang.GetTextF("{0}秒", msg.VoiceLen));
                Client.UIProxy.RegisterClickEvent(newMsg.transform.FindChild("SM_bn").gameObject, delegate(GameObject go)
                {
                    Client.UIProxy.PlayAudio(msg);
                });
            }

            // Both row types show the sender name followed by a colon, and the message text.
            Client.UIProxy.SetLabelText(newMsg.transform.FindChild("Name").gameObject, msg.SourceName + ":");
            Client.UIProxy.SetLabelText(newMsg.transform.FindChild("Text").gameObject, msg.Text);
        }

        #endregion
    }
}
