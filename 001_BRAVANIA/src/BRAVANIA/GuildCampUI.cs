/*
 * Runs the client side of the guild camp quiz scene: it attaches the info, question and chat
 * panels, spawns two answer-area effects, and subscribes to the core's RPC replies, protocol
 * notices and chat messages. A new-question notice makes DisplayCurrentQuestion take the question
 * stored in the guild processor and either show it with an answering countdown or jump into the
 * answer-reveal phase. When the countdown ends, JudgeAnswerResult checks which area the player's
 * unit stands in and sends that letter; the reply starts ShowResult. Update ticks three countdowns
 * that share one time label, repeating invokes poll the rank list and steer the direction arrow,
 * and OnDestroy removes every registered handler.
 */
using GameCore;
using UnityEngine;
using System;
using System.Collections;
using OBBENOR;
using System.Collections.Generic;
using BRAVANIA.UI;
using core;
using core.message;
using core.chat;
using ChatMessage = core.chat.ChatMessage;
using core.guild;

namespace BRAVANIA
{
    public class GuildCampUI : MonoBehaviour
    {
        #region 各种预设的路径
        /// <summary>
        /// Resource paths loaded through AttachtUI or ResMgr: the loop effects mark answer areas 1
        /// and 2, the win variants are spawned on whichever area holds the correct answer, and the
        /// role effects play on a character after a right or wrong answer.
        /// </summary>
        private const string infoPanel_name = "UI/Guild/Bonefire/UI_Guild_Bonfire_Info";
        private const string questionPanel_name = "UI/Guild/Bonefire/UI_Guild_Bonfire_Tips";
        private const string messagePanel_name = "UI/Guild/Bonefire/UI_Guild_Bonfire_Message";
        private const string fx_pos1_name = "Fx/Common/system/FX_Scene_PVE_box_B_loop";
        private const string fx_pos1_win_name = "Fx/Common/system/FX_Scene_PVE_box_B_win";
        private const string fx_pos2_name = "Fx/Common/system/FX_Scene_PVE_box_R_loop";
        private const string fx_pos2_win_name = "Fx/Common/system/FX_Scene_PVE_box_R_win";
        private const string fx_win_ui_name = "Fx/UI/FX_UI_PVE_right";
        private const string fx_win_role_name = "Fx/Common/3v3/FX_Common_3v3_win_ref";
        private const string fx_lose_role_name = "Fx/Common/3v3/FX_Common_3v3_lose_ref";
        private const string fx_blue_arrow_name = "Fx/Common/system/FX_Common_PVE_jiantou_blue";
        private const string fx_red_arrow_name = "Fx/Common/system/FX_Common_PVE_jiantou_red";
        #endregion

        #region Public 变量
        /// <summary>
        /// Used in two ways: the player's remaining count is MaxQuestionCount minus the questions
        /// already answered, and the question label shows the index as MaxQuestionCount minus the
        /// questions left plus one.
        /// </summary>
        public int MaxQuestionCount = 5;
        #endregion

        #region Private 的变量
        private CCore core;
        private GlobalCfg gCfg;
        private EChatChannel channel = EChatChannel.CC_GUILD;
        /// <summary>
        /// Sent with every answer request; SetIsDouble(false) clears it after each answer reply and
        /// at each answer reveal, so it applies to a single question.
        /// </summary>
        private bool isDoubleScore = false;
        /// <summary>
        /// Double uses left, copied from each rank-list reply; SetIsDouble refuses to turn doubling
        /// on while it is zero.
        /// </summary>
        private byte doubleTimes;
        private float t = 5f;
        #endregion

        #region 帮派响应界面
        private GameObject m_infoUI;
        private GameObject m_startBtnUI;
        private GameObject m_openTimeUI;
        /// <summary>
        /// Each countdown below is a pair of a seconds value and a flag; Update ticks a value only
        /// while its flag is set, and the tick clears the flag once time runs out.
        /// </summary>
        private float timeToFirstQuestion = 0.0f;
        private bool isJustStart = false;
        private float timeToNextQuestion = 0.0f;
        private bool isWaitForNext = false;
        /// <summary>
        /// Counts down with unscaled time, unlike the other two countdowns, which use
        /// Time.deltaTime.
        /// </summary>
        private float timeRemaining = 0.0f;        // remaining time of answering the question
        private bool isCountingDown = false;
        /// <summary>
        /// Copied from the guild processor in DisplayCurrentQuestion; ShowQuestion,
        /// JudgeAnswerResult, ShowAnswer and ShowResult all read it without a null check.
        /// </summary>
        private PtcM2CNtf_NewQuestion currentQuestion = null;
        private AnswerQuestionRes currentAnswerResult = null;
        /// <summary>
        /// Only displayed; the next field, taken from the rank list, is the one that decides
        /// whether more questions follow.
        /// </summary>
        private int playerQuestionCountRemaining = 0;
        private int questionCountRemaining = 0;
        #endregion

        #region 答题区域
        /// <summary>
        /// The player's unit; it is not assigned in this class, yet InArea, SetArrow and ShowResult
        /// read its position or role directly.
        /// </summary>
        public CUnit m_unit;
        /// <summary>
        /// Effect objects spawned by InitAnswerArea; their transforms also define the local frame
        /// InArea uses to test whether the player stands in an area.
        /// </summary>
        private GameObject area1, area2;
        private GameObject m_questionAnswerUI, m_questionTextUI, m_questionWinUI, m_questionLoseUI, m_questionTLUI, m_questionCountUI;
        private GameObject m_questionUI, m_timeUI;
        /// <summary>
        /// The correct-area win effect that TwinkleFX blinks and then destroys and clears.
        /// </summary>
        private GameObject m_currentFX;
        /// <summary>
        /// Seconds since the current question started; DisplayCurrentQuestion sets it when resuming
        /// mid-reveal, and the countdown sets it to exactly the answering time when it expires.
        /// </summary>
        private uint currentQuestionElapseTime = 0;
        /// <summary>
        /// Lets the first rank-list reply after entering show a question that is already in
        /// progress; it is cleared on that first reply.
        /// </summary>
        private Boolean justEnter = true;
        #endregion

