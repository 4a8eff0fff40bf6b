/*
 * Boots the client against a local HTTP server and checks two things: that the GameManager object
 * carries the client's managers, and that an error logged in debug mode lands in one dated log
 * file under the folder Boot returns.
 */
using System.IO;
using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.Client
{
    [Collection("Client")]
    public class BootTests
    {
        [Fact]
        public void B1_GameManager_sets_up_logging_and_adds_Client_and_PlatformManager()
        {
            using (LocalHttp patch = new LocalHttp())
            {
                // The server's client/ path is given as the base URL, and the returned folder is
                // where the log file is looked for below.
                string pdp = ClientKit.Boot(patch.Url + "client/");
                GameObject game = GameObject.Find("GameManager");

                Assert.NotNull(game.GetComponent<BRAVANIA.Client>());
                Assert.NotNull(game.GetComponent<PlatformManager>());
                Assert.NotNull(game.GetComponent<StatisticManager>());
                Assert.NotNull(BRAVANIA.Client.UIProxy);
                Assert.NotNull(VoicePlugin.Instance);

                // Debug mode logs to {persistentDataPath}/log_{date}.log.
                BRAVANIA.Logger.LogError("boot-line");
                string[] logs = Directory.GetFiles(pdp, "log_*.log");
                // Exactly one file must match, so a single log is open for the run.
                Assert.Single(logs);
                BRAVANIA.Logger.UnInit();
                Assert.Contains("boot-line", File.ReadAllText(logs[0]));
            }
        }
    }
}
