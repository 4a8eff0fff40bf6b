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

    [Collection("Start")]
    public class StartTests
    {
        [Fact]
        public void B5_Client_boots_patches_starts_the_core_and_logs_in_to_the_game_server()
        {
            // The shipped patch files, the server list naming a free port.
            int nPort = ClientKit.FreePort();
            int nHttpPort = ClientKit.FreePort();
            string strShipped = Path.Combine(CClientHost.FindFolder(Path.Combine("stubs", "GameServer", "patch")), "StandaloneWindows");
            string strPatch = Path.Combine(Path.GetTempPath(), "patch-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(strPatch, "StandaloneWindows"));
            foreach (string strFile in Directory.GetFiles(strShipped))
            {
                File.WriteAllText(Path.Combine(strPatch, "StandaloneWindows", Path.GetFileName(strFile)), File.ReadAllText(strFile).Replace("port=\"9100\"", "port=\"" + nPort + "\""));
            }
            CGameServer oServer = new CGameServer();
            Assert.True(oServer.Start((ushort)nPort, nHttpPort, strPatch));
            PlayerPrefs.SetString("UserName", "tester");
            // As in a new process: no objects or core left from other tests, the downloader on (a client's quit
            // switches it off).
            Engine.Reset();
            CSingletonCore.Instance().Core = null;
            HttpDownload.Instance.Enable = true;
            AndroidJavaObject.Calls.Clear();
            CClientHost oHost = new CClientHost(oServer);
            oHost.Start(CClientHost.MakePersistentDataPath(CClientHost.FindFolder("001_BRAVANIA")), "http://127.0.0.1:" + nHttpPort + "/");
            try
            {
                Assert.True(oHost.Run(30f));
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
            finally
            {
                oHost.Stop();
                oServer.Stop();
                Directory.Delete(strPatch, true);
            }
        }
    }
}
