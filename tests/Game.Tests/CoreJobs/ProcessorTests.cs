using GameCore;
using Xunit;

namespace Game.Tests.CoreJobs
{
    // Feature processors on a logged-in core: the request goes out on the link, the server's answer comes back on it.
    [Collection("Core")]
    public class ProcessorTests
    {
        [Fact]
        public void C8_Tian_ti_matching_and_box_opening_run_their_request_and_answer()
        {
            using (CoreLink l = new CoreLink(w => w.Write("common/tiantiscorelevel.txt", "MinScore\tLevelUpRewardDropID\nMinScore\tLevelUpRewardDropID\n0\t1\n100\t2\n")))
            {
                CorePeer oPeer = l.LogIn();
                CCore pCore = l.w.Core;
                // 3v3 and tian ti season results that come with no scene loaded are taken without a scene to give them to.
                Assert.Null(pCore.Scene);
                new PtcG2CNtf_PK3V3SeasonResult { m_bIsWin = true }.Process(pCore, 0);
                new PtcG2CNtf_TianTiSeasonResult().Process(pCore, 0);
                // The level-up rewards list the lowest tier and each tier with a drop.
                Assert.Equal(new uint[] { 0, 100 }, pCore.TianTiProcessor.GetAllTianTiLevelupRewardCfg().Keys);

                // Tian-ti queues by the queue id's high word (1); the match names this account and its enemy.
                pCore.TianTiProcessor.ApplySingleQueue(5);
                QueueApplyArg oQueue = oPeer.Recv<QueueApplyArg>(l.w);
                Assert.Equal(new object[] { (ushort)5, EQueueType.EQT_SINGLE }, new object[] { oQueue.m_wQueueCfgID, oQueue.m_eQueueType });
                oPeer.Reply(oQueue, new QueueApplyRes());
                PtcM2CReq_QueueEnterSceneConfirm oMatch = new PtcM2CReq_QueueEnterSceneConfirm { m_dwQueueID = 0x10005, m_qwSceneID = 3 };
                oMatch.m_oVecRoleQueueData.Add(new RoleQueueData { m_qwAccountID = 9 });
                oMatch.m_oVecRoleQueueData.Add(new RoleQueueData { m_qwAccountID = 7 });
                oPeer.Send(oMatch);
                Assert.True(l.Pump(() => pCore.TianTiProcessor.EnemyInfo != null, oPeer));
                Assert.Equal(7ul, pCore.TianTiProcessor.MyInfo.m_qwAccountID);
                Assert.Equal(9ul, pCore.TianTiProcessor.EnemyInfo.m_qwAccountID);
                pCore.TianTiProcessor.AcceptEnterScene(3, false);
                PtcC2MAck_QueueEnterSceneConfirm oAccept = oPeer.Recv<PtcC2MAck_QueueEnterSceneConfirm>(l.w);
                Assert.True(oAccept.m_bAccepted && oAccept.m_qwSceneID == 3);

                // A refused opening keeps no drop.
                pCore.GetCrazyOpenBox().OpenBox(3);
                CrazyOpenBoxOpenBoxArg oBox = oPeer.Recv<CrazyOpenBoxOpenBoxArg>(l.w);
                Assert.Equal(3u, oBox.m_dwOpenBoxCount);
                oPeer.Reply(oBox, new CrazyOpenBoxOpenBoxRes { m_eResult = ECliRetCode.ECRC_FAIL });
                Assert.True(l.Pump(() => pCore.GetCrazyOpenBox().LastOpenBoxResult == ECliRetCode.ECRC_FAIL, oPeer));
                Assert.Null(pCore.GetCrazyOpenBox().LastOpenBoxDropInfo);
            }
        }
    }
}