        #region 帮会聊天界面
        /// <summary>
        /// Number of messages shown in the table, capped at MaxMessageCount; multiplied by the row
        /// height to compute the scroll offset.
        /// </summary>
        private int messageCount = 0;
        private float messageUIHeight = 0f;
        private GameObject m_messageUI;
        private GameObject m_messageTableUI;
        private GameObject m_messageVoiceUI;
        private GameObject m_messageTextUI;
        private GameObject m_messageScrollUI;
        /// <summary>
        /// AddMessage drops the oldest row only while this is above zero, so zero or less means no
        /// limit.
        /// </summary>
        public static int MaxMessageCount = 20; //缺省的最大聊天数
        #endregion

        /// <summary>
        /// Indicator panel holding the blue and red arrows that UpdateArrow shows and SetArrow
        /// rotates.
        /// </summary>
        private GameObject m_arrow;
        private RedPacket m_redPacket;    //红包

        #region 初始化
		void Start () 
        {
            Initialize();
        }

        void Initialize()
        {
            // Everything below goes through core, so it must be fetched first; global config row 1
            // then supplies the timings, area positions, sizes and rotations used throughout.
            core = CoreProxy.GetGameCore();
            core.GuildProcessor.UpdateMyGuild();
            gCfg = core.TableMgr.GlobalTable.GetGlobalCfg((ushort)1);
            
            // 帮会响应界面
            var guildAP = this.transform.FindChild("Guild_Bonfire");
            // The camp root is activated here before the panels are attached beneath it.
            guildAP.gameObject.SetActive(true);
            m_infoUI = Client.UIProxy.AttachtUI(infoPanel_name, guildAP.Find("InfoAP").gameObject);   

            // Registered before the repeating rank-list request below is scheduled, so the first
            // reply is already handled.
            core.AddRpcHandlerDelegate((uint)ERpcId.S2C_GUILD_ANSWER_QUESTION_RANKLIST_GET, OnReceiveAnswerQuestionRankList);

            Client.UIProxy.RegisterClickEvent(m_infoUI.transform.FindChild("Double/Double_bn").gameObject, (go) => SetIsDouble(true));
            Client.UIProxy.RegisterClickEvent(m_infoUI.transform.FindChild("Quit_bn").gameObject, LeaveCamp);
            // The double-score group stays hidden until a guild data reply reports that a quiz is
            // running.
            m_infoUI.transform.FindChild("Double").gameObject.SetActive(false);
            

            EGuildTitleType eMyTitle = core.GuildProcessor.GetMyTitle();
            GuildClientData data = core.GuildProcessor.GetGuildData();

            m_startBtnUI = m_infoUI.transform.FindChild("Start_bn").gameObject;
            m_startBtnUI.SetActive(false);

            // This hint line is visible only when no quiz is running and none can be started;
            // OnGetGuildData and the end of the last question update it again.
            m_infoUI.transform.FindChild("Time/Info02").gameObject.SetActive(!data.m_bQuestionRunning && !data.m_bCanStartQuestion);

            m_openTimeUI = m_infoUI.transform.FindChild("Time").gameObject;

            // The label shows either the opening time or the guild level needed to unlock the
            // quiz, depending on whether the feature is open.
            if (core.GuildProcessor.IsQuestionFeatureOpened())
                Client.UIProxy.SetLabelText(m_infoUI.transform.Find("Time/Info01/Number").gameObject, MultiLang.GetText("答题开启时间"));
            else
                Client.UIProxy.SetLabelText(m_infoUI.transform.Find("Time/Info01/Number").gameObject, MultiLang.GetTextF("帮派{0}级开启", core.GuildProcessor.GetQuestionOpenLevel().ToString()));

            // Polls the rank list from 0.1 seconds after start at the configured interval; each
            // reply also refreshes the remaining-question and double-use counts that other methods
            // read.
            InvokeRepeating("RequestRefreshRankList", 0.1f, gCfg.m_fAnswerRankRefreshInterval);


            // 问题页面
            m_questionUI = Client.UIProxy.AttachtUI(questionPanel_name, guildAP.Find("TipsAP").gameObject);
            m_questionAnswerUI = m_questionUI.transform.FindChild("Answer").gameObject;
            m_questionTextUI = m_questionUI.transform.FindChild("Text").gameObject;
            m_questionWinUI = m_questionUI.transform.FindChild("Win").gameObject;
            m_questionLoseUI = m_questionUI.transform.FindChild("Lose").gameObject;
            m_questionTLUI = m_questionUI.transform.Find("TL").gameObject;
            m_questionCountUI = m_questionUI.transform.FindChild("Count").gameObject;
            // The question panel stays hidden until a start notice, a running-quiz guild reply or
            // a current question shows it.
            m_questionUI.SetActive(false);

            // Each handler added here has a matching removal in OnDestroy; adding a handler means
            // adding its removal too.
            core.AddRpcHandlerDelegate((uint)ERpcId.S2C_GUILD_ANSWER_QUESTION_START, OnStartAnswerQuestion);
            core.AddProtocolHandlerDelegate((uint)EProtocolId.S2C_NTF_GUILD_ANSWER_QUESTION_START, OnOtherStartAnswerQuestion);
            core.AddRpcHandlerDelegate((uint)ERpcId.S2C_GUILD_DATAGET, OnGetGuildData);
            core.AddProtocolHandlerDelegate((uint)EProtocolId.S2C_NTF_NEW_QUESTION, OnNewQuestionReceived);
            core.AddRpcHandlerDelegate((uint)ERpcId.S2C_GUILD_ANSWER_QUESTION_ANSWER, OnAnswerQuestion);
            core.AddProtocolHandlerDelegate((uint)EProtocolId.S2C_NTF_GUILD_ANSWER_QUESTION_FINISH, OnFinishQuestion);
            core.AddProtocolHandlerDelegate((uint)EProtocolId.S2C_NTF_OTHER_ANSWERING, OnOtherResult);

            // A single label shared by all three countdowns; when more than one is active in a
            // frame, the last one ticked in Update writes the text.
            m_timeUI = m_questionCountUI.transform.FindChild("Time").gameObject;

            // 答题区域
            area1 = InitAnswerArea(gCfg.m_oAnswerPosition1, gCfg.m_fAnswerAreaYRotation1, fx_pos1_name);
            area2 = InitAnswerArea(gCfg.m_oAnswerPosition2, gCfg.m_fAnswerAreaYRotation2, fx_pos2_name);

            // 聊天页面
            m_messageUI = Client.UIProxy.AttachtUI(messagePanel_name, guildAP.Find("MessageAP").gameObject);

            // The chat history loads before the live chat handler is added, so the stored messages
            // come first and new ones are appended after them.
            InitMessages();
            core.MessageDispatcher.AddHandler(MessageType.ChatMsgComing, OnMessageReceived);
            var speechBtn = m_messageUI.transform.FindChild("Message_bn01/TextMessage/SM_bn").gameObject;
            Client.UIProxy.EnsureUISpeechButton(speechBtn);
            Client.UIProxy.SetUISpeechButtonChannel(speechBtn, (uint)channel, 0); //工会ID已自动获取，因此可以传0。

            Client.UIProxy.RegisterClickEvent(m_messageUI.transform.FindChild("Message_bn01/TextMessage/Send_bn").gameObject, SendTextMessage);


            // The arrow sits at a fixed spot on the indicator panel and starts hidden; UpdateArrow
            // shows it ten times a second as needed.
            var rootObj = this.transform.FindChild("Indicator").gameObject;
            m_arrow = Client.UIProxy.AttachtUI("UI/Battle/Indicator1", rootObj);
            rootObj.SetActive(true);

            m_arrow.SetActive(false);
            m_arrow.transform.localPosition = new Vector3(-237f, -258f, 0f);
            InvokeRepeating("UpdateArrow", 0.1f, 0.1f);

            // Both arrow effects are placed from config and kept only in locals, so nothing here
            // moves or removes them later.
            GameObject fx_blue_arrow = ResMgr.Instance.Load(fx_blue_arrow_name) as GameObject;
            fx_blue_arrow.transform.position = new Vector3(gCfg.m_oAnswerArrow1.m_fX, gCfg.m_oAnswerArrow1.m_fY, gCfg.m_oAnswerArrow1.m_fZ);
            fx_blue_arrow.transform.Rotate(Vector3.up, gCfg.m_fAnswerArrow1YRotation);

            GameObject fx_red_arrow = ResMgr.Instance.Load(fx_red_arrow_name) as GameObject;
            fx_red_arrow.transform.position = new Vector3(gCfg.m_oAnswerArrow2.m_fX, gCfg.m_oAnswerArrow2.m_fY, gCfg.m_oAnswerArrow2.m_fZ);
            fx_red_arrow.transform.Rotate(Vector3.up, gCfg.m_fAnswerArrow2YRotation);

            justEnter = true;

            // 抢红包的功能
            m_redPacket = gameObject.AddComponent<RedPacket>();
            Client.UIProxy.RegisterClickEvent(m_infoUI.transform.FindChild("HB_bn").gameObject, (go) => {
                m_redPacket.m_packetUI.SetActive(false);
                m_redPacket.ShowMainMenu();
            });
            // Shows the grab count now; the method is public, so it can be called again when the
            // count changes.
            UpdateRedPacketTip();

            Client.UIProxy.RegisterClickEvent(m_infoUI.transform.FindChild("HB_Tips").gameObject, (go) => {
                m_redPacket.ShowRedPacket(30000);
            });
        }
        #endregion

