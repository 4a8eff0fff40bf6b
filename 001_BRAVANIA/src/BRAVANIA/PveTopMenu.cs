/*
 * Builds the battle top bar under "AP_Topmenu" and fills the player and enemy slots (name, level,
 * server, score label, score) according to the battle mode reported by PVEState. Some modes are
 * filled once at Initialize. Champion spectating, JYZ and the new 2v2 mode register protocol
 * handlers that keep updating the labels. UnInit removes those handlers for the same modes and
 * clears the static Instance. In the new 2v2 mode, game start and result messages show a session
 * banner, enable or disable user control, and track a win/loss balance in m_myScore. RefreshScore
 * fills the win counts and resolves MyTeamId from the scene's queue. The constructor publishes
 * itself as Instance, so only the latest menu is reachable that way.
 */
using UnityEngine;
using GameCore;

namespace BRAVANIA
{
    public class PveTopMenu
    {
        /// <summary>
        /// Set by the constructor and cleared by UnInit. It is null before construction and after
        /// teardown.
        /// </summary>
        public static PveTopMenu Instance = null;

        private GameObject m_root = null;

        /// <summary>
        /// Stays 0 until RefreshScore finds this account in the scene's queue team list. Zero is
        /// the "not found yet" marker that makes RefreshScore search again.
        /// </summary>
        public uint MyTeamId { get; private set; }
        /// <summary>
        /// These three are null until Initialize has found the objects.
        /// </summary>
        public GameObject RemainTime { get { return m_remianTimeObj; } }
        public GameObject WebType { get { return m_webType; } }
        public GameObject WebPing { get { return m_webPing; } }

        private GameObject m_remianTimeObj = null;

        private GameObject m_playerName = null;
        private GameObject m_playerLevel = null;
        private GameObject m_playerServer = null;
        private GameObject m_playerScoreDesc = null;
        private GameObject m_playerScore = null;

        private GameObject m_enemyName = null;
        private GameObject m_enemyLevel = null;
        private GameObject m_enemyServer = null;
        private GameObject m_enemyScoreDesc = null;
        private GameObject m_enemyScore = null;

        private GameObject m_webRootBg = null;
        private GameObject m_webRoot = null;
        private GameObject m_webType = null;
        private GameObject m_webPing = null;

        /// <summary>
        /// Win/loss balance for the new 2v2 mode: +1 per won game and -1 per lost game, reset to 0
        /// in Initialize. Its absolute value decides whether another game is expected.
        /// </summary>
        private int m_myScore;

        public PveTopMenu()
        {
            Instance = this;
            MyTeamId = 0;
        }

