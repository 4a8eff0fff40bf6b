/*
 * Checks that a charge does not reach the payment SDK when the server's charge serial does not fit
 * the account. The test drives the exchange through the peer and watches the recorded Android
 * calls.
 */
using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    [Collection("Core")]
    public class PurchaseTests
    {
        [Fact]
        public void B15_A_serial_the_server_gives_for_another_account_starts_no_charge()
        {
            using (JobWorld w = new JobWorld(null, true))
            {
                // Only calls made from here on are checked.
                AndroidJavaObject.Calls.Clear();
                PaymentPlugin.RequestCharge(ERMBChargeType.ECT_YUANBAO, 600, 0);
                // The charge request first sends a GetChargeSnArg to the server, carrying the
                // charge type.
                GetChargeSnArg oArg = w.Peer.Recv<GetChargeSnArg>(w.World);
                Assert.Equal(ERMBChargeType.ECT_YUANBAO, oArg.m_eRMBChargeType);
                // The serial "8_1" is the one the test name describes as another account's.
                w.Peer.Reply(oArg, new GetChargeSnRes { m_strChargeSn = "8_1" });
                // A notice the server sends after the reply shows the reply has been handled.
                w.Peer.Send(new PtcR2CNtf_Chat { m_eChannel = EChatChannel.CC_WORLD, m_strText = "after" });
                Assert.True(w.FramesUntil(() => w.World.Core.ChatProcessor.GetMessages(0).Count == 1));
                // No PaymentSDKPay call was made, so the charge never started.
                Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.EndsWith(".PaymentSDKPay"));
                Assert.Null(Engine.LastException);
            }
        }
    }
}