        /// <summary>
        /// Order of the three ticks fixes which one writes the shared time label last in a frame.
        /// </summary>
        public void Update()
        {
            UpdateNextQuestionCountDown();
            UpdateStartQuestionCountDown();
            UpdateQuestionTimeCountDown();
        }

		/// <summary>
		/// Undoes every handler registration from Initialize, both RPC and protocol handlers plus
		/// the chat message handler.
		/// </summary>
		public void OnDestroy () 
        {
            core.RemoveRpcHandlerDelegate((uint)ERpcId.S2C_GUILD_ANSWER_QUESTION_START, OnStartAnswerQuestion);
            core.RemoveProtocolHandlerDelegate((uint)EProtocolId.S2C_NTF_GUILD_ANSWER_QUESTION_START, OnOtherStartAnswerQuestion);
            core.RemoveRpcHandlerDelegate((uint)ERpcId.S2C_GUILD_ANSWER_QUESTION_RANKLIST_GET, OnReceiveAnswerQuestionRankList);
            core.RemoveRpcHandlerDelegate((uint)ERpcId.S2C_GUILD_ANSWER_QUESTION_ANSWER, OnAnswerQuestion);
            core.RemoveProtocolHandlerDelegate((uint)EProtocolId.S2C_NTF_NEW_QUESTION, OnNewQuestionReceived);
            core.RemoveRpcHandlerDelegate((uint)ERpcId.S2C_GUILD_DATAGET, OnGetGuildData);
            core.MessageDispatcher.RemoveHandler(MessageType.ChatMsgComing, OnMessageReceived);
            core.RemoveProtocolHandlerDelegate((uint)EProtocolId.S2C_NTF_GUILD_ANSWER_QUESTION_FINISH, OnFinishQuestion);
            core.RemoveProtocolHandlerDelegate((uint)EProtocolId.S2C_NTF_OTHER_ANSWERING, OnOtherResult);
		}


        private void DebugOutput()
        {
            t -= Time.deltaTime;
            if (t <= 0f)
            {
                t += 5;

                Vector3 pos = new Vector3(m_unit.Position.Coordinate.m_fX,
                                          m_unit.Position.Coordinate.m_fY,
                                          m_unit.Position.Coordinate.m_fZ);

                Vector3 posOut1 = area1.transform.worldToLocalMatrix.MultiplyPoint(pos);

                Vector3 posOut2 = area2.transform.worldToLocalMatrix.MultiplyPoint(pos);
            }
        }

        /// <summary>
        /// 各种更新
        /// </summary>
        public void UpdateRedPacketTip()
        {
            // The tip object is shown only when at least one packet can be grabbed, and only then
            // does its text get the count.
            var tip = m_infoUI.transform.FindChild("HB_Tips").gameObject;
            int numCanGrab = core.GuildProcessor.NumRedPacketCanGrab;
            tip.SetActive(numCanGrab > 0);
            if (numCanGrab > 0)
            {
                Client.UIProxy.SetLabelText(tip.transform.FindChild("Text").gameObject, numCanGrab.ToString());
            }
        }

