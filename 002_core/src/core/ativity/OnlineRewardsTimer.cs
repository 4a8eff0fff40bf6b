/*
 * Online-time counter run as a process: each Update adds the passed milliseconds and reports the
 * seconds to the server through a notify protocol whenever a new whole minute is reached. Seconds
 * are derived from the stored milliseconds, and OnlineRewards reads, resets and syncs them.
 */
using core.process;
using GameCore;

namespace core.ativity
{
    public class OnlineRewardsTimer : Process
    {
        GameCore.CCore core;
        uint ms;

        public uint ElapsedSeconds
        {
            get
            {
                // Integer division drops the partial second.
                return ms / 1000;
            }
            set
            {
                // Setting seconds discards any partial second already counted.
                ms = value * 1000;
            }
        }

        public OnlineRewardsTimer(GameCore.CCore core, uint initSecond)
        {
            this.core = core;
            ElapsedSeconds = initSecond;
        }

        public override void Update(uint elapsedMS)
        {
            var nextSecond = ElapsedSeconds;

            ms += elapsedMS;

            var currentSecond = ElapsedSeconds;
            // Syncs only when the new second is a multiple of 60: 59.9 s plus 200 ms gives 60 and
            // syncs, but 59 s plus 2000 ms gives 61, so that minute is skipped.
            if (currentSecond > nextSecond && currentSecond % 60 == 0)
            {
                Sync();
            }
        }

        public void Sync()
        {
            PtcC2GNtf_UpdateOnlineRewardsTime ptc = new PtcC2GNtf_UpdateOnlineRewardsTime();
            ptc.m_dwSeconds = ElapsedSeconds;
            core.SendProtocol(ptc);
        }
    }
}