        /// <summary>
        /// The account's name and level are written first for every mode. The mode branches below
        /// may then replace or hide them. Only one branch runs, in the order tested.
        /// </summary>
        public void Initialize(Transform transform)
        {
            GameObject uiRoot = transform.Find("AP_Topmenu").gameObject;
            uiRoot.SetActive(true);

            GameObject topmenuUi = Client.UIProxy.AttachtUI("UI/Battle/UI_Battle_Top", uiRoot);
            topmenuUi.name = "Topmenu";
            topmenuUi.SetActive(true);

            m_root = topmenuUi;
            m_remianTimeObj = topmenuUi.transform.Find("Time").gameObject;
            m_webRootBg = topmenuUi.transform.Find("bg").gameObject;
            m_webRoot = topmenuUi.transform.Find("Web").gameObject;
            m_webType = m_webRoot.transform.Find("WS").gameObject;
            m_webPing = m_webRoot.transform.Find("Ping").gameObject;
            // The network type and ping area, with its background, is shown only for these online
            // modes.
            bool isActive = PVEState.Instance.IsOnlineArena() || PVEState.Instance.IsChampion() ||
                PVEState.Instance.IsBattleField() || PVEState.Instance.IsJYZ() ||
                PVEState.Instance.IsPK2V2() || PVEState.Instance.IsNewPK2V2();
            m_webRoot.SetActive(isActive);
            m_webRootBg.SetActive(isActive);

            m_playerName = topmenuUi.transform.Find("Player_Info/Name").gameObject;
            m_playerLevel = topmenuUi.transform.Find("Player_Info/LV").gameObject;
            m_playerServer = topmenuUi.transform.Find("Player_Info/SN_Info").gameObject;
            m_playerScoreDesc = topmenuUi.transform.Find("Player_Info/Point/Info").gameObject;
            m_playerScore = topmenuUi.transform.Find("Player_Info/Point/Number").gameObject;

            m_enemyName = topmenuUi.transform.Find("Enemy_Info/Name").gameObject;
            m_enemyLevel = topmenuUi.transform.Find("Enemy_Info/LV").gameObject;
            m_enemyServer = topmenuUi.transform.Find("Enemy_Info/SN_Info").gameObject;
            m_enemyScoreDesc = topmenuUi.transform.Find("Enemy_Info/Point/Info").gameObject;
            m_enemyScore = topmenuUi.transform.Find("Enemy_Info/Point/Number").gameObject;

            CCore core = CSingletonCore.Instance().Core;
            CAccount account = core.GetAccount();
            Client.UIProxy.SetLabelText(m_playerName, account.GetPlayerName());
            Client.UIProxy.SetLabelText(m_playerLevel, "LV." + account.GetLevel().ToString());

            // The offline and real arena both show a fighting-strength score. Both sides use the
            // same localized label, and the player's value comes from the arena manager's
            // MyCapacity.
            if (PVEState.Instance.IsOfflineArena() || PVEState.Instance.IsRealArena())
            {
                CArenaMgr mgr = CoreProxy.GetArenaMgr();

                Client.UIProxy.SetLabelText(m_playerScoreDesc, MultiLang.GetText("战力"));
                Client.UIProxy.SetLabelText(m_enemyScoreDesc, MultiLang.GetText("战力"));

                // With no enemy info, the enemy level, name and score are hidden, but the enemy
                // score label text stays visible.
                RankInfo ri = mgr.EnemyInfo;
                if (ri != null)
                {
                    Client.UIProxy.SetLabelText(m_enemyLevel, "LV." + ri.m_wLevel.ToString());
                    Client.UIProxy.SetLabelText(m_enemyName, ri.m_strName);
                    Client.UIProxy.SetLabelText(m_enemyScore, ri.m_dwFightingGrade.ToString());
                }
                else
                {
                    m_enemyLevel.SetActive(false);
                    m_enemyName.SetActive(false);
                    m_enemyScore.SetActive(false);
                }

                Client.UIProxy.SetLabelText(m_playerScore, mgr.MyCapacity.ToString());
            }
            else if (PVEState.Instance.IsOnlineArena())
            {
                CTianTiProcessor processor = core.TianTiProcessor;

                // Both sides show the hero level from the online-arena attribute config instead of
                // the account level, and both server labels are hidden.
                ushort level = core.TableMgr.TianTiHeroAttrTable.GetTianTiHeroAttrCfg(EMapType.EMT_ONLINE_ARENA).m_wHeroLevel;
                Client.UIProxy.SetLabelText(m_playerLevel, "LV." + level.ToString());
                Client.UIProxy.SetLabelText(m_enemyLevel, "LV." + level.ToString());

                m_playerServer.SetActive(false);
                m_enemyServer.SetActive(false);

                // Outside ranked play, all score fields are hidden and only the enemy name can
                // appear. In ranked play, each side's score is shown if its info exists and hidden
                // if not.
                if (!processor.IsTianTi)
                {
                    m_playerScoreDesc.SetActive(false);
                    m_playerScore.SetActive(false);

                    m_enemyScoreDesc.SetActive(false);
                    m_enemyScore.SetActive(false);

                    if (processor.EnemyInfo != null)
                    {
                        Client.UIProxy.SetLabelText(m_enemyName, processor.EnemyInfo.m_strName);
                    }
                    else
                    {
                        m_enemyName.SetActive(false);
                    }
                }
                else
                {
                    Client.UIProxy.SetLabelText(m_playerScoreDesc, MultiLang.GetText("积分"));
                    Client.UIProxy.SetLabelText(m_enemyScoreDesc, MultiLang.GetText("积分"));

                    if (processor.EnemyInfo != null)
                    {
                        Client.UIProxy.SetLabelText(m_enemyScore, processor.EnemyInfo.m_dwTianTiScore.ToString());
                        Client.UIProxy.SetLabelText(m_enemyName, processor.EnemyInfo.m_strName);
                    }
                    else
                    {
                        m_enemyScore.SetActive(false);
                        m_enemyName.SetActive(false);
                    }

                    if (processor.MyInfo != null)
                    {
                        Client.UIProxy.SetLabelText(m_playerScore, processor.MyInfo.m_dwTianTiScore.ToString());
                    }
                    else
                    {
                        m_playerScore.SetActive(false);
                    }
                }
            }
            else if (PVEState.Instance.IsChampion())
            {
                // Same level override as the online arena, using the champion config. showScore
                // decides whether the score label reads the localized score text or is blank.
                ushort level = core.TableMgr.TianTiHeroAttrTable.GetTianTiHeroAttrCfg(EMapType.EMT_CHAMPION).m_wHeroLevel;
                Client.UIProxy.SetLabelText(m_playerLevel, "LV." + level.ToString());
                Client.UIProxy.SetLabelText(m_enemyLevel, "LV." + level.ToString());

                m_playerServer.SetActive(false);
                m_enemyServer.SetActive(false);

                if (GameCore.online1v1Processor.showScore)
                {
                    Client.UIProxy.SetLabelText(m_playerScoreDesc, MultiLang.GetText("比分"));
                    Client.UIProxy.SetLabelText(m_enemyScoreDesc, MultiLang.GetText("比分"));
                }
                else
                {
                    Client.UIProxy.SetLabelText(m_playerScoreDesc, string.Empty);
                    Client.UIProxy.SetLabelText(m_enemyScoreDesc, string.Empty);
                }

                // A spectator starts with blank names and scores. The handler is registered before
                // the request is sent so the reply finds it. OnWatchingChampionInfo then fills the
                // labels and unregisters itself.
                if (PVEState.Instance.IsChampionSpectator)
                {
                    // 观察者
                    Client.UIProxy.SetLabelText(m_playerName, string.Empty);
                    Client.UIProxy.SetLabelText(m_playerScore, string.Empty);

                    Client.UIProxy.SetLabelText(m_enemyName, string.Empty);
                    Client.UIProxy.SetLabelText(m_enemyScore, string.Empty);

                    core.AddProtocolHandlerDelegate((uint)ProtocolID.G2C_WatchingChampionInfo, OnWatchingChampionInfo);
                    PtcC2GReq_WatchingChampionInfo ptc = new PtcC2GReq_WatchingChampionInfo();
                    core.SendProtocol(ptc, false);
                }
                else
                {
                    // 参与者
                    ulong uAccountID = account.GetAccountID();
                    // A participant's own side is found by matching the account ID against the red
                    // and blue IDs in the current ban/pick status. The player slot shows that
                    // side's score and the enemy slot shows the opponent's name.
                    GetBanPickStatusRes statusRes = GameCore.online1v1Processor.CurStatus.status;

                    if (uAccountID == statusRes.m_qwRedAccountID)
                    {
                        if (GameCore.online1v1Processor.showScore)
                        {
                            Client.UIProxy.SetLabelText(m_playerScore, statusRes.m_wRedScore.ToString());
                            Client.UIProxy.SetLabelText(m_enemyScore, statusRes.m_wBlueScore.ToString());
                        }
                        else
                        {
                            Client.UIProxy.SetLabelText(m_playerScore, string.Empty);
                            Client.UIProxy.SetLabelText(m_enemyScore, string.Empty);
                        }

                        Client.UIProxy.SetLabelText(m_enemyName, statusRes.m_strBlueAccountName);

                        // Only the red side recolours the backgrounds. The blue side keeps the
                        // prefab colours.
                        SwitchBlueRed();
                    }
                    else if (uAccountID == statusRes.m_qwBlueAccountID)
                    {
                        if (GameCore.online1v1Processor.showScore)
                        {
                            Client.UIProxy.SetLabelText(m_playerScore, statusRes.m_wBlueScore.ToString());
                            Client.UIProxy.SetLabelText(m_enemyScore, statusRes.m_wRedScore.ToString());
                        }
                        else
                        {
                            Client.UIProxy.SetLabelText(m_playerScore, string.Empty);
                            Client.UIProxy.SetLabelText(m_enemyScore, string.Empty);
                        }

                        Client.UIProxy.SetLabelText(m_enemyName, statusRes.m_strRedAccountName);
                    }
                    else
                    {
                        // An account that matches neither side gets all score fields and the enemy
                        // name hidden, and the three IDs are logged.
                        m_playerScoreDesc.SetActive(false);
                        m_playerScore.SetActive(false);

                        m_enemyScoreDesc.SetActive(false);
                        m_enemyScore.SetActive(false);

                        m_enemyName.SetActive(false);

                        Logger.LogError("Champion team error: my={0}, red={1}, blue={2}",
                            uAccountID, statusRes.m_qwRedAccountID, statusRes.m_qwBlueAccountID);
                    }
                }
            }
            else if (PVEState.Instance.IsBattleField())
            {
                // In battlefield mode, the name labels hold a localized cart-count text and the
                // score fields hold kill counts starting at "0". A PveKillInfo component on the
                // same transform, if present, receives these four label objects so it can update
                // them later.
                m_playerLevel.SetActive(false);

                m_enemyLevel.SetActive(false);

                Client.UIProxy.SetLabelText(m_playerName, MultiLang.GetText("马车数  0"));
                Client.UIProxy.SetLabelText(m_enemyName, MultiLang.GetText("马车数  0"));

                Client.UIProxy.SetLabelText(m_playerScoreDesc, MultiLang.GetText("击杀"));
                Client.UIProxy.SetLabelText(m_enemyScoreDesc, MultiLang.GetText("击杀"));

                Client.UIProxy.SetLabelText(m_playerScore, "0");
                Client.UIProxy.SetLabelText(m_enemyScore, "0");

                var cPveKillInfo = transform.GetComponent<BRAVANIA.PveKillInfo>();
                if (cPveKillInfo != null)
                {
                    cPveKillInfo.PlayerScore = m_playerName;
                    cPveKillInfo.EnemyScore = m_enemyName;

                    cPveKillInfo.PlayerKillCount = m_playerScore;
                    cPveKillInfo.EnemyKillCount = m_enemyScore;
                }

                // If GetTeamID(1) equals the red team ID, the backgrounds get the same recolouring
                // that SwitchBlueRed applies.
                uint uTeamId = core.PK3V3Processor.GetTeamID(1);
                if (uTeamId == PVEState.RedTeamID)
                {
                    GameObject findbg_r = topmenuUi.transform.Find("bg_R").gameObject;
                    GameObject findbg_l = topmenuUi.transform.Find("bg_L").gameObject;
                    Client.UIProxy.SetSpriteColor(findbg_r, new Color(0f, 149f / 255f, 210f / 255f));
                    Client.UIProxy.SetSpriteColor(findbg_l, new Color(176f / 255f, 0f, 0f));
                }
            }
            else if (PVEState.Instance.CurrentMapCfg.MapType == EMapType.EMT_TAOHUA)
            {
                // TaoHua hides every score field. It fills the enemy level and name only when the
                // processor has enemy info; otherwise the prefab text stays.
                GameCore.TaoHuaProcessor processor = core.GetTaoHua();

                m_playerScoreDesc.SetActive(false);
                m_playerScore.SetActive(false);

                m_enemyScoreDesc.SetActive(false);
                m_enemyScore.SetActive(false);

                TaoHuaEnemyInfo info = processor.EnemyInfo;
                if (info != null)
                {
                    Client.UIProxy.SetLabelText(m_enemyLevel, "LV." + info.m_wLevel.ToString());
                    Client.UIProxy.SetLabelText(m_enemyName, info.m_strName);
                }
            }
            else if (PVEState.Instance.IsPK2V2())
            {
                // The old 2v2 mode hides both info panels entirely, so none of the labels found
                // above are seen.
                topmenuUi.transform.Find("Player_Info").gameObject.SetActive(false);
                topmenuUi.transform.Find("Enemy_Info").gameObject.SetActive(false);
            }
            else if (PVEState.Instance.IsNewPK2V2())
            {
                // New 2v2 shows only the win counts. m_myScore is reset before RefreshScore fills
                // the counts from the scene. The three handlers registered here are removed by
                // UnInit in the matching branch.
                Client.UIProxy.SetLabelText(m_playerScoreDesc, MultiLang.GetText("比分"));
                Client.UIProxy.SetLabelText(m_enemyScoreDesc, MultiLang.GetText("比分"));
                m_playerLevel.SetActive(false);
                m_playerName.SetActive(false);
                m_enemyLevel.SetActive(false);
                m_enemyName.SetActive(false);
                m_myScore = 0;
                RefreshScore();

                CoreProxy.GetGameCore().AddProtocolHandlerDelegate((uint)ProtocolID.G2C_StartNewOneGame, OnStartNewOneGame);
                CoreProxy.GetGameCore().AddProtocolHandlerDelegate((uint)ProtocolID.G2C_OneGameResult, OnOneGameResult);
                CoreProxy.GetGameCore().AddProtocolHandlerDelegate((uint)ProtocolID.G2C_SyncTeamWinGameCount, OnSyncTeamWinGameCount);
            }
            else if (PVEState.Instance.IsJYZ())
            {
                m_playerName.SetActive(false);
                m_playerLevel.SetActive(false);
                // JYZ hides names and levels and starts both scores at "0". OnAddEliteMatchScore
                // then writes running totals into them.
                Client.UIProxy.SetLabelText(m_playerScoreDesc, MultiLang.GetText("积分: "));
                Client.UIProxy.SetLabelText(m_playerScore, "0");
                m_enemyName.SetActive(false);
                m_enemyLevel.SetActive(false);
                Client.UIProxy.SetLabelText(m_enemyScoreDesc, MultiLang.GetText("积分: "));
                Client.UIProxy.SetLabelText(m_enemyScore, "0");
                CoreProxy.GetGameCore().AddProtocolHandlerDelegate((uint)ProtocolID.G2C_AddEliteMatchScore, OnAddEliteMatchScore);
            }
        }

