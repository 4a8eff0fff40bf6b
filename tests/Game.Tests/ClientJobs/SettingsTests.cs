/*
 * Checks client settings behaviour: the exit dialog's two buttons, the first-notice flag kept
 * under a key, and the "tutorial" console commands that reload a guide script and switch guiding
 * on or off in PlayerPrefs.
 */
using System.IO;
using BRAVANIA;
using Game.Tests.Client;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    /// <summary>
    /// Shares the Client collection with PatchTests, so the two never run in parallel.
    /// </summary>
    [Collection("Client")]
    public class SettingsTests
    {
        [Fact]
        public void B21_The_exit_dialog_quits_only_when_confirmed_and_a_first_notice_shows_until_cancelled()
        {
            using (LocalHttp patch = new LocalHttp())
            {
                ClientKit.Start(patch.Url);
                // The Lua pause hook stores its argument in a global, so the test can see whether
                // it was called and with what value.
                LuaScriptMgr.Instance.DoString("function OnApplicationPause(p) paused = p end");
                BRAVANIA.Client oClient = BRAVANIA.Client.Instance;
                // The flag is cleared first, so a quit left over from an earlier test can't pass
                // the asserts.
                Application.quitRequested = false;

                oClient.ExitApp();
                // Clicking bn02 closes the dialog without quitting.
                UICamera.Notify(GameObject.Find("UI_ExitGame(Clone)").transform.Find("Item/Item_info/Info/bn02").gameObject, "OnClick", null);
                // One step of the client lets the dialog be removed.
                ClientKit.RunUntil(() => false, 1);
                Assert.Null(GameObject.Find("UI_ExitGame(Clone)"));
                Assert.False(Application.quitRequested);

                oClient.ExitApp();
                // Clicking bn01 quits at once.
                UICamera.Notify(GameObject.Find("UI_ExitGame(Clone)").transform.Find("Item/Item_info/Info/bn01").gameObject, "OnClick", null);
                Assert.True(Application.quitRequested);
                // Confirming the exit also called the pause hook with true.
                Assert.Equal(true, LuaScriptMgr.Instance.lua["paused"]);
                Application.quitRequested = false;

                // A fresh key each run, so a value saved by an earlier run can't hide the first
                // notice.
                string strKey = "Notice_" + System.Guid.NewGuid().ToString("N");
                Assert.True(oClient.IsShowFirstNotice(strKey));
                oClient.CancelFirstNotice(strKey);
                Assert.False(oClient.IsShowFirstNotice(strKey));
                // Cancelling stores 1 under the key.
                Assert.Equal(1, oClient.GetKey(strKey));
            }
        }

        [Fact]
        public void B22_A_guide_script_reloads_and_runs_its_entry_and_guiding_switches_off_for_the_next_start()
        {
            using (LocalHttp patch = new LocalHttp())
            {
                string pdp = ClientKit.Start(patch.Url);
                // The guide script is written into the data folder's Lua directory. Its entry
                // copies clickDelayFrame into a global, so the global shows that the entry ran on
                // the reloaded file.
                File.WriteAllText(Path.Combine(pdp, "Lua", "guide1.lua"),
                    "import('BRAVANIA', 'BRAVANIA')\nfunction StartGuide() started = TutorialManager.Instance.clickDelayFrame end");
                TutorialManager.Instance.clickDelayFrame = 4;

                Assert.True(CommandManager.Instance.ParseCommand("tutorial reload guide1 StartGuide"));
                // Lua hands numbers back as double, so the 4 comes back as 4.0.
                Assert.Equal(4.0, LuaScriptMgr.Instance.lua["started"]);
                Assert.True(CommandManager.Instance.ParseCommand("tutorial disable"));
                // The read defaults to 1, so a 0 can only come from the disable command writing
                // it.
                Assert.Equal(0, PlayerPrefs.GetInt("TutorialEnable", 1));
                Assert.True(CommandManager.Instance.ParseCommand("tutorial enable"));
                // Here the default is 0, so the 1 must have been written by the enable command.
                Assert.Equal(1, PlayerPrefs.GetInt("TutorialEnable", 0));
            }
        }
    }
}
