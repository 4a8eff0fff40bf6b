using System;
using Game.Tests.ClientJobs;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    // Spectating and the login screen's zone list from the start, as the game's Lua UI reaches them.
    [Collection("Start")]
    public class SocialTests
    {
        [Fact]
        public void B10_The_spectator_of_the_elite_match_sends_a_chat_line_that_shows_with_its_name()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                // The elite screen's division, the one of the account's zone the server's division map names.
                Assert.Equal(1, Convert.ToInt32(w.Lua(StartWorld.LuaUI + "division = EliteProcessor.GetDivisionID(acc.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wSrcZoneID)", "division")));
                w.Lua("EliteProcessor.WatchMatch(CoreProxy.GetGameCore():GetAccount():GetAccountID(), division, 0, luanet.import_type('EEliteMatchType').Group1)");
                Assert.True(w.Host.Run(15f, () => BRAVANIA.SpectatorUI.Instance != null && GameObject.Find("UI_Loading_Fade(Clone)") == null));
                // The watcher is in the match's map and in neither team.
                Assert.True(BRAVANIA.PVEState.Instance.IsSpectator);
                Assert.Equal(102, w.Core.Scene.MapID);
                // A line typed in the spectator's chat box and sent comes back from the match's server as a row under
                // the two hidden row templates.
                Transform oJYZ = GameObject.Find("UI_JYZ(Clone)").transform;
                // The match's two fighters come in: each side's first portrait holds its hero, lit, with its player's name
                // and full HP, past the 5 s after which a portrait with no fighter goes dark.
                w.Host.Run(6f, () => false);
                foreach ((string strSide, string strName) in new[] { ("AP_Head_SL/Head_SL/Grid", "blue1"), ("AP_Head_SR/Head_SR/Grid", "red1") })
                {
                    Transform oHead = oJYZ.Find(strSide).GetChild(0);
                    Assert.Equal(strName, JobWorld.Label(oHead.gameObject, "Name"));
                    Assert.Equal("Hero_Head(Clone)", oHead.Find("Hero_Head").GetChild(0).name);
                    Assert.Equal(1f, oHead.Find("HP/pr_bg").GetComponent<UIProgressBar>().value);
                }
                BRAVANIA.Client.UIProxy.SetInputboxText(oJYZ.Find("Message_bn01/TextMessage/Inputbox").gameObject, "go blue");
                UICamera.Notify(oJYZ.Find("Message_bn01/TextMessage/Send_bn").gameObject, "OnClick", null);
                Transform oTable = oJYZ.Find("Player_Message/Scroll View/Table");
                Assert.True(w.FramesUntil(() => oTable.childCount == 3));
                Assert.Equal(("tester:", "go blue"), (JobWorld.Label(oTable.GetChild(2).gameObject, "Name"), JobWorld.Label(oTable.GetChild(2).gameObject, "Text")));
                // Leaving the watched match drops the spectator's UI with the match's level.
                w.Leave();
            }
        }

        [Fact]
        public void B6_The_login_screen_lists_the_users_account_on_its_zone_and_the_zone_chosen_on_its_zone_page_logs_in()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                // Back at the login screen: the zone list asks the server for the user's accounts and shows them.
                string strLua = StartWorld.LuaUI + "local function Nop() end\n"
                    + "CoreCallBack.Instance:RegisterLoginCallback(Nop, Nop, Nop, Nop, function(nRetCode) loginCode = nRetCode end, function(oInfo) loggedOut = true end)\n"
                    + "CoreCallBack.Instance:RegisterAccountCallback(function(list) listed = list.Count; ServerManager.Instance:ShowServer('UI/UI_Servicer', list, function(cfg) chosen = cfg.m_wZoneID; CoreProxy.RequestLoginAccount(cfg.m_wZoneID, 'tester', '', '') end) end, Nop)\n"
                    + "core:Logout()\n";
                Assert.Equal(true, w.Lua(strLua, "loggedOut"));
                Assert.Equal(1, Convert.ToInt32(w.Lua("CoreProxy.RequestAccountBriefInfo(ServerManager.Instance:GetDefaultServer().m_wZoneID, 'tester', '', '', '', 0)", "listed")));
                Transform fRow() => GameObject.Find("UI_Servicer(Clone)").transform.Find("Servicer_Team/Scroll View/Grid").GetChild(0);
                Assert.Equal("tester", JobWorld.Label(fRow().gameObject, "Title/Player_Name"));
                Assert.Equal(BRAVANIA.MultiLang.GetTextF("{0:D3}服 {1}", 1, "Local"), JobWorld.Label(fRow().gameObject, "Text"));
                // A new user's way: the zone page "001--001服" lists the zone, and its row logs in to it.
                Transform oPicker = GameObject.Find("UI_Servicer(Clone)").transform;
                UICamera.Notify(oPicker.Find("Servicer_List/Scroll View/Grid/1").gameObject, "OnClick", null);
                Transform oZone = oPicker.Find("Servicer/Grid").GetChild(0);
                Assert.Equal(BRAVANIA.MultiLang.GetTextF("{0:D3}服 {1}", 1, "Local"), JobWorld.Label(oZone.gameObject, "Text"));
                UICamera.Notify(oZone.gameObject, "OnClick", null);
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Lua("", "loginCode"));
                Assert.Equal(1, Convert.ToInt32(w.Global("chosen")));
            }
        }
    }
}
