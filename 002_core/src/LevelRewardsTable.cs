/*
 * Loads level reward records keyed by a 16-bit level, either from a tab-separated text file or
 * from a binary octets file, and can write the loaded table back out in binary form. Load stores
 * the settings and can load everything at once; otherwise the getters load lazily on first use.
 * When the static HasTableAbstract flag is set, the binary file starts with an index of key,
 * offset and size, so single records can be read on demand through a file stream kept open between
 * calls. The table manager's COctetsStream is cleared and reused as a scratch buffer by the load
 * and write methods.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using OBBENOR;

public class LevelRewardsTable
{
    /// <summary>
    /// Supplies the shared octets stream and the file-name suffix, so Load must set it before any
    /// loading method runs.
    /// </summary>
    private CTableMgr m_oTableMgr = null;
    /// <summary>
    /// Being sorted, the map makes CreateOctetsFile write records and index entries in ascending
    /// key order.
    /// </summary>
    private SortedDictionary<UInt16, LevelRewardsCfg> m_oMapCfg = new SortedDictionary<UInt16, LevelRewardsCfg>();
    private string m_strFileName = null;
    /// <summary>
    /// Holds whichever name actually loaded, the plain or the suffixed one, and is the base name
    /// for the ".bytes" output.
    /// </summary>
    private string m_strRealFileName = null;
    /// <summary>
    /// Once true, _RealLoad returns at once, so the table is never parsed twice.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    private IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened while reading the index and left open so _ReadLoadByKey can read records from it
    /// later; _RealLoad or UnInit closes it.
    /// </summary>
    private FileStream m_oFileStream = null;
    private LevelRewardsTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so it selects the indexed binary layout for every instance at once.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Tries the configured name first, then a name with the manager's suffix inserted, and records
    /// the one that worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strTableFileName = "";
        // With suffix "sfx", "Foo.txt" becomes "Foo_sfx.txt", "Foo.txt.bytes" becomes
        // "Foo_sfx.txt.bytes", and "Foo" becomes "Foo_sfx".
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                // For a ".bytes" name, the suffix goes before the previous extension, so the
                // ".txt.bytes" pair stays together.
                int nIndexPre = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndexPre >= 0)
                    nIndex = nIndexPre;
            }
            strTableFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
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
    /// Uses the same plain-then-suffixed name fallback as _LoadTableAbstract, but loads every
    /// record.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strTableFileName = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndexPre = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndexPre >= 0)
                    nIndex = nIndexPre;
            }
            strTableFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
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
    /// Writes nothing until the index is loaded; with the index it reports the indexed key count
    /// against the records read so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

    /// <summary>
    /// Takes one of three paths: whole-map binary, indexed binary read in full, or tab text.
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
                // Without an index, the whole file is a single marshalled map and is unmarshalled
                // in one call.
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
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Reads the index first to learn where the data block starts, then reads every
                    // key and record pair after it.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // For example, a 1000-byte file whose data begins at 120 gives 880 bytes to
                    // read.
                    UInt32 dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataSize) != dwDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("LevelRewardsTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        UInt16 nKey = 0;
                        LevelRewardsCfg oCfg = new LevelRewardsCfg();
                        os.UnMarshal(ref nKey);
                        os.UnMarshal(oCfg);
                        // Records already read by key, or a repeated key, keep their first value,
                        // and later copies are skipped.
                        if (!m_oMapCfg.ContainsKey(nKey))
                        {
                            m_oMapCfg.Add(nKey, oCfg);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
        }
        else
        {
            // A missing or empty file counts as failure before any parsing.
            string strFileContent = m_pFileReader.ReadFile(strFileName);
            if (strFileContent == null || strFileContent == System.String.Empty)
            {
                return false;
            }
            TxtTabFile oTabFile = new TxtTabFile(false);
            if (!oTabFile.LoadContent(strFileContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            UInt16 wPreKey = 0;
            for (int r = 0; r < oTabFile.GetRowCount(); r++)
            {
                string strKey;
                // The text form shows whether the Level cell is filled; the numeric form gives the
                // key.
                oTabFile.GetUtf16StringWithoutEmpty(r, "Level", "", out strKey);
                UInt16 wKey = 0;
                oTabFile.GetUInt16(r, "Level", 0, out wKey);
    
                // An empty Level in the first row means an empty table, which still counts as
                // loaded.
                if (strKey == "" && r==0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                LevelRewardsCfg oCfg = null;

                // A row starts a new record when its Level is filled and differs from the previous
                // key. An empty Level, or the same key as the row above, is a continuation row
                // that adds nothing. For rows 1, empty, 2, records 1 and 2 are made. For rows 1,
                // 2, 1, the third row fails as a duplicate.
                if ((strKey != "" && wPreKey != wKey) || r==0)
                {
                    if (_GetLevelRewardsCfg(wKey) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::Load, Error in line {0}, Key '{1}' already exists!", r + 3, wKey);
                        return false;
                    }
                    oCfg = new LevelRewardsCfg();
                    oCfg.m_wLevel = (ushort)wKey;
                    oTabFile.GetUInt32(r, "DropID", 0, out oCfg.m_dwDropID);
                    oTabFile.GetUInt32(r, "Price", 0, out oCfg.m_dwPrice);
                    // Only this branch stores a record, and it takes DropID and Price from the row
                    // that opens the key.
                    m_oMapCfg[oCfg.m_wLevel] = oCfg;
                }
                else
                {
                    wKey = wPreKey;
                }

                // For a continuation row this finds the previous row's record, so wPreKey stays on
                // that key.
                oCfg = _GetLevelRewardsCfg(wKey);
                wPreKey = (UInt16)oCfg.m_wLevel;
            }
            m_bRealLoad = true;
        }
        return true;
    }
    
    /// <summary>
    /// Only stores its inputs unless bRealLoad is set; a tab text source is the default.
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
    /// Writes the loaded tab table as "&lt;real file name&gt;.bytes" and refuses tables that were
    /// not loaded from text.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
        // Without an index, the output is just the marshalled map that _RealLoad's first binary
        // path reads back.
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            stream.Write(os.Data(), 0, (int)os.Size());
            stream.Flush();
            stream.Close();
        }
        else
        {
            LevelRewardsTableAbstract table_abstract = new LevelRewardsTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream stream = null;
            // Records are marshalled one after another, and each key notes its start offset and
            // byte length within this data block.
            foreach (var kvp in m_oMapCfg)
            {
                TableAbstractOffsetInfo tmp = new TableAbstractOffsetInfo();
                tmp.m_dwOffset = os.Size();
                os.Marshal(kvp.Key);
                os.Marshal(kvp.Value);
                tmp.m_dwSize = os.Size() - tmp.m_dwOffset;
                table_abstract.m_oMapKey2OffsetInfo[kvp.Key] = tmp;
            }

            {
                // The layout is a header-body size, then the data start offset, then one key,
                // offset and size entry per record, followed by the data block.
                COctetsStream of = new COctetsStream();
                {
                    // Two zero placeholders are written and patched below; dwBeginDataOffset is
                    // the position of the second one.
                    UInt32 dwBeginOffset = 0u;
                    of.Marshal(dwBeginOffset);
                    UInt32 dwBeginDataOffset = of.Size();
                    of.Marshal(dwBeginOffset);
                    foreach (var kvp in table_abstract.m_oMapKey2OffsetInfo)
                    {
                        of.Marshal(kvp.Key);
                        of.Marshal(kvp.Value.m_dwOffset);
                        of.Marshal(kvp.Value.m_dwSize);
                    }
                    // The first field gets the header length after itself. If the entries took 30
                    // bytes, it holds 34 and the second field holds 38, where the data begins.
                    of.Set(dwBeginDataOffset - 4u, of.Size() - dwBeginDataOffset);
                    of.Set(dwBeginDataOffset, of.Size());
                    of.PushBack(os.Data(), os.Size());
                    stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    stream.Write(of.Data(), 0, (int)of.Size());
                    stream.Flush();
                    stream.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record first. With the indexed binary layout it reads only the requested
    /// record; otherwise it loads the whole table. It returns null for a failed load or a missing
    /// key.
    /// </summary>
    public LevelRewardsCfg GetLevelRewardsCfg(UInt16 key)
    {
        LevelRewardsCfg oCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCfg) && oCfg != null)
        {
            return oCfg;
        }
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo oInfo = null;
            // A key missing from the index returns null without reading the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
            {
                return null;
            }
            // Its result is ignored, because the map lookup below decides what is returned.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    /// <summary>
    /// Looks up a record without starting any load, which is why tab parsing uses it.
    /// </summary>
    private LevelRewardsCfg _GetLevelRewardsCfg(UInt16 key)
    {
        LevelRewardsCfg oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
        {
            return null;
        }
        return oCfg;
    }

    /// <summary>
    /// Returns the live map, loading all records first if needed, so changes made by the caller
    /// affect the table.
    /// </summary>
    public SortedDictionary<UInt16, LevelRewardsCfg> GetAllLevelRewardsCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// With the indexed layout it counts index entries, so no records are read.
    /// </summary>
    public UInt32 GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            return (UInt32)m_oMapCfg.Count;
        }
        if (!_LoadTableAbstract())
        {
            return 0;
        }
        return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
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
    /// Reads one record at the data start plus its offset, using the stream left open by
    /// _RealLoadTableAbstract. The stored bytes begin with the key, so the key is read again before
    /// the record.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo oInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)(oInfo.m_dwSize)) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            LevelRewardsCfg oCfg = new LevelRewardsCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(oCfg);
            m_oMapCfg.Add(oKey, oCfg);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the index once; later calls return true whatever path they are given.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
        if (!HasTableAbstract)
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
            UInt32 offset = 0;
            LevelRewardsTableAbstract table_abstract = new LevelRewardsTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the header, which is then read in
            // one piece.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            UInt32 dwSize = 0;
            os.UnMarshal(ref dwSize);
            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset + 4, os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref table_abstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                UInt16 key = 0;
                TableAbstractOffsetInfo tmp = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref tmp.m_dwOffset);
                os.UnMarshal(ref tmp.m_dwSize);
                // Add throws on a repeated key, and the catch below turns that into a failed load.
                table_abstract.m_oMapKey2OffsetInfo.Add(key, tmp);
            }
            m_oTableAbstract = table_abstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Closes the stream kept for by-key reads through the same reader that opened it.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    public LevelRewardsTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    /// <summary>
    /// m_dwBeginDataOffset is an absolute file position, and each entry's offset is relative to it.
    /// </summary>
    public class LevelRewardsTableAbstract
    {
        public UInt32 m_dwBeginDataOffset;
        public SortedDictionary<UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt16, TableAbstractOffsetInfo>();
    }
}
