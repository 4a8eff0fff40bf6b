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

        [Fact]
        public void C8_The_elite_match_signs_up_and_follows_the_champion_lists_its_participant_and_the_camp_war_enters_a_cell()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                // The elite screen: the season the server sent opens the sign-up; a division not in the map has no match
                // playing, the account's has; the status, the qualifiers and a followed match name the match's players.
                w.Lua(StartWorld.LuaUI + "elite = {}\ndivision = EliteProcessor.DivisionID\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(1307, function(id, arg, res) elite.signup = res.m_eResult:GetHashCode() end)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(1306, function(id, arg, res) elite.playing = (elite.playing or '') .. tostring(EliteProcessor.IsMatchOpened()) .. ';' end)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(1310, function(id, arg, res) local g = res.m_oGameResults[0]; elite.status = res.m_btCurrentGameRound .. ':' .. res.m_dwSecondsLeft .. ':' .. g.m_oRedPlayers[0] .. ':' .. g.m_oBluePlayers[0] end)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(1308, function(id, arg, res) elite.qualifiers = res.m_oRegisters[0].m_strAccountName .. ':' .. res.m_oQualifiers[1].m_strAccountName end)\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(1320, function(p) elite.follow = p.m_oPlayers[0].m_strName .. ':' .. p.m_oPlayers[1].m_strName end)\n"
                    + "canRegister = EliteProcessor.CanRegister()\nEliteProcessor.SignUp()\nEliteProcessor.GetDivisionInfo(2)\nEliteProcessor.GetDivisionInfo(division)\n"
                    + "local group1 = luanet.import_type('EEliteMatchType').Group1\nEliteProcessor.GetEliteMatchStatus(division, group1)\nEliteProcessor.GetEliteMatchQualifiers()\nEliteProcessor.FollowMatch(division, group1)");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("elite"))["follow"] != null));
                NLua.LuaTable oElite = (NLua.LuaTable)w.Global("elite");
                Assert.Equal(true, w.Global("canRegister"));
                Assert.Equal((0L, "false;true;"), (Convert.ToInt64(oElite["signup"]), Convert.ToString(oElite["playing"])));
                Assert.Equal(("1:300:90002:90001", "tester:red1", "blue1:red1"), (Convert.ToString(oElite["status"]), Convert.ToString(oElite["qualifiers"]), Convert.ToString(oElite["follow"])));
                // The signed-up account enters a game of the match with its heroes (none is refused) as a player of the blue team.
                w.Lua("MessageHandler.Instance:RegisterLuaRpcHandler(1314, function(id, arg, res) elite.added = (elite.added or '') .. res.m_eResult:GetHashCode() .. ';' end)\n"
                    + "local id = acc:GetAccountID()\nlocal heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\n"
                    + "EliteProcessor.AddEliteMatchPlayer(id, 1, heroes)\nheroes:Add(1001)\nEliteProcessor.AddEliteMatchPlayer(id, 1, heroes)");
                Assert.True(w.Host.Run(15f, () => w.Core.Scene != null && w.Core.Scene.MapID == 102 && GameObject.Find("UI_Loading_Fade(Clone)") == null));
                Assert.Equal((false, 102u), (PVEState.Instance.IsSpectator, PVEState.Instance.MyTeamId));
                Assert.Equal((int)ECliRetCode.ECRC_ELITE_MATCH_PLAYER_HERO_EMPTY + ";0;", Convert.ToString(oElite["added"]));
                w.Leave();
                // The champion: nobody is a candidate until the account takes part; then the lists hold it and its heroes.
                w.Lua("champion = {}\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(1405, function(id, arg, res) champion.counts = (champion.counts or '') .. res.m_oCandidates.Count .. ';' end)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(1409, function(id, arg, res) champion.heroes = res.m_oHeroList[1].m_strAccountName .. ':' .. res.m_oHeroList[1].m_oHeroList.Count end)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(1356, function(id, arg, res) champion.place = online1v1Processor.GetLevel(res) .. ':' .. tostring(res.m_bIsAlive) end)\n"
                    + "online1v1Processor.GetChampionCandidate()\nonline1v1Processor.ParticipateChampion()\nonline1v1Processor.GetChampionCandidate()\n"
                    + "online1v1Processor.GetChampionHeroList()\nonline1v1Processor.GetEliminationInfo()");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("champion"))["place"] != null));
                NLua.LuaTable oChampion = (NLua.LuaTable)w.Global("champion");
                Assert.Equal(("0;1;", "tester:2", "1:true"), (Convert.ToString(oChampion["counts"]), Convert.ToString(oChampion["heroes"]), Convert.ToString(oChampion["place"])));
                // The champion's fight: the account bans one of the opponent's heroes (none is refused) and picks its own,
                // the fight is entered in global.txt's ChampionMapID as a fighter, and its end leaves it once for the home
                // map.
                w.Lua("MessageHandler.Instance:RegisterLuaRpcHandler(1360, function(id, arg, res) champion.sides = res.m_strRedAccountName .. ':' .. res.m_strBlueAccountName end)\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(138, function(p) champion.left = (champion.left or 0) + 1 end)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(1358, function(id, arg, res) champion.bans = (champion.bans or '') .. res.m_eResult:GetHashCode() .. ';' end)\n"
                    + "local List = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')\nlocal ban, pick = List(), List()\nban:Add(1001)\npick:Add(1002)\n"
                    + "online1v1Processor.GetBanPickStatus()\nonline1v1Processor.BanHero(List())\nonline1v1Processor.BanHero(ban)\nonline1v1Processor.PickHero(pick)");
                Assert.True(w.Host.Run(15f, () => w.Core.Scene != null && w.Core.Scene.MapID == 706 && GameObject.Find("UI_Loading_Fade(Clone)") == null));
                Assert.False(PVEState.Instance.IsChampionSpectator);
                GetBanPickStatusRes oBanPick = online1v1Processor.CurStatus.status;
                Assert.Equal((EHeroStatus.EHS_RED_BAN, 1002u, 1002u), (oBanPick.m_oHeroStatus[1001], oBanPick.m_oRedHeroList.Single(), oBanPick.m_oBlueHeroList.Single()));
                Assert.Equal(("tester:champ", (int)ECliRetCode.ECRC_CHAMPION_INVALID_HERO_COUNT + ";0;"), (Convert.ToString(oChampion["sides"]), Convert.ToString(oChampion["bans"])));
                GameObject oAuto = PVEState.Instance.GetSkillButton().GetAttackButtonUI().transform.parent.parent.parent.parent.Find("Auto_bn01").gameObject;
                UICamera.Notify(oAuto, "OnClick", null);
                UICamera.Notify(oAuto, "OnClick", null);
                Assert.True(w.Host.Run(60f, () => w.Core.Scene != null && w.Core.Scene.MapID == (ushort)ECommonDefine.ECD_HOME_MAP_ID));
                w.Home();
                Assert.Equal(1, Convert.ToInt32(oChampion["left"]));
                // The camp war: a revive's cost is the camp table's next one; a cell entered before a camp is chosen is
                // refused, and after it the cell's map is entered.
                w.Lua("camp = core.CampaignWarProcessor\ncampwar = { cost = camp:GetBuyCost() }\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(1502, function(id, arg, res) campwar.bought = res.m_eResult:GetHashCode() .. ':' .. camp:GetBuyCost() end)\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(1489, function(p) campwar.cell = p.m_oCellInfo[1].m_dwMapID end)\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(1468, function(p) campwar.entered = (campwar.entered or '') .. p.m_eResult:GetHashCode() .. ';' end)\n"
                    + "heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\n"
                    + "camp:BuyCampWarReviveTimes()\ncamp:GetCamignWarInfo()\ncamp:EnterCellMap(1, heroes)\ncamp:RegisterGuildCamp(luanet.import_type('ECellCamp').ECC_RED)\ncamp:EnterCellMap(1, heroes)");
                Assert.True(w.Host.Run(15f, () => w.Core.Scene != null && w.Core.Scene.MapID == 9991 && GameObject.Find("UI_Loading_Fade(Clone)") == null));
                NLua.LuaTable oCamp = (NLua.LuaTable)w.Global("campwar");
                Assert.Equal((100L, "0:200", 9991L), (Convert.ToInt64(oCamp["cost"]), Convert.ToString(oCamp["bought"]), Convert.ToInt64(oCamp["cell"])));
                Assert.Equal((int)ECliRetCode.ECRC_CAMP_WAR_NO_CAMP + ";0;", Convert.ToString(oCamp["entered"]));
                w.Leave();
            }
        }

        [Fact]
        public void C8_An_escort_is_robbed_and_avenged_a_summoned_boss_entered_a_team_joined_and_the_black_list_kept()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                string strLua = StartWorld.LuaUI + "yabiao = core:GetYaBiao()\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(336, function(p) robbed = p.m_bSuccess and p.m_bWin end)\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(369, function(p) avenged = p.m_bSuccess and p.m_bWin end)\n"
                    + "local List = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')\nheroes = List()\nheroes:Add(1001)\nheroes:Add(1002)\n"
                    // A cart started in slot 0 with hero 1001 (the settings' courier robs it as it starts); a rob team set
                    // and a new target asked for.
                    + "local team = List()\nteam:Add(1001)\nyabiao:StartYaBiao(0, 1, true, team)\nyabiao:SetRobTeams(heroes)\nyabiao:RequestNewJieBiao()";
                w.Lua(strLua);
                YaBiaoProcessor oYaBiao = w.Core.GetYaBiao();
                Assert.True(w.FramesUntil(() => oYaBiao.GetJieBiaoBiaoChe() != null && oYaBiao.GetRevengeInfo(0, 0) != null));
                // The slot is taken: a second cart there is refused before a request. The target is the courier's cart,
                // its reward the tenth of its 1000 gold biaoche.txt gives.
                Assert.False(oYaBiao.CanYaBiao(0));
                Assert.Equal(("courier", 100), (oYaBiao.ConvertToAnother(oYaBiao.GetJieBiaoBiaoChe()).name, oYaBiao.GetJieBiaoGoldLeast()));
                // The rob is fought and won by the stronger team and pays the 100 gold; the revenge on the courier too,
                // giving back what it robbed; a second revenge is refused.
                w.Lua("yabiao:StartJieBiao()");
                Assert.True(w.FramesUntil(() => true.Equals(w.Global("robbed")) && w.Core.Account.GetGold() == 10100));
                Assert.Equal(1, w.Core.Account.AccountInfo.m_oAccountSummary.m_oYaBiaoData.m_btRobTimes);
                w.Lua("yabiao:StartRevenge(0, 0)");
                Assert.True(w.FramesUntil(() => true.Equals(w.Global("avenged")) && w.Core.Account.GetGold() == 10200 && oYaBiao.GetRevengeInfo(0, 0).m_dwHasRevenge == 1));
                Assert.Equal(false, w.Lua("again = yabiao:StartRevenge(0, 0)", "again"));

                // The summoned boss: the simple one is summoned and its map entered; a hard one (no SummonBoss.txt row) is refused.
                w.Lua("local MongoliaWar = luanet.import_type('GameCore.MongoliaWarProcessor')\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(1244, function(p) summoned = (summoned or '') .. tostring(p.m_eResult) .. ';' if p.m_qwMissionID > 0 then MongoliaWar.EnterSummonBossMap(p.m_qwMissionID, heroes) end end)\n"
                    + "MongoliaWar.StartSummonBossMap(luanet.import_type('ESummonBossDifficulty').ESBD_HARD)\nMongoliaWar.StartSummonBossMap(luanet.import_type('ESummonBossDifficulty').ESBD_SIMPLE)");
                Assert.True(w.Host.Run(15f, () => w.Core.Scene != null && w.Core.Scene.MapID == 205 && GameObject.Find("UI_Loading_Fade(Clone)") == null));
                Assert.Equal("ECRC_TABLE_ERROR: 70;ECRC_SUCCESS: 0;", w.Global("summoned"));
                // The courier's invite to its summoned boss is listed unread, and read once the account reads it.
                w.Lua("local MongoliaWar = luanet.import_type('GameCore.MongoliaWarProcessor')\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(1260, function(p) local m = p.m_oInviteMission[0] invites = (invites or '') .. m.m_strOwnerName .. ':' .. tostring(m.m_bIsRead) .. ';' if not m.m_bIsRead then MongoliaWar.ReadSummonBossInvite(m.m_qwMissionID) end end)\n"
                    + "MongoliaWar.GetMyInvite()");
                Assert.True(w.FramesUntil(() => "courier:false;courier:true;".Equals(w.Global("invites"))));
                // The account's own summoned bosses list the one it started, and entered.
                w.Lua("MessageHandler.Instance:RegisterLuaProtocolHandler(1257, function(p) local m = p.m_oStartMission[0] mine = p.m_oStartMission.Count .. ':' .. m.m_strOwnerName .. ':' .. m.m_wMapID .. ':' .. p.m_oEnterMission[0].m_qwMissionID end)\n"
                    + "luanet.import_type('GameCore.MongoliaWarProcessor').GetMySummonBoss(false)", "mine");
                Assert.Equal("1:tester:205:1", w.Global("mine"));
                w.Leave();

                // Team: joining an unknown account is refused; joining the courier makes its team, the rival invited joins
                // it, an unknown account invited is refused; all applications rejected leave none; the team's setting comes.
                strLua = "MessageHandler.Instance:RegisterLuaProtocolHandler(265, function(p) refused = (refused or '') .. tostring(p.m_eReason) .. ';' end)\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(264, function(p) refused = (refused or '') .. tostring(p.m_eReason) .. ';' end)\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(260, function(p) setting = p.m_dwTeamID end)\n"
                    + "core.RelationProcessor:JoinTeamByRoleID(777)\ncore.RelationProcessor:JoinTeamByRoleID(90004)\ncore.RelationProcessor:TeamInvite(90003)\ncore.RelationProcessor:TeamInvite(777)\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(259, function(p) applies = p.m_oApplyList.Count end)\ncore.RelationProcessor:RejectAllApply()\n"
                    + "core:SendProtocol(luanet.import_type('PtcC2MReq_GetTeamSetting')(), false)\n"
                    // The black list: the rival put on it is in it once the list comes, and out once taken off; an unknown
                    // account is refused.
                    + "MessageHandler.Instance:RegisterLuaHandler(MessageType.AfterAddBlackList, function(m) black = (black or '') .. tostring(m.Result) .. ';' end)\n"
                    + "MessageHandler.Instance:RegisterLuaHandler(MessageType.BlackAccountListUpdate, function(m) listed = (listed or '') .. tostring(core.FriendProcessor:IsInBlackList(90003)) .. ';' if listed == 'true;' then core.FriendProcessor:RemoveAccountFromBlackList(90003) core.FriendProcessor:UpdateBlackList() end end)\n"
                    + "core.FriendProcessor:AddAccountToBlackList(90003)\ncore.FriendProcessor:AddAccountToBlackList(777)\ncore.FriendProcessor:UpdateBlackList()";
                w.Lua(StartWorld.LuaUI + strLua);
                CTeamInfoMgr oTeams = w.Core.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_NORMAL_TEAM);
                Assert.True(w.FramesUntil(() => oTeams.GetTeamMemberDataByRoleID(90003) != null && w.Global("setting") != null && w.Global("applies") != null && "true;false;".Equals(w.Global("listed"))));
                Assert.Equal(("courier", "rival"), (oTeams.GetTeamMemberDataByRoleID(90004).m_strRoleName, oTeams.GetTeamMemberDataByRoleID(90003).m_strRoleName));
                Assert.NotNull(oTeams.GetTeamInfoByRoleID(w.Core.Account.GetAccountID()));
                Assert.Equal("ECRC_TEAM_NOT_EXIST: 99;ECRC_TEAM_INVITE_FAILED: 107;", w.Global("refused"));
                Assert.Equal(0, Convert.ToInt32(w.Global("applies")));
                Assert.Equal("ECRC_SUCCESS: 0;ECRC_FRIEND_TARGET_NOT_EXIST: 189;", w.Global("black"));
            }
        }

        [Fact]
        public void C8_Tian_ti_3v3_2v2_and_a_guard_group_are_matched_entered_and_fought_a_cancelled_offer_enters_nothing_and_a_shen_diao_team_is_joined_and_started_and_a_single_shen_diao_map_is_won()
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
                // Each queue is matched with the settings' opponent, and its accept enters the queue row's map: tian ti, 3v3
                // and 2v2 against the opponent's heroes, the guard group's and shen diao's waves as rooms. Each map is
                // fought to its end through the client's own finish (the arena's FinishArena, the room's win): the mode
                // button's auto hands the hero to its auto-play AI; tian ti's, which has no controls, fights by the
                // account's auto-play state for it and shows its finish screen.
                Action<string, ushort> fEnter = (strAccept, wMapID) =>
                {
                    ulong qwGold = w.Core.Account.GetGold();
                    w.Lua(strAccept);
                    Assert.True(w.Host.Run(15f, () => w.Core.Scene != null && w.Core.Scene.MapID == wMapID && PVEState.Instance.BattleUI != null && GameObject.Find("UI_Loading_Fade(Clone)") == null));
                    if (w.Core.Scene.SceneController is CArenaSceneController oArena)
                    {
                        Assert.Equal(new uint[] { wMapID == 705 ? 1001u : 1002u }, oArena.GetHeroTeamInfo().Select(h => h.m_dwTemplateID));
                    }
                    if (PVEState.Instance.GetSkillButton() != null)
                    {
                        GameObject oAuto = PVEState.Instance.GetSkillButton().GetAttackButtonUI().transform.parent.parent.parent.parent.Find("Auto_bn01").gameObject;
                        UICamera.Notify(oAuto, "OnClick", null);
                        UICamera.Notify(oAuto, "OnClick", null);
                    }
                    Assert.True(w.Host.Run(30f, () => w.Core.Scene.SceneController is CArenaSceneController oEnd ? oEnd.m_bEnd && oEnd.IsAllEnemyDead() : ((CRoomSceneController)w.Core.Scene.SceneController).Win));
                    Assert.True(wMapID != 701 || w.Host.Run(10f, () => PveFinishUI.Instance != null && PveFinishUI.Instance.IsSuccessed));
                    if (wMapID == 702 || wMapID == 707)
                    {
                        // PveFinishUI reports the win (the guard's FinishGuard, the mission's FinishMission), and the
                        // gold it shows, the map's drops, is given. The guard's shows the day's guild contribution
                        // (guild/DefendKaiFeng.txt) as currency 107.
                        Assert.True(w.Host.Run(10f, () => PveFinishUI.Instance != null));
                        Assert.True(PveFinishUI.Instance.IsSuccessed);
                        Assert.True(w.Host.Run(10f, () => PveFinishUI.Instance.transform.Find("Loot_Item/Loot/Grid/Gold/number_have").GetComponent<UILabel>().text == "300" && w.Core.Account.GetGold() == qwGold + 300));
                        Assert.True(wMapID == 707 || w.Host.Run(10f, () => PveFinishUI.Instance.transform.Find("Loot_Item/Loot/Grid/Currency/number_have").GetComponent<UILabel>().text == "10"));
                    }
                    w.Leave();
                };
                // An offer cancelled in its queue (tian ti) enters nothing when accepted: the next offer comes to the
                // home map.
                w.Lua("offer = nil\ncore.TianTiProcessor:ApplySingleQueue(1)", "offer");
                w.Lua("cancelled, offer = offer, nil\ncore.TianTiProcessor:CancelSingleQueue(1)\ncore.TianTiProcessor:AcceptEnterScene(cancelled, false)\ncore.TianTiProcessor:ApplySingleQueue(1)", "offer");
                Assert.Equal(1, w.Core.Scene.MapID);
                Assert.Equal("challenger", w.Core.TianTiProcessor.EnemyInfo.m_strName);
                fEnter("core.TianTiProcessor:AcceptEnterScene(offer, false)", 701);
                w.Lua("offer = nil\ncore.PK3V3Processor:CreateTeam(true, 'trio')\ncore.PK3V3Processor:ApplyPK3V3Queue(3)", "offer");
                Assert.Equal(("trio", "tester", "challenger"), (w.Core.PK3V3Processor.TeamInfo.m_strCollectionName, w.Core.PK3V3Processor.TeamList1[0].m_strName, w.Core.PK3V3Processor.TeamList2[0].m_strName));
                fEnter("core.PK3V3Processor:AcceptEnterScene(offer, false)", 703);
                // 2v2: open all day; a match cancelled (CancelQueue, PtcC2MReq_QueueCancel) enters nothing at its pick and
                // ready: the next match comes to the home map. Matched, the account picks the hero at position 1 and the
                // opponent the next left, and the team's ready enters the row's map, the picked hero against the opponent's.
                w.Lua("pk = core.PK2V2Processor\nopen2 = pk:DuringOpenTime()\npk:ApplyPK2V2Queue(5)", "open2");
                Assert.Equal(true, w.Global("open2"));
                Assert.True(w.FramesUntil(() => w.Core.PK2V2Processor.CurBPStatus.m_oStartPickAccountID.Count == 1));
                uint dwCancelled = w.Core.PK2V2Processor.CurBPStatus.m_dwMatchID;
                w.Lua("pk:CancelQueue()\npk:Pick2V2Hero(pk.CurBPStatus.m_dwMatchID, 1)\npk:Pk2v2TeamReady(true)\npk:ApplyPK2V2Queue(5)");
                Assert.True(w.FramesUntil(() => w.Core.PK2V2Processor.CurBPStatus.m_dwMatchID != dwCancelled && w.Core.PK2V2Processor.CurBPStatus.m_strRedAccountName1 == "challenger"));
                Assert.Equal(1, w.Core.Scene.MapID);
                w.Lua("pk:Pick2V2Hero(pk.CurBPStatus.m_dwMatchID, 1)");
                Assert.True(w.FramesUntil(() => w.Core.PK2V2Processor.CurBPStatus.m_oRedHeroList1.Count == 1));
                Assert.Equal((1002u, 1001u), (w.Core.PK2V2Processor.CurBPStatus.m_oBlueHeroList1.Single(), w.Core.PK2V2Processor.CurBPStatus.m_oRedHeroList1.Single()));
                fEnter("pk:Pk2v2TeamReady(true)", 705);
                // The guard group: no match before a group is made; the group made is held and matched.
                strLua = StartWorld.LuaUI + "MessageHandler.Instance:RegisterLuaRpcHandler(682, function(id, arg, res) matched = res.m_eResult end)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(579, function(id, arg, res) group = res.m_strGroupName end)\nguard = core.GuardProcessor\nguard:StartMatch()";
                Assert.Equal(ECliRetCode.ECRC_QUEUE_NO_GROUP, w.Lua(strLua, "matched"));
                Assert.Equal("guards", w.Lua("offer = nil\nguard:CreateGroup(true, 'guards')\nguard:RequestGroupInfo()\nguard:GetMyGroup()", "group"));
                Assert.Equal("guards", w.Core.GuardProcessor.groupInfo.groupName);
                w.Lua("guard:StartMatch()");
                Assert.True(w.FramesUntil(() => w.Global("offer") != null));
                Assert.Equal("tester", w.Core.GuardProcessor.groupInfo.groupMembers.Single().m_strAccountName);
                fEnter("guard:GroupChallengeReady(true)", 702);
                Assert.Equal(false, w.Lua("finished = guard:FinishGuard()", "finished"));
                // Shen diao: no team for a map of no queue; the team found is joined, and its start enters its map.
                strLua = "MessageHandler.Instance:RegisterLuaProtocolHandler(1081, function(p) found = p.m_oVecTeamData[0] end)\n"
                    + "sd = core.ShenDiaoProcessor\nmade = sd:CreateTeam(101)\nsd:FindMapCopyTeam(sd:GetAllShenDiaoMultiMapCopy()[0])";
                w.Lua(strLua, "found");
                Assert.Equal(false, w.Global("made"));
                w.Lua("sd:JoinTeam(found.m_oTeamSetting.m_wQueueCfgID, found.m_dwTeamID)");
                Assert.True(w.FramesUntil(() => w.Core.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_MAP_COPY_TEAM).GetTeamInfoByRoleID(w.Core.Account.GetAccountID()) != null));
                Assert.Equal("challenger", w.Core.ShenDiaoProcessor.GetPlayerName(90005));
                fEnter("sd:StartMutiMapCopy(false)", 704);
                // Single shen diao: Map.txt's single map is played as a mission; a second the same day is refused (its
                // DailyLimit 1).
                Assert.Equal(707, Convert.ToInt32(w.Lua("single = sd:GetAllShenDiaoSingleMapID()[0]\nteam = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nteam:Add(1001)", "single")));
                fEnter("core:GetCampaign():StartMission(single, team)", 707);
                Assert.True(w.FramesUntil(() => w.Core.GetCampaign().HasAccomplished(707)));
                Assert.Equal(false, w.Lua("again = core:GetCampaign():CanStartMission(single, team)", "again"));
                // 2v2: a hero selected in a new match's pick is deselected.
                w.Lua("pk:ApplyPK2V2Queue(5)");
                Assert.True(w.FramesUntil(() => w.Core.PK2V2Processor.CurBPStatus.m_oBlueHeroList1.Count == 0 && w.Core.PK2V2Processor.CurBPStatus.m_oStartPickAccountID.Count == 1));
                w.Lua("pk:Select2V2Hero(pk.CurBPStatus.m_dwMatchID, 1)");
                Assert.True(w.FramesUntil(() => w.Core.PK2V2Processor.CurBPStatus.m_nBlueSelectPosition1 == 1));
                w.Lua("pk:Deselect2V2Hero(pk.CurBPStatus.m_dwMatchID)");
                Assert.True(w.FramesUntil(() => w.Core.PK2V2Processor.CurBPStatus.m_nBlueSelectPosition1 == -1));
            }
        }
    }
}