        /// <summary>
        /// Each removal branch mirrors a registration branch in Initialize and is chosen by the
        /// same PVEState checks. The champion handler is removed only for spectators, the only case
        /// that registers it.
        /// </summary>
        public void UnInit()
        {
            if (PVEState.Instance.IsJYZ())
            {
                CoreProxy.GetGameCore().RemoveProtocolHandlerDelegate((uint)ProtocolID.G2C_AddEliteMatchScore, OnAddEliteMatchScore);
            }
            else if (PVEState.Instance.IsChampion() && PVEState.Instance.IsChampionSpectator)
            {
                CoreProxy.GetGameCore().RemoveProtocolHandlerDelegate((uint)ProtocolID.G2C_WatchingChampionInfo, OnWatchingChampionInfo);
            }
            else if (PVEState.Instance.IsNewPK2V2())
            {
                CoreProxy.GetGameCore().RemoveProtocolHandlerDelegate((uint)ProtocolID.G2C_StartNewOneGame, OnStartNewOneGame);
                CoreProxy.GetGameCore().RemoveProtocolHandlerDelegate((uint)ProtocolID.G2C_OneGameResult, OnOneGameResult);
                CoreProxy.GetGameCore().RemoveProtocolHandlerDelegate((uint)ProtocolID.G2C_SyncTeamWinGameCount, OnSyncTeamWinGameCount);

            }

            Instance = null;
        }

