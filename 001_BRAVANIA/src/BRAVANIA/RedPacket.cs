/*
 * Drives a guild red-packet screen on this Unity object: a main panel with a menu page, a send
 * page, a TX page and a top-up store, plus a separate packet window for viewing and grabbing
 * packets. Start attaches the UI prefabs, wires the click handlers and registers the server RPC
 * and protocol handlers, which OnDestroy removes again. Player actions go out as requests through
 * GuildProcessor, and the replies and notifications come back through those handlers, which
 * refresh the balance labels or redraw the packet window. m_currentPage lets the close button step
 * back one page, while m_wRedPacketIndex and m_openedRedPacket decide which packet the window
 * shows and in which state.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using core;
using core.guild;


namespace BRAVANIA
{
    public class RedPacket : MonoBehaviour
    {
        private const string redPacketMain_name = "UI/Guild/UI_Guild_Bonus_Main";
        private const string redPacket_name = "UI/Guild/UI_Guild_Bonus";
        private const string memberList_name = "UI/Guild/UI_Guild_Bonus_Friend";
        private GameCore.CCore core;

        //home
        public enum CurrentPage
        {
            NoPage,
            MenuPage,
            PackPage,
            TXPage,
        }

        /// <summary>
        /// Set by ChangeToMenuPage, ChangeToPackPage and the bn03 handler; CloseCurrentPage reads
        /// it to decide whether to close the whole panel or return to the menu.
        /// </summary>
        CurrentPage m_currentPage;

        // main    
        private GameObject m_mainUI;
        private GameObject m_storeUI;

        private GameObject m_bonusUI;
        private GameObject m_menuUI;
        private GameObject m_packUI;
        private GameObject m_helpUI;

        /// <summary>
        /// Account ID and name of the member chosen in the member list; SendPacket sends the ID for
        /// a targeted packet, and SetPackIsRandom shows the name in the count field.
        /// </summary>
        private ulong assignID;
        private string assignName;

        /// <summary>
        /// True for a random packet with a player-entered count, false for a targeted packet whose
        /// count is fixed at 1 in SendPacket.
        /// </summary>
        bool isRandomPack = true;
        private GameObject m_txUI;
        /// <summary>
        /// Number of Update frames still left to reposition the member-list grid; ShowMemberList
        /// sets it to 3.
        /// </summary>
        private int m_repositionTimer = 0;
        // red packet begin

        public GameObject m_packetUI;

        /// <summary>
        /// Index into the list from GuildProcessor.GetRedPackets of the packet shown in the window;
        /// -1 means the window is hidden.
        /// </summary>
        public int m_wRedPacketIndex;

        /// <summary>
        /// Non-null while the window shows a grabbed packet in its After state; null means the
        /// unopened Befor state for the packet at m_wRedPacketIndex.
        /// </summary>
        private GuildProcessor.CRedPacket m_openedRedPacket;

        private GameObject m_memberListUI;

        // Use this for initialization
        void Start()
        {
			// The core must be fetched first, because InitMainUI and every handler below read it.
			core = CoreProxy.GetGameCore();

            m_mainUI = Client.UIProxy.AttachtUI(redPacketMain_name, this.gameObject);
            m_mainUI.SetActive(false);

            // InitMainUI looks its children up under m_mainUI, so it has to run after the prefab
            // is attached.
            InitMainUI();

            // red packet begin
            m_currentPage = CurrentPage.NoPage;
            m_packetUI = Client.UIProxy.AttachtUI(redPacket_name, this.gameObject);
            m_packetUI.SetActive(false);

            // Clicking the unopened packet sends a grab request for the entry at
            // m_wRedPacketIndex; the reply arrives in OnOpenRedPacket. The click does nothing
            // while a packet is already open.
            Client.UIProxy.RegisterClickEvent(m_packetUI.transform.FindChild("Bonus/Befor").gameObject, (GameObject go) =>
            {
                if (m_openedRedPacket == null)
                {
                    var rpListTmp = core.GuildProcessor.GetRedPackets();
                    core.GuildProcessor.ReqGrabRedPacket(rpListTmp[m_wRedPacketIndex].m_qwRedPacketID);
                }
            });
            Client.UIProxy.RegisterClickEvent(m_packetUI.transform.FindChild("Close_bn").gameObject, (GameObject go) =>
            {
                // After a grab, closing shows the newest packet again; OnOpenRedPacket has already
                // removed the grabbed one from GuildProcessor's list, so the next one comes up.
                if (m_openedRedPacket != null)
                {
                    m_openedRedPacket = null;
                    ShowRedPacket(30000);
                }
                else
                {
                    // Otherwise the window steps back to the previous packet. Example: from index
                    // 1 it shows index 0, then from 0 it goes to -1, which ShowRedPacket treats as
                    // hidden; at -1 the index stays put.
                    if (m_wRedPacketIndex >= 0) { m_wRedPacketIndex--; }
                    ShowRedPacket(m_wRedPacketIndex);
                }
            });

            // 30000 is the value ShowRedPacket takes as "show the newest packet"; at startup this
            // opens the window only if packets already exist.
            ShowRedPacket(30000);
            m_memberListUI = Client.UIProxy.AttachtUI(memberList_name, this.gameObject);
            m_memberListUI.SetActive(false);
            Client.UIProxy.RegisterClickEvent(m_memberListUI.transform.FindChild("black_bg").gameObject, (GameObject x) =>
            {
                m_memberListUI.SetActive(false);
            });

            // help
            m_helpUI = Client.UIProxy.AttachtUI("UI/Guild/UI_Guild_Bonus_Help", this.gameObject);
            m_helpUI.SetActive(false);
            Client.UIProxy.SetLabelText(m_helpUI.transform.FindChild("Notice/Notice_Text/Scroll View/Grid/Text").gameObject, MultiLang.GetText("红包帮助"));
            Client.UIProxy.RegisterClickEvent(m_helpUI.transform.FindChild("Notice_bn").gameObject, (GameObject x) =>
            {
                m_helpUI.SetActive(false);
            });
            // Registered last, once all the UI the handlers touch exists; RemoveProtocols in
            // OnDestroy undoes these same registrations, so the two lists must stay paired.
            RegisterProtocols();
        }

        void OnDestroy()
        {
            m_openedRedPacket = null;
            RemoveProtocols();
        }

        /// <summary>
        /// Keeps calling GridRepositionNow for a few frames after ShowMemberList fills the grid,
        /// not just once; the counter stops the calls when it reaches zero.
        /// </summary>
        void Update()
        {
            if(m_repositionTimer > 0)
            {
                --m_repositionTimer;
                Client.UIProxy.GridRepositionNow(m_memberListUI.transform.FindChild("Friendlist/Scroll View/Grid").gameObject);
            }
        }
        
        /// <summary>
        /// Caches the page objects under Bonus, wires the menu, send-page and TX buttons, and fills
        /// the store grid. The Balance and bn04 lambdas read m_storeUI only when clicked, so
        /// assigning it further down is in time.
        /// </summary>
        private void InitMainUI()
        {
            m_bonusUI = m_mainUI.transform.FindChild("Bonus").gameObject;

            m_menuUI = m_bonusUI.transform.FindChild("HB_Main").gameObject;
            m_packUI = m_bonusUI.transform.FindChild("HB_Info").gameObject;
            m_txUI = m_bonusUI.transform.FindChild("TX").gameObject;

            Client.UIProxy.RegisterClickEvent(m_bonusUI.transform.FindChild("Help_bn").gameObject, HelpPage);
            Client.UIProxy.RegisterClickEvent(m_bonusUI.transform.FindChild("Close_bn").gameObject, CloseCurrentPage);
            Client.UIProxy.RegisterClickEvent(m_menuUI.transform.FindChild("Balance").gameObject, (GameObject go) => {
                m_storeUI.SetActive(true);
            });
            Client.UIProxy.RegisterClickEvent(m_menuUI.transform.FindChild("bn01").gameObject, (GameObject go) => {
                ChangeToPackPage(true);
            });
            // bn02 first asks for fresh guild data and adds a one-shot handler; OnGetGuildData
            // removes it and then opens the member list for choosing a target.
            Client.UIProxy.RegisterClickEvent(m_menuUI.transform.FindChild("bn02").gameObject, (GameObject go) => {
                core.AddRpcHandlerDelegate((uint)RPCType.ReqGuildData, OnGetGuildData);
                core.GuildProcessor.UpdateMyGuild();
            });
            Client.UIProxy.RegisterClickEvent(m_menuUI.transform.FindChild("bn04").gameObject, (GameObject go) => {
                m_storeUI.SetActive(true);
            });
            Client.UIProxy.RegisterClickEvent(m_menuUI.transform.FindChild("bn03").gameObject, (GameObject go) => {
                m_menuUI.SetActive(false);
                m_txUI.SetActive(true);
                m_currentPage = CurrentPage.TXPage;
                // The TX page shows the same pool balance as the menu when it opens.
                Client.UIProxy.SetLabelText(m_txUI.transform.FindChild("Balance/Number").gameObject, core.Account.GetRemainRedPacketPool().ToString());
            });
            Client.UIProxy.RegisterClickEvent(m_packUI.transform.FindChild("CZ_bn").gameObject, (GameObject go) => {
                m_storeUI.SetActive(true);
            });
            Client.UIProxy.RegisterClickEvent(m_packUI.transform.FindChild("FS_bn").gameObject, (GameObject go) => {
                SendPacket();
            });
            Client.UIProxy.RegisterClickEvent(m_packUI.transform.FindChild("CS/PT_bn").gameObject, ShowMemberList);
            Client.UIProxy.RegisterClickEvent(m_packUI.transform.FindChild("CS/SQ_bn").gameObject, (GameObject go) => {
                SetPackIsRandom(true);
            });
            Client.UIProxy.RegisterClickEvent(m_txUI.transform.FindChild("bn").gameObject, (GameObject go) => {
                TX();
            });

            // store
            m_storeUI = m_mainUI.transform.FindChild("Gemstore").gameObject;
            Client.UIProxy.RegisterClickEvent(m_storeUI.transform.FindChild("Close_bn").gameObject, (GameObject go) => {
                m_storeUI.SetActive(false);
            });
            GameObject grid = m_storeUI.transform.FindChild("Grid").gameObject;
            // Fills the six store buttons with recharge configs 1 to 6, and config i goes to grid
            // child i-1. The diamond label divides the charge in fen by the global fen-per-yuanbao
            // setting; the price divides by 100.0, so 600 fen shows as 6.
            for (int i = 1; i <= 6; i++)
            {
                // Declared inside the loop body, so each click lambda keeps its own config and
                // charges that button's amount.
                FirstChargeReward recharge = Player.Instance.GetRechargeCfg(i);
                GameObject go = grid.transform.GetChild(i - 1).gameObject;
                Client.UIProxy.SetLabelText(go.transform.FindChild("Text").gameObject, MultiLang.GetTextF("{0}钻石", recharge.m_dwChargeFen / CoreProxy.GetGlobalCfg().m_dwFenForBuyOneYuanBao));
                Client.UIProxy.SetLabelText(go.transform.FindChild("Price/Number").gameObject, MultiLang.GetTextF("{0}元", recharge.m_dwChargeFen / 100.0));
                Client.UIProxy.RegisterClickEvent(go, (GameObject go1) =>
                {
                    PaymentPlugin.RequestCharge(ERMBChargeType.ECT_RED_PACKET, (int)recharge.m_dwChargeFen, 0);
                });
            }
        }

        private void RegisterProtocols()
        {
            core.AddRpcHandlerDelegate((uint)RPCType.WithdrawRedPacket, OnWithDraw);
            core.AddRpcHandlerDelegate((uint)RPCType.GiveRedPacket, OnGive);
            core.AddProtocolHandlerDelegate((ushort)PROTOCOLTYPE.M2CNtf_ChargeSuccess, OnChargeSuccess);
            core.AddProtocolHandlerDelegate((ushort)PROTOCOLTYPE.M2CNtf_NewRedPacket, OnNewRedPacket);
            core.AddProtocolHandlerDelegate((ushort)PROTOCOLTYPE.M2CNtf_GrabRedPacket, OnRedPacketUpdate);
            core.AddRpcHandlerDelegate((uint)RPCType.GrabRedPacket, OnOpenRedPacket);
            core.AddProtocolHandlerDelegate((ushort)PROTOCOLTYPE.M2CNtf_RedPacketChange, OnRedPacketChange);
        }

        private void RemoveProtocols()
        {
            core.RemoveRpcHandlerDelegate((uint)RPCType.WithdrawRedPacket, OnWithDraw);
            core.RemoveRpcHandlerDelegate((uint)RPCType.GiveRedPacket, OnGive);
            core.RemoveProtocolHandlerDelegate((ushort)PROTOCOLTYPE.M2CNtf_ChargeSuccess, OnChargeSuccess);
            core.RemoveProtocolHandlerDelegate((ushort)PROTOCOLTYPE.M2CNtf_NewRedPacket, OnNewRedPacket);
            core.RemoveProtocolHandlerDelegate((ushort)PROTOCOLTYPE.M2CNtf_GrabRedPacket, OnRedPacketUpdate);
            core.RemoveRpcHandlerDelegate((uint)RPCType.GrabRedPacket, OnOpenRedPacket);
            core.RemoveProtocolHandlerDelegate((ushort)PROTOCOLTYPE.M2CNtf_RedPacketChange, OnRedPacketChange);
        }

        /// <summary>
        /// Public entry for opening the panel: hides the store and the sub-pages, then shows the
        /// menu with a fresh pool balance.
        /// </summary>
        public void ShowMainMenu()
        {
            m_mainUI.SetActive(true);

            m_storeUI.SetActive(false);
            m_bonusUI.SetActive(true);
            m_packUI.SetActive(false);
            m_txUI.SetActive(false);
            ChangeToMenuPage();
        }

        private void ChangeToMenuPage()
        {
            m_menuUI.SetActive(true);
            m_currentPage = CurrentPage.MenuPage;
            Client.UIProxy.SetLabelText(m_menuUI.transform.FindChild("Balance/Number").gameObject, core.Account.GetRemainRedPacketPool().ToString());
        }

        /// <summary>
        /// The member list is hidden on every close. From the menu the whole panel closes and the
        /// page becomes NoPage; from the send or TX page it returns to the menu. NoPage matches no
        /// case and does nothing.
        /// </summary>
        private void CloseCurrentPage(GameObject go)
        {
            m_memberListUI.SetActive(false);
            switch (m_currentPage)
            {
                case CurrentPage.MenuPage:
                    m_mainUI.SetActive(false);
                    m_currentPage = CurrentPage.NoPage;
                    break;
                case CurrentPage.PackPage:
                    m_packUI.SetActive(false);
                    ChangeToMenuPage();
                    break;
                case CurrentPage.TXPage:
                    m_txUI.SetActive(false);
                    ChangeToMenuPage();
                    break;
            }
        }

        private void HelpPage(GameObject go)
        {
            m_helpUI.SetActive(true);
        }

        /// <summary>
        /// Puts the send page into random or targeted mode. Both inputs are cleared, and the count
        /// input loses its collider in targeted mode, so the member's name stays in that field in
        /// place of a count.
        /// </summary>
        private void SetPackIsRandom(bool isRandom)
        {
            isRandomPack = isRandom;
            // Both mode buttons are hidden whichever mode is chosen.
            m_packUI.transform.FindChild("CS/PT_bn").gameObject.SetActive(false);
            m_packUI.transform.FindChild("CS/SQ_bn").gameObject.SetActive(false);
            string numberTitle, numberdefault, packTitle;
            if (isRandom)
            {
                numberTitle = MultiLang.GetText("红包个数");
                numberdefault = MultiLang.GetText("请输入红包个数");
                packTitle = MultiLang.GetText("手气红包");
            }
            else
            {
                numberTitle = MultiLang.GetText("指定帮众");
                numberdefault = assignName;
                packTitle = MultiLang.GetText("指定红包");
            }
            GameObject go = m_packUI.transform.FindChild("Number/Inputbox").gameObject;
            Client.UIProxy.SetUIInputText(go, string.Empty);
            go = m_packUI.transform.FindChild("Money/Inputbox").gameObject;
            Client.UIProxy.SetUIInputText(go, string.Empty);
            Client.UIProxy.EnableBoxCollider(m_packUI.transform.FindChild("Number/Inputbox").gameObject, isRandom);
            Client.UIProxy.SetLabelText(m_packUI.transform.FindChild("Number/Title").gameObject, numberTitle);
            Client.UIProxy.SetLabelText(m_packUI.transform.FindChild("Number/Inputbox/Number").gameObject, numberdefault);
            Client.UIProxy.SetLabelText(m_packUI.transform.FindChild("CS/Info").gameObject, packTitle);
        }

        /// <summary>
        /// Records PackPage before SetPackIsRandom so the close button returns to the menu.
        /// </summary>
        private void ChangeToPackPage(bool isRandom)
        {
            m_menuUI.SetActive(false);
            m_packUI.SetActive(true);
            m_currentPage = CurrentPage.PackPage;
            Client.UIProxy.SetLabelText(m_packUI.transform.FindChild("Balance/Number").gameObject, core.Account.GetRemainRedPacketPool().ToString());
            SetPackIsRandom(isRandom);
        }

        /// <summary>
        /// Reads and checks the inputs before sending the request; a parse error shows a tip and
        /// sends nothing. The reply arrives in OnGive.
        /// </summary>
        private void SendPacket()
        {
            int count = 1;
            if (isRandomPack)
            {
                string countContent = Client.UIProxy.GetInputboxText(m_packUI.transform.FindChild("Number/Inputbox").gameObject);
                try
                {
                    count = int.Parse(countContent);
                }
                catch (Exception)
                {
                    Client.UIProxy.ShowTip(MultiLang.GetText("输入红包个数有误"), 3.0f);
                    return;
                }
            }
            string moneyContent = Client.UIProxy.GetInputboxText(m_packUI.transform.FindChild("Money/Inputbox").gameObject);
            int money;
            try
            {
                money = int.Parse(moneyContent);
            }
            catch (Exception)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("输入红包金额有误"), 3.0f);
                return;
            }
            // Each packet needs at least one unit, so a count above the amount is refused.
            // Example: 5 packets with 3 diamonds is rejected, while 3 with 3 is sent.
            if (count > money)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("红包金额小于红包个数"), 3.0f);
                return;
            }
            // Random packets send target 0; targeted ones send the member chosen in
            // ShowMemberList, with count 1.
            core.GuildProcessor.ReqGiveRedPacket(isRandomPack, (uint)count, (uint)money, isRandomPack ? 0 : assignID);
        }

        /// <summary>
        /// Withdraws from the red-packet pool after checking the amount against the balance held
        /// locally; the server reply comes back in OnWithDraw.
        /// </summary>
        private void TX()
        {
            string moneyContent = Client.UIProxy.GetInputboxText(m_txUI.transform.FindChild("Money/Inputbox").gameObject);
            int money;
            try
            {
                money = int.Parse(moneyContent);
            }
            catch (Exception)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("输入提现金额有误"), 3.0f);
                return;
            }

            if ((ulong)money > core.Account.GetRemainRedPacketPool())
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("红包池金额不足"), 3.0f);
                return;
            }
            core.GuildProcessor.ReqWithdrawRedPacket((uint)money);
        }

        /// <summary>
        /// Reply to the withdraw request: on success the balance labels are rebuilt from the
        /// account, otherwise the server error code is shown.
        /// </summary>
        private void OnWithDraw(uint dwProtocolID, object oArg, object oRes, object oExtendRes)
        {
            WithdrawRedPacketRes res = oRes as WithdrawRedPacketRes;
            if (res.m_eResult.Equals(ECliRetCode.ECRC_SUCCESS))
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("提现成功"), 3.0f);
                UpdateRedPacketPool();
            }
            else
            {
                Client.UIProxy.ShowErrorCodeTip(res.m_eResult, 3.0f);
            }
        }

        /// <summary>
        /// Writes the same pool balance to the menu, TX and send-page labels, so whichever page is
        /// shown or opened next is current.
        /// </summary>
        private void UpdateRedPacketPool()
        {
            string remain = core.Account.GetRemainRedPacketPool().ToString();
            Client.UIProxy.SetLabelText(m_menuUI.transform.FindChild("Balance/Number").gameObject, remain);
            Client.UIProxy.SetLabelText(m_txUI.transform.FindChild("Balance/Number").gameObject, remain);
            Client.UIProxy.SetLabelText(m_packUI.transform.FindChild("Balance/Number").gameObject, remain);
        }

        /// <summary>
        /// Reply to the send request; on success it goes back to the main menu, which also rereads
        /// the pool balance.
        /// </summary>
        private void OnGive(uint dwProtocolID, object oArg, object oRes, object oExtendRes)
        {
            GiveRedPacketRes res = oRes as GiveRedPacketRes;
            if (res.m_eResult.Equals(ECliRetCode.ECRC_SUCCESS))
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("发送成功"), 3.0f);
                ShowMainMenu();
            }
            else
            {
                Client.UIProxy.ShowErrorCodeTip(res.m_eResult, 3.0f);
            }
        }

        /// <summary>
        /// Removes itself first, so each bn02 click opens the list once. The bn02 object is passed
        /// only to fit the click-handler signature.
        /// </summary>
        private void OnGetGuildData(uint rpcID, object oArg, object oRes, object oExtendRes)
        {
            core.RemoveRpcHandlerDelegate((uint)RPCType.ReqGuildData, OnGetGuildData);
            ShowMemberList(m_menuUI.transform.FindChild("bn02").gameObject);
        }

        /// <summary>
        /// Lists the other guild members: online members first, then offline ones, skipping the
        /// local account. The shared count keeps offline entries placed after the online ones.
        /// Clicking an entry selects that member and opens the send page in targeted mode.
        /// </summary>
        private void ShowMemberList(GameObject go)
        {
            var func = LuaScriptMgr.Instance.GetLuaFunction("gSetPlayerInfoByPlaceHolder");
            m_memberListUI.SetActive(true);
            List<GuildMemberClientData> memberList = core.GuildProcessor.GetGuildData().m_oMembers;
            GameObject grid = m_memberListUI.transform.FindChild("Friendlist/Scroll View/Grid").gameObject;
            int count = 0;
            for (int i = 0; i < memberList.Count; i++)
            {
                // Declared inside the loop body, so each click lambda keeps its own member.
                GuildMemberClientData mem = memberList[i];
                bool online = mem.m_eMemberState.Equals(EGuildMemberState.EGMS_ONLINE);
                if (mem.m_qwAccountID != core.Account.GetAccountID() && online)
                {
                    GameObject memberGo = Client.UIProxy.GetTemplateChild(grid, count++);
                    Client.UIProxy.SetLabelText(memberGo.transform.FindChild("Text").gameObject, mem.m_strName);
                    // The Lua head setter is called the same way in both loops except for the
                    // fifth argument, false here and true for offline members.
                    func.Call(memberGo.transform.FindChild("Player_head").gameObject, mem.m_dwIcon, mem.m_dwHeadFrameID, mem.m_dwLevel, false, false, mem.m_btVipLevel);
                    Client.UIProxy.RegisterClickEvent(memberGo, (GameObject x) =>
                    {
                        assignID = mem.m_qwAccountID;
                        assignName = mem.m_strName;
                        m_memberListUI.SetActive(false);
                        ChangeToPackPage(false);
                    });
                }
            }

            for (int i = 0; i < memberList.Count; i++)
            {
                GuildMemberClientData mem = memberList[i];
                bool online = mem.m_eMemberState.Equals(EGuildMemberState.EGMS_ONLINE);
                if (mem.m_qwAccountID != core.Account.GetAccountID() && !online)
                {
                    GameObject memberGo = Client.UIProxy.GetTemplateChild(grid, count++);
                    Client.UIProxy.SetLabelText(memberGo.transform.FindChild("Text").gameObject, mem.m_strName);
                    func.Call(memberGo.transform.FindChild("Player_head").gameObject, mem.m_dwIcon, mem.m_dwHeadFrameID, mem.m_dwLevel, false, true, mem.m_btVipLevel);
                    Client.UIProxy.RegisterClickEvent(memberGo, (GameObject x) =>
                    {
                        assignID = mem.m_qwAccountID;
                        assignName = mem.m_strName;
                        m_memberListUI.SetActive(false);
                        ChangeToPackPage(false);
                    });
                }
            }

            // The grid is repositioned in Update over the next three frames and not here.
            m_repositionTimer = 3;
        }

        /// <summary>
        /// Top-up notice: shows the amount added to the pool and then rereads the balance.
        /// </summary>
        private void OnChargeSuccess(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            PtcM2CNtf_ChargeSuccess protocol = oProtocol as PtcM2CNtf_ChargeSuccess;
            Client.UIProxy.ShowTip(MultiLang.GetTextF("充值成功, 红包池增加{0}钻石", protocol.m_qwAddRedPacket), 2.0f);
            UpdateRedPacketPool();
        }

        /// <summary>
        /// A new packet always goes to the end of GuildProcessor's list, so the window jumps to the
        /// last index and shows it unopened, since m_openedRedPacket is cleared first.
        /// </summary>
        private void OnNewRedPacket(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            m_openedRedPacket = null;
            PtcM2CNtf_NewRedPacket protocol = oProtocol as PtcM2CNtf_NewRedPacket;
            var rpListTmp = core.GuildProcessor.GetRedPackets();

            m_wRedPacketIndex = rpListTmp.Count - 1;
            RefleshRedPacket(rpListTmp[m_wRedPacketIndex]);
            // Expects a GuildCampUI component on this same GameObject to refresh its red-packet
            // hint.
            GetComponent<GuildCampUI>().UpdateRedPacketTip();
        } 

        private void OnRedPacketChange(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            UpdateRedPacketPool();
        }

        /// <summary>
        /// Grab reply. Whether or not the grab succeeded, the packet is taken out of
        /// GuildProcessor's list and shown in its opened state. The lookup comes before the
        /// removal, while the packet is still held there.
        /// </summary>
        public void OnOpenRedPacket(uint dwProtocolID, object oArg, object oRes, object oExtendRes) 
        {
            GrabRedPacketRes res = oRes as GrabRedPacketRes;
            GrabRedPacketArg arg = oArg as GrabRedPacketArg;
            if (res.m_eResult.Equals(ECliRetCode.ECRC_SUCCESS))
            {
                Client.UIProxy.ShowTip(MultiLang.GetTextF("成功抢到了 {0} 钻石，请去邮件领取", res.m_dwGrabYuanBao), 3.0f);
            }
            else
            {
                Client.UIProxy.ShowErrorCodeTip(res.m_eResult, 3.0f);
            }

            m_openedRedPacket = core.GuildProcessor.GetRedPacket(arg.m_qwRedPacketID);
            core.GuildProcessor.RemoveRedPacket(arg.m_qwRedPacketID);
            RefleshRedPacket(m_openedRedPacket);
            GetComponent<GuildCampUI>().UpdateRedPacketTip();
        }

        /// <summary>
        /// Fills the packet window from rp; the Befor/After state follows m_openedRedPacket, not
        /// rp, so callers set or clear that field first.
        /// </summary>
        private void RefleshRedPacket(GuildProcessor.CRedPacket rp)
        {
            m_packetUI.SetActive(true);
            if (m_openedRedPacket != null)
            {
                m_packetUI.transform.FindChild("Bonus/Befor").gameObject.SetActive(false);
                m_packetUI.transform.FindChild("Bonus/After").gameObject.SetActive(true);
            }
            else
            {
                m_packetUI.transform.FindChild("Bonus/Befor").gameObject.SetActive(true);
                m_packetUI.transform.FindChild("Bonus/After").gameObject.SetActive(false);
            }
            Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/Befor/Info01").gameObject, MultiLang.GetTextF("来自[FFE300]{0}[-]的红包", rp.m_strAccountName));
            Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/Befor/Money/Number").gameObject, rp.m_dwYuanBao.ToString());
            if (rp.m_bRandom)
            {
                Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/Befor/Text").gameObject, MultiLang.GetText("抢红包"));
                Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/Befor/Info02").gameObject, MultiLang.GetText("点击红包打开"));
                Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/After/Info").gameObject, MultiLang.GetText("手气红包"));
            }
            else
            {
                Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/Befor/Text").gameObject, MultiLang.GetText("打开红包"));
                Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/Befor/Info02").gameObject, MultiLang.GetText("指定红包"));
                Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/After/Info").gameObject, MultiLang.GetText("指定红包"));
            }

            ulong accountID = core.Account.AccountInfo.m_qwAccountID;
            uint myYuanbao = 0;
            GameObject content = m_packetUI.transform.FindChild("Bonus/After/Scroll View/Grid").gameObject;
            // All grab rows are hidden first, so a packet with fewer grabs than the last one shown
            // leaves no old rows visible.
            Client.UIProxy.SetAllChildrenVisible(content, false);
            for (int i = 0; i < rp.m_oGrabInfoList.Count; i++)
            {
                GameObject title = Client.UIProxy.GetTemplateChild(content, i);
                Client.UIProxy.SetLabelText(title.transform.FindChild("Name").gameObject, rp.m_oGrabInfoList[i].m_strAccountName);
                Client.UIProxy.SetLabelText(title.transform.FindChild("Number").gameObject, rp.m_oGrabInfoList[i].m_dwYuanBao.ToString());
                title.SetActive(true);

                // Finds the local account's share in the grab list; it stays 0 if the account is
                // absent.
                if (accountID == rp.m_oGrabInfoList[i].m_qwAccountID)
                {
                    myYuanbao = rp.m_oGrabInfoList[i].m_dwYuanBao;
                }
            }
            Client.UIProxy.GridRepositionNow(content);
            // With no share found, the amount and icon are hidden and the empty-packet text shows.
            if(myYuanbao == 0)
            {
                m_packetUI.transform.FindChild("Bonus/After/Money/Number").gameObject.SetActive(false);
                m_packetUI.transform.FindChild("Bonus/After/Money/Icon").gameObject.SetActive(false);
                Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/After/Money/Info").gameObject, MultiLang.GetText("红包已领完"));
            }
            else
            {
                m_packetUI.transform.FindChild("Bonus/After/Money/Number").gameObject.SetActive(true);
                m_packetUI.transform.FindChild("Bonus/After/Money/Icon").gameObject.SetActive(true);
                Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/After/Money/Number").gameObject, myYuanbao.ToString());
                Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/After/Money/Info").gameObject, MultiLang.GetText("我抢到了"));
            }
            Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/After/Money/Info02").gameObject, MultiLang.GetText("抢夺人数"));
            // Shows grabbed over total. Example: total 10 with 4 left gives "6/10".
            Client.UIProxy.SetLabelText(m_packetUI.transform.FindChild("Bonus/After/Money/Number02").gameObject, string.Format("{0}/{1}", (rp.m_dwTotalCount - rp.m_dwLastCount), rp.m_dwTotalCount));
        }

        /// <summary>
        /// Grab notices for other packets are ignored; only the opened packet is updated and
        /// redrawn.
        /// </summary>
        private void OnRedPacketUpdate(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            PtcM2CNtf_GrabRedPacket protocol = oProtocol as PtcM2CNtf_GrabRedPacket;
            if (m_openedRedPacket != null && m_openedRedPacket.m_qwRedPacketID == protocol.m_qwRedPacketID)
            {
                m_openedRedPacket.UpdateInfo(protocol);
                RefleshRedPacket(m_openedRedPacket);
            }
        }

        /// <summary>
        /// 30000 means "show the newest packet" and hides the window if the list is empty; any
        /// other index shows that entry, and -1 or lower hides it. The opened state is always
        /// cleared first.
        /// </summary>
        public void ShowRedPacket(int index = 30000)
        {
            m_openedRedPacket = null;
            var rpListTmp = core.GuildProcessor.GetRedPackets();

            m_packetUI.SetActive(true);
            if (index == 30000)
            {
                if (rpListTmp.Count > 0)
                {
                    m_wRedPacketIndex = rpListTmp.Count - 1;
                    RefleshRedPacket(core.GuildProcessor.GetRedPacket(rpListTmp[m_wRedPacketIndex].m_qwRedPacketID));
                }
                else
                    m_packetUI.SetActive(false);
            }
            else
            {
                if (index > -1)
                    RefleshRedPacket(core.GuildProcessor.GetRedPacket(rpListTmp[index].m_qwRedPacketID));
                else
                    m_packetUI.SetActive(false);
            }
        }
        // red packet end
    }
}