        /// <summary>
        /// Reply to a guild data request. When a quiz is running with a start countdown above zero,
        /// it shows the waiting text and starts the first-question countdown. It passes false so
        /// that no further guild data request is issued from inside this reply.
        /// </summary>
        private void OnGetGuildData(uint rpcID, object oArg, object oRes, object oExtendRes)
        {
            GuildClientData data = core.GuildProcessor.GetGuildData();
            if(  data.m_bQuestionRunning
              && data.m_dwQuestionCountDown > 0
                )
            {
                ShowStartAnswerQuestion(false);
                isJustStart = true;
                timeToFirstQuestion = (float)data.m_dwQuestionCountDown;
            }

            // The double-score group follows the running flag; the hint line uses the same rule as
            // in Initialize.
            m_infoUI.transform.FindChild("Double").gameObject.SetActive(data.m_bQuestionRunning);
            m_infoUI.transform.FindChild("Time/Info02").gameObject.SetActive(!data.m_bQuestionRunning && !data.m_bCanStartQuestion);
        }
       
        /// <summary>
        /// Puts the question panel into its waiting state: only the text is shown, carrying the
        /// preparation hint, and the start button is hidden. It then asks for fresh guild data
        /// unless told not to.
        /// </summary>
        private void ShowStartAnswerQuestion(bool updateGuild = true)
        {
            m_infoUI.transform.FindChild("Start_bn").gameObject.SetActive(false);
            m_questionUI.SetActive(true);

            m_questionTextUI.SetActive(true);
            m_questionWinUI.SetActive(false);
            m_questionLoseUI.SetActive(false);
            m_questionAnswerUI.SetActive(false);
            m_questionTLUI.SetActive(false);

            Client.UIProxy.SetLabelText(m_questionTextUI.transform.FindChild("Text").gameObject, MultiLang.GetText("帮会篝火答题准备的提示"));
            if (updateGuild) core.GuildProcessor.UpdateMyGuild();
        }

        /// <summary>
        /// Reply to this client's own start request: on success the waiting state is shown, and
        /// otherwise the error code appears as a tip.
        /// </summary>
        private void OnStartAnswerQuestion(uint rpcID, object oArg, object oRes, object oExtendRes)
        {
            StartAnswerQuestionRes res = oRes as StartAnswerQuestionRes;
            if (res.m_eResult.Equals(ECliRetCode.ECRC_SUCCESS))
            {
                ShowStartAnswerQuestion();                
            }
            else
            {
                Client.UIProxy.ShowErrorCodeTip(res.m_eResult, 3);
            }
        }
      
        /// <summary>
        /// Notice that the quiz was started, handled the same way as a successful reply, while also
        /// hiding the opening-time block and clearing the processor's question notification flag.
        /// </summary>
        private void OnOtherStartAnswerQuestion(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            m_startBtnUI.SetActive(false);
            m_openTimeUI.SetActive(false);

            ShowStartAnswerQuestion();

            core.GuildProcessor.SetNotifyQuestion(false);
        }
           
        void LeaveCamp(GameObject go)
        {
            CoreProxy.RequestLeaveScene(PVEState.Instance.LeaveSceneCallback);
        }

        /// <summary>
        /// Requests to turn doubling on are forced to false, with a tip, when no double uses
        /// remain; for example, with doubleTimes at 0 a click leaves isDoubleScore false. The two
        /// buttons swap so that only the one matching the final state shows.
        /// </summary>
        private void SetIsDouble(bool isDouble)
        {
            if (isDouble && doubleTimes <= 0)
            {
                isDouble = false;
                Client.UIProxy.ShowTip(MultiLang.GetText("双倍次数已用完"), 3);
            }

            isDoubleScore = isDouble;

            m_infoUI.transform.FindChild("Double/Double_bn").gameObject.SetActive(!isDouble);
            m_infoUI.transform.FindChild("Double/Double1_bn").gameObject.SetActive(isDouble);
        }

        //每隔一定时间刷新
        void RequestRefreshRankList()
        {
            core.GuildProcessor.RequestAnswerQuestionRankList();
        }

        private void OnReceiveAnswerQuestionRankList(uint rpcID, object oArg, object oRes, object oExtendRes)
        {
            GetAnswerQuestionRankListRes res = oRes as GetAnswerQuestionRankListRes;
            UpdateRankInfo(res);


        }

        /// <summary>
        /// Hides every row in the grid, then fills and shows one row per ranking entry by child
        /// index, so the grid needs at least as many children as there are entries. Rows are
        /// renamed with two-digit indexes, so row 3 becomes "03", and the label reads as rank, dot
        /// and account name.
        /// </summary>
        private void UpdateRankInfo(GetAnswerQuestionRankListRes info)
        {
            var grid = m_infoUI.transform.FindChild("UI_Guild_Bonfire_TopRank/Ranking/Grid").gameObject;
            Client.UIProxy.SetAllChildrenVisible(grid, false);

            for (int i = 0; i < info.m_oAnswerQuestionRankList.Count; ++i)
            {
                var item = grid.transform.GetChild(i).gameObject;
                item.name = string.Format("{0}", i).PadLeft(2, '0');
                AnswerQuestionRankItem rankItem = info.m_oAnswerQuestionRankList[i];
                Client.UIProxy.SetLabelText(item.transform.FindChild("Name").gameObject, string.Format("{0}{1}.{2}", "", i+1, rankItem.m_strAccountName));
                Client.UIProxy.SetLabelText(item.transform.FindChild("Number").gameObject, rankItem.m_dwScore.ToString());
                item.SetActive(true);
            }

            Client.UIProxy.GridRepositionNow(grid);

            // For example, with MaxQuestionCount 5 and 2 answered, the player is shown 3
            // remaining.
            playerQuestionCountRemaining = MaxQuestionCount - info.m_btAnswerQuestionCount;
            questionCountRemaining= info.m_btLastQuestionCount;
            doubleTimes = info.m_btLastDoubleTimes;

            Client.UIProxy.SetLabelText(m_infoUI.transform.FindChild("UI_Guild_Bonfire_TopRank/Player/Ranking/Number").gameObject, info.m_dwMyRank.ToString());
            Client.UIProxy.SetLabelText(m_infoUI.transform.FindChild("UI_Guild_Bonfire_TopRank/Player/Number/Number").gameObject, info.m_dwMyScore.ToString());
            Client.UIProxy.SetLabelText(m_infoUI.transform.FindChild("UI_Guild_Bonfire_TopRank/Player/Time/Number").gameObject, playerQuestionCountRemaining.ToString());

            Client.UIProxy.SetLabelText(m_infoUI.transform.FindChild("Double/Number").gameObject, info.m_btLastDoubleTimes.ToString());

            //刚进去时,如果正在答题,则显示题目
            if (justEnter)
            {
                justEnter = false;
                DisplayCurrentQuestion();
            }
        }

