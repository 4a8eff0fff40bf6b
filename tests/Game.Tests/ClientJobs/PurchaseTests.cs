using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    [Collection("Core")]
    public class PurchaseTests
    {
        [Fact]
        public void B15_A_charge_asks_the_server_for_a_serial_and_pays_through_the_SDK_which_grants_nothing_unpaid()
        {
            using (JobWorld w = new JobWorld(null, true))
            {
                AndroidJavaObject.Calls.Clear();
                ulong qwYuanBao = w.World.Core.Account.GetYuanBao();

                // A serial for another account is not paid.
                PaymentPlugin.RequestCharge(ERMBChargeType.ECT_YUANBAO, 600, 0);
                GetChargeSnArg oArg = w.Peer.Recv<GetChargeSnArg>(w.World);
                w.Peer.Reply(oArg, new GetChargeSnRes { m_strChargeSn = "8_1" });
                // A notice the server sends after the reply shows the reply has been handled.
                w.Peer.Send(new PtcR2CNtf_Chat { m_eChannel = EChatChannel.CC_WORLD, m_strText = "after" });
                Assert.True(w.FramesUntil(() => w.World.Core.ChatProcessor.GetMessages(0).Count == 1));
                Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.EndsWith(".PaymentSDKPay"));

                PaymentPlugin.RequestCharge(ERMBChargeType.ECT_YUANBAO, 600, 0);
                oArg = w.Peer.Recv<GetChargeSnArg>(w.World);
                Assert.Equal(ERMBChargeType.ECT_YUANBAO, oArg.m_eRMBChargeType);
                w.Peer.Reply(oArg, new GetChargeSnRes { m_strChargeSn = "7_2" });
                Assert.True(w.FramesUntil(() => AndroidJavaObject.Calls.Exists(c => c.EndsWith(".PaymentSDKPay"))));

                // The device's SDK never reports a payment: nothing is granted or claimed.
                w.Frames(30);
                Assert.Equal(qwYuanBao, w.World.Core.Account.GetYuanBao());
                Assert.Empty(w.Peer.m_oRecv);
                Assert.Equal(0, PaymentPlugin.ChargeState);
                Assert.Null(Engine.LastException);
            }
        }
    }
}
