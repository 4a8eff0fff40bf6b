using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using BRAVANIA;
using core.buff;
using core.unit;
using ClientHost;
using Game.Tests.Client;
using Game.Tests.ClientJobs;
using GameCore;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    // The engine stand-in, PlayerPrefs and the link mode are process-wide: the start runs alone.
    [CollectionDefinition("Start", DisableParallelization = true)]
    public class StartCollection
    {
    }

    // The README's start on free ports: the shipped patch files with the server list naming the game port, the
    // game-server stand-in, and the host on a copy of the shipped data, logged in as "tester".
    public sealed class StartWorld : IDisposable
    {
        public readonly CGameServer Server;
        public readonly CClientHost Host;
        private readonly string m_strPatch = Path.Combine(Path.GetTempPath(), "patch-" + Guid.NewGuid().ToString("N"));

        public StartWorld()
        {
            // A probed port can be taken before the server binds it (by another program's connection, or probed twice):
            // then the server starts on others.
            int nPort = 0, nHttpPort = 0;
            for (int i = 0; Server == null; i++)
            {
                nPort = ClientKit.FreePort();
                nHttpPort = ClientKit.FreePort();
                CGameServer oServer = new CGameServer();
                try
                {
                    Assert.True(oServer.Start((ushort)nPort, nHttpPort, m_strPatch));
                    Server = oServer;
                }
                catch (HttpListenerException) when (i < 4)
                {
                    oServer.Stop();
                }
                catch (SocketException) when (i < 4)
                {
                }
            }
            string strShipped = Path.Combine(CClientHost.FindFolder(Path.Combine("stubs", "GameServer", "patch")), "StandaloneWindows");
            Directory.CreateDirectory(Path.Combine(m_strPatch, "StandaloneWindows"));
            foreach (string strFile in Directory.GetFiles(strShipped))
            {
                File.WriteAllText(Path.Combine(m_strPatch, "StandaloneWindows", Path.GetFileName(strFile)), File.ReadAllText(strFile).Replace("port=\"9100\"", "port=\"" + nPort + "\""));
            }
            PlayerPrefs.SetString("UserName", "tester");
            // As in a new process: no objects or core left from other tests, no loading screen tips read, the
            // downloader on (a client's quit switches it off).
            Engine.Reset();
            SceneFadeTransition.BgTips.Clear();
            CSingletonCore.Instance().Core = null;
            HttpDownload.Instance.Enable = true;
            AndroidJavaObject.Calls.Clear();
            Host = new CClientHost(Server);
            Host.Start(CClientHost.MakePersistentDataPath(CClientHost.FindFolder("001_BRAVANIA")), "http://127.0.0.1:" + nHttpPort + "/");
        }

        // Lua lines run in the client's LuaScriptMgr, as the game's Lua UI runs them.
        public void Lua(string strChunk)
        {
            LuaScriptMgr.Instance.DoString("import('BRAVANIA', 'BRAVANIA')\nimport('Core', 'GameCore')\n" + strChunk);
        }

        public CCore Core { get { return CSingletonCore.Instance().Core; } }

        // The login, and the account in the home map.
        public void LogIn()
        {
            Assert.True(Host.Run(30f));
            Assert.True(FramesUntil(() => Core.Scene != null && Core.Scene.MapID == (ushort)ECommonDefine.ECD_HOME_MAP_ID && GameObject.Find("Loading") == null));
        }

        // Leaves the scene as the game's leave buttons do, until the home map's level is loaded: nothing the left
        // map's level held stays (the battle UI with the screens on it, the result screen, the spectator's UI).
        public void Leave()
        {
            Lua("CoreProxy.RequestLeaveScene(PVEState.Instance.LeaveSceneCallback)");
            Home();
        }

        public void Home()
        {
            Assert.True(Host.Run(15f, () => Core.Scene != null && Core.Scene.MapID == (ushort)ECommonDefine.ECD_HOME_MAP_ID && GameObject.Find("Loading") == null));
            Assert.True(PVEState.Instance.BattleUI == null && PveFinishUI.Instance == null && SpectatorUI.Instance == null);
            Assert.Equal(0, BRAVANIA.Client.Instance.UIAttach.transform.childCount);
        }

        // What the game's Lua UI imports, and a function it calls on the core's messages: heard[name] counts them.
        public const string LuaUI = "import('UnityEngine')\nimport('BRAVANIA', 'BRAVANIA')\nimport('Core', 'GameCore')\nimport('Core', 'core.message')\n"
            + "core = CSingletonCore.Instance().Core\nacc = core.Account\nheard = {}\n"
            + "function Hear(name) return function(m) heard[name] = (heard[name] or 0) + 1 end end\n";

        // The Lua lines, then frames until the Lua global strDone is set; its value.
        public object Lua(string strLua, string strDone)
        {
            LuaScriptMgr.Instance.DoString(strLua);
            FramesUntil(() => Global(strDone) != null);
            return Global(strDone);
        }

        public object Global(string strName)
        {
            return LuaScriptMgr.Instance.lua[strName];
        }

        // Frames of the client and the stand-in until bDone (or 5 s).
        public bool FramesUntil(Func<bool> bDone)
        {
            bool bResult = Host.Run(5f, bDone);
            Assert.Null(Engine.LastException);
            return bResult;
        }

        public void Dispose()
        {
            Host.Stop();
            Server.Stop();
            Directory.Delete(m_strPatch, true);
        }
    }

    [Collection("Start")]
    public class StartTests
    {
        [Fact]
        public void B5_Client_boots_patches_starts_the_core_and_logs_in_to_the_game_server()
        {
            using (StartWorld w = new StartWorld())
            {
                Assert.True(w.Host.Run(30f));
                Assert.Null(Engine.LastException);
                // The login reply named the account the client asked for, and CoreCallBack.OnLoginAccount took it as a
                // success (it reports the login to the SDK; a failed one asks the SDK to log in again).
                AccountInfo oAccountInfo = CSingletonCore.Instance().Core.Account.AccountInfo;
                Assert.Equal("tester", oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_strName);
                Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.SubmitUserInfoOnLoginGame", AndroidJavaObject.Calls);
                Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "serverlist.xml")));
                // A new install: the tables came from the app package's Tables.zip, unpacked by AutoPatch.CheckTable.
                Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Data", "Tables", "success")));
            }
        }

        [Fact]
        public void B20_A_local_notification_added_in_Lua_after_the_login_reaches_the_device()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                w.Lua("local Pusher = luanet.import_type('Pusher')\nPusher.Instance:AddLocalNotification('come back', 30)\nPusher.Instance:ClearLocalNotifications()\nsent = true", "sent");
                int nStart = AndroidJavaObject.Calls.IndexOf("com.melvotix.SDMobile.Notificator.getInstance.StartNotification");
                Assert.True(nStart >= 0 && AndroidJavaObject.Calls.IndexOf("com.melvotix.SDMobile.Notificator.getInstance.CancelNotification") > nStart);
            }
        }

        [Fact]
        public void C4_Logout_reaches_OnLogout_a_returning_login_reports_no_role_creation_and_a_login_with_no_user_name_is_refused()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                string strLua = StartWorld.LuaUI + "local function Nop() end\n"
                    + "CoreCallBack.Instance:RegisterLoginCallback(Nop, Nop, Nop, Nop, function(nRetCode) loginCode = nRetCode end, function(oInfo) loggedOut = tostring(oInfo.m_eLogoutType) end)\n"
                    + "core:Logout()\n";
                Assert.NotNull(w.Lua(strLua, "loggedOut"));
                // The account logs in again: the SDK hears a login, no role created.
                AndroidJavaObject.Calls.Clear();
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Lua("CoreProxy.RequestLoginAccount(ServerManager.Instance:GetDefaultServer().m_wZoneID, 'tester', '', '')", "loginCode"));
                Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.SubmitUserInfoOnLoginGame", AndroidJavaObject.Calls);
                Assert.DoesNotContain("com.unity3d.player.UnityPlayer.currentActivity.SubmitUserInfoOnCreatRole", AndroidJavaObject.Calls);
                // The login's task list comes after it.
                Assert.True(w.FramesUntil(() => w.Core.Account.TaskBag.GetTaskByTaskID(2) != null));
                Assert.Equal(ECliRetCode.ECRC_NAME_CAN_NOT_BE_EMPTY, w.Lua("loginCode = nil\nCoreProxy.RequestLoginAccount(ServerManager.Instance:GetDefaultServer().m_wZoneID, '', '', '')", "loginCode"));
            }
        }

        [Fact]
        public void B11_A_story_with_a_character_shows_it_and_its_line_and_one_click_ends_it()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                // A story in the data's Tables/Stories.txt that brings the bandit (role 2001) on screen as it speaks.
                string strStories = Path.Combine(Application.persistentDataPath, "Data", "Tables", "Stories.txt");
                File.WriteAllText(strStories, File.ReadAllText(strStories).Replace("StorySystem\tend", string.Join("\r\n", "Story\tbegin", "\tname\thalt",
                    "\tGroup\tbegin", "\t\tTrace\tbegin", "\t\t\tRoleCreateEvent\tbegin", "\t\t\t\troleID\t2001", "\t\t\t\tisLeftRole\tTrue", "\t\t\tRoleCreateEvent\tend",
                    "\t\t\tLineEvent\tbegin", "\t\t\t\tspeakerName\tBandit", "\t\t\t\tline\tHalt!", "\t\t\tLineEvent\tend", "\t\tTrace\tend", "\tGroup\tend", "Story\tend", "StorySystem\tend")));
                Assert.Equal(true, w.Lua(StartWorld.LuaUI + "StoryPlayer.Instance:ReloadStoryFile()\nplayed = StoryPlayer.Instance:Play('halt', false)", "played"));
                // The bandit stands in the left dialog's role holder, its name and line shown, until a click
                // (the line's click prompt shows).
                Transform oStory = null;
                Assert.True(w.FramesUntil(() => (oStory = GameObject.Find("UI_Story(Clone)")?.transform) != null && oStory.Find("Foreground/Dialog/NPC_01/Textwidget/Skip").gameObject.activeSelf));
                Transform oDialog = oStory.Find("Foreground/Dialog/NPC_01");
                Assert.Equal(1, oDialog.Find("Hero_model/Role").childCount);
                Assert.Equal(("Bandit", "Halt!"), (JobWorld.Label(oDialog.gameObject, "Textwidget/title/text"), JobWorld.Label(oDialog.gameObject, "Textwidget/Text")));
                UICamera.Notify(oStory.Find("ClickableArea").gameObject, "OnClick", null);
                Assert.True(w.FramesUntil(() => !StoryPlayer.Instance.IsPlaying()));

                // A role animation that creates no role (role id 0) sets up nothing and ends, and the line after it shows.
                File.WriteAllText(strStories, File.ReadAllText(strStories).Replace("StorySystem\tend", string.Join("\r\n", "Story\tbegin", "\tname\twave",
                    "\tGroup\tbegin", "\t\tTrace\tbegin", "\t\t\tXAnimationEvent\tbegin", "\t\t\t\ttargetType\trole", "\t\t\t\tanimationClip\tidle", "\t\t\tXAnimationEvent\tend",
                    "\t\t\tLineEvent\tbegin", "\t\t\t\tspeakerName\tBandit", "\t\t\t\tline\tBegone!", "\t\t\tLineEvent\tend", "\t\tTrace\tend", "\tGroup\tend", "Story\tend", "StorySystem\tend")));
                Assert.Equal(true, w.Lua("StoryPlayer.Instance:ReloadStoryFile()\nplayed = StoryPlayer.Instance:Play('wave', false)", "played"));
                Assert.True(w.FramesUntil(() => (oStory = GameObject.Find("UI_Story(Clone)")?.transform) != null && JobWorld.Label(oStory.Find("Foreground/Dialog/NPC_01").gameObject, "Textwidget/Text") == "Begone!"));
            }
        }

        [Fact]
        public void B8_B9_A_mission_started_in_Lua_after_the_login_is_fought_won_left_swept_then_lost()
        {
            using (StartWorld w = new StartWorld())
            {
                // The stand-in put the new account, with the settings' heroes, in the home map.
                w.LogIn();
                CCore oCore = w.Core;
                Assert.Equal(new uint[] { 1001, 1002 }, oCore.Account.AccountInfo.m_oAccountSummary.m_oHeroList.Keys);

                // The mission click: map 0 and a team of no hero are refused, then map 101 with the two heroes and
                // one the account doesn't own.
                w.Lua("local List = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')\n"
                    + "local campaign = CoreProxy.GetGameCore():GetCampaign()\n"
                    + "local heroes = List()\nheroes:Add(1001)\nheroes:Add(1002)\nheroes:Add(3001)\n"
                    + "refused = not campaign:CanStartMission(0, heroes) and not campaign:CanStartMission(101, List()) and campaign:CanStartMission(101, heroes)\n"
                    + "campaign:StartMission(0, heroes)\nstarted = campaign:StartMission(101, heroes)");
                Assert.Equal(true, LuaScriptMgr.Instance.lua["refused"]);
                Assert.Equal(true, LuaScriptMgr.Instance.lua["started"]);

                // The loading screen, with String.txt's tip, fades out, the level loads, the load is reported and the
                // scene starts: the screen fades in and goes; the heroes asked for that the account owns fight, the
                // first in the scene, and it and the NPCs have Roles with their HUDs.
                string strTip = null;
                Assert.True(w.Host.Run(15f, () =>
                {
                    GameObject oLoading = GameObject.Find("UI_Loading_Fade(Clone)");
                    strTip = oLoading != null ? JobWorld.Label(oLoading, "Tips") : strTip;
                    return UserControl.Instance.CurrentHero != null && oLoading == null;
                }));
                Assert.Equal("A double tap on the right half of the screen dodges.", strTip);
                Assert.Equal(101, oCore.Scene.MapID);
                Assert.Equal(new uint[] { 1001, 1002 }, oCore.Account.BattleHeros.Select(u => u.HeroInfo.m_dwTemplateID));
                Assert.All(oCore.Scene.GetAllUnits(), u => Assert.NotNull(((Role)u.ClientRole).HUD));

                // The room's story chat plays as it starts, holding the battle; clicks end it and the battle goes on.
                Assert.True(w.Host.Run(5f, () => GameObject.Find("UI_Story(Clone)") != null));
                Assert.True(BRAVANIA.Client.Instance.DisableCore);
                GameObject oClickable = GameObject.Find("UI_Story(Clone)").transform.Find("ClickableArea").gameObject;
                Assert.True(w.Host.Run(5f, () => { UICamera.Notify(oClickable, "OnClick", null); return !StoryPlayer.Instance.IsPlaying(); }));
                Assert.False(BRAVANIA.Client.Instance.DisableCore);

                // The joystick: a press on the screen's left half dragged right moves the hero through UserControl;
                // the release stops it.
                Role oHero = UserControl.Instance.CurrentHero;
                Vector2 vFrom = oHero.GetHorizontalPosition();
                w.Lua("import('UnityEngine')\nEngine.PressMouse(200, 300)");
                Assert.True(w.Host.Run(1f, () => Input.GetMouseButton(0)));
                w.Lua("Engine.MoveMouse(400, 300)");
                Assert.True(w.Host.Run(5f, () => Vector2.Distance(vFrom, oHero.GetHorizontalPosition()) > 1f));
                w.Lua("Engine.ReleaseMouse()");
                w.Host.Run(0.3f, () => false);
                Vector2 vStop = oHero.GetHorizontalPosition();
                w.Host.Run(0.5f, () => false);
                Assert.Equal(vStop, oHero.GetHorizontalPosition());

                // The dodge: a double tap on the right half dashes the hero, then the dodge button; each takes one of the
                // two dashes, and a third before the recovery gives them back is refused.
                Assert.Equal(2, CoreProxy.GetRemainJumpTimes());
                for (int i = 0; i < 2; i++)
                {
                    w.Lua("Engine.PressMouse(1000, 300)");
                    Assert.True(w.Host.Run(1f, () => Input.GetMouseButton(0)));
                    w.Lua("Engine.ReleaseMouse()");
                    Assert.True(w.Host.Run(1f, () => !Input.GetMouseButton(0)));
                }
                Assert.True(w.Host.Run(3f, () => CoreProxy.GetRemainJumpTimes() == 1 && Vector2.Distance(vStop, oHero.GetHorizontalPosition()) > 1f && !oHero.Move.MoveByDoubleClick));
                GameObject oSkill1 = PVEState.Instance.GetSkillButton().GetSkillButtonUI(0);
                GameObject oDodge = oSkill1.transform.parent.parent.Find("Dodge_bn/Control").gameObject;
                vStop = oHero.GetHorizontalPosition();
                UICamera.Notify(oDodge, "OnClick", null);
                Assert.True(w.Host.Run(3f, () => CoreProxy.GetRemainJumpTimes() == 0 && Vector2.Distance(vStop, oHero.GetHorizontalPosition()) > 1f && !oHero.Move.MoveByDoubleClick));
                UICamera.Notify(oDodge, "OnClick", null);
                w.Host.Run(0.3f, () => false);
                Assert.Equal(0, CoreProxy.GetRemainJumpTimes());
                Assert.False(oHero.Move.MoveByDoubleClick);

                // The NPCs' AI walks to the hero, the first NPC into skill 102's reach, and attacks it.
                IAttributes oHeroAttr = UserControl.Instance.CurrentHero.RoleAttribute;
                CUnit oNpc = oCore.Scene.GetAllUnits().First(u => u.UnitType == EUnitType.EUT_NPC);
                Assert.True(w.Host.Run(10f, () => oHeroAttr[EAttribute.ATTR_HP] < oHeroAttr[EAttribute.ATTR_MAX_HP] && Vector2.Distance(((Role)oNpc.ClientRole).GetHorizontalPosition(), oHero.GetHorizontalPosition()) < 3f));
                // Each hit floats the HP the hero lost on its HUD (UI/Battle/UI_HUD's Text), and on no other HUD.
                ILookup<bool, HUDText> oTexts = UnityEngine.Object.FindObjectsOfType<UIFollowTarget>().Where(f => f.target != null && f.target.name == "UI_HUDLocater")
                    .SelectMany(f => f.transform.Find("Text").gameObject.GetComponents<HUDText>().Select(t => (f.target.parent == oHero.transform, t))).ToLookup(p => p.Item1, p => p.Item2);
                Assert.Equal(oHeroAttr[EAttribute.ATTR_MAX_HP] - oHeroAttr[EAttribute.ATTR_HP], oTexts[true].Sum(t => t.entries.Sum(e => int.Parse(e.text))));
                Assert.All(oTexts[false], t => Assert.Empty(t.entries));

                // Skill button 1 holds the hero's skill group 1 (skill 102): a click casts it, and its buff lands on the NPC.
                BuffList oNpcBuffs = (BuffList)oNpc.GetComponent(EUnitComponentType.BuffList);
                Assert.True(w.Host.Run(5f, () => { UICamera.Notify(oSkill1, "OnClick", null); return oNpcBuffs.FindBuffByID(1) != null; }));
                // The button shows skill 102's cooldown: not ready, its power filling.
                GameObject oReady = oSkill1.transform.Find("Skill_Ready").gameObject;
                Assert.True(w.Host.Run(1f, () => !oReady.activeSelf && oSkill1.transform.Find("Skill_pr").GetComponent<UISprite>().fillAmount < 1f));

                // The attack button casts the hero's skill, whose script damages the NPCs near it.
                IAttributes oNpcAttr = (IAttributes)oNpc.GetComponent(EUnitComponentType.Attribute);
                int nNpcHP = oNpcAttr[EAttribute.ATTR_HP];
                GameObject oAttack = PVEState.Instance.GetSkillButton().GetAttackButtonUI();
                Assert.True(w.Host.Run(5f, () => { UICamera.Notify(oAttack, "OnPress", true); return oNpcAttr[EAttribute.ATTR_HP] < nNpcHP; }));

                // The NPCs die and leave the scene, the boss dropping the mission's chest where it dies; the room
                // clears and the finish UI shows the drops the server sent.
                bool bChest = false;
                Func<string> fGold = () => PveFinishUI.Instance == null ? null : PveFinishUI.Instance.transform.Find("Loot_Item/Loot/Grid/Gold/number_have").GetComponent<UILabel>().text;
                Assert.True(w.Host.Run(30f, () =>
                {
                    UICamera.Notify(oAttack, "OnPress", true);
                    bChest |= GameObject.Find("chest0") != null;
                    return fGold() == "300";
                }));
                Assert.True(bChest);
                Assert.DoesNotContain(oCore.Scene.GetAllUnits(), u => u.UnitType == EUnitType.EUT_NPC);
                // The cooldown has ended and the button is ready again; 10 s after the first dash the recovery gave it back.
                Assert.True(w.Host.Run(5f, () => oReady.activeSelf));
                Assert.True(w.Host.Run(10f, () => CoreProxy.GetRemainJumpTimes() > 0));

                // The star's condition, as the Map table names it, is shown met; the drops are the account's and the
                // mission is held won once today.
                Assert.Equal("Victory: every enemy defeated", JobWorld.Label(PveFinishUI.Instance.gameObject, "Medal_Requirement/Requirement_Grid/Requirement_Info/Complete/Info"));
                Assert.True(w.Host.Run(5f, () => oCore.Account.GetGold() == 10300 && oCore.Account.ItemBag.GetItemCount(5001) == 2 && oCore.GetCampaign().GetMaxSaoDangCount(101) == 9));
                // The heroes that fought have the map's 600 experience, their level 5 kept past the account's level 1 though
                // HeroGrow's level 5 up takes 500; the first win pays 50 yuan bao, as its popup shows.
                Assert.True(w.Host.Run(5f, () => oCore.Account.GetYuanBao() == 2050 && GameObject.Find("UI_GetGem(Clone)") != null && JobWorld.Label(GameObject.Find("UI_GetGem(Clone)"), "GetGem/Number/Number") == "50" && new uint[] { 1001, 1002 }.All(h => oCore.Account.GetRawSingleHero(h).m_wLevel == 5 && oCore.Account.GetRawSingleHero(h).m_dwHeroExp == 600)));

                // The finish screen lists the team that fought (the stand-in's team of the campaign), each hero with the map's experience.
                Transform oHeroGrid = PveFinishUI.Instance.transform.Find("Hero_Info/Hero_Grid");
                Assert.True(w.Host.Run(5f, () => oHeroGrid.childCount == 2 && JobWorld.Label(oHeroGrid.GetChild(1).gameObject, "EXP/number") == "+600"));
                // Closing the first-win popup offers the gift hero (role 2, not owned) at the fragments held.
                UICamera.Notify(GameObject.Find("UI_GetGem(Clone)").transform.Find("black_bg").gameObject, "OnClick", null);
                Assert.True(w.FramesUntil(() => GameObject.Find("UI_Herogift(Clone)") != null));
                Assert.Equal("0", JobWorld.Label(GameObject.Find("UI_Herogift(Clone)"), "Herogift/Number/01"));
                // The mission's star reached chapter 1's first box (CampaignChapter.txt), which the stand-in sent.
                Assert.Equal(0, oCore.GetCampaign().GetCurStarBaoBoxIndex(1, 1));

                // The finish screen's exit returns to the home map, and the battle state is left.
                UICamera.Notify(PveFinishUI.Instance.transform.Find("Loot_Item/Loot/bn").gameObject, "OnClick", null);
                w.Home();
                Assert.Null(PVEState.Instance.GetSkillButton());

                // A sweep of map 101, twice: the sweep dialog lists two battles, each with the settings' drops.
                w.Lua(StartWorld.LuaUI + "MessageHandler.Instance:RegisterLuaHandler(MessageType.SaoDangResult, function(m) GameObject.Find('GameManager'):GetComponent('UIExtension').SweepDlg:Show(0.1, m.m_oSaoDangRes, 101) end)\n"
                    + "core:GetCampaign():SaoDang(101, 2)");
                Func<Transform> fSweep = () => GameObject.Find("UI_Mission_Info_Sweep(Clone)")?.transform.Find("Sweep/Scroll View/Table");
                Assert.True(w.Host.Run(5f, () => fSweep() != null && fSweep().childCount == 4));
                for (int i = 1; i <= 2; i++)
                {
                    Assert.Equal("300", JobWorld.Label(fSweep().GetChild(i).gameObject, "Gold/Number"));
                    Assert.Equal("5001", fSweep().GetChild(i).Find("Grid").GetChild(0).GetChild(0).GetComponent<ExtraData>().KeyValList["ItemID"]);
                    Assert.Equal("Battle " + i, JobWorld.Label(fSweep().GetChild(i).gameObject, "Title/Text"));
                }
                Assert.True(w.Host.Run(5f, () => JobWorld.Label(fSweep().GetChild(3).gameObject, "Title/Text") == "Extra reward" && JobWorld.Label(fSweep().parent.parent.gameObject, "Info") == "Sweep finished"));
                // Both battles' drops are the account's, and they count in today's battles of the mission.
                Assert.True(w.Host.Run(5f, () => oCore.Account.GetGold() == 10900 && oCore.Account.ItemBag.GetItemCount(5001) == 6 && oCore.GetCampaign().GetMaxSaoDangCount(101) == 7));
                // Chapter 1's box opens once, for its drop (battle/Drop.txt's 100 gold and a 5001).
                Assert.Equal(true, w.Lua("box = core:GetCampaign():OpenStarBaoBox(1, 1, 0)", "box"));
                Assert.True(w.FramesUntil(() => oCore.Account.GetGold() == 11000 && oCore.Account.ItemBag.GetItemCount(5001) == 7 && oCore.GetCampaign().GetCurStarBaoBoxIndex(1, 1) == -1));
                Assert.Equal(false, w.Lua("boxAgain = core:GetCampaign():OpenStarBaoBox(1, 1, 0)", "boxAgain"));
                // VIP 0 resets a mission's sweeps once a day (vip.txt's ResetSaoDangCount): today's battles are none again;
                // the second reset is refused.
                w.Lua("MessageHandler.Instance:RegisterLuaProtocolHandler(483, function(p) sweepResets = (sweepResets or '') .. p.m_eResult:GetHashCode() .. ';' end)\n"
                    + "core:GetCampaign():ResetSaoDangCount(101)\ncore:GetCampaign():ResetSaoDangCount(101)");
                Assert.True(w.FramesUntil(() => "0;221;".Equals(w.Global("sweepResets"))));
                Assert.Equal(10u, oCore.GetCampaign().GetMaxSaoDangCount(101));

                // The mission again with one hero, left to die: won before, its story chat is not played again; the room
                // fails the campaign and the failure UI shows.
                w.Lua("local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\nCoreProxy.GetGameCore():GetCampaign():StartMission(101, heroes)");
                bool bStory = false;
                Assert.True(w.Host.Run(40f, () => (bStory |= GameObject.Find("UI_Story(Clone)") != null) || GameObject.Find("UI_BattleFailure(Clone)") != null));
                Assert.False(bStory);
                Assert.False(PveFinishUI.Instance.IsSuccessed);
                Assert.True(oCore.Account.IsAllHeroDead());
                w.Leave();
                Assert.Null(Engine.LastException);
            }
        }
    }
}
