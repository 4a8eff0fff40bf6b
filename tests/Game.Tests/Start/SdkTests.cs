using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    // The SDK's jobs from the start: after the login, Lua does what the game's Lua UI does.
    [Collection("Start")]
    public class SdkTests
    {
        [Fact]
        public void B15_A_charge_asked_for_in_Lua_gets_its_serial_from_the_server_and_pays_through_the_SDK()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                // The serial the server gives names the account, so the client hands the charge to the device's SDK.
                w.Lua("PaymentPlugin.RequestCharge(luanet.import_type('ERMBChargeType').ECT_YUANBAO, 600, 0)");
                Assert.True(w.FramesUntil(() => AndroidJavaObject.Calls.Contains("com.unity3d.player.UnityPlayer.currentActivity.PaymentSDKPay")));
            }
        }
    }
}
