using System.Collections.Generic;
using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    [Collection("Core")]
    public class SpectatorTests
    {
        private static CQueueTeamInfo Player(ulong qwAccount, string strName, uint dwTeam)
        {
            return new CQueueTeamInfo { m_qwAccountID = qwAccount, m_strAccountName = strName, m_dwBattleTeamID = dwTeam };
        }

        [Fact]
        public void B10_One_outside_the_elite_match_teams_watches_it_with_the_teams_heads_and_support_shown()
        {
            // Map 100 as an elite match; supporting a team reaches buff 1 at 10 and buff 2 at 30.
            using (JobWorld w = new JobWorld(d =>
            {
                d.Write("Map.txt", "c\r\nMapID\tMapType\tNpcWavePath\tBornPosition.X\tBornPosition.Z\r\n100\tEMT_ELITE_MATCH\tScenes/100.xml\t5\t5\r\n");
                d.Write("MapLogic.txt", "c\r\nMapType\tIsRoomScene\tCreateLocalHero\r\nEMT_ELITE_MATCH\t1\t0\r\n");
                d.Write("elite/elitebuff.txt", "c\r\nID\tSupport\r\n1\t10\r\n2\t30\r\n");
            }, true))
            {
                w.EnterBattle();
                Assert.True(PVEState.Instance.IsSpectator);
                GameObject oJYZ = GameObject.Find("UI_JYZ(Clone)");
                Assert.Equal("1", JobWorld.Label(oJYZ, "Support01/info/SupportNum"));
                Assert.Equal("0/10", JobWorld.Label(oJYZ, "Support01/info/NextNum"));

                // The server names who fights for each side.
                PtcG2CNtf_QueueTeamInfo oTeams = new PtcG2CNtf_QueueTeamInfo();
                oTeams.m_oQueueTeam.AddRange(new List<CQueueTeamInfo> { Player(21, "blue1", SpectatorUI.BlueTeamId), Player(22, "red1", SpectatorUI.RedTeamId) });
                w.Peer.Send(oTeams);
                Transform oBlue = oJYZ.transform.Find("AP_Head_SL/Head_SL/Grid").GetChild(0);
                Transform oRed = oJYZ.transform.Find("AP_Head_SR/Head_SR/Grid").GetChild(0);
                Assert.True(w.FramesUntil(() => oRed.gameObject.activeSelf, true));
                Assert.Equal("blue1", JobWorld.Label(oBlue.gameObject, "Name"));
                Assert.Equal("red1", JobWorld.Label(oRed.gameObject, "Name"));

                // The indicator starts on the first blue head; picking the red player's head moves it there.
                Transform oIndicator = oBlue.Find("Indicator");
                UICamera.Notify(oRed.Find("Hero_Head").gameObject, "OnClick", null);
                Assert.Same(oRed, oIndicator.parent);
                Assert.Null(Engine.LastException);
            }
        }
    }
}
