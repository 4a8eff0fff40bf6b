using System;
using System.IO;
using ClientHost;
using Game.Tests.Client;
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

    // The README's start (examples/ClientHost with the game-server stand-in) on the shipped patch files, the server
    // list naming a free port, run until the login; then Lua lines as the game's UI runs them.
    public sealed class StartWorld : IDisposable
    {
        public readonly CGameServer Server = new CGameServer();
        public readonly CClientHost Host;
        private readonly string m_strPatch = Path.Combine(Path.GetTempPath(), "patch-" + Guid.NewGuid().ToString("N"));

        public StartWorld()
        {
            int nPort = ClientKit.FreePort();
            int nHttpPort = ClientKit.FreePort();
            string strShipped = Path.Combine(CClientHost.FindFolder(Path.Combine("stubs", "GameServer", "patch")), "StandaloneWindows");
            Directory.CreateDirectory(Path.Combine(m_strPatch, "StandaloneWindows"));
            foreach (string strFile in Directory.GetFiles(strShipped))
            {
                File.WriteAllText(Path.Combine(m_strPatch, "StandaloneWindows", Path.GetFileName(strFile)), File.ReadAllText(strFile).Replace("port=\"9100\"", "port=\"" + nPort + "\""));
            }
            Assert.True(Server.Start((ushort)nPort, nHttpPort, m_strPatch));
            PlayerPrefs.SetString("UserName", "tester");
            // As in a new process: no objects or core left from other tests, the downloader on (a client's quit
            // switches it off).
            Engine.Reset();
            CSingletonCore.Instance().Core = null;
            HttpDownload.Instance.Enable = true;
            AndroidJavaObject.Calls.Clear();
            Host = new CClientHost(Server);
            Host.Start(CClientHost.MakePersistentDataPath(CClientHost.FindFolder("001_BRAVANIA")), "http://127.0.0.1:" + nHttpPort + "/");
            Assert.True(Host.Run(30f));
            Assert.Null(Engine.LastException);
        }

        public CCore Core { get { return CSingletonCore.Instance().Core; } }

        // What the game's Lua UI imports, and a function it calls on the core's messages: heard[name] counts them.
        public const string LuaUI = "import('UnityEngine')\nimport('BRAVANIA', 'BRAVANIA')\nimport('Core', 'GameCore')\nimport('Core', 'core.message')\n"
            + "core = CSingletonCore.Instance().Core\nacc = core.Account\nheard = {}\n"
            + "function Hear(name) return function(m) heard[name] = (heard[name] or 0) + 1 end end\n";

        // The Lua lines run in the client's LuaScriptMgr, then frames until the Lua global strDone is set; its value.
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
            System.Diagnostics.Stopwatch oWatch = System.Diagnostics.Stopwatch.StartNew();
            while (!bDone() && oWatch.ElapsedMilliseconds < 5000)
            {
                System.Threading.Thread.Sleep(15);
                Engine.Step(0.015f);
                Server.Update();
            }
            Assert.Null(Engine.LastException);
            return bDone();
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
                // The login reply named the account the client asked for, and CoreCallBack.OnLoginAccount took it as a
                // success (it reports the login to the SDK; a failed one asks the SDK to log in again).
                AccountInfo oAccountInfo = w.Core.Account.AccountInfo;
                Assert.Equal("tester", oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_strName);
                Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.SubmitUserInfoOnLoginGame", AndroidJavaObject.Calls);
                Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "serverlist.xml")));
                // A new install: the tables came from the app package's Tables.zip, unpacked by AutoPatch.CheckTable.
                Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Data", "Tables", "success")));
            }
        }

        [Fact]
        public void C4_Logout_reaches_OnLogout_and_a_login_with_no_user_name_is_refused()
        {
            using (StartWorld w = new StartWorld())
            {
                string strLua = StartWorld.LuaUI + "local function Nop() end\n"
                    + "CoreCallBack.Instance:RegisterLoginCallback(Nop, Nop, Nop, Nop, function(nRetCode) loginCode = nRetCode end, function(oInfo) loggedOut = tostring(oInfo.m_eLogoutType) end)\n"
                    + "core:Logout()\n";
                Assert.NotNull(w.Lua(strLua, "loggedOut"));
                Assert.Equal(ECliRetCode.ECRC_NAME_CAN_NOT_BE_EMPTY, w.Lua("CoreProxy.RequestLoginAccount(ServerManager.Instance:GetDefaultServer().m_wZoneID, '', '', '')", "loginCode"));
            }
        }
    }
}