        /// <summary>
        /// In the spectator view, the blue team fills the player side and the red team fills the
        /// enemy side. Each team's name is found by taking the account key whose queue value is
        /// that team ID and looking it up in the name table. If several accounts share a team, the
        /// last one read wins. A team with no match keeps an empty string. The handler unregisters
        /// itself at the end, so only the first reply is applied.
        /// </summary>
        void OnWatchingChampionInfo(uint dwProtocolID, object oProtocol, object oExtendProtoco)
        {
            var ptc = oProtocol as PtcG2CNtf_WatchingChampionInfo;

            if (GameCore.online1v1Processor.showScore)
            {
                Client.UIProxy.SetLabelText(m_playerScore, ptc.m_wBlueScore.ToString());
                Client.UIProxy.SetLabelText(m_enemyScore, ptc.m_wRedScore.ToString());
            }
            else
            {
                Client.UIProxy.SetLabelText(m_playerScore, string.Empty);
                Client.UIProxy.SetLabelText(m_enemyScore, string.Empty);
            }

            string blueNmae = string.Empty;
            string redName = string.Empty;

            foreach (var item in ptc.m_oInfo.m_oQueueInfo)
            {
                if (item.Value == SpectatorUI.BlueTeamId)
                {
                    ptc.m_oInfo.m_oNameInfo.TryGetValue(item.Key, out blueNmae);
                }
                else if (item.Value == SpectatorUI.RedTeamId)
                {
                    ptc.m_oInfo.m_oNameInfo.TryGetValue(item.Key, out redName);
                }
            }

            Client.UIProxy.SetLabelText(m_playerName, blueNmae);
            Client.UIProxy.SetLabelText(m_enemyName, redName);

            CoreProxy.GetGameCore().RemoveProtocolHandlerDelegate((uint)ProtocolID.G2C_WatchingChampionInfo, OnWatchingChampionInfo);
        }

