/*
 * Drives CTimerMgr by hand on a simulated millisecond clock. RunTo calls Update once per tick, and
 * LogTimer logs "name@tick" whenever it fires, so each test compares the log with the exact ticks
 * expected. The arguments SetTimer is given in these tests work out as interval, fire count and
 * first delay: an interval of 7 with count 3 fires at 7, 14 and 21.
 */
using System.Collections.Generic;
using OBBENOR;
using Xunit;

namespace Game.Tests.Obbenor
{
    public class TimerTests
    {
        /// <summary>
        /// Logs its name and the test's current tick each time it fires, so the order and timing
        /// can be checked in one list.
        /// </summary>
        private class LogTimer : CTimer
        {
            private TimerTests m_oTest;
            private string m_strName;
            public LogTimer(TimerTests oTest, string strName) { m_oTest = oTest; m_strName = strName; }
            public override void OnTimer() { m_oTest.m_oLog.Add(m_strName + "@" + m_oTest.m_qwNow); }
        }

        private ulong m_qwNow;
        private List<string> m_oLog = new List<string>();
        private CTimerMgr m_oTimerMgr = new CTimerMgr();

        /// <summary>
        /// Starts the manager's clock at 0 so tick numbers match m_qwNow.
        /// </summary>
        public TimerTests() { m_oTimerMgr.Init(0); }

        private void RunTo(ulong qwTo)
        {
            // m_qwNow is set before each Update so OnTimer logs the tick being processed. Stepping
            // one tick at a time means no due tick is skipped.
            for (ulong t = m_qwNow + 1; t <= qwTo; t++) { m_qwNow = t; m_oTimerMgr.Update(t); }
        }

        [Fact]
        public void O4_Timers_fire_in_order()
        {
            LogTimer oC = new LogTimer(this, "c");
            m_oTimerMgr.SetTimer(new LogTimer(this, "a"), "a", 30, 1);
            m_oTimerMgr.SetTimer(new LogTimer(this, "b"), "b", 7, 3);
            m_oTimerMgr.SetTimer(oC, "c", 20);
            // First fire at 25, then every 100, twice in all: 25 and 125.
            m_oTimerMgr.SetTimer(new LogTimer(this, "d"), "d", 100, 2, 25);
            RunTo(41);
            // c has fired at 20 and 40; the first KillTimer removes it, and the second finds
            // nothing to remove.
            Assert.True(m_oTimerMgr.KillTimer(oC));
            Assert.False(m_oTimerMgr.KillTimer(oC));
            RunTo(300);
            Assert.Equal(new[] { "b@7", "b@14", "c@20", "b@21", "d@25", "a@30", "c@40", "d@125" }, m_oLog);
        }

        [Fact]
        public void Timer_past_the_first_minute_fires_on_its_millisecond()
        {
            LogTimer oTimer = new LogTimer(this, "long");
            RunTo(59990);
            // Set at 59990 with a 90000 interval, so it is due at 149990.
            m_oTimerMgr.SetTimer(oTimer, "long", 90000, 1);
            Assert.Equal(90000u, m_oTimerMgr.GetNextTriggerTime(oTimer));
            RunTo(149989);
            Assert.Empty(m_oLog);
            RunTo(149990);
            Assert.Equal(new[] { "long@149990" }, m_oLog);
            Assert.False(m_oTimerMgr.HasWait(oTimer));
            // A three-day interval is refused.
            Assert.False(m_oTimerMgr.SetTimer(oTimer, "toolong", 3u * 24 * 60 * 60 * 1000, 1));
        }

        [Fact]
        public void A_stalled_update_fires_a_repeating_timer_once()
        {
            LogTimer oTimer = new LogTimer(this, "r");
            m_oTimerMgr.SetTimer(oTimer, "r", 10);
            m_qwNow = 100;
            // A single Update that jumps straight from 0 to 100 fires the 10 ms timer only once.
            m_oTimerMgr.Update(100);
            Assert.Single(m_oLog);
            RunTo(101);
            // The very next tick fires it again, so a backlog is worked off one update at a time
            // rather than inside the stalled call.
            Assert.Equal(2, m_oLog.Count);
            Assert.Equal(2u, oTimer.GetTriggerCount());
        }
    }
}