        /// <summary>
        /// Loads an effect, places it at the configured world position and turns it about the
        /// vertical axis; the returned object doubles as the answer area's frame.
        /// </summary>
        private GameObject InitAnswerArea(FloatVector3 position, float yRotation, string fxName)
        {
            GameObject go = ResMgr.Instance.Load(fxName) as GameObject;
            go.transform.position = new Vector3(position.m_fX,
                                                position.m_fY,
                                                position.m_fZ);
            go.transform.Rotate(Vector3.up, yRotation);

            return go;
        }

        /// <summary>
        /// Takes the processor's stored question and clears it there, so the same question is not
        /// shown twice. With, say, an answering time of 20 and a question interval of 40: an
        /// elapsed time of 5 shows the question with 15 seconds left; 25 goes straight to the
        /// reveal phase; 45 does nothing, since the question is over.
        /// </summary>
        private void DisplayCurrentQuestion()
        {
            if (core.GuildProcessor.currentQuestion == null) return;
            currentQuestion = core.GuildProcessor.currentQuestion;

            uint elapseTime = core.GuildProcessor.GetCurrentQuestionElapseTime();
            core.GuildProcessor.SetCurrentQuestion(null);

            //如果还有时间
            if (elapseTime < gCfg.m_wGuildCampQuestionTime)
            {
                timeRemaining = (float)(gCfg.m_wGuildCampQuestionTime - elapseTime);
                isCountingDown = true;
                ShowQuestion();
            }
            else
            {
                if (elapseTime < gCfg.m_dwNewQuestionInterval)
                {
                    currentQuestionElapseTime = elapseTime;
                    m_questionUI.SetActive(true);
                    m_questionTLUI.SetActive(false);
                    StartCoroutine("ShowAnswerAndNextQuestionComing");
                }
            }
        }

        /// <summary>
        /// The notice carries nothing used here; the question itself is read from the guild
        /// processor.
        /// </summary>
        private void OnNewQuestionReceived(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            DisplayCurrentQuestion();
        }


        /// <summary>
        /// Shown when the quiz finishes: the answer and count parts are hidden, and the text and
        /// the gained-TiLi block stay visible with the value from the notice.
        /// </summary>
        private void OnFinishQuestion(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            CProtocol ptc = (CProtocol)oProtocol;
            PtcM2CNtf_AnswerQuestionFinished finish = oProtocol as PtcM2CNtf_AnswerQuestionFinished;

            m_questionAnswerUI.SetActive(false);
            m_questionCountUI.SetActive(false);
            m_questionWinUI.SetActive(false);
            m_questionLoseUI.SetActive(false);

            m_questionTextUI.SetActive(true);
            m_questionTLUI.SetActive(true);

            Client.UIProxy.SetLabelText(m_questionTLUI.transform.FindChild("Number").gameObject, finish.m_dwGainTiLi.ToString());

        }


        /// <summary>
        /// Plays the right or wrong effect on another player's character; the player's own result
        /// is skipped here because ShowResult covers it. Units not found in the scene are ignored.
        /// </summary>
        private void OnOtherResult(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            CProtocol ptc = (CProtocol)oProtocol;
            PtcM2CNtf_AnswerQuestionResult result = oProtocol as PtcM2CNtf_AnswerQuestionResult;

            if (result.m_qwAccountID == core.Account.GetAccountID()) return;

            CUnit unit = null;
            unit = core.Scene.GetUnitByAccoutID(result.m_qwAccountID);

            if (unit != null)
            {
                string fxName = null;
                if (result.m_bIsRight)
                {
                    fxName = fx_win_role_name;
                }
                else
                {
                    fxName = fx_lose_role_name;
                }

                Role r = unit.ClientRole as Role;
                if (r.REF != null)
                {
                    FxManager.Instance.Play(fxName, r.REF, new Vector3(0.0f, 0, 0), 8, null);
                }   
            }
        }

        /// <summary>
        /// Shows the question with both answer labels. The prefix counts from the questions left,
        /// so with MaxQuestionCount 5 and 3 left the text starts "(3/5)".
        /// </summary>
        private void ShowQuestion()
        {
            m_questionUI.SetActive(true);
            m_questionAnswerUI.SetActive(true);
            m_questionCountUI.SetActive(true);

            m_questionWinUI.SetActive(false);
            m_questionLoseUI.SetActive(false);
            m_questionTextUI.SetActive(true);
            m_questionTLUI.SetActive(false);

            Client.UIProxy.SetLabelText(m_questionTextUI.transform.FindChild("Text").gameObject, string.Format("({0}/{1})", MaxQuestionCount - questionCountRemaining + 1, MaxQuestionCount) + currentQuestion.m_strDescription);
            Client.UIProxy.SetLabelText(m_questionAnswerUI.transform.FindChild("Yes/Text").gameObject, currentQuestion.m_strAnswerA);
            Client.UIProxy.SetLabelText(m_questionAnswerUI.transform.FindChild("No/Text").gameObject, currentQuestion.m_strAnswerB);
        }
      

        /// <summary>
        /// Result code 386 is shown as an error tip and nothing else happens; any other result
        /// clears doubling and runs the result display.
        /// </summary>
        private void OnAnswerQuestion(uint rpcID, object oArg, object oRes, object oExtendRes)
        {
            currentAnswerResult = oRes as AnswerQuestionRes;
            if ((int)currentAnswerResult.m_eResult == 386)
            {
                Client.UIProxy.ShowErrorCodeTip(currentAnswerResult.m_eResult, 3);
            }
            else
            {
                SetIsDouble(false);
                StartCoroutine("ShowResult");
            }
        }

