using System.IO;
using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    [Collection("Core")]
    public class GuildTests
    {
        // A battle against a boss a friend summoned (map 100), over a link to the server.
        private static JobWorld SummonBossBattle()
        {
            JobWorld w = new JobWorld(d =>
            {
                d.Write("Map.txt", "c\r\nMapID\tMapType\tNpcWavePath\tBornPosition.X\tBornPosition.Z\r\n100\tEMT_SUMMON_BOSS\tScenes/100.xml\t5\t5\r\n");
                d.Write("MapLogic.txt", "c\r\nMapType\tIsRoomScene\tCreateLocalHero\r\nEMT_SUMMON_BOSS\t1\t1\r\n");
            }, true);
            w.EnterBattle();
            return w;
        }

        [Fact]
        public void B12_Team_chat_in_battle_shows_its_text_and_plays_its_voice_and_other_channels_stay_out()
        {
            using (JobWorld w = SummonBossBattle())
            {
                AndroidJavaObject.Calls.Clear();
                w.Peer.Send(new PtcR2CNtf_Chat
                {
                    m_eChannel = EChatChannel.CC_SUMMON_BOSS, m_qwSourceID = 8, m_strSourceName = "ally", m_strText = "on the boss",
                    m_oVoice = new System.Collections.Generic.List<byte> { 1, 2, 3 }, m_dwVoiceLength = 2, m_dwTime = 5
                });
                // The world channel, after it, is not the battle's.
                w.Peer.Send(new PtcR2CNtf_Chat { m_eChannel = EChatChannel.CC_WORLD, m_qwSourceID = 9, m_strSourceName = "stranger", m_strText = "hello all" });
                GameObject oSound = GameObject.Find("UI_Battle_Sound(Clone)");
                Assert.True(w.FramesUntil(() => w.World.Core.ChatProcessor.GetMessages(0).Count == 1, true));
                w.Frames(2, true);

                Assert.Equal("[ffff00]ally[-][00ff00]:[-][ffffff]on the boss", JobWorld.Label(oSound, "Messenger_info/Text"));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(w.Pdp, "Voice", "8_5")));
                Assert.Single(AndroidJavaObject.Calls, c => c.EndsWith(".PlayAudio"));
                Assert.Null(Engine.LastException);
            }
        }
    }
}
