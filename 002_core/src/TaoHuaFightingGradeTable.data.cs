/*
 * Loads a table of TaoHuaFightingGrade records keyed by an int level into a sorted map, either
 * from a tab-separated text file or from a binary ".bytes" file, and can write a text-sourced
 * table back out as binary. Load stores the manager, reader and file mode and may load at once;
 * otherwise the getters load on first use. The static HasTableAbstract flag picks the binary
 * layout: one marshalled map, or a key index followed by a data section. With the index,
 * GetTaoHuaFightingGrade reads single records through a file stream that stays open until UnInit
 * or a full load. Every read and write borrows the manager's shared octets stream and clears it
 * first.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
public class TaoHuaFightingGradeTable
{
    private CTableMgr m_oTableMgr = null;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; after that _RealLoad returns true at once without
    /// reading.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    private IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so that _ReadLoadByKey can read records from
    /// the data section later.
    /// </summary>
    private System.IO.FileStream m_oFileStream = null;
    /// <summary>
    /// Records loaded so far; in indexed mode it may hold only the keys fetched one at a time.
    /// </summary>
    private SortedDictionary<int, TaoHuaFightingGrade> m_oMapCfg = new SortedDictionary<int, TaoHuaFightingGrade>();
    /// <summary>
    /// Static, so it selects the binary layout for every instance of this table at once.
    /// </summary>
    public static bool HasTableAbstract = true;
    /// <summary>
    /// Index read from the head of an indexed binary file; null until first read, and once set,
    /// later index reads return at once.
    /// </summary>
    private TaoHuaFightingGradeTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Reads the index from the configured name, then from a name with the manager's suffix
    /// inserted, and remembers whichever name worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strTableFileName = "";
        // With suffix S, "grade.txt" becomes "grade_S.txt"; for "grade.txt.bytes" the dot before
        // ".txt" is used, giving "grade_S.txt.bytes"; a name with no dot gets "_S" appended.
        int iIndexDot = m_strFileName.LastIndexOf('.');
        if (iIndexDot >= 0)
        {
            if (m_strFileName.Substring(iIndexDot + 1) == "bytes")
            {
                int iBefDotIndexDot = m_strFileName.Substring(0, iIndexDot).LastIndexOf('.');
                if (iBefDotIndexDot >= 0)
                {
                    iIndexDot = iBefDotIndexDot;
                }
            }
            strTableFileName = m_strFileName.Substring(0, iIndexDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndexDot);
        }
        else
        {
            strTableFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strTableFileName))
        {
            m_strRealFileName = strTableFileName;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Full load using the same two names, in the same order, as _LoadTableAbstract.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strTableFileName = "";
        int iIndexDot = m_strFileName.LastIndexOf('.');
        if (iIndexDot >= 0)
        {
            if (m_strFileName.Substring(iIndexDot + 1) == "bytes")
            {
                int iBefDotIndexDot = m_strFileName.Substring(0, iIndexDot).LastIndexOf('.');
                if (iBefDotIndexDot >= 0)
                {
                    iIndexDot = iBefDotIndexDot;
                }
            }
            strTableFileName = m_strFileName.Substring(0, iIndexDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndexDot);
        }
        else
        {
            strTableFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strTableFileName))
        {
            m_strRealFileName = strTableFileName;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Appends one line; nothing is written until the index has been read, so text and non-indexed
    /// tables report nothing here.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }
    /// <summary>
    /// Text files are parsed by column; binary files take one of the two layouts, depending on
    /// HasTableAbstract.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }
        if (strFileName == "")
        {
            return false;
        }
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // Non-indexed binary: the whole file is a single marshalled map.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The index is read first because the start of the data section is stored in
                    // it.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything after the header is data, so its size is the file length minus
                    // the begin offset.
                    uint uiFileSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(uiFileSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)uiFileSize) != uiFileSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // The data section is repeated key/value pairs up to the end; keys already
                    // fetched by _ReadLoadByKey are kept, because Add would throw on them.
                    while (!(os.eos()))
                    {
                        int Key = 0;
                        TaoHuaFightingGrade Value = new TaoHuaFightingGrade();
                        os.UnMarshal(ref Key);
                        os.UnMarshal(Value);
                        if (!m_oMapCfg.ContainsKey(Key))
                        {
                            m_oMapCfg.Add(Key, Value);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // Once every record is in memory, per-key reads are no longer needed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            return false;
        }
        TxtTabFile txtFile = new TxtTabFile(false);
        if (!txtFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        int iPrevKey = 0;
        for (int i = 0; i < txtFile.GetRowCount(); ++i)
        {
            string _Level;
            txtFile.GetUtf16StringWithoutEmpty(i, "Level", "", out _Level);
            int _Level_int32 = 0;
            txtFile.GetInt32(i, "Level", 0, out _Level_int32);
            // An empty Level in the first row means an empty table, which still counts as loaded.
            if (_Level == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            TaoHuaFightingGrade val = null;
            // A new record starts on the first row or when Level is non-empty and differs from the
            // previous key; other rows belong to the previous record and their columns are not
            // read. Levels 1, "", 1, 2 create records 1 and 2 from rows 0 and 3.
            if ((_Level != "" && iPrevKey != _Level_int32) || i == 0)
            {
                if (_GetTaoHuaFightingGrade(_Level_int32) != null)
                {
                    // A key repeated in non-adjacent rows fails the load; the logged row number is
                    // i+3.
                    CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), _Level_int32);
                    return false;
                }
                val = new TaoHuaFightingGrade();
                val.m_nLevel = _Level_int32;
                string _AddPoint;
                txtFile.GetUtf16StringWithoutEmpty(i, "AddPoint", "", out _AddPoint);
                // The cell is split on '|' into the record's list; a bad cell fails the whole
                // load.
                if (!StringUtility.ToArray(_AddPoint, '|', val.m_oAddPoint))
                {
                    CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::Load, Column name 'AddPoint' is error in Row {0}!", i + 3);
                    return false;
                }
                string _PiPeiRate;
                txtFile.GetUtf16StringWithoutEmpty(i, "PiPeiRate", "", out _PiPeiRate);
                if (!StringUtility.ToArray(_PiPeiRate, '|', val.m_oPiPeiRate))
                {
                    CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::Load, Column name 'PiPeiRate' is error in Row {0}!", i + 3);
                    return false;
                }
                m_oMapCfg[val.m_nLevel] = val;
            }
            else
            {
                _Level_int32 = iPrevKey;
            }
            // iPrevKey follows the record that the current row belongs to, so continuation rows
            // keep pointing at it.
            val = _GetTaoHuaFightingGrade(_Level_int32);
            iPrevKey = val.m_nLevel;
        }
        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// With bRealLoad false, only the settings are stored and loading waits for the first getter.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            return RealLoad();
        }
        return true;
    }
    /// <summary>
    /// Only a table loaded from text can be converted; the output is m_strRealFileName with
    /// ".bytes" appended.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            System.IO.FileStream oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFileStream.Write(os.Data(), 0, (int)os.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            TaoHuaFightingGradeTableAbstract TableAbstract = new TaoHuaFightingGradeTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            System.IO.FileStream oFileStream = null;
            // The data section is built first, so each offset is relative to the start of the
            // data, and each size covers the key plus the value.
            foreach (var oPair in m_oMapCfg)
            {
                var Value = new TableAbstractOffsetInfo();
                Value.m_dwOffset = os.Size();
                os.Marshal(oPair.Key);
                os.Marshal(oPair.Value);
                Value.m_dwSize = (os.Size() - Value.m_dwOffset);
                TableAbstract.m_oMapKey2OffsetInfo[oPair.Key] = Value;
            }
            {
                COctetsStream tmp = new COctetsStream();
                {
                    // Header layout: a uint with the length of the rest of the header, a uint with
                    // the data start, then key, offset and size for each entry; both uints are
                    // written as zero and patched below.
                    uint tmp2 = (uint)0;
                    tmp.Marshal(tmp2);
                    {
                        uint tmp3 = tmp.Size();
                        tmp.Marshal(tmp2);
                        foreach (var oPair in TableAbstract.m_oMapKey2OffsetInfo)
                        {
                            tmp.Marshal(oPair.Key);
                            tmp.Marshal(oPair.Value.m_dwOffset);
                            tmp.Marshal(oPair.Value.m_dwSize);
                        }
                        // The first uint gets the header length after its own 4 bytes, and the
                        // second gets the full header size, which is where the data begins. If
                        // each entry takes 12 bytes, two keys give a header of 4+4+24 = 32, a
                        // first field of 28 and data at 32.
                        tmp.Set((uint)tmp3 - 4, (uint)(tmp.Size() - tmp3));
                        tmp.Set((uint)tmp3, (uint)tmp.Size());
                        tmp.PushBack(os.Data(), (uint)os.Size());
                        oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        oFileStream.Write(tmp.Data(), 0, (int)tmp.Size());
                        oFileStream.Flush();
                        oFileStream.Close();
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// A cached record is returned at once; otherwise the record is loaded as the current mode
    /// allows, and an unknown key gives null.
    /// </summary>
    public TaoHuaFightingGrade GetTaoHuaFightingGrade(int key)
    {
        TaoHuaFightingGrade val = null;
        if (m_oMapCfg.TryGetValue(key, out val))
        {
            if (val != null)
            {
                return val;
            }
        }
        // Text or non-indexed binary: a miss triggers a single full load, then the map decides.
        if (!(HasTableAbstract) || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            // Indexed: a key missing from the index returns null without reading any record.
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo TableAbstractOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out TableAbstractOffsetInfo))
            {
                return null;
            }
            // The return value is not checked; the map lookup below decides the result.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        val = null;
        m_oMapCfg.TryGetValue(key, out val);
        return val;
    }
    private TaoHuaFightingGrade _GetTaoHuaFightingGrade(int key)
    {
        TaoHuaFightingGrade val = null;
        if (!m_oMapCfg.TryGetValue(key, out val))
        {
            return null;
        }
        return val;
    }
    /// <summary>
    /// Forces a full load; in indexed mode that reads every record, not only the index.
    /// </summary>
    public SortedDictionary<int, TaoHuaFightingGrade> GetAllTaoHuaFightingGrade()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }
    /// <summary>
    /// In indexed mode the count comes from the index, so no records are loaded; any load failure
    /// gives 0.
    /// </summary>
    public uint GetCount()
    {
        if (!(HasTableAbstract) || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }
            return (uint)m_oMapCfg.Count;
        }
        if (!_LoadTableAbstract())
        {
            return 0;
        }
        return (uint)(m_oTableAbstract.m_oMapKey2OffsetInfo.Count);
    }
    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }
    public string GetFileName()
    {
        return m_strFileName;
    }
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }
    /// <summary>
    /// Reads the bytes of one record at the data start plus its offset from the open stream, then
    /// unmarshals the key and value stored there.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, int oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo Value = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out Value))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(Value.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + Value.m_dwOffset), os.Data(), 0, (int)(Value.m_dwSize)) != Value.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            TaoHuaFightingGrade valOne = new TaoHuaFightingGrade();
            // The key stored in the record overwrites oKey, and that stored key is the one added
            // to the map.
            os.UnMarshal(ref oKey);
            os.UnMarshal(valOne);
            m_oMapCfg.Add(oKey, valOne);
        }
        catch (System.Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Fails for text mode, when HasTableAbstract is off, or for an empty path; after one success
    /// the cached index is reused.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
        if (!(HasTableAbstract))
        {
            return false;
        }
        if (m_bIsTabFile)
        {
            return false;
        }
        if (strFilePath == "")
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint uiCurFileOffset = 0;
            TaoHuaFightingGradeTableAbstract TableAbstract = new TaoHuaFightingGradeTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes hold the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)uiCurFileOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint uiOffsetSizeLen = 0;
            os.UnMarshal(ref uiOffsetSizeLen);
            os.Clear();
            os.Resize(uiOffsetSizeLen);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(uiCurFileOffset) + 4, os.Data(), 0, (int)uiOffsetSizeLen) != uiOffsetSizeLen)
            {
                CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The data start comes first, followed by key, offset and size triples until the
            // buffer ends.
            os.UnMarshal(ref TableAbstract.m_dwBeginDataOffset);
            while (!(os.eos()))
            {
                int Key = 0;
                TableAbstractOffsetInfo Value = new TableAbstractOffsetInfo();
                os.UnMarshal(ref Key);
                os.UnMarshal(ref Value.m_dwOffset);
                os.UnMarshal(ref Value.m_dwSize);
                // A duplicate key makes Add throw, which is logged below and fails the read.
                TableAbstract.m_oMapKey2OffsetInfo.Add(Key, Value);
            }
            m_oTableAbstract = TableAbstract;
        }
        catch (System.Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Closes the stream held open for per-key reads; records already loaded stay in the map.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    public TaoHuaFightingGradeTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    /// <summary>
    /// Index held in memory: where the data begins and, for each key, the offset and size of its
    /// record.
    /// </summary>
    public class TaoHuaFightingGradeTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<int, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<int, TableAbstractOffsetInfo>();
    }
}