        /// <summary>
        /// Converts the player's world position into the area object's local space and tests a
        /// rectangle centred on its origin: width along local x and length along local z, with
        /// height ignored. For example, a width of 4 accepts x from -2 to 2. The local matrix
        /// includes the object's scale, so the sizes are measured in the area's local units.
        /// </summary>
        private bool InArea(GameObject area, FloatVector3 position, float yRotation)
        {
            Vector3 lpos = new Vector3(m_unit.Position.Coordinate.m_fX,
                                       m_unit.Position.Coordinate.m_fY,
                                       m_unit.Position.Coordinate.m_fZ);

            Vector3 pos = area.transform.worldToLocalMatrix.MultiplyPoint(lpos);

            float x1 = -gCfg.m_fAnswerAreaWidth / 2;
            float x2 = gCfg.m_fAnswerAreaWidth / 2;
            if (x1 > pos.x || x2 < pos.x)
                return false;

            float z1 = -gCfg.m_fAnswerAreaLength / 2;
            float z2 = gCfg.m_fAnswerAreaLength / 2;
            return (z1 <= pos.z && z2 >= pos.z);
        }

        /// <summary>
        /// Area 1 is tested first and maps to "A", area 2 to "B"; a player standing in neither
        /// sends no answer at all.
        /// </summary>
        private void JudgeAnswerResult()
        {
            string result = null;
            if (InArea(area1, gCfg.m_oAnswerPosition1, gCfg.m_fAnswerAreaYRotation1))
            {
                result = "A";
            }
            else
            {
                if (InArea(area2, gCfg.m_oAnswerPosition2, gCfg.m_fAnswerAreaYRotation2))
                {
                    result = "B";
                }
            }

            if (result != null)
            {
                core.GuildProcessor.RequestAnswerQuestion(isDoubleScore, result, (uint)currentQuestion.m_wQuestionID);
            }
        }


        /// <summary>
        /// Any right answer other than "A" is shown as answer B's text.
        /// </summary>
        private void ShowAnswer()
        {
            m_questionAnswerUI.SetActive(false);
            m_questionCountUI.SetActive(false);
            m_questionWinUI.SetActive(false);
            m_questionLoseUI.SetActive(false);

            m_questionTextUI.SetActive(true);

            string answer = null;
            if (currentQuestion.m_strRightAnswer.Equals("A"))
            {
                answer = currentQuestion.m_strAnswerA;
            }
            else
            {
                answer = currentQuestion.m_strAnswerB;
            }
            
            Client.UIProxy.SetLabelText(m_questionTextUI.transform.FindChild("Text").gameObject, MultiLang.GetTextF("正确答案是：{0}", answer));
        }

        /// <summary>
        /// Blinks the win effect off for one frame once per second until the configured count is
        /// reached, then destroys it a second later. With a count of 3 it blinks twice and is
        /// destroyed 3 seconds after it started; with 1 or less it never blinks.
        /// </summary>
        private IEnumerator TwinkleFX()
        {
            int count = 1;
            while (count < gCfg.m_btQuestionWinFXTinkles)
            {
                yield return new WaitForSeconds(1f);
                m_currentFX.SetActive(false);
                yield return null;
                m_currentFX.SetActive(true);
                ++count;
            }
            yield return new WaitForSeconds(1f);
            Destroy(m_currentFX);
            m_currentFX = null;
        }

        /// <summary>
        /// On a right answer the role plays its win action, a score and TiLi tip appears, and a UI
        /// effect is attached beside the question panel and destroyed after 5 seconds. The role
        /// effect plays either way. The correct area then gets its win effect whatever the player
        /// chose, and after the configured result time the result blocks are hidden.
        /// </summary>
        private IEnumerator ShowResult()
        {
            m_questionUI.SetActive(true);
            m_questionAnswerUI.SetActive(false);
            m_questionCountUI.SetActive(false);
            m_questionWinUI.SetActive(false);
            m_questionLoseUI.SetActive(false);

            Role r = m_unit.ClientRole as Role;
            string fxName = null;
            if (currentAnswerResult.m_bIsRight)
            {
                r.Win();
                PVEState.Instance.ShowTip(MultiLang.GetTextF("积分 +{0}, 体力 +{1}", currentAnswerResult.m_dwScore, currentAnswerResult.m_dwTiLi), false);

                GameObject fx_win_ui = ResMgr.Instance.Load(fx_win_ui_name) as GameObject;
                fx_win_ui.transform.parent = m_questionUI.transform.parent;

                Destroy(fx_win_ui, 5);

                fxName = fx_win_role_name;
            }
            else
            {
                fxName = fx_lose_role_name;
            }

            if (r.REF != null)
            {
                FxManager.Instance.Play(fxName, r.REF, new Vector3(0.0f, 0, 0), 8, null);
            }

            if (currentQuestion.m_strRightAnswer.Equals("A"))
            {
                GameObject fx_pos1_win = ResMgr.Instance.Load(fx_pos1_win_name) as GameObject;
                fx_pos1_win.transform.position = new Vector3(gCfg.m_oAnswerPosition1.m_fX,
                                                             gCfg.m_oAnswerPosition1.m_fY,
                                                             gCfg.m_oAnswerPosition1.m_fZ);
                fx_pos1_win.transform.Rotate(Vector3.up, gCfg.m_fAnswerAreaYRotation1);
                m_currentFX = fx_pos1_win;
                StartCoroutine("TwinkleFX");
            }
            else
            {
                GameObject fx_pos2_win = ResMgr.Instance.Load(fx_pos2_win_name) as GameObject;
                fx_pos2_win.transform.position = new Vector3(gCfg.m_oAnswerPosition2.m_fX,
                                                             gCfg.m_oAnswerPosition2.m_fY,
                                                             gCfg.m_oAnswerPosition2.m_fZ);
                fx_pos2_win.transform.Rotate(Vector3.up, gCfg.m_fAnswerAreaYRotation2);
                m_currentFX = fx_pos2_win;
                StartCoroutine("TwinkleFX");
            }

            yield return new WaitForSeconds(gCfg.m_fShowAnswerResultTime);

            m_questionWinUI.SetActive(false);
            m_questionLoseUI.SetActive(false);
            m_questionTLUI.SetActive(false);
        }

