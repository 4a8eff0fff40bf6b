/*
 * Loads configuration tables from files written into a private temporary folder per test. Write
 * lays out a table file and Init builds a CTableMgr over the folder with the "and" suffix, reading
 * either tab text files or the binary octets form. The tests cover getters and row counts, the
 * fallback to a suffixed file name, converting tab files to octets files with and without the
 * static HasTableAbstract index, and how repeated keys are handled.
 */
using System;
using System.IO;
using Game.Tests.Core;
using OBBENOR;
using Xunit;

namespace Game.Tests.CoreTop
{
    /// <summary>
    /// xUnit calls Dispose after each test, removing that test's folder and everything in it.
    /// </summary>
    public class TableTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per instance; it ends in a slash because the paths below are built by
        /// concatenation.
        /// </summary>
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "coretop-" + Guid.NewGuid().ToString("N")) + "/";

        public void Dispose()
        {
            Directory.Delete(m_strDir, true);
        }

        // A table file in the form the tables read: a first line that is skipped, a title row,
        // then data rows, cells split by tabs and lines ended by CRLF.
        private void Write(string strName, params string[] aRows)
        {
            string strPath = m_strDir + "Tables/" + strName;
            // Creates the Tables subfolder on first use.
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            File.WriteAllText(strPath, "comment\r\n" + string.Join("\r\n", aRows) + "\r\n");
        }

        private CTableMgr Init(bool bIsTabFile = true)
        {
            CTableMgr oMgr = new CTableMgr();
            // bIsTabFile chooses between reading the tab text files and reading the octets files
            // written by CreateOctetsFile.
            Assert.True(oMgr.Init(m_strDir, new TestCoreCallBack { m_strRoot = "" }, false, "and", bIsTabFile));
            return oMgr;
        }

        private const string PurchaseTitles = "PurchaseID\tDayArenaTimes\tArenaFightTime\tArenaRevengeCost";

        [Fact]
        public void C2_Tables_load_from_tab_files_and_getters_return_the_rows()
        {
            Write("arenapurchase.txt", PurchaseTitles, "1\t5\t300\t20", "2\t10\t600\t40");
            CTableMgr oMgr = Init();

            ArenaPurchaseConf oConf = oMgr.ArenaPurchaseTable.GetArenaPurchaseConf(2);
            Assert.Equal(10u, oConf.m_dwDayArenaTimes);
            Assert.Equal(600u, oConf.m_dwArenaFightTime);
            Assert.Equal(40u, oConf.m_dwArenaRevengeCost);
            // GetCount counts rows by key, and key 3 was never written, so its lookup yields null.
            Assert.Equal(2u, oMgr.ArenaPurchaseTable.GetCount());
            Assert.Null(oMgr.ArenaPurchaseTable.GetArenaPurchaseConf(3));

            // Meridian.txt's award columns are read by their titles.
            Write("Meridian.txt", "RoleID\tMeridianIndex\tAcupointIndex\tMortalRate_award", "1\t1\t1\t7");
            // Meridian rows are grouped by RoleID, so key 1 holds one entry with the award value
            // 7.
            Assert.Equal(7, Init().MeridianTable.GetMeridianCfg(1).m_oMeridiansVector[0].m_nMortalRate_award);
        }

        [Fact]
        public void C2_A_missing_table_file_falls_back_to_the_suffixed_name()
        {
            // Only the suffixed name exists, so loading the plain name fails and the "and" suffix
            // passed to Init is tried.
            Write("arenapurchase_and.txt", PurchaseTitles, "7\t1\t2\t3");
            CTableMgr oMgr = Init();

            Assert.Equal(3u, oMgr.ArenaPurchaseTable.GetArenaPurchaseConf(7).m_dwArenaRevengeCost);
            Assert.EndsWith("arenapurchase_and.txt", oMgr.ArenaPurchaseTable.GetRealFileName());
        }

        [Fact]
        public void C2_Octets_form_written_from_the_tab_file_loads_the_same_rows()
        {
            Write("arenapurchase.txt", PurchaseTitles, "1\t5\t300\t20", "2\t10\t600\t40");
            Assert.True(Init().ArenaPurchaseTable.CreateOctetsFile());
            // Deleting the tab file proves the second load reads only the octets file.
            File.Delete(m_strDir + "Tables/arenapurchase.txt");

            ArenaPurchaseConf oConf = Init(false).ArenaPurchaseTable.GetArenaPurchaseConf(2);
            Assert.Equal(600u, oConf.m_dwArenaFightTime);

            // The indexed form reads one record by its key through the offsets in its header.
            Write("arenapurchase.txt", PurchaseTitles, "1\t5\t300\t20", "2\t10\t600\t40");
            // HasTableAbstract is static and shared by every table instance, so it is reset in
            // finally even when an assert fails.
            ArenaPurchaseTable.HasTableAbstract = true;
            try
            {
                Assert.True(Init().ArenaPurchaseTable.CreateOctetsFile());
                ArenaPurchaseTable oTable = Init(false).ArenaPurchaseTable;
                Assert.Equal(20u, oTable.GetArenaPurchaseConf(1).m_dwArenaRevengeCost);
                Assert.Equal(2u, oTable.GetCount());
                Assert.Null(oTable.GetArenaPurchaseConf(9));
            }
            finally
            {
                ArenaPurchaseTable.HasTableAbstract = false;
            }
        }

        [Fact]
        public void C2_A_repeated_key_row_is_folded_but_a_key_seen_again_later_fails_the_load()
        {
            // The second row has an empty key cell, so it is folded into row 1: key 1 keeps
            // DayArenaTimes 5 from its first row, and the count stays 2.
            Write("arenapurchase.txt", PurchaseTitles, "1\t5\t300\t20", "\t9\t9\t9", "2\t10\t600\t40");
            CTableMgr oMgr = Init();
            Assert.Equal(5u, oMgr.ArenaPurchaseTable.GetArenaPurchaseConf(1).m_dwDayArenaTimes);
            Assert.Equal(2u, oMgr.ArenaPurchaseTable.GetCount());

            // Key 1 comes back after key 2, so RealLoad reports failure.
            Write("arenapurchase.txt", PurchaseTitles, "1\t5\t300\t20", "2\t10\t600\t40", "1\t6\t300\t20");
            Assert.False(Init().ArenaPurchaseTable.RealLoad());
        }
    }
}