        /// <summary>
        /// m_nTotalScore replaces the side's displayed total, and m_nScore, the per-event gain,
        /// floats above the scoring unit in blue. Spectators: the blue team fills the player side,
        /// any other team fills the enemy side, and the floating text shows for both. Participants:
        /// the own team fills the player side with the floating text, and other teams update only
        /// the enemy total.
        /// </summary>
        void OnAddEliteMatchScore(uint dwProtocolID, object oProtocol, object oExtendProtoco)
        {
            var ptc = oProtocol as PtcG2CNtf_AddEliteMatchScore;

            if (PVEState.Instance.IsSpectator)
            {
                if (ptc.m_dwTeamID == SpectatorUI.BlueTeamId)
                {
                    Client.UIProxy.SetLabelText(m_playerScore, ptc.m_nTotalScore.ToString());
                }
                else
                {
                    Client.UIProxy.SetLabelText(m_enemyScore, ptc.m_nTotalScore.ToString());
                }

                GameCore.CUnit unit = CoreProxy.GetGameCore().Scene.GetUnit(ptc.m_dwUnitID);
                if (unit != null)
                {
                    BRAVANIA.Role role = unit.ClientRole as BRAVANIA.Role;
                    if (role != null)
                    {
                        role.ShowText(ptc.m_nScore.ToString(), Color.blue);
                    }
                }
            }
            else
            {
                if (ptc.m_dwTeamID == PVEState.Instance.MyTeamId)
                {
                    Client.UIProxy.SetLabelText(m_playerScore, ptc.m_nTotalScore.ToString());

                    GameCore.CUnit unit = CoreProxy.GetGameCore().Scene.GetUnit(ptc.m_dwUnitID);
                    if (unit != null)
                    {
                        BRAVANIA.Role role = unit.ClientRole as BRAVANIA.Role;
                        if (role != null)
                        {
                            role.ShowText(ptc.m_nScore.ToString(), Color.blue);
                        }
                    }
                }
                else
                {
                    Client.UIProxy.SetLabelText(m_enemyScore, ptc.m_nTotalScore.ToString());
                }
            }
        }

