/*
 * Builds and keeps up a seven-slot battle portrait panel, with slots 0–2 for the local player's
 * teammates and slots 3–6 for the other team. Awake attaches the panel prefab under the battle UI,
 * wires each slot's child objects and starts a repeating refresh that calls each slot's Update.
 * Start then fills the slots from the scene's queue team list and registers the protocol 1331
 * handler, which places late arrivals in empty slots. It also schedules a delayed pass that puts a
 * dead-head widget on assigned slots that have no portrait yet. SetHeadInfo later binds a unit to
 * its slot by account id and swaps that widget for the hero head built by Lua.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCore;
using OBBENOR;

namespace BRAVANIA
{
    public class JYZHeadUI : MonoBehaviour
    {

        /// <summary>
        /// Prefab attached in Awake under the battle UI's AP_JYZ node, which is made active first.
        /// </summary>
        private const string uiPath = "UI/Battle/UI_JYZOtherHead";
        public static JYZHeadUI Instance;
        /// <summary>
        /// Seconds passed to Invoke in InitHeadInfo before CheckJYZHead runs.
        /// </summary>
        public static int DelayCheckPlayerDeadStatus = 5;

        private uint m_myTeamId;
        private ulong m_myAccountId;
        /// <summary>
        /// Fixed layout: indices 0–2 are own-team slots and 3–6 are other-team slots. Awake fills
        /// every entry, so the loops over the array assume none is null.
        /// </summary>
        private JYHeadUI[] m_uiHeadList = new JYHeadUI[7];
        private Transform m_root;
        /// <summary>
        /// Fetched once in Awake. SetHeadInfo calls it to build the hero head under a slot's Head
        /// object.
        /// </summary>
        private LuaInterface.LuaFunction m_gSetHeroInfo;

        private GameCore.CCore m_core;

        private void Awake()
        {
            Instance = this;
            m_gSetHeroInfo = LuaScriptMgr.Instance.GetLuaFunction("gSetHeroInfo2");
            m_core = CSingletonCore.Instance().Core;
            {
                GameObject parent = PVEState.Instance.BattleUI.transform.Find("AP_JYZ").gameObject;
                parent.SetActive(true);
                m_root = Client.UIProxy.AttachtUI(uiPath, parent).transform;
                Transform t = m_root.Find("Head_SL");
                // The first three Head_SL children fill indices 0–2. Each needs Hero_Head, Name
                // and HP/pr_bg children, or the lookups throw.
                for (int i = 0; i < 3; ++i)
                {
                    Transform tt = t.GetChild(i);
                    JYHeadUI ui = new JYHeadUI();
                    ui.Root = tt.gameObject;
                    ui.Head = tt.Find("Hero_Head").gameObject;
                    ui.Name = tt.Find("Name").gameObject;
                    ui.HP = tt.Find("HP/pr_bg").gameObject;
                    m_uiHeadList[i] = ui;
                }
                t = m_root.Find("Head_SR");
                // The four Head_SR children are stored at i+3, so both sides share one array.
                for (int i = 0; i < 4; ++i)
                {
                    Transform tt = t.GetChild(i);
                    JYHeadUI ui = new JYHeadUI();
                    ui.Root = tt.gameObject;
                    ui.Head = tt.Find("Hero_Head").gameObject;
                    ui.Name = tt.Find("Name").gameObject;
                    ui.HP =  tt.Find("HP/pr_bg").gameObject;
                    m_uiHeadList[i+3] = ui;
                }
                // This starts in Awake, before Start assigns any account ids, so slot Update runs
                // on unassigned slots too.
                this.InvokeRepeating("UpdateHead", PVEState.UI_Refresh_Interval, PVEState.UI_Refresh_Interval);
            }
        }

        private void Start()
        {
            InitHeadInfo();
        }

        private void OnDestroy()
        {
            Instance = null;
            // Removes the handler that InitHeadInfo added, so the core stops calling into a
            // destroyed component.
            m_core.RemoveProtocolHandlerDelegate(1331u, OnQueueTeamInfoChanged);
        }

        private void UpdateHead()
        {
            for (int i = 0; i < m_uiHeadList.Length; ++i)
            {
                m_uiHeadList[i].Update();
            }
        }

        /// <summary>
        /// Each entry is matched only within its own side's slot range. An account that already has
        /// a slot is skipped. Otherwise the first slot with AccountId 0 takes it and is shown, and
        /// if no slot is free the entry is dropped. The local player's own entry never gets a slot.
        /// Example: a teammate who arrives while slots 0 and 1 are filled takes slot 2.
        /// </summary>
        public void OnQueueTeamInfoChanged(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            PtcG2CNtf_QueueTeamInfo protocol = oProtocol as PtcG2CNtf_QueueTeamInfo;
            if (protocol == null)
            {
                Logger.LogError("JYZHead PtcG2CNtf_QueueTeamInfo protocol error.");
            }
            else
            {
                List<CQueueTeamInfo> queueTeam = protocol.m_oQueueTeam;
                for (int i = 0; i < queueTeam.Count; ++i)
                {
                    CQueueTeamInfo teamInfo = queueTeam[i];
                    // InitHeadInfo sets m_myTeamId before it registers this handler. If the local
                    // account was not found there, the id stays 0.
                    if (teamInfo.m_dwBattleTeamID == m_myTeamId)
                    {
                        //自己
                        if (teamInfo.m_qwAccountID == m_myAccountId)
                        {
                            continue;
                        }
                        bool hadInfo = false;
                        for (int j = 0; j < 3; ++j)
                        {
                            JYHeadUI ui = m_uiHeadList[j];
                            if (ui.AccountId == teamInfo.m_qwAccountID)
                            {
                                hadInfo = true;
                                break;
                            }
                        }
                        //已经存在则忽略
                        if (hadInfo == false)
                        {
                            //不存在，查看空缺位置
                            for (int j = 0; j < 3; ++j)
                            {
                                JYHeadUI ui = m_uiHeadList[j];
                                if (ui.AccountId == 0)
                                {
                                    ui.AccountId = teamInfo.m_qwAccountID;
                                    Client.UIProxy.SetLabelText(ui.Name, teamInfo.m_strAccountName);
                                    ui.Root.SetActive(true);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        bool hadInfo = false;
                        for (int j = 3; j < 7; ++j)
                        {
                            JYHeadUI ui = m_uiHeadList[j];
                            if (ui.AccountId == teamInfo.m_qwAccountID)
                            {
                                hadInfo = true;
                                break;
                            }
                        }
                        if (hadInfo == false)
                        {
                            for (int j = 3; j < 7; ++j)
                            {
                                JYHeadUI ui = m_uiHeadList[j];
                                if (ui.AccountId == 0)
                                {
                                    ui.AccountId = teamInfo.m_qwAccountID;
                                    Client.UIProxy.SetLabelText(ui.Name, teamInfo.m_strAccountName);
                                    ui.Root.SetActive(true);
                                    break;
                                }
                            }
                        }
                    }
                }

            }
        }

        public void InitHeadInfo()
        {
            //初始化
            int count = 0;
            // count walks the own-team slots from 0 and count2 walks the other-team slots from 3.
            int count2 = 3;
            List<CQueueTeamInfo> queueTeam = m_core.Scene.m_oVecQueueTeamInfo;
            // This stays 0 if the local account is not in the list, and then any entry with team
            // id 0 is treated as own team.
            uint myTeamId = 0;
            m_myAccountId = m_core.GetAccount().GetAccountID();
            for (int i = 0; i < queueTeam.Count; ++i)
            {
                CQueueTeamInfo teamInfo = queueTeam[i];
                if (teamInfo.m_qwAccountID == m_myAccountId)
                {
                    myTeamId = teamInfo.m_dwBattleTeamID;
                    m_myTeamId = myTeamId;
                    // When the local player is on the red team, the top menu's sides are switched.
                    if (myTeamId == SpectatorUI.RedTeamId)
                    {
                        PveTopMenu.Instance.SwitchBlueRed();
                    }
                    
                    break;
                }
            }
            for (int i = 0; i < queueTeam.Count; ++i)
            {
                CQueueTeamInfo teamInfo = queueTeam[i];
                if (teamInfo.m_dwBattleTeamID == myTeamId)
                {
                    if (count < 3)
                    {
                        // The local player is skipped without using a slot, so three other
                        // teammates fill exactly slots 0–2.
                        if (teamInfo.m_qwAccountID != m_myAccountId)
                        {
                            JYHeadUI ui = m_uiHeadList[count];
                            ui.AccountId = teamInfo.m_qwAccountID;
                            Client.UIProxy.SetLabelText(ui.Name, teamInfo.m_strAccountName);
                            count++;
                        }
                    }
                    else
                    {
                        // Reached only when a fourth teammate besides the local player is listed;
                        // that entry gets no slot.
                        Logger.LogError("Red Team count more than 4.");
                    }
                }
                else
                {
                    if (count2 < 7)
                    {
                        JYHeadUI ui = m_uiHeadList[count2];
                        ui.AccountId = teamInfo.m_qwAccountID;
                        Client.UIProxy.SetLabelText(ui.Name, teamInfo.m_strAccountName);
                        count2++;
                    }
                    else
                    {
                        Logger.LogError("Blue Team count more than 4.");
                    }
                }
            }
            // Unused slots are hidden and get no account id. Example: self plus two teammates
            // leaves count at 2, so only slot 2 is hidden.
            for (int i = count; i < 3; ++i)
            {
                m_uiHeadList[i].Root.SetActive(false);
            }
            for (int i = count2; i < 7; ++i)
            {
                m_uiHeadList[i].Root.SetActive(false);
            }
            // The handler is registered only after the initial fill, so notifications add to a
            // layout that is already populated.
            m_core.AddProtocolHandlerDelegate(1331u, OnQueueTeamInfoChanged);
            Invoke("CheckJYZHead", DelayCheckPlayerDeadStatus);
        }

        private void CheckJYZHead()
        {
            for (int i = 0; i < m_uiHeadList.Length; ++i)
            {
                JYHeadUI ui = m_uiHeadList[i];
                // An assigned slot with no child under Head has not yet received a hero head from
                // SetHeadInfo, so the dead-head widget is shown in its place.
                if (ui.AccountId > 0 && ui.Head.transform.childCount == 0)
                {
                    Client.UIProxy.AttachtUI("UI/Widget/Hero_DeadHead", ui.Head);
                }
            }
		}

        /// <summary>
        /// Finds the slot by account id. A unit with no matching slot is ignored.
        /// </summary>
        public void SetHeadInfo(GameCore.CUnit unit)
        {
            for (int i = 0; i < m_uiHeadList.Length; ++i)
            {
                if (unit.AccountID == m_uiHeadList[i].AccountId)
                {
                    JYHeadUI ui = m_uiHeadList[i];
                    ui.Unit = unit;
                    ui.Attr = unit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
                    // Only the first child is checked. If it is the widget added by CheckJYZHead,
                    // it is destroyed before the hero head is built. Unity defers Destroy to the
                    // end of the frame.
                    if (ui.Head.transform.childCount > 0)
                    {
                        GameObject obj = ui.Head.transform.GetChild(0).gameObject;
                        if (obj.name.IndexOf("Hero_DeadHead") >= 0)
                        {
                            GameObject.Destroy(obj);
                        }
                    }
                    // The first Lua return value must be a GameObject with an HH child, or the
                    // next line throws.
                    GameObject headGO = m_gSetHeroInfo.Call(ui.Head, unit.HeroInfo, false, true, true)[0] as GameObject;
                    ui.HeadImage = headGO.transform.Find("HH").gameObject;
                    // Clears the leave mark set by OnLeave, so a slot whose unit is bound again
                    // shows as present.
                    ui.IsGrey = false;
                    ui.LeaveFlag = false;
                    ui.Root.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Scans only own-team slots in order and returns the first bound unit that is not dead. It
        /// returns null when none qualifies, including before SetHeadInfo has set any Attr.
        /// </summary>
        public GameCore.CUnit GetAliveUnit()
        {
            for (int i = 0; i < 3; ++i)
            {
                JYHeadUI ui = m_uiHeadList[i];
                if (ui.Attr != null && ui.Attr.IsDead == false)
                {
                    return ui.Unit;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the flag changes. The slot keeps its account id and unit, so OnQueueTeamInfoChanged
        /// never sees it as free.
        /// </summary>
        public void OnLeave(GameCore.CUnit unit)
        {
            //标记一下
            for (int i = 0; i < m_uiHeadList.Length; ++i)
            {
                if (unit.AccountID == m_uiHeadList[i].AccountId)
                {
                    JYHeadUI ui = m_uiHeadList[i];
                    ui.LeaveFlag = true;
                    break;
                }
            }
        }
    }
}