        /// <summary>
        /// Returns true when no questions remain, which shows the end text; otherwise it shows the
        /// waiting text and starts the next-question countdown at nextTime seconds and returns
        /// false.
        /// </summary>
        private bool ShowNextQuestionComingorEnd(uint nextTime)
        {                                                  
            m_questionTextUI.SetActive(true);
            m_questionWinUI.SetActive(false);
            m_questionLoseUI.SetActive(false);
            m_questionAnswerUI.SetActive(false);
            if (questionCountRemaining > 0)
            {
                Client.UIProxy.SetLabelText(m_questionTextUI.transform.FindChild("Text").gameObject, MultiLang.GetText("帮会篝火一题结束后等下一题来的提示"));

                m_questionCountUI.SetActive(true);

                isWaitForNext = true;
                timeToNextQuestion = (float)nextTime;

                return false;
            }
            else
            {
                Client.UIProxy.SetLabelText(m_questionTextUI.transform.FindChild("Text").gameObject, MultiLang.GetText("帮会篝火答题全部结束后的提示"));

                m_questionCountUI.SetActive(false);

                return true;
            }
        }

        /// <summary>
        /// Splits the time after answering into a reveal phase and a waiting phase. With an
        /// answering time of 20, a show-answer time of 5 and an interval of 40: resuming at elapsed
        /// 22 shows the answer for 3 seconds and then counts down 15; at elapsed 30 it skips the
        /// reveal and counts down 10. On both callers the elapsed time is at least the answering
        /// time, so the difference stays non-negative.
        /// </summary>
        private IEnumerator ShowAnswerAndNextQuestionComing()
        {
            uint showNextTime = 0;
            if ((float)(currentQuestionElapseTime - gCfg.m_wGuildCampQuestionTime) < gCfg.m_fShowAnswerTime)
            {    
                ShowAnswer();

                SetIsDouble(false);

                yield return new WaitForSeconds(gCfg.m_fShowAnswerTime - (float)(currentQuestionElapseTime - gCfg.m_wGuildCampQuestionTime));

                // The next question's countdown is whatever is left of the interval after
                // answering and reveal, taken from config rather than from the elapsed time.
                showNextTime = gCfg.m_dwNewQuestionInterval - gCfg.m_wGuildCampQuestionTime - (uint)gCfg.m_fShowAnswerTime;
            }
            else
            {
                showNextTime = gCfg.m_dwNewQuestionInterval - currentQuestionElapseTime;
            }

            bool isEnd = ShowNextQuestionComingorEnd(showNextTime);

            if (isEnd)
            {
                // After the last question, the end hint stays up for the configured time before
                // the panel closes and the hint line returns to the info panel.
                yield return new WaitForSeconds(gCfg.m_fFinishQuestionHintTime);
                m_questionUI.SetActive(false);
                m_infoUI.transform.FindChild("Time/Info02").gameObject.SetActive(true);
            }
        }
        
        //更新答题的时间
        private void UpdateQuestionTimeCountDown()
        {
            // When time runs out, the answer is judged from the player's position at that moment,
            // and the reveal starts as if exactly the answering time has passed. Until then the
            // label shows whole seconds truncated, so 4.7 reads "4".
            if (!isCountingDown) return;

            timeRemaining -= Time.unscaledDeltaTime;

            if (timeRemaining <= 0)
            {
                isCountingDown = false;
                JudgeAnswerResult();

                currentQuestionElapseTime = gCfg.m_wGuildCampQuestionTime;
                StartCoroutine("ShowAnswerAndNextQuestionComing");
            }
            else
            {
                int seconds = (int)timeRemaining;
                Client.UIProxy.SetLabelText(m_timeUI, MultiLang.GetTextF("{0}秒", seconds));
            }
        }


        /// <summary>
        /// Display only: it never requests a question itself, since the next one arrives through
        /// the new-question notice.
        /// </summary>
        private void UpdateNextQuestionCountDown()
        {
            if (!isWaitForNext) return;

            timeToNextQuestion -= Time.deltaTime;

            if (timeToNextQuestion < 0)
            {
                isWaitForNext = false;
            }
            else
            {
                int seconds = (int)timeToNextQuestion;
                Client.UIProxy.SetLabelText(m_timeUI, MultiLang.GetTextF("{0}秒", seconds));
            }
        }

        //更新刚进答题的时间
        private void UpdateStartQuestionCountDown()
        {
            // Ticks the wait before the first question, using the value set from the guild data
            // countdown.
            if (!isJustStart) return;
           
            timeToFirstQuestion -= Time.deltaTime;
            if (timeToFirstQuestion <= 0)
            {
                isJustStart = false;
            }
            else
            {
                int seconds = (int)timeToFirstQuestion;
                Client.UIProxy.SetLabelText(m_timeUI, MultiLang.GetTextF("{0}秒", seconds));
            }
        }

        #region 聊天系统

        //发送文本消息
        private void SendTextMessage(GameObject go)
        {
            // The input box is cleared only after the text passes validation and is sent on the
            // guild channel; rejected text stays in the box.
            var textGameObject = m_messageUI.transform.FindChild("Message_bn01/TextMessage/Inputbox").gameObject;
            var text = Client.UIProxy.GetInputboxText(textGameObject);
            if (Client.UIProxy.GameStringValid(text, MultiLang.GetText("发言"), 1, 20, true))
            {
                core.ChatProcessor.SendMessage((int)channel, text, null, 0, 0);
                Client.UIProxy.SetInputboxText(textGameObject, string.Empty);
            }
        }

