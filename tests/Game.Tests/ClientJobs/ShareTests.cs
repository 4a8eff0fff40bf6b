/*
 * Checks the screenshot share flow as the game's Lua drives it: nothing happens until capture is
 * enabled, then the player card shows, the share panel replaces it, and the share button saves the
 * picture and hands it to the device.
 */
using System.IO;
using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    [Collection("Core")]
    public class ShareTests
    {
        [Fact]
        public void B19_A_screenshot_shows_the_player_card_then_a_share_saves_the_picture()
        {
            // Only Android calls made during this test are checked.
            AndroidJavaObject.Calls.Clear();
            using (JobWorld w = new JobWorld())
            {
                // As the game's Lua drives it: off until enabled.
                LuaScriptMgr.Instance.DoString("import('BRAVANIA', 'BRAVANIA')\nCaptureScreenshot.Instance:OnCaptureScreenshot()");
                // Two frames pass and no share panel appears, because capture is still disabled.
                w.Frames(2);
                Assert.Null(GameObject.Find("UI_Share(Clone)"));
                LuaScriptMgr.Instance.DoString("CaptureScreenshot.Instance:SetEnable(true)\nCaptureScreenshot.Instance:OnCaptureScreenshot()");
                // Right after the capture, before any frame runs, the game info card shows player
                // ID 7.
                Assert.Equal("7", JobWorld.Label(GameObject.Find("UI_GameInfo(Clone)"), "Player_Info/ID/Number"));

                // Two frames later the card is gone and the share panel is up.
                w.Frames(2);
                GameObject oShare = GameObject.Find("UI_Share(Clone)");
                Assert.Null(GameObject.Find("UI_GameInfo(Clone)"));
                UICamera.Notify(oShare.transform.Find("Grid/Share_bn02").gameObject, "OnClick", null);
                // The picture is written in the app's writable data folder and handed to the device.
                Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Screenshot.png")));
                // The share call goes through the current Unity activity.
                Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.ShareToFacebook", AndroidJavaObject.Calls);
                w.Frames(1);
                // One more frame closes the share panel.
                Assert.Null(GameObject.Find("UI_Share(Clone)"));
                Assert.Null(Engine.LastException);
            }
        }
    }
}
