/*
 * Tests each utility class on its own. The areas covered are stream marshaling and compact
 * integers, COctets growth, the tab-separated table loader, the GM command manager with a test
 * command, the log processor writing to a file actor, the compressors and RC4, and the
 * second-based clock with its clock-time patterns. The tab and log tests write temp files with
 * unique names and delete them after reading. The log processor is taken from Instance() and
 * CSecTime.Init sets clock state through static calls, so the tests that use them change state
 * other code can see; the log test restores its level mask before it unregisters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;
using Xunit;

namespace Game.Tests.Obbenor
{
    public class UtilTests
    {
        /// <summary>
        /// A test command with a uint count and a string name, declared in that order; _ParseParam
        /// must read them in the same order. Execute records the name in the user-data list and
        /// returns "count x name".
        /// </summary>
        private class AddItemGM : CGMFunc
        {
            private uint m_dwCount;
            private string m_strName;
            public override string GetGMFuncName() { return "AddItem"; }
            protected override void _DefineParam() { DEFINE_PARAM("uint", "count"); DEFINE_PARAM("string", "name"); }
            /// <summary>
            /// The &amp;&amp; stops at the first failed parse, so a count of "many" fails parsing
            /// and the command reports false.
            /// </summary>
            protected override bool _ParseParam() { return PARSE_PARAM(out m_dwCount) && PARSE_PARAM(out m_strName); }
            protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
            {
                ((List<string>)pUserData).Add(m_strName);
                strReturnMessage = m_dwCount + " x " + m_strName;
                return true;
            }
        }

        private enum EColor { Red, Blue }

        [Fact]
        public void O3_Octets_stream_round_trips_data_strings_and_lists()
        {
            COctetsStream os = new COctetsStream();
            // Uses a negative number and non-ASCII text to check the sign and the string encoding.
            TestPtc oPtc = NetTestKit.Ptc(-123456, "héllo 世界");
            os.Marshal(oPtc);
            // Values in pairs on either side of 2^7, 2^14 and 2^29, plus 0 and uint.MaxValue.
            uint[] aCompact = { 0, 0x7f, 0x80, 0x3fff, 0x4000, 0x1fffffff, 0x20000000, uint.MaxValue };
            foreach (uint v in aCompact) { os.PushBackCompactUint32(v); }
            // The reads below take this list as a compact count followed by that many UINT32
            // values.
            StringUtility.Marshal(os, new List<uint> { 3, 1, 2 });
            // Marshal returns the stream, which allows the chain; the values must be read back in
            // this same order.
            os.Marshal(2.5).Marshal(ulong.MaxValue).Marshal(true);

            // The reader gets a copy of the written bytes and has to consume them in exactly the
            // order they were written.
            IOctetsStream oIn = os.Create();
            oIn.PushBack(os.Data(), os.Size());
            TestPtc oOut = new TestPtc();
            oIn.UnMarshal(oOut);
            Assert.Equal(-123456, oOut.m_oData.m_nValue);
            Assert.Equal("héllo 世界", oOut.m_oData.m_strText);
            foreach (uint v in aCompact) { Assert.Equal(v, oIn.PopFrontCompactUint32()); }
            uint dwCount = oIn.PopFrontCompactUint32();
            Assert.Equal(3u, dwCount);
            Assert.Equal(new uint[] { 3, 1, 2 }, new[] { oIn.UnMarshalUINT32(), oIn.UnMarshalUINT32(), oIn.UnMarshalUINT32() });
            Assert.Equal(2.5, oIn.UnMarshaldouble());
            Assert.Equal(ulong.MaxValue, oIn.UnMarshalUINT64());
            Assert.True(oIn.UnMarshalbool());
            Assert.True(oIn.eos());
            // Reading past the end throws instead of returning a value.
            Assert.ThrowsAny<Exception>(() => oIn.UnMarshalUINT32());
        }

        [Fact]
        public void O3_Octets_copy_past_the_capacity_keeps_the_bytes_before_its_position()
        {
            COctets o = new COctets(new byte[] { 1, 2, 3 });
            // Copying 20 bytes at position 2 into a 3-byte buffer grows it to 2 + 20 = 22 bytes.
            // Bytes 0 and 1 keep their values, and byte 2 takes the source's first byte, which is
            // 0.
            Assert.True(o.Copy(2, new byte[20], 20));
            Assert.Equal(22u, o.Size());
            Assert.Equal(new byte[] { 1, 2, 0 }, new[] { o.Data()[0], o.Data()[1], o.Data()[2] });
        }

        [Fact]
        public void O6_Tab_file_typed_getters()
        {
            string strPath = Path.Combine(Path.GetTempPath(), "obbenor_tab_" + Guid.NewGuid().ToString("N") + ".txt");
            // Written as UTF-16 (Encoding.Unicode) with CRLF endings. The first line is a comment,
            // then come the header and two rows. The quoted Name cell contains a tab, and row 1
            // leaves Name and Rate empty.
            File.WriteAllText(strPath, "comment\t\t\t\t\r\nID\tName\tRate\tOn\tColor\r\n7\t\"a\tb\"\t1.5\t1\tBlue\r\n-3\t\t\t0\tRed\r\n", Encoding.Unicode);
            TxtTabFile oFile = new TxtTabFile();
            Assert.True(oFile.Load(strPath));
            // The file is deleted right after Load, so every read below comes from memory.
            File.Delete(strPath);

            // Neither the comment line nor the header counts as a row.
            Assert.Equal(2, oFile.GetRowCount());
            Assert.Equal(7, oFile.GetInt32(0, "ID", 0));
            Assert.Equal(-3, oFile.GetInt32(1, "ID", 0));
            Assert.Equal("a\tb", oFile.GetUtf16String(0, "Name", ""));
            Assert.Equal(1.5f, oFile.GetFloat(0, "Rate", 0));
            // Row 1's empty Rate cell makes GetDouble return the given default of 9.5.
            Assert.Equal(9.5, oFile.GetDouble(1, "Rate", 9.5));
            Assert.True(oFile.GetBoolean(0, "On", false));
            EColor eColor;
            // The enum is read from the value's name, so "Blue" becomes EColor.Blue.
            Assert.True(oFile.GetValue(0, "Color", EColor.Red, out eColor));
            Assert.Equal(EColor.Blue, eColor);
            uint dwID;
            // FastGetValue takes a column index that is looked up once, rather than a column name.
            Assert.True(oFile.FastGetValue(0, oFile.GetFieldNameToIndex("ID"), 0u, out dwID));
            Assert.Equal(7u, dwID);
            Assert.Equal(5, oFile.GetInt32(0, "Missing", 5));
            // Content that mixes LF and bare CR line endings is rejected.
            Assert.False(new TxtTabFile().LoadContent("a\nb\rc\n"));
        }

        [Fact]
        public void O6_Tab_file_in_bare_LF_keeps_its_one_cell_lines()
        {
            // A one-cell first line, a one-column table, and a blank line that adds no row.
            TxtTabFile oFile = new TxtTabFile();
            // The lines are comment "c", header "ID", 7, a blank line, and -3, which gives two
            // rows.
            Assert.True(oFile.LoadContent("c\nID\n7\n\n-3\n"));
            Assert.Equal(2, oFile.GetRowCount());
            Assert.Equal(7, oFile.GetInt32(0, "ID", 0));
            Assert.Equal(-3, oFile.GetInt32(1, "ID", 0));

            // A last line with no line break is kept.
            TxtTabFile oNoBreak = new TxtTabFile();
            Assert.True(oNoBreak.LoadContent("c\nID\n7\n-3"));
            Assert.Equal(-3, oNoBreak.GetInt32(1, "ID", 0));
        }

        [Fact]
        public void O7_GM_command_runs_with_parsed_parameters()
        {
            CGMMgr oMgr = new CGMMgr();
            oMgr.Init();
            Assert.True(oMgr.Register(new AddItemGM()));
            // Registering the same command name a second time fails.
            Assert.False(oMgr.Register(new AddItemGM()));
            List<string> oUser = new List<string>();
            string strReply;
            // The command name matches regardless of case, parameters are separated by a comma,
            // and quotes keep the space inside the name.
            Assert.True(oMgr.Execute(oUser, "additem 3, \"iron sword\"", out strReply));
            Assert.Equal("3 x iron sword", strReply);
            Assert.Equal(new[] { "iron sword" }, oUser);
            // The command fails because "many" can't be parsed as a uint.
            Assert.False(oMgr.Execute(oUser, "additem many sword", out strReply));
            Assert.False(oMgr.Execute(oUser, "nosuch 1", out strReply));
            // Find with "add" matches the one registered command.
            Assert.Single(oMgr.Find("add"));
            // The command format lists each parameter as name:"type", joined by ", ".
            Assert.Equal("count:\"uint\", name:\"string\"", oMgr.GetGMFunc("ADDITEM").GetCommandFormat());
        }

        [Fact]
        public void O8_Log_line_reaches_a_file_log_actor_at_its_level()
        {
            string strPath = Path.Combine(Path.GetTempPath(), "obbenor_log_" + Guid.NewGuid().ToString("N") + ".log");
            CFileLogActor oActor = new CFileLogActor(strPath);
            CLogProcessor oLog = CLogProcessor.Instance();
            // The level is a bitmask; with WRN and CRI set, critical lines are written.
            Assert.True(oLog.Init((uint)(ELogLevel.ELL_WRN | ELogLevel.ELL_CRI)));
            Assert.True(oLog.RegisterLogActor(oActor));
            string strMark = Guid.NewGuid().ToString("N");
            // The format arguments are filled in as with string.Format, giving "first <mark> 5".
            oLog.LOG_CRI("first {0} {1}", strMark, 5);
            // With the mask set to INF alone, CRI is excluded, so the second line is dropped.
            oLog.ModifyLogLevel((uint)ELogLevel.ELL_INF);
            oLog.LOG_CRI("second {0}", strMark);
            oLog.ModifyLogLevel((uint)(ELogLevel.ELL_WRN | ELogLevel.ELL_CRI));
            Assert.True(oLog.UnRegisterLogActor(oActor));
            // The actor is unregistered by now, so the third line never reaches the file.
            oLog.LOG_CRI("third {0}", strMark);
            oActor.UnInit();

            // Only lines carrying this run's mark are counted, so other log output that reached
            // the actor doesn't count.
            string[] aLines = Array.FindAll(File.ReadAllLines(strPath), s => s.Contains(strMark));
            File.Delete(strPath);
            Assert.Single(aLines);
            Assert.EndsWith("first " + strMark + " 5", aLines[0]);
            // Each log line carries its level, the source file name and, after it, the calling
            // method name followed by " - ".
            Assert.Contains(" CRI UtilTests.cs(", aLines[0]);
            Assert.Contains(": O8_Log_line_reaches_a_file_log_actor_at_its_level - ", aLines[0]);
        }

        [Fact]
        public void O9_Lz4_zlib_and_rc4_round_trip()
        {
            // 500 copies of 'a' plus "tail" make 504 bytes of highly compressible input.
            byte[] aInput = Encoding.UTF8.GetBytes(new string('a', 500) + "tail");
            // The padded, mixed-case zlib name is accepted by the factory.
            foreach (string strName in new[] { "lz4", " ZlibStream " })
            {
                ICompressor oZip = CCompressor.CreateCompressor(strName);
                // Compression and decompression use separate instances, each keeping its own
                // stream state across both passes.
                ICompressor oUnZip = CCompressor.CreateCompressor(strName);
                // Two blocks in a row: the zlib stream carries state from one to the next.
                for (int n = 0; n < 2; n++)
                {
                    byte[] aPacked = new byte[1024];
                    // Writes the packed bytes from offset 8 of aPacked and returns their count,
                    // which must fall between 1 and 504 / 2 = 252.
                    int nPacked = oZip.Compress(aInput, 0, aInput.Length, aPacked, 8);
                    Assert.InRange(nPacked, 1, aInput.Length / 2);
                    byte[] aOut = new byte[2048];
                    // Reads nPacked bytes starting at offset 8 and returns the restored length,
                    // 504.
                    Assert.Equal(aInput.Length, oUnZip.UnCompress(aPacked, 8, nPacked, aOut));
                    Assert.Equal(aInput, aOut[..aInput.Length]);
                }
            }
            // A 4-byte output buffer is too small for the packed result, so Compress returns -1.
            Assert.Equal(-1, new Lz4Compress().Compress(Encoding.UTF8.GetBytes("incompressible-xyz"), new byte[4]));
            // An unknown compressor name yields null.
            Assert.Null(CCompressor.CreateCompressor("gzip"));

            // RC4 test vector: key "Key", "Plaintext" -> BBF316E8D940AF0AD3.
            byte[] aData = Encoding.ASCII.GetBytes("Plaintext");
            ARCFourSecurity oEnc = new ARCFourSecurity();
            oEnc.SetParameter(new COctets(Encoding.ASCII.GetBytes("Key")));
            oEnc.Update(aData, (uint)aData.Length);
            Assert.Equal("BBF316E8D940AF0AD3", Convert.ToHexString(aData));
            // Update works in place on aData; a fresh instance with the same key undoes the first
            // pass and restores the plaintext.
            CSecurity oDec = new ARCFourSecurity();
            oDec.SetParameter(new COctets(Encoding.ASCII.GetBytes("Key")));
            oDec.Update(aData, (uint)aData.Length);
            Assert.Equal("Plaintext", Encoding.ASCII.GetString(aData));
        }

        [Fact]
        public void O9_Clock_time_finds_next_and_last_times()
        {
            CSecTime.Init();
            DateTime oNow = DateTime.UtcNow.AddSeconds(CSecTime.m_nUtcOffsetSecond);
            // Init with no arguments follows the system clock shifted by m_nUtcOffsetSecond, and
            // the read must land within 5 seconds of that.
            Assert.InRange((CSecTime.GetCurTime().ToDateTime() - oNow).TotalSeconds, -5, 5);

            CSecTime.Init(1000, 28800);
            // After Init(1000, 28800) the current time starts at 1000, with 5 seconds allowed for
            // the test to run.
            Assert.InRange(CSecTime.GetCurTime().GetTimeSec(), 1000u, 1005u);
            CSecTime oTime = new CSecTime();
            // The reference time is 10:00 on 1 May 2024.
            oTime.SetTime(2024, 5, 1, 10, 0, 0);
            ClockTime oClock;
            // "H8m30" parses to 08:30 as the asserts below show, while "H8x" is rejected.
            Assert.True(ClockTime.Parse("H8m30", out oClock));
            ClockTime oBad;
            Assert.False(ClockTime.Parse("H8x", out oBad));
            CSecTime oNext;
            // 08:30 has already passed at 10:00, so the next occurrence is 08:30 the following day
            // and the last one is 08:30 the same day.
            Assert.True(oClock.GetNextClockTime(oTime, out oNext, ClockTime.EClockRange.CLOCK_CLOSE_RANGE));
            Assert.Equal(new DateTime(2024, 5, 2, 8, 30, 0), oNext.ToDateTime());
            CSecTime oLast;
            Assert.True(oClock.GetLastClockTime(oTime, out oLast, ClockTime.EClockRange.CLOCK_CLOSE_RANGE));
            Assert.Equal(new DateTime(2024, 5, 1, 8, 30, 0), oLast.ToDateTime());

            // Any day of February: from May the last one is its last day.
            Assert.True(ClockTime.Parse("M2H8m30", out oClock));
            Assert.True(oClock.GetLastClockTime(oTime, out oLast, ClockTime.EClockRange.CLOCK_CLOSE_RANGE));
            // 2024 is a leap year, so February's last day is the 29th.
            Assert.Equal(new DateTime(2024, 2, 29, 8, 30, 0), oLast.ToDateTime());
        }
    }
}