        //初始化消息列表
        private void InitMessages()
        {
            // The table holds two inactive templates, one for text rows and one for voice rows;
            // new rows are cloned from them, and the voice template's height serves as the row
            // height for scrolling.
            m_messageScrollUI = m_messageUI.transform.FindChild("Player_Message/Scroll View").gameObject;
            m_messageTableUI = m_messageScrollUI.transform.FindChild("Table").gameObject;
            m_messageTextUI = m_messageTableUI.transform.FindChild("Pleyer02").gameObject;
            m_messageTextUI.SetActive(false);

            m_messageVoiceUI = m_messageTableUI.transform.FindChild("Pleyer").gameObject;
            m_messageVoiceUI.SetActive(false);


            messageUIHeight = Client.UIProxy.GetWidgetHeight(m_messageVoiceUI);

            //获得消息
            var messages = core.ChatProcessor.GetMessages((int)channel);
            if (messages != null && messages.Count > 0)
            {
                // Only the newest MaxMessageCount stored messages are loaded: with 25 stored and a
                // cap of 20, indexes 5 to 24 are added.
                var startIndex = messages.Count > MaxMessageCount ? messages.Count - MaxMessageCount : 0;
                for (int i = startIndex; i < messages.Count; ++i)
                {
                    AddMessage(messages[i]);
                }

                messageCount = messages.Count - startIndex;

                Client.UIProxy.TableRepositionNow(m_messageTableUI);
                // The scroll runs one frame later, after the table reposition has taken effect,
                // and moves by one row height for each message beyond four; 20 messages scroll 16
                // rows.
                Client.UIProxy.CallFunctionAfterFrames((uigo) =>
                {
                    Client.UIProxy.SpringPanelToTargetPostion(m_messageScrollUI, 0, (messageCount > 4 ? messageCount - 4 : 0) * messageUIHeight);
                }, 1);
            }
        }

        //响应得到消息
        private void OnMessageReceived(Message msg)
        {
            var chatmsg = msg as CChatMsgComingMessage;
            // Messages from other channels are ignored; the count stays capped, since AddMessage
            // removes a row when the table is full.
            if (chatmsg.Channel != EChatChannel.CC_GUILD) return;

            AddMessage(chatmsg.Msg);
            messageCount = Mathf.Min(MaxMessageCount, messageCount + 1);
            Client.UIProxy.TableRepositionNow(m_messageTableUI);
            Client.UIProxy.SpringPanelToTargetPostion(m_messageScrollUI, 0, (messageCount > 4 ? messageCount - 4 : 0) * messageUIHeight);
        }

        //添加一条消息
        private void AddMessage(ChatMessage msg)
        {
            bool isVoice = msg.Voice != null && msg.Voice.Count > 0;
            // Children 0 and 1 of the table are the two templates, so the table is full at
            // MaxMessageCount plus 2 children, and the oldest real message sits at index 2.
            if (m_messageTableUI.transform.childCount >= MaxMessageCount + 2 && MaxMessageCount > 0)
            {
                var oldMessage = m_messageTableUI.transform.GetChild(2).gameObject;
                Destroy(oldMessage);
            }

            var messageUI = isVoice ? m_messageVoiceUI : m_messageTextUI;

            // The clone is reparented and then given the template's local position, rotation and
            // scale, so it matches the template inside the table.
            var newMessage = Instantiate(messageUI) as GameObject;
            newMessage.SetActive(true);
            newMessage.transform.parent = m_messageTableUI.transform;  //这个改变不了scale
            newMessage.transform.localPosition = messageUI.transform.localPosition;
            newMessage.transform.localRotation = messageUI.transform.localRotation;
            newMessage.transform.localScale = messageUI.transform.localScale;

            if (isVoice)
            {
                // Voice rows save the audio, show its length in seconds and play it on click; both
                // kinds of row then get the sender name and the text.
                Client.UIProxy.SaveAudioFile(msg);
                Client.UIProxy.SetLabelText(newMessage.transform.FindChild("SM_bn/Time").gameObject, MultiLang.GetTextF("{0}秒", msg.VoiceLen));

                Client.UIProxy.RegisterClickEvent(newMessage.transform.FindChild("SM_bn").gameObject, (go) =>
                {
                    Client.UIProxy.PlayAudio(msg);
                });
            }

            Client.UIProxy.SetLabelText(newMessage.transform.FindChild("Name").gameObject, msg.SourceName + ":");
            Client.UIProxy.SetLabelText(newMessage.transform.FindChild("Text").gameObject, msg.Text);
        }
        #endregion

        /// <summary>
        /// The arrow is hidden while no quiz is running or while the player stands inside either
        /// area; otherwise both arrows point toward their areas.
        /// </summary>
        private void UpdateArrow()
        {
            var data = core.GuildProcessor.GetGuildData();
            if (!data.m_bQuestionRunning)
            {
                m_arrow.SetActive(false);
                return;
            }

            if (InArea(area1, gCfg.m_oAnswerPosition1, gCfg.m_fAnswerAreaYRotation1))
            {
                m_arrow.SetActive(false);
            }
            else
            {
                if (InArea(area2, gCfg.m_oAnswerPosition2, gCfg.m_fAnswerAreaYRotation2))
                {
                    m_arrow.SetActive(false);
                }
                else
                {
                    m_arrow.SetActive(true);
                    SetArrow("IndicatorBlue", area1);
                    SetArrow("IndicatorRed", area2);

                }
            }
        }

        /// <summary>
        /// Uses only the x and z offsets from the player to the area's centre and converts them
        /// into a z rotation in degrees. For a target 1 to the right and 1 ahead, the base is -π/2
        /// plus atan(1) = π/4, giving -45 degrees; for one 1 to the left and 1 ahead, it is π/2
        /// minus π/4, giving 45 degrees.
        /// </summary>
        private void SetArrow(string name, GameObject area)
        {
            GameObject arrow = m_arrow.transform.FindChild(name).gameObject;

            Vector3 targetPointPoisition = area.transform.position;
            Vector3 currentPosition = new Vector3(m_unit.Position.Coordinate.m_fX, m_unit.Position.Coordinate.m_fY, m_unit.Position.Coordinate.m_fZ);

            float a = targetPointPoisition.z - currentPosition.z;
            float b = targetPointPoisition.x - currentPosition.x;
            float rot = Mathf.PI / 2f;
            if (targetPointPoisition.x > currentPosition.x)
                rot = -Mathf.PI / 2f;

            float rad = rot + Mathf.Atan(a / b);
            arrow.transform.rotation = Quaternion.Euler(0f, 0f, rad * Mathf.Rad2Deg);
        }
    }
}