        /// <summary>
        /// The game number is zero-based: 0 shows the first-game banner, 1 the second, and any
        /// higher value the deciding-game banner. User control is enabled again here after
        /// OnOneGameResult may have disabled it.
        /// </summary>
        private void OnStartNewOneGame(uint ptcID, object ptc, object extPtc)
        {
            var msg = ptc as PtcG2CNtf_StartNewOneGame;

            if (msg.m_dwCurGameNum < 1)
            {
                ShowTipFx(MultiLang.GetText("第一局"));
            }
            else if (msg.m_dwCurGameNum < 2)
            {
                ShowTipFx(MultiLang.GetText("第二局"));
            }
            else
            {
                ShowTipFx(MultiLang.GetText("决胜局"));
            }

            BRAVANIA.UserControl.Instance.Enable = true;
        }

        /// <summary>
        /// Uses the same zero-based game numbering as OnStartNewOneGame. The banner joins the
        /// session text with the localized win or loss text, and m_myScore moves by one.
        /// </summary>
        private void OnOneGameResult(uint ptcID, object ptc, object extPtc)
        {
            var msg = ptc as PtcG2CNtf_OneGameResult;
            string sessionText = string.Empty;
            if (msg.m_dwCurGameNum < 1)
            {
                sessionText = MultiLang.GetTextF("第一局");
            }
            else if (msg.m_dwCurGameNum < 2)
            {
                sessionText = MultiLang.GetTextF("第二局");
            }
            else
            {
                sessionText = MultiLang.GetTextF("决胜局");
            }

            if (msg.m_bWin)
            {
                ShowTipFx(sessionText + MultiLang.GetText("挑战成功"));
                m_myScore++;
            }
            else
            {
                ShowTipFx(sessionText + MultiLang.GetText("挑战失败"));
                m_myScore--;
            }

            // Another start effect is scheduled, with control disabled until the next game starts,
            // after game 0 always and after game 1 only when the series is level. For example, a
            // win then a loss gives m_myScore 0, so |0| < 2 and a deciding game follows. Two wins
            // give 2, so nothing is scheduled and control stays as it was.
            if (msg.m_dwCurGameNum < 1 || (msg.m_dwCurGameNum < 2 && Mathf.Abs(m_myScore) < 2))
            {
                PVEState.Instance.DelayShowStartFx(2);
                BRAVANIA.UserControl.Instance.Enable = false;
            }
        }

