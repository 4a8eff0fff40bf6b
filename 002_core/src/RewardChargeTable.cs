/*
 * Loads reward-charge records, keyed by a charge begin-time string, into a sorted map from either
 * a tab-separated text table or a binary octets file, and can write the binary form back out. Load
 * stores the manager, reader and file name, and RealLoad tries the plain name and then a suffixed
 * name, remembering whichever one worked. When the static HasTableAbstract flag is set, the binary
 * file begins with an index of record offsets, so GetRewardCharge and GetCount read that index
 * once and then fetch single records through a file stream that stays open until UnInit. All
 * decoding goes through the table manager's octets buffer, which each step clears before use.
 */
using System.Collections.Generic;

public class RewardChargeTable
{
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, the plain or the suffixed one; CreateOctetsFile appends ".bytes"
    /// to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; after that _RealLoad returns true without reading
    /// again.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it later.
    /// </summary>
    private System.IO.FileStream m_oFileStream;
    private RewardChargeTable.RewardChargeTableAbstract m_oTableAbstract;

    /// <summary>
    /// Loads only the index header, using the same plain-then-suffixed name fallback as RealLoad.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (this._RealLoadTableAbstract(this.m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }
        string strSuffixedFileName = "";
        int lastIndex = this.m_strFileName.LastIndexOf('.');
        if (lastIndex >= 0)
        {
            if (this.m_strFileName.Substring(lastIndex + 1) == "bytes")
            {
                // A name such as "a.bytes" has no inner dot, so lastIndex stays on ".bytes" and
                // the result is "a_X.bytes" for suffix X.
                int innerIndex = this.m_strFileName.Substring(0, lastIndex).LastIndexOf('.');
                if (innerIndex >= 0)
                    lastIndex = innerIndex;
            }
            strSuffixedFileName = this.m_strFileName.Substring(0, lastIndex) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(lastIndex);
        }
        else
            strSuffixedFileName = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
        if (this._RealLoadTableAbstract(strSuffixedFileName))
        {
            this.m_strRealFileName = strSuffixedFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// On success m_strRealFileName records which name worked, so CreateOctetsFile writes its
    /// output beside that file.
    /// </summary>
    public bool RealLoad()
    {
        if (this._RealLoad(this.m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }
        string strSuffixedFileName = "";
        int lastIndex = this.m_strFileName.LastIndexOf('.');
        if (lastIndex >= 0)
        {
            // A trailing "bytes" extension moves the insertion point back one dot: with suffix X,
            // "Reward.txt" becomes "Reward_X.txt", "Reward.txt.bytes" becomes
            // "Reward_X.txt.bytes", and "Reward" with no dot becomes "Reward_X".
            if (this.m_strFileName.Substring(lastIndex + 1) == "bytes")
            {
                int innerIndex = this.m_strFileName.Substring(0, lastIndex).LastIndexOf('.');
                if (innerIndex >= 0)
                    lastIndex = innerIndex;
            }
            strSuffixedFileName = this.m_strFileName.Substring(0, lastIndex) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(lastIndex);
        }
        else
            strSuffixedFileName = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
        if (this._RealLoad(strSuffixedFileName))
        {
            this.m_strRealFileName = strSuffixedFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes nothing until an index header has been loaded; Total is the number of index entries
    /// and Loaded is how many records have been decoded so far.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (this.m_oTableAbstract == null)
            return;
        else if (RewardChargeTable.HasTableAbstract)
            sb.Append("FileName=" + this.m_strFileName + " Total=" + this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        else
            sb.Append("FileName=" + this.m_strFileName + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
    }

    public bool _RealLoad(string strFileName)
    {
        // Reentry guard: the first successful load wins, even when a different name is passed
        // later.
        if (this.m_bRealLoad)
            return true;
        if (strFileName == "")
            return false;
        if (!this.m_bIsTabFile)
        {
            // Without an index, the file holds the whole map as one marshalled blob.
            if (!RewardChargeTable.HasTableAbstract)
            {
                COctetsStream os = this.m_oTableMgr.os;
                os.Clear();
                if (!this.m_pFileReader.ReadOctetsFile(strFileName, (OBBENOR.IOctetsStream)os))
                    return false;
                try
                {
                    os.UnMarshal(this.m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTable::Load, Load file '{0}' fail, UnMarshal Error", new object[1]{ (object) strFileName });
                    return false;
                }
            }
            else
            {
                try
                {
                    // The header read also opens m_oFileStream and sets m_dwBeginDataOffset, both
                    // of which the bulk read below depends on.
                    if (!this._RealLoadTableAbstract(strFileName))
                        return false;
                    COctetsStream os = this.m_oTableMgr.os;
                    os.Clear();
                    // Everything from the end of the header to the end of the file is record data,
                    // stored as key and record pairs.
                    uint dwDataSize = (uint) this.m_oFileStream.Length - this.m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwDataSize);
                    if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int) this.m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int) dwDataSize) != (long) dwDataSize)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTableRoleTable::_RealLoad, Load file '{0}' fail", new object[1]{ (object) strFileName });
                        return false;
                    }
                    while (!os.eos())
                    {
                        string strKey = "";
                        RewardCharge oRewardCharge = new RewardCharge();
                        ((OBBENOR.IOctetsStream) os).UnMarshal(ref strKey);
                        ((OBBENOR.IOctetsStream) os).UnMarshal((OBBENOR.CData) oRewardCharge);
                        // If a key appears twice, the first record is kept and later ones are
                        // dropped.
                        if (!this.m_oMapCfg.ContainsKey(strKey))
                            this.m_oMapCfg.Add(strKey, oRewardCharge);
                    }
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", new object[1]{ (object) strFileName });
                    return false;
                }
            }
            // On the non-index binary path no stream was opened here, so the check is needed.
            if (this.m_oFileStream != null)
                this.m_oFileStream.Close();
            this.m_bRealLoad = true;
            return true;
        }
        // Text path: the whole file is read as a string, and an empty result counts as failure.
        string strContent = this.m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals((object) string.Empty))
            return false;
        OBBENOR.TxtTabFile txtTabFile = new OBBENOR.TxtTabFile(false);
        if (!txtTabFile.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", new object[1]{ (object) strFileName });
            return false;
        }
        string strLast = "";
        for (int nRow = 0; nRow < txtTabFile.GetRowCount(); ++nRow)
        {
            string strKey = "";
            txtTabFile.GetUtf16String(nRow, "SumChargeBeginTime", "", out strKey);
            // A blank key on the very first row means the table has no data, which counts as a
            // successful empty load.
            if (strKey == "" && nRow == 0)
            {
                this.m_bRealLoad = true;
                return true;
            }
            RewardCharge oNewCharge = (RewardCharge) null;
            // Parsed as (key non-empty and different from the previous row's key) or first row. A
            // blank key, or a key repeated on the next row, continues the previous group. For rows
            // A,"",B,A, the rows A and "" go to A, B starts B, and the last A hits the duplicate
            // check.
            if (strKey != "" && strLast != strKey || nRow == 0)
            {
                if (this._GetRewardCharge(strKey) != null)
                {
                    // The reported line is the row index plus 3.
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTable::Load, Error in line {0}, Key '{1}' already exists!", new object[2]{ (object) (nRow + 3), (object) strKey });
                    return false;
                }
                oNewCharge = new RewardCharge();
                oNewCharge.m_strSumChargeBeginTime = strKey;
                this.m_oMapCfg[oNewCharge.m_strSumChargeBeginTime] = oNewCharge;
            }
            else
                strKey = strLast;
            // Always found at this point: either created just above or carried over from the
            // previous row through strLast.
            RewardCharge oRewardCharge = this._GetRewardCharge(strKey);
            bool bHasCharge = false;
            uint dwChargeFen = 0;
            string strChargeFen;
            // Rows with no ChargeFen add nothing, but they still keep the group open.
            txtTabFile.GetUtf16StringWithoutEmpty(nRow, "ChargeFen", "", out strChargeFen);
            if (strChargeFen != "")
            {
                bHasCharge = true;
                txtTabFile.GetUInt32(nRow, "ChargeFen", 0U, out dwChargeFen);
                RewardChargeDropLevel oDropLevel = new RewardChargeDropLevel();
                txtTabFile.GetUInt32(nRow, "RewardDropID", 0U, out oDropLevel.m_dwRewardDropID);
                txtTabFile.GetUInt16(nRow, "LimitLevel", (ushort) 0, out oDropLevel.m_wLimitLevel);
                // Drop levels are keyed by the charge amount, so a repeated ChargeFen within one
                // group replaces the earlier entry.
                oRewardCharge.m_oMapRewardDropID[dwChargeFen] = oDropLevel;
            }
            // The stored key is remembered, so continuation rows attach to the group they follow.
            strLast = oRewardCharge.m_strSumChargeBeginTime;
        }
        this.m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read here; later getters load on demand.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        this.m_oTableMgr = oTableMgr;
        this.m_strFileName = strFileName;
        this.m_pFileReader = pFileReader;
        this.m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
            return this.RealLoad();
        return true;
    }

    /// <summary>
    /// Converts a loaded text table into a binary file; a binary source returns false.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!this.m_bIsTabFile)
            return false;
        if (!this.m_bRealLoad && !this.RealLoad())
            return false;
        if (!RewardChargeTable.HasTableAbstract)
        {
            COctetsStream os = this.m_oTableMgr.os;
            os.Clear();
            os.Marshal(this.m_oMapCfg);
            // The output is m_strRealFileName plus ".bytes", which is the extension that the
            // suffix logic in RealLoad skips over.
            System.IO.FileStream fs = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(os.Data(), 0, (int) os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            RewardChargeTable.RewardChargeTableAbstract oAbstract = new RewardChargeTable.RewardChargeTableAbstract();
            COctetsStream osData = this.m_oTableMgr.os;
            osData.Clear();
            System.IO.FileStream fs = (System.IO.FileStream) null;
            foreach (KeyValuePair<string, RewardCharge> element in this.m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of the data section, not the start of the
                // file.
                oOffsetInfo.m_dwOffset = osData.Size();
                ((OBBENOR.IOctetsStream) osData).Marshal(element.Key);
                ((OBBENOR.IOctetsStream) osData).Marshal((OBBENOR.CData) element.Value);
                oOffsetInfo.m_dwSize = osData.Size() - oOffsetInfo.m_dwOffset;
                oAbstract.m_oMapKey2OffsetInfo[element.Key] = oOffsetInfo;
            }
            // Layout: a 4-byte header length placeholder, a data-begin-offset placeholder, then
            // key, offset and size for each entry in sorted key order, followed by the data
            // section.
            COctetsStream osHeader = new COctetsStream();
            uint dwPlaceholder = 0U;
            ((OBBENOR.IOctetsStream) osHeader).Marshal(dwPlaceholder);
            uint dwHeaderStart = osHeader.Size();
            ((OBBENOR.IOctetsStream) osHeader).Marshal(dwPlaceholder);
            foreach (KeyValuePair<string, TableAbstractOffsetInfo> element in oAbstract.m_oMapKey2OffsetInfo)
            {
                ((OBBENOR.IOctetsStream) osHeader).Marshal(element.Key);
                ((OBBENOR.IOctetsStream) osHeader).Marshal(element.Value.m_dwOffset);
                ((OBBENOR.IOctetsStream) osHeader).Marshal(element.Value.m_dwSize);
            }
            // The first slot gets the header bytes that follow it, and the second gets the full
            // header length, which is where the data begins. If entries take 30 bytes, the header
            // is 38 bytes, the first slot holds 34 and the second holds 38.
            osHeader.Set(dwHeaderStart - 4U, osHeader.Size() - dwHeaderStart);
            osHeader.Set(dwHeaderStart, osHeader.Size());
            // The data is appended after the patched header, so stored offsets plus
            // m_dwBeginDataOffset give absolute file positions.
            osHeader.PushBack(osData.Data(), osData.Size());
            fs = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(osHeader.Data(), 0, (int) osHeader.Size());
            fs.Flush();
            fs.Close();
        }
        return true;
    }

    /// <summary>
    /// A cached record is returned directly. In indexed binary mode only this key's record is read.
    /// Otherwise the full table is loaded.
    /// </summary>
    public RewardCharge GetRewardCharge(string key)
    {
        RewardCharge result = (RewardCharge) null;
        if (this.m_oMapCfg.TryGetValue(key, out result) && result != null)
            return result;
        if (RewardChargeTable.HasTableAbstract && !this.m_bIsTabFile)
        {
            if (!this._LoadTableAbstract())
                return (RewardCharge) null;
            TableAbstractOffsetInfo oOffsetInfo = (TableAbstractOffsetInfo) null;
            if (this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
                this._ReadLoadByKey(this.m_strRealFileName, key);
            else
                return (RewardCharge) null;
        }
        else if (!this.m_bRealLoad && !this.RealLoad())
            return (RewardCharge) null;
        // The result of _ReadLoadByKey is not checked; a failed read simply leaves the key absent,
        // so this lookup returns null.
        result = (RewardCharge) null;
        this.m_oMapCfg.TryGetValue(key, out result);
        return result;
    }

    /// <summary>
    /// Pure cache lookup with no loading; the text parser uses it for duplicate detection.
    /// </summary>
    private RewardCharge _GetRewardCharge(string key)
    {
        RewardCharge result = (RewardCharge) null;
        if (!this.m_oMapCfg.TryGetValue(key, out result))
            return (RewardCharge) null;
        return result;
    }

    public SortedDictionary<string, RewardCharge> GetAllRewardCharge()
    {
        if (!this.m_bRealLoad && !this.RealLoad())
            return (SortedDictionary<string, RewardCharge>) null;
        // Returns the live map, so changes made by callers alter the cached table.
        return this.m_oMapCfg;
    }

    /// <summary>
    /// In indexed binary mode the count comes from the header alone, without decoding any records.
    /// </summary>
    public uint GetCount()
    {
        if (RewardChargeTable.HasTableAbstract && !this.m_bIsTabFile)
        {
            if (!this._LoadTableAbstract())
                return 0U;
            return (uint) this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
        if (!this.m_bRealLoad && !this.RealLoad())
            return 0U;
        return (uint) this.m_oMapCfg.Count;
    }

    public bool HasRealLoad
    {
        get
        {
            return this.m_bRealLoad;
        }
    }

    public string GetFileName()
    {
        return this.m_strFileName;
    }

    public string GetRealFileName()
    {
        return this.m_strRealFileName;
    }

    /// <summary>
    /// Reads exactly one record's bytes at m_dwBeginDataOffset plus the entry offset from the
    /// kept-open stream, then decodes the stored key and record.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, string oKey)
    {
        if (this.m_oTableAbstract == null)
            return false;
        if (this.m_oMapCfg.ContainsKey(oKey))
            return true;
        TableAbstractOffsetInfo oOffsetInfo = (TableAbstractOffsetInfo) null;
        if (!this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
            return false;
        try
        {
            COctetsStream os = this.m_oTableMgr.os;
            os.Clear();
            os.Resize(oOffsetInfo.m_dwSize);
            if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int) (this.m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, (int) oOffsetInfo.m_dwSize) != (long) oOffsetInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTable::_ReadLoadByKey, Load file '{0}' fail", new object[1]{ (object) strFilePath });
                return false;
            }
            RewardCharge oRewardCharge = new RewardCharge();
            ((OBBENOR.IOctetsStream) os).UnMarshal(ref oKey);
            ((OBBENOR.IOctetsStream) os).UnMarshal((OBBENOR.CData) oRewardCharge);
            // oKey is overwritten by the key decoded from the file, so the record is stored under
            // the key written in the data section.
            this.m_oMapCfg.Add(oKey, oRewardCharge);
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", new object[2]{ (object) strFilePath, (object) oKey });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs at most once: a loaded header short-circuits, and text tables or a cleared
    /// HasTableAbstract flag never have one.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (this.m_oTableAbstract != null)
            return true;
        if (!RewardChargeTable.HasTableAbstract)
            return false;
        if (this.m_bIsTabFile)
            return false;
        if (strFilePath == "")
            return false;
        try
        {
            COctetsStream os = this.m_oTableMgr.os;
            os.Clear();
            // The stream stays in m_oFileStream after this returns, even on the failure paths
            // below.
            this.m_oFileStream = this.m_pFileReader.OpenFile(strFilePath);
            if (this.m_oFileStream == null)
                return false;
            uint dwStartPos = 0U;
            RewardChargeTable.RewardChargeTableAbstract oAbstract = new RewardChargeTable.RewardChargeTableAbstract();
            os.Clear();
            os.Resize(4U);
            // The first 4 bytes give the length of the header that follows them.
            if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int) dwStartPos, os.Data(), 0, 4) != 4L)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTable::_LoadTableAbstract4, Load file '{0}' fail", new object[1]{ (object) strFilePath });
                return false;
            }
            uint dwAbstractSize = 0U;
            ((OBBENOR.IOctetsStream) os).UnMarshal(ref dwAbstractSize);
            os.Clear();
            // The header body starts with the data begin offset, then holds index entries until
            // the buffer is exhausted.
            os.Resize(dwAbstractSize);
            if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int) dwStartPos + 4, os.Data(), 0, (int) dwAbstractSize) != (long) dwAbstractSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTable::_LoadTableAbstract5, Load file '{0}' fail", new object[1]{ (object) strFilePath });
                return false;
            }
            ((OBBENOR.IOctetsStream) os).UnMarshal(ref oAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                string strKey = "";
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                ((OBBENOR.IOctetsStream) os).UnMarshal(ref strKey);
                ((OBBENOR.IOctetsStream) os).UnMarshal(ref oOffsetInfo.m_dwOffset);
                ((OBBENOR.IOctetsStream) os).UnMarshal(ref oOffsetInfo.m_dwSize);
                // Dictionary.Add throws on a repeated key, and the catch below turns that into a
                // logged failure.
                oAbstract.m_oMapKey2OffsetInfo.Add(strKey, oOffsetInfo);
            }
            this.m_oTableAbstract = oAbstract;
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", new object[1]{ (object) strFilePath });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads; calling it again does nothing.
    /// </summary>
    public void UnInit()
    {
        if (this.m_oFileStream == null)
            return;
        this.m_pFileReader.CloseFile(this.m_oFileStream);
        this.m_oFileStream = (System.IO.FileStream) null;
    }

    public RewardChargeTable.RewardChargeTableAbstract TableAbstract
    {
        get
        {
            return this.m_oTableAbstract;
        }
    }

    private SortedDictionary<string, RewardCharge> m_oMapCfg = new SortedDictionary<string, RewardCharge>();
    /// <summary>
    /// Static, so one setting chooses the binary layout for writing and reading in every instance
    /// of this table.
    /// </summary>
    public static bool HasTableAbstract;

    /// <summary>
    /// Parsed form of the binary header: where record data starts, and each key's offset and size
    /// within it.
    /// </summary>
    public class RewardChargeTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<string, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<string, TableAbstractOffsetInfo>();
    }
}
