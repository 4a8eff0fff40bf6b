/*
 * Drives the guild-war battle HUD: the score header, the own-team hero panel with revive controls
 * and a death countdown, and the per-hero kill counters. Awake publishes the instance and attaches
 * the header. Start registers the RPC, protocol and message handlers that OnDestroy removes, and
 * builds the hero panel from m_myUnits, which must be assigned before Start. Start also requests a
 * war report once per second, and each reply in OnGetReport refreshes the scores and rebuilds the
 * core's team lists. The death of an own unit opens the panel and a countdown that gates revives;
 * a revive or a hero change closes it again.
 */
using GameCore;
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace BRAVANIA
{
    public class WarUI : MonoBehaviour
    {
        const string MISSION_TEAM_UI_NAME = "UI/Guild/GuildWar/UI_GuildWar_Mission_Team";
        const string KILL_INFO_UI_NAME    = "UI/Battle/UI_KillInfo";        

        public static WarUI Instance;

        /// <summary>
        /// When above zero, Start schedules ReleaseMemory repeatedly, using this value in seconds
        /// as both the delay and the period.
        /// </summary>
        public static float EnablePeroidGC = 0;

        private CCore core;
        private GameObject warUI;
        public GameObject missionTeamUI;

        //血池信息
        private GlobalCfg cfg;
        /// <summary>
        /// Per-template revive counts and stored HP of the account's guild-war heroes, read by
        /// SetHeroUI.
        /// </summary>
        private GuildWarHeroInfo m_warHeroInfo;

        LuaFunction setHeroInfoFunc;

        GameObject killInfoUI;
        /// <summary>
        /// Kill-counter labels; slot i belongs to the i-th unit returned by GetMyUnits.
        /// </summary>
        GameObject[] m_goKillList;
        /// <summary>
        /// Length of the death countdown in seconds, converted from the config's millisecond value.
        /// </summary>
        float m_fGuildWarDeadCountDown;
        /// <summary>
        /// Seconds left before a revive is allowed; zero or less means a revive is open.
        /// </summary>
        float m_fCurrentCountDown;
        GameObject m_goDeadCountDown;

        /// <summary>
        /// Set by every report: a player whose team ID is 101 is on the red side.
        /// </summary>
        public bool IsRedTeam = true;
        public bool IsTeamInited = false;
        /// <summary>
        /// Own heroes in panel order: entry i matches child i of HeroGrid.
        /// </summary>
        public List<CUnit> m_myUnits;

        public GameObject RemianTimeObj;
        public GameObject WebTypeObj;
        public GameObject WebPingObj;

        /// <summary>
        /// Together with GCTriggerTime, controls the single ReleaseMemory call scheduled after an
        /// own unit dies.
        /// </summary>
        public static bool EnableGC = true;

        public static float GCTriggerTime = 0.5f;

        void Awake()
        {
            Instance = this;
            GameObject apMine = transform.FindChild("AP_GuildWar").gameObject;
            apMine.SetActive(true);

            warUI = Client.UIProxy.AttachtUI("UI/Battle/GuildWar", apMine);

            RemianTimeObj = warUI.transform.Find("Time").gameObject;
            WebTypeObj = warUI.transform.Find("Web/WS").gameObject;
            WebPingObj = warUI.transform.Find("Web/Ping").gameObject;
        }

        void Start()
        {
            core = CoreProxy.GetGameCore();
            core.GuildProcessor.ResetMyUnits();
            core.GuildProcessor.ResetEnemyUnits();

            m_fCurrentCountDown = 0;

            // The config value is in milliseconds, so 10000 becomes 10 seconds.
            m_fGuildWarDeadCountDown = (float)core.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwGuildWarDeadCountDown / 1000;

            Client.UIProxy.SetLabelText(warUI.transform.FindChild("Name").gameObject,core.Scene.MapCfg.m_strMapName);

            // Requests a report at once and then every second; the replies arrive in OnGetReport.
            InvokeRepeating("ReqGetReport", 0, 1);
            
            core.AddRpcHandlerDelegate((uint)ERpc.eGuild_WarPlayerList, OnGetReport);

            //复活信息
            m_warHeroInfo = core.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList;

            setHeroInfoFunc = LuaScriptMgr.Instance.GetLuaFunction("gSetHeroInfo2");
            cfg = core.TableMgr.GlobalTable.GetGlobalCfg(1);


            missionTeamUI = Client.UIProxy.AttachtUI(MISSION_TEAM_UI_NAME ,gameObject);
            InitMissionTeam(); 

            // The panel starts hidden and opens only when an own unit dies.
            missionTeamUI.SetActive(false);

            Client.UIProxy.RegisterClickEvent( missionTeamUI.transform.FindChild("Exit").gameObject, delegate(GameObject go)
                                            { 
                                                CoreProxy.RequestLeaveScene(PVEState.Instance.LeaveSceneCallback); 
                                            });

            m_goDeadCountDown = missionTeamUI.transform.FindChild("Time/Number").gameObject;

            core.AddProtocolHandlerDelegate((uint)EPtc.eGtoC_ReviveUnit, OnUnitRevive);
            core.AddProtocolHandlerDelegate((uint)EPtc.eGtoC_AddGuildWarScore, OnAddGuildWarScore);

            killInfoUI = Client.UIProxy.AttachtUI(KILL_INFO_UI_NAME, transform.FindChild("AP_Head_L/Head_L(Clone)").gameObject);

            // One kill label per child of the kill-info UI, all hidden until a kill is reported.
            m_goKillList = new GameObject[killInfoUI.transform.childCount];
            for (int i = 0; i < m_goKillList.Length; i++)
            {
                m_goKillList[i] = killInfoUI.transform.GetChild(i).gameObject;
                m_goKillList[i].SetActive(false);
            }


            core.message.Dispatcher dispatcher = core.MessageDispatcher;
            dispatcher.AddHandler(global::core.message.MessageType.KillUnit, OnUnitKill);

            if( EnablePeroidGC > 0 )
            {
                InvokeRepeating("ReleaseMemory", EnablePeroidGC, EnablePeroidGC);
            }
        }


        /// <summary>
        /// Removes every handler that Start registered, so none of them runs after this component
        /// is destroyed.
        /// </summary>
        void OnDestroy()
        {
            core.RemoveRpcHandlerDelegate((uint)ERpc.eGuild_WarPlayerList, OnGetReport);
            core.RemoveProtocolHandlerDelegate((uint)EPtc.eGtoC_ReviveUnit, OnUnitRevive);
            core.RemoveProtocolHandlerDelegate((uint)EPtc.eGtoC_AddGuildWarScore, OnAddGuildWarScore);

            core.message.Dispatcher dispatcher = core.MessageDispatcher;
            dispatcher.RemoveHandler(global::core.message.MessageType.KillUnit, OnUnitKill);
        }

        void ReqGetReport()
        {
            core.GuildProcessor.ReqGetWarReport();
        }


        /// <summary>
        /// Refreshes one hero slot. A dead hero has its HP bar hidden and its remaining revives
        /// shown; with a maximum of 3 and 1 used, the label reads 2/3 and the tip is visible. A
        /// living hero shows stored HP over current maximum HP, or a full bar when no HP has been
        /// stored for its template. The click handler captures isDead and reviveCount as they are
        /// at this call, so the slot must be refreshed whenever that state changes.
        /// </summary>
        private void SetHeroUI(CUnit unit, GameObject item)
        {
            core.unit.IAttributes attr = unit.GetComponent(global::core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;

            bool isDead = attr.IsDead;

            uint maxReviveCount = cfg.m_dwGuildWarMaxReviveCount;

            ushort reviveCount = 0;
            uint hp = 0;
            bool isFirstIn = false;

            // A hero with no entry keeps a revive count of zero.
            if (m_warHeroInfo.m_oReviveCount.TryGetValue(unit.HeroInfo.m_dwTemplateID, out reviveCount))
            {
            }
            if (!m_warHeroInfo.m_oHP.TryGetValue(unit.HeroInfo.m_dwTemplateID, out hp))
            {
                isFirstIn = true;
            }

            GameObject tips = item.transform.FindChild("Times/Tips").gameObject;
            GameObject text = item.transform.FindChild("Times/Text").gameObject;

            GameObject hpObj = item.transform.FindChild("HP_pr").gameObject;
            GameObject hpBg = item.transform.FindChild("HP_pr/pr_bg").gameObject;
            if(isDead)
            {
                hpObj.SetActive(false);
                tips.SetActive( maxReviveCount - reviveCount != 0);
                text.SetActive(true);
                Client.UIProxy.SetLabelText(text, MultiLang.GetTextF("复活次数 {0}/{1}", maxReviveCount - reviveCount, maxReviveCount));
            }
            else
            {
                tips.SetActive( false );
                text.SetActive( false );
                hpObj.SetActive(true);
                if(isFirstIn) Client.UIProxy.SetProgressValue(hpBg,  1);
                else Client.UIProxy.SetProgressValue(hpBg, hp/attr[EAttribute.ATTR_MAX_HP]);
            }
            
            Client.UIProxy.SetLabelText(item.transform.FindChild("Name").gameObject, unit.RoleItem.Name);

            setHeroInfoFunc.Call(item.transform.FindChild("Hero_Head").gameObject,unit.HeroInfo, isDead, false, false, false);
            // Clicking a dead hero that has revives left asks the server to revive it, but only
            // once the countdown has run out. Clicking a living hero switches to that hero.
            Client.UIProxy.RegisterClickEvent(item, delegate(GameObject go)
                                            { 
                                                if(isDead && (maxReviveCount - reviveCount) > 0)
                                                {
                                                    if (m_fCurrentCountDown <= 0)
                                                    {
                                                        core.GuildProcessor.ReviveHero(unit.HeroInfo.m_dwTemplateID);
                                                    }
                                                    else
                                                    {
                                                        Client.UIProxy.ShowTip(MultiLang.GetTextF("复活CD中"));
                                                    }
                                                }

                                                if (!isDead)
                                                {
                                                    CAccount account = Player.Instance.GetAccount();
                                                    //switch hero
                                                    account.ChangeHero(unit.HeroInfo.m_dwTemplateID, false, false);
                                                }
                                                
                                            });
        }

        /// <summary>
        /// After a successful hero change, closes the panel and clears the countdown so it no
        /// longer blocks revives.
        /// </summary>
        public void OnChangeHeroSuccess(UInt32 roleId)
        {
            missionTeamUI.SetActive(false);
            StopDeadCountDown();
        }

        /// <summary>
        /// Hides every grid slot, then shows and fills one slot per own unit. HeroGrid needs at
        /// least as many children as m_myUnits has entries.
        /// </summary>
        void InitMissionTeam()
        {
            GameObject gridObj = missionTeamUI.transform.FindChild("HeroGrid").gameObject;
            Client.UIProxy.SetAllChildrenVisible(gridObj, false);

            for (int i = 0; i < m_myUnits.Count; i++)
            {
                GameObject item = gridObj.transform.GetChild(i).gameObject;
                item.SetActive(true);

                CUnit unit = m_myUnits[i];
                SetHeroUI(unit, item);
            }
        }

        /// <summary>
        /// Finds the revived unit's slot by unit ID, refreshes it, then closes the panel and clears
        /// the countdown. IDs that do not belong to own units are ignored.
        /// </summary>
        void OnUnitRevive(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            PtcG2CNtf_ReviveUnit protocol = oProtocol as PtcG2CNtf_ReviveUnit;

            for (int i = 0; i < m_myUnits.Count; i++)
            {
                if (m_myUnits[i].UnitID == protocol.m_dwUnitOrRoleID)
                {
                    GameObject gridObj = missionTeamUI.transform.FindChild("HeroGrid").gameObject;
                    GameObject item = gridObj.transform.GetChild(i).gameObject;
                    SetHeroUI(m_myUnits[i], item);

                    missionTeamUI.SetActive(false);
                    StopDeadCountDown();

                    break;
                }
            }
        }

        /// <summary>
        /// The death counterpart of OnUnitRevive: refreshes the slot, opens the panel and restarts
        /// the countdown. If EnableGC is set and the object is active, it also schedules a release
        /// of unused assets.
        /// </summary>
        public void OnUnitDead(core.unit.UnitDiedMessage msg)
        {
            for (int i = 0; i < m_myUnits.Count; i++)
            {
                if (m_myUnits[i].UnitID == msg.Unit.UnitID)
                {
                    GameObject gridObj = missionTeamUI.transform.FindChild("HeroGrid").gameObject;
                    GameObject item = gridObj.transform.GetChild(i).gameObject;
                    SetHeroUI(m_myUnits[i], item);

                    missionTeamUI.SetActive(true);
                    StarDeadCountDown();

                    if (EnableGC && gameObject.activeSelf )
                    {
                        Invoke("ReleaseMemory", GCTriggerTime);
                    }
                    break;
                }
            }


        }

        /// <summary>
        /// Called by name through Invoke and InvokeRepeating, so renaming it means updating those
        /// strings.
        /// </summary>
        void ReleaseMemory()
        {
            ResMgr.Instance.UnloadUnusedAssets();
        }

        /// <summary>
        /// Handles only KillUnitMessage. A slot whose own unit is the killer shows that unit's
        /// total hero kills. Slots past the unit count are hidden, and the other slots keep their
        /// last state.
        /// </summary>
        void OnUnitKill(core.message.Message m)
        {
            core.unit.KillUnitMessage msg = m as core.unit.KillUnitMessage;
            if (msg != null)
            {
                List<CUnit> units = core.GuildProcessor.GetMyUnits();
                for (int i = 0; i < m_goKillList.Length; i++)
                {
                    if (i < units.Count)
                    {
                        if (msg.Killer == units[i])
                        {
                            core.skill.DamageRecorder recoder = msg.Killer.GetComponent(global::core.unit.EUnitComponentType.DamageRecorder) as core.skill.DamageRecorder;

                            Client.UIProxy.SetLabelText(m_goKillList[i],recoder.TotalKilledHero.ToString());
                            m_goKillList[i].SetActive(true);
                        }
                    }
                    else
                    {
                        m_goKillList[i].SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Starts one second above the configured length, because the first tick runs at once and
        /// decrements. With 10 seconds the label shows 10, 9 and so on down to 0, and a revive
        /// opens when the value reaches zero.
        /// </summary>
        void StarDeadCountDown()
        {
            m_fCurrentCountDown = m_fGuildWarDeadCountDown + 1.0f;

            InvokeRepeating("DoDeadCountDown", 0.0f, 1.0f);
        }

        void StopDeadCountDown()
        {
            CancelInvoke("DoDeadCountDown");
            m_fCurrentCountDown = 0;
        }

        /// <summary>
        /// Called by name each second; once the value drops to zero or below, the label stays at 0.
        /// </summary>
        void DoDeadCountDown()
        {
            m_fCurrentCountDown--;
            if (m_fCurrentCountDown <= 0)
            {
                Client.UIProxy.SetLabelText(m_goDeadCountDown, ((int)(0)).ToString());
            }
            else
            {
                Client.UIProxy.SetLabelText(m_goDeadCountDown, ((int)(m_fCurrentCountDown)).ToString());
            }
        }


        private void swap<T>(ref T lhs, ref T rhs)
        {
            T temp = lhs;
            lhs = rhs;
            rhs = temp;
        }

        /// <summary>
        /// Rebuilds the header from a report. Players with team ID 101 go into the red list and all
        /// others into the second list. The local account's entry sets IsRedTeam and supplies its
        /// own score. If the local player is not red, the lists, scores, kill totals and colours
        /// are swapped, so the left side always shows the local player's team.
        /// </summary>
        void OnGetReport(uint dwProtocolID, System.Object oArg, System.Object oRes, System.Object oExtendRes)
        {
            warUI.SetActive(true);
            GetGuildWarReportRes res = oRes as GetGuildWarReportRes;

            UInt64 me = core.Account.AccountInfo.m_qwAccountID;

            // Stays red when the local account is missing from the report.
            IsRedTeam = true;
            IsTeamInited = true;

            List<WarPlayerInfo> myTeam = new List<WarPlayerInfo>();
            List<WarPlayerInfo> enemyTeam = new List<WarPlayerInfo>();

            uint myScore = 0;
            uint myKill = 0;
            for (int i = 0; i < res.m_oWarPlayers.Count; i++)
            {
                if (me == res.m_oWarPlayers[i].m_qwAccountID) {
                    IsRedTeam = res.m_oWarPlayers[i].m_dwBattleTeamID == 101;

                    myScore = res.m_oWarPlayers[i].m_dwGuildWarScore;
                    myKill = res.m_oWarPlayers[i].m_dwGuildWarKill;
                }

                if ( res.m_oWarPlayers[i].m_dwBattleTeamID == 101 )
                {
                    myTeam.Add(res.m_oWarPlayers[i]);
                }
                else
                {
                    enemyTeam.Add(res.m_oWarPlayers[i]);
                }
            }

            uint redScore = res.m_dwRedGuildScore;
            uint redKill = res.m_dwRedGuildKill;
            uint blueScore = res.m_dwBlueGuildScore;
            uint blueKill = res.m_dwBlueGuildKill;
            Color red = new Color(176 / 255f, 0, 0);
            Color blue = new Color(0, 149 / 255f, 210 / 255f);

            if(!IsRedTeam)//不是红色
            {
                swap(ref myTeam,ref enemyTeam);

                swap( ref redScore, ref blueScore );
                swap( ref redKill, ref blueKill);

                swap( ref red, ref blue);
            }

            Client.UIProxy.SetLabelText(warUI.transform.FindChild("Player_Info/Name").gameObject, myScore.ToString());
            Client.UIProxy.SetLabelText(warUI.transform.FindChild("Player_Info/Point/Number").gameObject, redScore.ToString());

            // After the swap, the left background uses the local team's colour.
            Client.UIProxy.SetSpriteColor(warUI.transform.FindChild("bg_L").gameObject, red);

            Client.UIProxy.SetLabelText(warUI.transform.FindChild("Enemy_Info/Point/Number").gameObject, blueScore.ToString());
            Client.UIProxy.SetSpriteColor(warUI.transform.FindChild("bg_R").gameObject, blue);



            // Passes both lists to the core, with the local team first.
            core.GuildProcessor.ResetTeam(myTeam, enemyTeam);
        }

        /// <summary>
        /// Shows a floating score above the scoring unit only when that unit is opposite to the
        /// first own hero. Does nothing for a wrong message type, no own heroes, an unknown unit,
        /// or a unit without a client Role.
        /// </summary>
        public void OnAddGuildWarScore(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            PtcG2CNtf_AddGuildWarScore pro = oProtocol as PtcG2CNtf_AddGuildWarScore;

            if (pro == null)
                return;

            if (m_myUnits.Count == 0)
                return;

            CUnit atker = core.Scene.GetUnit(pro.m_dwUnitID);

            if (atker == null)
                return;

            if (m_myUnits[0].GetOriginalRelation(atker) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                return;

            Role atkerRole = atker.ClientRole as Role;
            if (atkerRole == null)
                return;

            atkerRole.ShowText(pro.m_dwScore.ToString(), Color.blue);
        }


    }

}