        /// <summary>
        /// The payload is not read; the counts are taken from the scene.
        /// </summary>
        private void OnSyncTeamWinGameCount(uint ptcID, object ptc, object extPtc)
        {
            RefreshScore();
        }

        /// <summary>
        /// Each call attaches a new banner and destroys it after 5 seconds, so overlapping calls
        /// stack banners. The same text goes to both session labels.
        /// </summary>
        private void ShowTipFx(string text)
        {
            GameObject sessionUI = Client.UIProxy.AttachtUI("UI/Battle/UI_PK2_Session");
            GameObject.Destroy(sessionUI, 5f);
            Client.UIProxy.SetLabelText(sessionUI.transform.Find("Logo/bg01/Session").gameObject, text);
            Client.UIProxy.SetLabelText(sessionUI.transform.Find("Logo/bg01/Session02").gameObject, text);
        }

        /// <summary>
        /// m_dwMyTeamSeq picks which of the scene's two win counts belongs to the player: 1 means
        /// the first team's count, 2 the second's. Any other value shows 0 to 0. This reads only
        /// scene fields, so it reflects whatever the scene last stored.
        /// </summary>
        void RefreshScore()
        {
            GameCore.CScene scene = CoreProxy.GetGameCore().Scene;
            if (scene == null)
            {
                return;
            }

            if (scene.m_dwMyTeamSeq == 1)
            {
                Client.UIProxy.SetLabelText(m_playerScore, scene.m_dwFirstTeamWinGameCount.ToString());
                Client.UIProxy.SetLabelText(m_enemyScore, scene.m_dwSecondTeamWinGameCount.ToString());
            }
            else if (scene.m_dwMyTeamSeq == 2)
            {
                Client.UIProxy.SetLabelText(m_playerScore, scene.m_dwSecondTeamWinGameCount.ToString());
                Client.UIProxy.SetLabelText(m_enemyScore, scene.m_dwFirstTeamWinGameCount.ToString());
            }
            else
            {
                Client.UIProxy.SetLabelText(m_playerScore, "0");
                Client.UIProxy.SetLabelText(m_enemyScore, "0");
            }

            // The search runs only while MyTeamId is 0. If the account is never found, each
            // refresh searches again. Team 101 gets the same background recolouring as
            // SwitchBlueRed.
            if (MyTeamId == 0)
            {
                ulong iMyAccountId = CoreProxy.GetGameCore().GetAccount().GetAccountID();
                for (int i = 0; i < scene.m_oVecQueueTeamInfo.Count; ++i)
                {
                    CQueueTeamInfo kQueueTeamInfo = scene.m_oVecQueueTeamInfo[i];
                    if (kQueueTeamInfo.m_qwAccountID == iMyAccountId)
                    {
                        MyTeamId = kQueueTeamInfo.m_dwBattleTeamID;
                        if (kQueueTeamInfo.m_dwBattleTeamID == 101)
                        {
                            GameObject findbg_r = m_root.transform.Find("bg_R").gameObject;
                            GameObject findbg_l = m_root.transform.Find("bg_L").gameObject;
                            Client.UIProxy.SetSpriteColor(findbg_r, new Color(0f, 149f / 255f, 210f / 255f));
                            Client.UIProxy.SetSpriteColor(findbg_l, new Color(176f / 255f, 0f, 0f));
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the right background to (0, 149/255, 210/255), about (0, 0.58, 0.82), and the left
        /// to (176/255, 0, 0), about (0.69, 0, 0). Both are fixed values, so repeated calls leave
        /// the same result.
        /// </summary>
        public void SwitchBlueRed()
        {
            GameObject findbg_r = m_root.transform.Find("bg_R").gameObject;
            GameObject findbg_l = m_root.transform.Find("bg_L").gameObject;
            Client.UIProxy.SetSpriteColor(findbg_r, new Color(0f, 149f / 255f, 210f / 255f));
            Client.UIProxy.SetSpriteColor(findbg_l, new Color(176f / 255f, 0f, 0f));
        }
    }
}
