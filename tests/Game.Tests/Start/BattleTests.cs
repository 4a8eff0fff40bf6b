using System;
using System.Linq;
using BRAVANIA;
using GameCore;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    [Collection("Start")]
    public class BattleTests
    {
        [Fact]
        public void C10_C8_The_battle_UI_auto_button_hands_the_hero_to_its_auto_play_AI_which_fights_the_NPCs_and_passes_the_task_whose_prize_is_given()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                CCore oCore = w.Core;
                // The task screen lists the account's tasks: task 2 (pass map 101 once) taken, not passed; its prize is
                // refused until it is.
                w.Lua(StartWorld.LuaUI + "MessageHandler.Instance:RegisterLuaHandler(MessageType.TaskList, function(l) tasks = l.Count .. ':' .. l[0].ID .. ':' .. l[0].Data.m_dwCurCount .. '/' .. l[0].Data.m_dwCountReq end)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(218, function(id, arg, res) drawn = (drawn or '') .. res.m_eErrCode:GetHashCode() .. ';' end)\n"
                    + "MessageHandler.Instance:RegisterLuaHandler(MessageType.TaskDrawPrizeResult, function(id, item, count, tiLi, gold) prize = id .. ':' .. item .. 'x' .. count .. ':' .. gold end)\n"
                    + "Player.Instance:RequestTaskList()\nPlayer.Instance:RequesDrawTaskPrize(2)", "tasks");
                Assert.Equal("1:2:0/1", w.Global("tasks"));
                Assert.True(w.FramesUntil(() => "66;".Equals(w.Global("drawn"))));
                // Mission 101 with the two heroes; the room's story chat is clicked away.
                w.Lua("local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\nheroes:Add(1002)\nCoreProxy.GetGameCore():GetCampaign():StartMission(101, heroes)");
                Assert.True(w.Host.Run(20f, () => GameObject.Find("UI_Story(Clone)") != null));
                GameObject oClickable = GameObject.Find("UI_Story(Clone)").transform.Find("ClickableArea").gameObject;
                Assert.True(w.Host.Run(5f, () => { UICamera.Notify(oClickable, "OnClick", null); return !StoryPlayer.Instance.IsPlaying(); }));
                // A swap from 1001 to 1002 chains (herochain.txt's row), as the battle UI's change message carries it.
                HeroChainConf oChain = null;
                oCore.MessageDispatcher.AddHandler(core.message.MessageType.HeroChange, m => oChain = ((HeroChangeMessage)m).ChainConf);
                Assert.Equal(EChangeHeroResult.Success, w.Lua("swapped = acc:ChangeHero(1002, false, false)", "swapped"));
                Assert.True(w.FramesUntil(() => oChain != null));
                Assert.Equal((1001u, 1002u), (oChain.m_dwPreHeroID, oChain.m_dwNextHeroID));
                // The stand-in opened openfeature.txt's assist and auto features: two clicks of the mode button go from
                // normal through assist to auto, which hands the hero to its auto-play AI (the "autoplay" machine).
                GameObject oAuto = PVEState.Instance.GetSkillButton().GetAttackButtonUI().transform.parent.parent.parent.parent.Find("Auto_bn01").gameObject;
                UICamera.Notify(oAuto, "OnClick", null);
                UICamera.Notify(oAuto, "OnClick", null);
                Assert.Equal(EAutoPlayState.EAPS_WITHSKILL, oCore.GetCurAiState());
                Assert.Equal(EAiType.EAT_AUTOPLAY, oCore.Account.CurHero.UnitAiMgr.AiType);
                // With no other input the hero walks to the NPCs and casts its skills until the room clears.
                Func<string> fGold = () => PveFinishUI.Instance == null ? null : PveFinishUI.Instance.transform.Find("Loot_Item/Loot/Grid/Gold/number_have").GetComponent<UILabel>().text;
                Assert.True(w.Host.Run(60f, () => fGold() == "300"));
                // The won mission's experience, its map's stamina costs (50 + 100), raises the account's level: the finish UI
                // shows both, the device's SDK hears it.
                Assert.True(w.Host.Run(5f, () => Game.Tests.ClientJobs.JobWorld.Label(PveFinishUI.Instance.gameObject, "Hero_Info/Grid/Team_Title/Team_Level/number") == "1"));
                Assert.True(w.Host.Run(5f, () => Game.Tests.ClientJobs.JobWorld.Label(PveFinishUI.Instance.gameObject, "Hero_Info/Grid/Team_Title/Team_EXP/number") == "+150"));
                Assert.Equal(50u, oCore.Account.GetExp());
                Assert.Equal(1, oCore.Account.GetLevel());
                Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.SubmitUserInfoOnRoleLvChange", AndroidJavaObject.Calls);
                // The won mission passed task 2, whose prize is now given: the task table's gold and item; the task ends.
                // Level 1 brought task 1 (its LevelReq), which the win passed too: it is listed first, passed 1/1.
                Assert.Equal(ETaskState.TASK_STATE_CAN_REWARD, oCore.Account.TaskBag.GetTaskByTaskID(2).m_eTaskState);
                ulong qwGold = Player.Instance.GetGold();
                w.Lua("Player.Instance:RequestTaskList()\nPlayer.Instance:RequesDrawTaskPrize(2)", "prize");
                Assert.Equal(("2:1:1/1", "2:5001x1:200"), (w.Global("tasks"), w.Global("prize")));
                Assert.Equal(ETaskState.TASK_STATE_CAN_REWARD, oCore.Account.TaskBag.GetTaskByTaskID(1).m_eTaskState);
                Assert.True(w.FramesUntil(() => oCore.Account.TaskBag.GetTaskByTaskID(2) == null && Player.Instance.GetGold() == qwGold + 200));
                Assert.True(oCore.Account.TaskBag.IsTaskFinish(2));
                // Daily task 1's prize (500 gold) adds its activity (task.txt's Activity, 10), which reaches the first daily
                // activity box (dailytaskactivity.txt: 100 gold).
                w.Lua("Player.Instance:RequesDrawTaskPrize(1)\nacc.TaskBag:DrawBoxPrizeReq(1)");
                Assert.True(w.FramesUntil(() => oCore.Account.TaskBag.IsBoxReceived(1) && Player.Instance.GetGold() == qwGold + 800));
                // Level 1's reward (LevelRewards.txt) is bought once: 100 yuan bao for its drop's 100 gold and item 5001.
                (ulong qwYuanBao, uint dwItems) = (oCore.Account.GetYuanBao(), Player.Instance.GetItemCount(5001));
                Assert.Equal(true, w.Lua("bought = acc.LevelRewards:Buy(1)", "bought"));
                Assert.True(w.FramesUntil(() => oCore.Account.LevelRewards.CanBuy(1) == core.ativity.LevelRewards.ErrorCode.HasBought));
                Assert.Equal((qwYuanBao - 100, qwGold + 900, dwItems + 1), (oCore.Account.GetYuanBao(), Player.Instance.GetGold(), Player.Instance.GetItemCount(5001)));
                Assert.Equal(false, w.Lua("again = acc.LevelRewards:Buy(1)", "again"));
                // After a new login the drawn tasks read finished: the login's account data carries them.
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Lua("local function Nop() end\nCoreCallBack.Instance:RegisterLoginCallback(Nop, Nop, Nop, Nop, function(nRetCode) loginCode = nRetCode end, "
                    + "function(oInfo) CoreProxy.RequestLoginAccount(ServerManager.Instance:GetDefaultServer().m_wZoneID, 'tester', '', '') end)\ncore:Logout()", "loginCode"));
                Assert.True(w.Core.Account.TaskBag.IsTaskFinish(1) && w.Core.Account.TaskBag.IsTaskFinish(2));
                Assert.Null(Engine.LastException);
            }
        }

        [Fact]
        public void C8_An_arena_fight_against_the_listed_opponent_is_fought_by_the_arena_AI_and_its_result_and_rank_come_back()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                // The match list holds the settings' opponent at rank 1; a team of five is refused, two heroes fight it.
                w.Lua(StartWorld.LuaUI + "MessageHandler.Instance:RegisterLuaHandler(MessageType.GetArenaMatchInfo, function(m) rival = acc.ArenaMgr:GetMatchInfo()[0] end)\nacc.ArenaMgr:GetMatchInfoReq()", "rival");
                Assert.Equal(("rival", 1u), (w.Core.Account.ArenaMgr.RankInfo[0].m_strName, w.Core.Account.ArenaMgr.RankInfo[0].m_dwRank));
                w.Lua("local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nfor _, id in ipairs({ 1001, 1002, 1001, 1002, 1001 }) do heroes:Add(id) end\ntooMany = core:GetArena():StartArena(rival.m_dwRank, heroes)\n"
                    + "heroes:RemoveRange(2, 3)\nstarted = core:GetArena():StartArena(rival.m_dwRank, heroes)", "started");
                Assert.Equal((false, true), ((bool)w.Global("tooMany"), (bool)w.Global("started")));
                // Both sides' heroes are played by the arena AI until a side is dead; the win takes the rival's rank.
                Assert.True(w.Host.Run(60f, () => w.Core.Account.AccountInfo.m_oAccountSummary.m_oArenaData.m_dwLastArenaRank == 2));
                Assert.Equal(EMapType.EMT_OFFLINE_ARENA, w.Core.Scene.MapCfg.MapType);
                Assert.Equal(1u, w.Core.Account.AccountInfo.m_oAccountSummary.m_oArenaData.m_dwArenaRank);
                // A revenge on that battle's enemy (the battle list's account) is fought on the revenge map; the win keeps rank 1.
                w.Leave();
                w.Lua("local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\nheroes:Add(1002)\n"
                    + "revenge = core:GetArena():StartRevenge(acc.AccountInfo.m_oAccountSummary.m_oArenaData.m_oArenaBattleInfoList[0].m_qwEnemyAccountID, heroes)", "revenge");
                Assert.True(w.Host.Run(60f, () => w.Core.Account.AccountInfo.m_oAccountSummary.m_oArenaData.m_oArenaBattleInfoList.Count == 2));
                Assert.True(w.Core.Scene.MapID == 59 && ((CArenaSceneController)w.Core.Scene.SceneController).IsRevenge);
                Assert.Equal((1u, "rival"), (w.Core.Account.AccountInfo.m_oAccountSummary.m_oArenaData.m_dwArenaRank, w.Core.Account.AccountInfo.m_oAccountSummary.m_oArenaData.m_oArenaBattleInfoList[1].m_strEnemyName));
                // A revenge on an account the arena doesn't hold is refused.
                w.Leave();
                w.Lua("MessageHandler.Instance:RegisterLuaProtocolHandler(267, function(p) illegal = p.m_eErrorNo:GetHashCode() end)\n"
                    + "local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\ncore:GetArena():StartRevenge(12345, heroes)");
                Assert.True(w.FramesUntil(() => w.Global("illegal") != null));
                Assert.Equal(181d, (double)w.Global("illegal"));
                // The winner's defence team (hero 1002) is what another user, tester2 (rank 3), fights at its rank.
                w.Lua(StartWorld.LuaUI + "local team = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nteam:Add(1002)\nacc.ArenaMgr:SetArenaTeamReq(team)\n"
                    + "local function Nop() end\nCoreCallBack.Instance:RegisterLoginCallback(Nop, Nop, Nop, Nop, Nop, function(oInfo) CoreProxy.RequestLoginAccount(ServerManager.Instance:GetDefaultServer().m_wZoneID, 'tester2', '', '') end)\n"
                    + "MessageHandler.Instance:RegisterLuaHandler(MessageType.SetArenaTeam, function(m) core:Logout() end)");
                ulong qwTester = w.Core.Account.GetAccountID();
                Assert.True(w.Host.Run(30f, () => w.Core.Account.GetAccountID() != qwTester && w.Core.Scene != null && w.Core.Scene.MapID == (ushort)ECommonDefine.ECD_HOME_MAP_ID));
                w.Lua("local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\ncore:GetArena():StartArena(1, heroes)");
                Assert.True(w.Host.Run(20f, () => w.Core.Scene != null && w.Core.Scene.SceneController is CArenaSceneController c && c.GetHeroTeamInfo().Count > 0));
                Assert.Equal(new uint[] { 1002 }, ((CArenaSceneController)w.Core.Scene.SceneController).GetHeroTeamInfo().Select(h => h.m_dwTemplateID));
                Assert.Null(Engine.LastException);
            }
        }

        [Fact]
        public void C8_The_towers_first_floor_is_won_by_the_heroes_AI_raising_the_layer_and_a_reset_above_the_VIP_limit_is_refused()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                HundredsTowersInfo oTowers = w.Core.GetHundredsTowers().GetCurrentInfo();
                // A new account's tower stands at layer 1; its first floor is fought by the heroes' AI and won.
                string strFloor = StartWorld.LuaUI + "local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\n"
                    + "local towers = core:GetHundredsTowers()\nfloor = towers:StartHundredsTowers(towers:ToMapID(0, 1, towers:GetCurrentInfo().m_dwCurrentLayer), heroes)";
                Assert.Equal(true, w.Lua(strFloor, "floor"));
                Assert.True(w.Host.Run(60f, () => oTowers.m_dwCurrentLayer == 2));
                // Its grade is three stars (Map.txt's conditions): they buy the first of layer 2's buffs (TowersBuffTable.txt), once.
                HundredsTowersProcessor oProcessor = w.Core.GetHundredsTowers();
                Assert.Equal((3u, 3u), (oTowers.m_dwTotalStars, oProcessor.GetStarsForAward()));
                w.Lua("core:GetHundredsTowers():RequestAttributeForBuy()");
                Assert.True(w.FramesUntil(() => oProcessor.GetAttributeForBuy().Count == 3));
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Lua("bought = core:GetHundredsTowers():BuyTowersBuff(0)", "bought"));
                Assert.True(w.FramesUntil(() => oTowers.m_dwTotalStars == 0 && oTowers.m_oBuffList.Count == 1 && oTowers.m_oBuffList[0].m_nvalue == 10));
                Assert.Equal(ECliRetCode.ECRC_TOWERS_NOT_ENOUGH_STARS, w.Lua("boughtAgain = core:GetHundredsTowers():BuyTowersBuff(0)", "boughtAgain"));
                // The three stars open the first stars box (TowersStarsPrizeTable.txt) for its drop, once.
                ulong qwGold = w.Core.Account.GetGold();
                Assert.Equal(true, w.Lua("box = core:GetHundredsTowers():OpenStarsBox(1)", "box"));
                Assert.True(w.FramesUntil(() => oTowers.m_oStarBoxInfo.Contains(1) && w.Core.Account.GetGold() == qwGold + 100));
                Assert.Equal(false, w.Lua("boxAgain = core:GetHundredsTowers():OpenStarsBox(1)", "boxAgain"));
                // Layer 1's other NPCs (maps 20003 and 20006), fought from layer 2, are won with three stars each: the layer
                // has all nine.
                w.Leave();
                Func<int> fLayer1Stars = () => oTowers.m_oHundredsTowersDetails[1].m_wStarNumber1 + oTowers.m_oHundredsTowersDetails[1].m_wStarNumber2 + oTowers.m_oHundredsTowersDetails[1].m_wStarNumber3;
                foreach (int nNpc in new int[] { 1, 2 })
                {
                    Assert.Equal(true, w.Lua(strFloor.Replace("floor =", "npcFloor =").Replace("ToMapID(0, 1, towers:GetCurrentInfo().m_dwCurrentLayer)", "ToMapID(" + nNpc + ", 1, 1)"), "npcFloor"));
                    Assert.True(w.Host.Run(60f, () => fLayer1Stars() == 3 * (nNpc + 1)));
                    w.Leave();
                }
                Assert.Equal((1u, 6u, 9u, 9u), (oProcessor.GetTopTowerLayer(), oTowers.m_dwTotalStars, oTowers.m_dwCurrentTotalStars, oProcessor.GetStarsForAward()));
                // NPC 1 won again at its best adds no stars.
                uint dwWonAt = oTowers.m_oHundredsTowersDetails[1].m_dwLastChallengeTime2;
                Assert.Equal(true, w.Lua(strFloor.Replace("floor =", "againFloor =").Replace("ToMapID(0, 1, towers:GetCurrentInfo().m_dwCurrentLayer)", "ToMapID(1, 1, 1)"), "againFloor"));
                Assert.True(w.Host.Run(60f, () => oTowers.m_oHundredsTowersDetails[1].m_dwLastChallengeTime2 != dwWonAt));
                w.Leave();
                Assert.Equal((6u, 9u, 9u), (oTowers.m_dwTotalStars, oTowers.m_dwCurrentTotalStars, oProcessor.GetStarsForAward()));
                // The next floor starts, on layer 2's map; it is left from its battle UI, once loaded.
                Assert.Equal(true, w.Lua(strFloor.Replace("floor =", "nextFloor ="), "nextFloor"));
                Assert.True(w.Host.Run(20f, () => PVEState.Instance.BattleUI != null && w.Core.Scene.MapID == 20009));
                w.Leave();
                // VIP 0 resets once a day: the first reset is taken, the second refused.
                w.Lua(StartWorld.LuaUI + "MessageHandler.Instance:RegisterLuaProtocolHandler(581, function(p) resets = (resets or '') .. p.m_eResult:GetHashCode() .. ';' end)\n"
                    + "core:GetHundredsTowers():ResetHundredsTowers()\ncore:GetHundredsTowers():ResetHundredsTowers()");
                Assert.True(w.FramesUntil(() => "0;240;".Equals(w.Global("resets"))));
                Assert.Equal((1u, 1u), (oTowers.m_dwCurrentLayer, oTowers.m_dwResetCount));
                // Layer 1, with all nine stars, is climbed at once to layer 2, once a climb; layer 2, never won, can't be won
                // at once; it is jumped to layer 3, the map table's last, which can't be. Each layer passed gives its
                // TowersLayerPrizeTable.txt drop.
                qwGold = w.Core.Account.GetGold();
                w.Lua("for _, id in ipairs({ 697, 668, 583, 701 }) do MessageHandler.Instance:RegisterLuaProtocolHandler(id, function(p) towerCodes = (towerCodes or '') .. id .. ':' .. p.m_eResult:GetHashCode() .. ';' end) end\n"
                    + "local towers = core:GetHundredsTowers()\ntowers:ToTheTopTower()\ntowers:ToTheTopTower()\ntowers:WinOneTowerLayer()\ntowers:JumpTower()\ntowers:JumpTower()");
                Assert.True(w.FramesUntil(() => "583:0;583:256;697:257;668:0;668:257;".Equals(w.Global("towerCodes"))));
                Assert.Equal((3u, 0u, 9u), (oTowers.m_dwCurrentLayer, oTowers.m_dwTotalStars, oTowers.m_dwCurrentTotalStars));
                Assert.True(w.FramesUntil(() => w.Core.Account.GetGold() == qwGold + 200 && oProcessor.NeedOpenBoxLayer == 2));
                Assert.Equal(100, oProcessor.GetThroughorSaoDangDropConf().m_nGold);
                // The sweep takes the day's climb (layer 1's drop), then has none left.
                w.Lua("towerCodes = ''\nlocal towers = core:GetHundredsTowers()\ntowers:SaoDangTower()\ntowers:SaoDangTower()");
                Assert.True(w.FramesUntil(() => "701:0;701:262;".Equals(w.Global("towerCodes"))));
                Assert.Equal((0u, 0u, 9u), (oTowers.m_dwCurrentLayer, oTowers.m_dwLeftCount, oTowers.m_dwCurrentTotalStars));
                Assert.True(w.FramesUntil(() => w.Core.Account.GetGold() == qwGold + 300));
                Assert.Null(Engine.LastException);
            }
        }

        [Fact]
        public void C8_A_zheng_ba_challenge_against_the_global_tables_boss_is_fought_by_the_arena_AI_and_its_damage_is_the_days()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                ZhengBaData oData = w.Core.Account.AccountInfo.m_oAccountSummary.m_oZhengBaData;
                Assert.Equal(1, oData.m_wRemainTimes);
                w.Lua(StartWorld.LuaUI + "local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\nstarted = core:GetZhengBa():StartZhengBa(heroes)", "started");
                Assert.Equal(true, w.Global("started"));
                // The boss (hero 1002) and the hero fight until a side is dead; the damage dealt is the day's, and the challenge is taken.
                Assert.True(w.Host.Run(60f, () => oData.m_wRemainTimes == 0));
                CArenaSceneController oScene = (CArenaSceneController)w.Core.Scene.SceneController;
                Assert.Equal(new uint[] { 1002 }, oScene.GetHeroTeamInfo().Select(h => h.m_dwTemplateID));
                Assert.True(oScene.AllDamage > 0);
                Assert.Equal((oScene.AllDamage, oScene.AllDamage), (oData.m_dwDayAllDamage, oData.m_dwDayMaxDamage));
                Assert.True(w.Host.Run(20f, () => PveFinishUI.Instance != null && Game.Tests.ClientJobs.JobWorld.Label(PveFinishUI.Instance.gameObject, "Loot_Item/Loot/QXZB/Number") == oScene.AllDamage.ToString()));
                // The boss's HP is zhengba.txt's less the day's damage; the next challenge is refused; one is bought at
                // systembuycost.txt's cost (VIP 0 buys one: the second is refused) and swept for the day's best damage.
                w.Leave();
                w.Lua(StartWorld.LuaUI + "local handler = MessageHandler.Instance\nhandler:RegisterLuaProtocolHandler(362, function(p) bossHP = p.m_oZhengBaInfo.m_dwBossCurHP end)\n"
                    + "handler:RegisterLuaProtocolHandler(267, function(p) refused = p.m_eErrorNo:GetHashCode() end)\nhandler:RegisterLuaProtocolHandler(354, function(p) buys = (buys or '') .. p.m_eErrorCode:GetHashCode() .. ';' end)\n"
                    + "local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\nlocal zhengba = core:GetZhengBa()\nzhengba:OpenZhengBaReq()\nzhengba:StartZhengBa(heroes)\n"
                    + "cost = zhengba:GetBuyCost()\nzhengba:BuyZhengBaTimesReq()\nzhengba:BuyZhengBaTimesReq()", "cost");
                Assert.True(w.FramesUntil(() => "0;188;".Equals(w.Global("buys")) && w.Global("refused") != null && w.Global("bossHP") != null));
                Assert.Equal((10d, 187d, 100000d - oScene.AllDamage, 1, 1), ((double)w.Global("cost"), (double)w.Global("refused"), (double)w.Global("bossHP"), oData.m_wRemainTimes, oData.m_wBuyCount));
                w.Lua("CSingletonCore.Instance().Core:GetZhengBa():SaoDang()");
                Assert.True(w.FramesUntil(() => oData.m_wRemainTimes == 0 && oData.m_dwDayAllDamage == 2 * oScene.AllDamage));
                Assert.Null(Engine.LastException);
            }
        }

        [Fact]
        public void C8_A_wu_shuang_challenge_of_the_heroes_type_is_won_by_their_auto_play_AI_and_counted_on_the_day_and_the_en_chou_type_changes_for_yuan_bao()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                // Level 0 of the strength type (wushuang.txt: hero 1001, map 401); the agility hero 1002 is refused.
                string strStart = StartWorld.LuaUI + "local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1002)\nwrongType = core:GetWuShuang():StartWuShuang(0, 0, heroes)\n"
                    + "heroes:Clear()\nheroes:Add(1001)\nstarted = core:GetWuShuang():StartWuShuang(0, 0, heroes)";
                w.Lua(strStart, "started");
                Assert.Equal((false, true), ((bool)w.Global("wrongType"), (bool)w.Global("started")));
                Assert.True(w.Host.Run(20f, () => PVEState.Instance.BattleUI != null && w.Core.Scene != null && w.Core.Scene.MapID == 401));
                GameObject oAuto = PVEState.Instance.GetSkillButton().GetAttackButtonUI().transform.parent.parent.parent.parent.Find("Auto_bn01").gameObject;
                UICamera.Notify(oAuto, "OnClick", null);
                UICamera.Notify(oAuto, "OnClick", null);
                // The auto button hands the hero to its auto-play AI, which clears the room; the won challenge is counted.
                Assert.True(w.Host.Run(60f, () => w.Core.GetWuShuang().GetTimesPlayed(0) == 1));
                // Won with all three stars, the level is swept; wushuang.txt allows two a day: the next is refused.
                Assert.Equal((3, 100), (w.Core.GetWuShuang().GetMaxStar(0, 0), w.Core.GetWuShuang().GetCanSaoDang(0, 0)));
                w.Lua("CSingletonCore.Instance().Core:GetWuShuang():SaoDang(0, 0, 1)");
                Assert.True(w.FramesUntil(() => w.Core.GetWuShuang().GetTimesPlayed(0) == 2));
                w.Lua(strStart.Replace("started =", "again ="), "again");
                Assert.Equal(false, w.Global("again"));
                // The en chou's type of the day changes to the next for enchou.txt's first cost; the next change costs its second.
                EnChouProcessor oEnChou = w.Core.GetEnChou();
                (int nType, ulong qwYuanBao) = (oEnChou.GetTypeToday(), w.Core.Account.GetYuanBao());
                Assert.Equal(10u, oEnChou.GetChangeTypeCost());
                w.Lua("CSingletonCore.Instance().Core:GetEnChou():ChangeEnChouType()");
                Assert.True(w.FramesUntil(() => oEnChou.GetTypeToday() == (nType + 1) % 7 && oEnChou.GetChangeTypeCost() == 20 && w.Core.Account.GetYuanBao() == qwYuanBao - 10));
                Assert.Null(Engine.LastException);
            }
        }

        [Fact]
        public void B8_C5_In_a_mission_skill_1_shows_its_area_the_pause_menu_stops_and_resumes_the_battle_skill_charges_run_unbroken_and_to_their_target_and_the_menu_leaves()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                w.Lua("local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\nCoreProxy.GetGameCore():GetCampaign():StartMission(101, heroes)");
                Transform oUI = null;
                Assert.True(w.Host.Run(15f, () =>
                {
                    GameObject oStory = GameObject.Find("UI_Story(Clone)");
                    if (oStory != null) UICamera.Notify(oStory.transform.Find("ClickableArea").gameObject, "OnClick", null);
                    oUI = PVEState.Instance.BattleUI?.transform;
                    return oStory == null && !StoryPlayer.Instance.IsPlaying() && oUI != null && oUI.Find("pause").gameObject.activeSelf;
                }));

                // A press on skill button 1 shows skill 102's area (Skill.txt's AreaType) under the hero; the release hides it.
                Role oHero = UserControl.Instance.CurrentHero;
                GameObject oSkill1 = PVEState.Instance.GetSkillButton().GetSkillButtonUI(0);
                Func<GameObject> fArea = () => UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name.Contains("FX_Sign_area_shanxing_90"));
                Assert.True(w.Host.Run(3f, () => { UICamera.Notify(oSkill1, "OnPress", true); return fArea() != null && fArea().transform.position == oHero.transform.position; }));
                UICamera.Notify(oSkill1, "OnPress", false);
                Assert.True(w.Host.Run(1f, () => fArea() == null));

                // The pause button opens the menu and stops the game's time; the frames go on.
                UICamera.Notify(oUI.Find("pause").gameObject, "OnClick", null);
                Transform oPause = oUI.Find("UI_pause(Clone)");
                Assert.True(oPause.gameObject.activeSelf);
                float fTime = Time.time;
                int nFrame = Time.frameCount;
                w.Host.Run(0.3f, () => false);
                Assert.Equal(fTime, Time.time);
                Assert.True(Time.frameCount > nFrame);
                // Return closes it and the time runs again.
                UICamera.Notify(oPause.Find("Return_bn").gameObject, "OnClick", null);
                w.Host.Run(0.3f, () => false);
                Assert.False(oPause.gameObject.activeSelf);
                Assert.True(Time.time > fTime);

                // A free skill charge (a skill's SkillCharge, ESCT_FREE) runs the hero the held stick's way at its speed in
                // RoleMove's MOVE_STATE_SKILLCHARGE steps: at 5 m/s, 3 m in about 0.6 s of game time; steps cut on
                // a jump back's rush timer or by the stick took twice that.
                oHero.CoreUnit.UnitAiMgr.StartFreeCharge(102, true, oHero.CoreUnit.GetRunSpeed() * 10000f, -1f);
                w.Lua("import('UnityEngine')\nEngine.PressMouse(200, 300)");
                Assert.True(w.Host.Run(1f, () => Input.GetMouseButton(0)));
                w.Lua("Engine.MoveMouse(400, 300)");
                Vector2 vFrom = oHero.GetHorizontalPosition();
                fTime = Time.time;
                Assert.True(w.Host.Run(3f, () => Vector2.Distance(vFrom, oHero.GetHorizontalPosition()) > 3f));
                Assert.True(Time.time - fTime < 0.9f, (Time.time - fTime).ToString());
                w.Lua("Engine.ReleaseMouse()");
                oHero.CoreUnit.UnitAiMgr.StopSkillCharge();

                // A charge at a unit (a skill's SkillCharge at its target): the AI's StartMove action asks the core's
                // MOVE_STATE_SKILLCHARGE start, which runs the hero to the NPC's spot at the charge's speed (three times its
                // run: 1.4 m in about 0.15 s); read as a plain start it walked there, in about 0.35 s.
                CUnit oNpc = w.Core.Scene.GetAllUnits().Where(u => u.UnitType == EUnitType.EUT_NPC).OrderBy(u => CGeometry2D.Distance(u.Position.Coordinate, oHero.CoreUnit.Position.Coordinate)).First();
                Vector2 vTo = new Vector2(oNpc.Position.Coordinate.m_fX, oNpc.Position.Coordinate.m_fZ);
                Assert.True(oHero.CoreUnit.UnitAiMgr.StartSkillCharge(oNpc.UnitID, 102, true, oHero.CoreUnit.GetRunSpeed() * 30000f));
                fTime = Time.time;
                Assert.True(oHero.CoreUnit.UnitAiMgr.StartMove(vTo.x, vTo.y, oNpc.UnitID));
                Assert.True(w.Host.Run(2f, () => Vector2.Distance(vTo, oHero.GetHorizontalPosition()) < 0.1f));
                Assert.True(Time.time - fTime < 0.25f, (Time.time - fTime).ToString());
                oHero.CoreUnit.UnitAiMgr.StopSkillCharge();

                // The main menu button leaves the mission.
                UICamera.Notify(oUI.Find("pause").gameObject, "OnClick", null);
                UICamera.Notify(oPause.Find("main_bn").gameObject, "OnClick", null);
                w.Home();
                Assert.Equal(1f, Time.timeScale);
                Assert.Null(Engine.LastException);
            }
        }

        [Fact]
        public void C8_A_tao_hua_enemy_is_beaten_by_the_heroes_AI_and_counted_the_high_level_opens_once_and_a_refresh_draws_anew()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                TaoHuaProcessor oTaoHua = w.Core.GetTaoHua();
                // The enter brings ten enemies (the arena's rival in turn); level 0 fights the first five only.
                w.Lua(StartWorld.LuaUI + "core:GetTaoHua():EnterTaoHua()");
                Assert.True(w.FramesUntil(() => oTaoHua.GetTaoHuaData().m_oEnemys.Count == 10));
                w.Lua("local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\nheroes:Add(1002)\nlocal taohua = core:GetTaoHua()\n"
                    + "otherHalf = taohua:StartTaoHua(0, heroes, 5)\nstarted = taohua:StartTaoHua(0, heroes, 0)", "started");
                Assert.Equal((false, true), ((bool)w.Global("otherHalf"), (bool)w.Global("started")));
                Assert.True(w.Host.Run(20f, () => PVEState.Instance.BattleUI != null && w.Core.Scene != null && w.Core.Scene.MapCfg.MapType == EMapType.EMT_TAOHUA));
                GameObject oAuto = PVEState.Instance.GetSkillButton().GetAttackButtonUI().transform.parent.parent.parent.parent.Find("Auto_bn01").gameObject;
                UICamera.Notify(oAuto, "OnClick", null);
                UICamera.Notify(oAuto, "OnClick", null);
                // The heroes' AI beats the rival's team; the data sent back counts it.
                Assert.True(w.Host.Run(60f, () => oTaoHua.GetPlayedCount() == 1));
                Assert.True(oTaoHua.GetEnemyByIndex(0).m_bBeated && oTaoHua.GetCurFiveEnemy() != null);
                // The high level opens for taohua.txt's gold, once: a second request before the data comes is refused.
                ulong qwGold = w.Core.Account.GetGold();
                w.Lua("MessageHandler.Instance:RegisterLuaProtocolHandler(424, function(p) opened = (opened or '') .. tostring(p.m_bSuccess) .. ';' end)\ncore:GetTaoHua():OpenHigh()\ncore:GetTaoHua():OpenHigh()");
                Assert.True(w.FramesUntil(() => "true;false;".Equals(w.Global("opened")) && oTaoHua.IsOpenHigh()));
                Assert.Equal(qwGold - 100, w.Core.Account.GetGold());
                // A refresh draws the enemies anew, nothing played.
                Assert.Equal(true, w.Lua("refreshed = core:GetTaoHua():RefreshTaoHua(false)", "refreshed"));
                Assert.True(w.FramesUntil(() => oTaoHua.GetRefreshTimes() == 1 && oTaoHua.GetPlayedCount() == 0 && !oTaoHua.GetEnemyByIndex(0).m_bBeated));
                // The settings' week pass opens the sweep, which beats all ten; a box of each is picked once for taohuadrop.txt's
                // drop (battle/Drop.txt's 100 gold), as is the big box after the fifth; global.txt's TaoHuaRefreshVip (VIP 1)
                // leaves VIP 0 one refresh: the next is refused.
                Assert.Equal(true, w.Lua("swept = core:GetTaoHua():SaoDang(1)", "swept"));
                Assert.True(w.FramesUntil(() => oTaoHua.GetPlayedCount() == 10 && oTaoHua.CanPickAnyBaoBox()));
                qwGold = w.Core.Account.GetGold();
                w.Lua("MessageHandler.Instance:RegisterLuaProtocolHandler(419, function(p) refreshes = tostring(p.m_bSuccess) end)\nlocal taohua = core:GetTaoHua()\n"
                    + "picked = tostring(taohua:PickBaoBox(0)) .. tostring(taohua:PickBigBaoBox(4))\ntaohua:RefreshTaoHua(false)", "picked");
                Assert.Equal("truetrue", w.Global("picked"));
                Assert.True(w.FramesUntil(() => "false".Equals(w.Global("refreshes")) && w.Core.Account.GetGold() == qwGold + 200 && !oTaoHua.IsThisBaoBoxCanPick(0) && !oTaoHua.IsThisBigBaoBoxCanPick(4)));
                Assert.Equal(1u, oTaoHua.GetRefreshTimes());
                Assert.Null(Engine.LastException);
            }
        }
    }
}
