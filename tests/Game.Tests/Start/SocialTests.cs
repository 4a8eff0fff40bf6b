using System;
using System.Linq;
using BRAVANIA;
using GameCore;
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
        public void B6_The_login_screen_lists_the_users_account_on_its_zone_and_the_zone_chosen_logs_in()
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
                UICamera.Notify(fRow().gameObject, "OnClick", null);
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Lua("", "loginCode"));
                Assert.Equal(1, Convert.ToInt32(w.Global("chosen")));
            }
        }

        [Fact]
        public void C8_Tian_ti_3v3_2v2_and_a_guard_group_are_matched_and_entered_and_a_shen_diao_team_is_joined_and_started()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                // Open all day as global.txt says; a queue row of another type is refused.
                string strLua = StartWorld.LuaUI + "MessageHandler.Instance:RegisterLuaProtocolHandler(276, function(p) offer = p.m_qwSceneID end)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(290, function(id, arg, res) applied = res.m_eErrorCode end)\n"
                    + "open = core.TianTiProcessor:DuringOpenTime() and core.PK3V3Processor:DuringOpenTime() and core.GuardProcessor:isOpenTime()\n"
                    + "core.TianTiProcessor:ApplySingleQueue(3)";
                Assert.Equal(ECliRetCode.ECRC_QUEUE_CANNOT_FIND_QUEUE, w.Lua(strLua, "applied"));
                Assert.Equal(true, w.Global("open"));
                // Each queue is matched with the settings' opponent, and its accept enters the queue row's map: tian ti and
                // 3v3 against the opponent's heroes, the guard group's waves as a room.
                Action<string, ushort> fEnter = (strAccept, wMapID) =>
                {
                    w.Lua(strAccept);
                    Assert.True(w.Host.Run(15f, () => w.Core.Scene != null && w.Core.Scene.MapID == wMapID && PVEState.Instance.BattleUI != null && GameObject.Find("UI_Loading_Fade(Clone)") == null));
                    if (w.Core.Scene.SceneController is CArenaSceneController oArena)
                    {
                        Assert.Equal(new uint[] { wMapID == 705 ? 1001u : 1002u }, oArena.GetHeroTeamInfo().Select(h => h.m_dwTemplateID));
                    }
                    if (wMapID == 702)
                    {
                        // The guard group's room: the mode button's auto hands the hero to its auto-play AI, which clears the
                        // waves; the client's finish screen shows the win (PveFinishUI reports it with FinishGuard).
                        GameObject oAuto = PVEState.Instance.GetSkillButton().GetAttackButtonUI().transform.parent.parent.parent.parent.Find("Auto_bn01").gameObject;
                        UICamera.Notify(oAuto, "OnClick", null);
                        UICamera.Notify(oAuto, "OnClick", null);
                        Assert.True(w.Host.Run(30f, () => PveFinishUI.Instance != null));
                        Assert.True(PveFinishUI.Instance.IsSuccessed);
                    }
                    w.Leave();
                };
                w.Lua("offer = nil\ncore.TianTiProcessor:ApplySingleQueue(1)", "offer");
                Assert.Equal("challenger", w.Core.TianTiProcessor.EnemyInfo.m_strName);
                fEnter("core.TianTiProcessor:AcceptEnterScene(offer, false)", 701);
                w.Lua("offer = nil\ncore.PK3V3Processor:CreateTeam(true, 'trio')\ncore.PK3V3Processor:ApplyPK3V3Queue(3)", "offer");
                Assert.Equal(("trio", "tester", "challenger"), (w.Core.PK3V3Processor.TeamInfo.m_strCollectionName, w.Core.PK3V3Processor.TeamList1[0].m_strName, w.Core.PK3V3Processor.TeamList2[0].m_strName));
                fEnter("core.PK3V3Processor:AcceptEnterScene(offer, false)", 703);
                // 2v2: open all day; matched, the account picks the hero at position 1 and the opponent the next left, and the
                // team's ready enters the row's map, the picked hero against the opponent's.
                w.Lua("pk = core.PK2V2Processor\nopen2 = pk:DuringOpenTime()\npk:ApplyPK2V2Queue(5)", "open2");
                Assert.Equal(true, w.Global("open2"));
                Assert.True(w.FramesUntil(() => w.Core.PK2V2Processor.CurBPStatus.m_strRedAccountName1 == "challenger" && w.Core.PK2V2Processor.CurBPStatus.m_oStartPickAccountID.Count == 1));
                w.Lua("pk:Pick2V2Hero(pk.CurBPStatus.m_dwMatchID, 1)");
                Assert.True(w.FramesUntil(() => w.Core.PK2V2Processor.CurBPStatus.m_oRedHeroList1.Count == 1));
                Assert.Equal((1002u, 1001u), (w.Core.PK2V2Processor.CurBPStatus.m_oBlueHeroList1.Single(), w.Core.PK2V2Processor.CurBPStatus.m_oRedHeroList1.Single()));
                fEnter("pk:Pk2v2TeamReady(true)", 705);
                // The guard group: no match before a group is made; the group made is held and matched.
                strLua = StartWorld.LuaUI + "MessageHandler.Instance:RegisterLuaRpcHandler(682, function(id, arg, res) matched = res.m_eResult end)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(579, function(id, arg, res) group = res.m_strGroupName end)\nguard = core.GuardProcessor\nguard:StartMatch()";
                Assert.Equal(ECliRetCode.ECRC_QUEUE_NO_GROUP, w.Lua(strLua, "matched"));
                Assert.Equal("guards", w.Lua("offer = nil\nguard:CreateGroup(true, 'guards')\nguard:GetMyGroup()\nguard:StartMatch()", "group"));
                Assert.True(w.FramesUntil(() => w.Global("offer") != null));
                Assert.Equal("tester", w.Core.GuardProcessor.groupInfo.groupMembers.Single().m_strAccountName);
                fEnter("guard:GroupChallengeReady(true)", 702);
                // Shen diao: no team for a map of no queue; the team found is joined, and its start enters its map.
                strLua = "MessageHandler.Instance:RegisterLuaProtocolHandler(1081, function(p) found = p.m_oVecTeamData[0] end)\n"
                    + "sd = core.ShenDiaoProcessor\nmade = sd:CreateTeam(101)\nsd:FindMapCopyTeam(sd:GetAllShenDiaoMultiMapCopy()[0])";
                w.Lua(strLua, "found");
                Assert.Equal(false, w.Global("made"));
                w.Lua("sd:JoinTeam(found.m_oTeamSetting.m_wQueueCfgID, found.m_dwTeamID)");
                Assert.True(w.FramesUntil(() => w.Core.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_MAP_COPY_TEAM).GetTeamInfoByRoleID(w.Core.Account.GetAccountID()) != null));
                Assert.Equal("challenger", w.Core.ShenDiaoProcessor.GetPlayerName(90004));
                fEnter("sd:StartMutiMapCopy(false)", 704);
            }
        }
    }
}
