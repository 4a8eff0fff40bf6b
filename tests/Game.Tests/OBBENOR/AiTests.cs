/*
 * Loads AI state machines from XML held in memory and runs them on a manually driven timer. Each
 * test gets a fresh CTimerMgr started at time 0 and an AI controller. It reads a tab list naming
 * two machines and their XML through MemFileReader, then creates an AI instance by machine name,
 * starts it, fires events and reads variables back. RunTo advances the timer one tick at a time,
 * so every poll, sleep and wait fires at the exact tick it is due.
 */
using System.Collections.Generic;
using OBBENOR;
using Xunit;

namespace Game.Tests.Obbenor
{
    public class AiTests
    {
        /// <summary>
        /// Serves only whole-text reads from a dictionary; an unknown path throws
        /// KeyNotFoundException, and the octets and file-stream members return failure or do
        /// nothing.
        /// </summary>
        private class MemFileReader : IFileReader
        {
            public Dictionary<string, string> m_oFiles = new Dictionary<string, string>();
            public string ReadFile(string strPath) { return m_oFiles[strPath]; }
            public bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream) { return false; }
            public System.IO.FileStream OpenFile(string strFilePath) { return null; }
            public int ReadFile(System.IO.FileStream oFile, int nOffset, byte[] aBuf, int nFrom, int nLen) { return 0; }
            public void CloseFile(System.IO.FileStream oFile) { }
        }

        /// <summary>
        /// Idle's init sets $n to 1; Go switches to Run, whose init adds 10, giving 11.
        /// </summary>
        private const string MACHINE_SWITCH =
            "<aimachine InitState=\"Idle\"><var name=\"$n\"/>" +
            "<state name=\"Idle\"><init><exp name=\"$n = 1\"/></init>" +
            "<event name=\"Go\"><action name=\"SwitchState(#Run#)\"/></event></state>" +
            "<state name=\"Run\"><init><exp name=\"$n = $n + 10\"/></init></state></aimachine>";

        // A poll counts $n up to 3, a sleep holds $s = 1 for 50 ms, and event W waits for $n == 3.
        private const string MACHINE_TIMED =
            "<aimachine InitState=\"A\"><var name=\"$n\"/><var name=\"$s\"/><var name=\"$w\"/>" +
            "<state name=\"A\"><init><action name=\"StartPoll(#p#, 10)\"/><action name=\"AsyncRandSleep(50, 50)\"/><exp name=\"$s = 1\"/></init>" +
            "<poll name=\"p\" cond=\"$n l 3\"><exp name=\"$n = $n + 1\"/></poll>" +
            "<event name=\"W\"><action name=\"$w = AsyncWait($n == 3, 5, 1000)\"/><exp name=\"$s = 2\"/></event></state></aimachine>";

        private CTimerMgr m_oTimerMgr = new CTimerMgr();
        /// <summary>
        /// Both fields are created per test instance, so no AI or timer state carries over between
        /// tests.
        /// </summary>
        private IAiController m_pAi = AI.CreateAiController();

        public AiTests()
        {
            MemFileReader oReader = new MemFileReader();
            // The list has two title rows followed by one row per machine; the reader holds the
            // XML under ai/ to match the paths the loader asks for.
            oReader.m_oFiles["ai/list.txt"] = "name\tfile\nAiMachineName\tPath\nSwitch\tswitch.xml\nTimed\ttimed.xml\n";
            oReader.m_oFiles["ai/switch.xml"] = MACHINE_SWITCH;
            oReader.m_oFiles["ai/timed.xml"] = MACHINE_TIMED;
            m_oTimerMgr.Init(0);
            m_pAi.SetFileReader(oReader);
            Assert.True(m_pAi.Init("ai/list.txt", m_oTimerMgr, null, null));
        }

        private double Var(uint dwID, string strName)
        {
            double dValue;
            // WatchVariable must succeed, so a misspelled variable name fails the test instead of
            // reading as 0.
            Assert.True(m_pAi.WatchVariable(dwID, strName, out dValue));
            return dValue;
        }

        private void RunTo(ulong qwFrom, ulong qwTo)
        {
            // Calls Update once per tick from qwFrom to qwTo inclusive.
            for (ulong t = qwFrom; t <= qwTo; t++) { m_oTimerMgr.Update(t); }
        }

        [Fact]
        public void O5_Machine_from_xml_changes_state_on_an_event()
        {
            uint dwID = m_pAi.CreateAi("Switch", null);
            Assert.NotEqual(0u, dwID);
            // An unknown machine name yields ID 0, which also makes a valid ID nonzero.
            Assert.Equal(0u, m_pAi.CreateAi("NoSuchMachine", null));
            Assert.True(m_pAi.Start(dwID));
            Assert.Equal(1.0, Var(dwID, "$n"));

            // FireEvent returns false for an event the current state lacks.
            Assert.False(m_pAi.FireEvent(dwID, "Unknown"));
            Assert.True(m_pAi.FireEvent(dwID, "Go"));
            Assert.Equal(11.0, Var(dwID, "$n"));
            // Run has no event Go.
            Assert.False(m_pAi.FireEvent(dwID, "Go"));
        }

        [Fact]
        public void Poll_sleep_and_wait_run_on_the_timer()
        {
            uint dwID = m_pAi.CreateAi("Timed", null);
            Assert.True(m_pAi.Start(dwID));
            // By tick 15 the poll has run once, so $n is 1.
            RunTo(1, 15);
            Assert.Equal(1.0, Var(dwID, "$n"));
            Assert.True(m_pAi.FireEvent(dwID, "W"));

            // W's wait holds the event until $n reaches 3; $w and $s stay 0 through tick 29.
            RunTo(16, 29);
            Assert.Equal(0.0, Var(dwID, "$w"));
            Assert.Equal(0.0, Var(dwID, "$s"));
            // The poll's third run at tick 30 makes $n 3, the wait succeeds with $w = 1, and the
            // event goes on to set $s to 2.
            RunTo(30, 30);
            Assert.Equal(3.0, Var(dwID, "$n"));
            Assert.Equal(1.0, Var(dwID, "$w"));
            Assert.Equal(2.0, Var(dwID, "$s"));

            // The init's sleep ends at tick 50; only then does the init set $s to 1, overwriting
            // the event's 2.
            RunTo(31, 49);
            Assert.Equal(2.0, Var(dwID, "$s"));
            RunTo(50, 100);
            Assert.Equal(1.0, Var(dwID, "$s"));
            // The poll condition no longer holds.
            Assert.Equal(3.0, Var(dwID, "$n"));
        }

        [Fact]
        public void Stop_clears_the_poll_and_sleep_timers()
        {
            uint dwID = m_pAi.CreateAi("Timed", null);
            Assert.True(m_pAi.Start(dwID));
            // Stopped at tick 10, after the first poll run, so $n is 1 and the sleeping init never
            // resumes to set $s.
            RunTo(1, 10);
            Assert.True(m_pAi.Stop(dwID));
            RunTo(11, 100);
            Assert.Equal(1.0, Var(dwID, "$n"));
            Assert.Equal(0.0, Var(dwID, "$s"));
            // A stopped AI rejects events.
            Assert.False(m_pAi.FireEvent(dwID, "W"));
        }
    }
}
