/*
 * Loads season configuration records keyed by an unsigned season ID, either from a tab-separated
 * text table or from a binary file, and can write a loaded text table back out as a binary file.
 * Load records the inputs and can load at once; otherwise GetTianTiSeason, GetAllTianTiSeason and
 * GetCount load on first use. When the static HasTableAbstract flag is set and the source is
 * binary, the file begins with a directory of key, offset and size entries, so one record can be
 * read by key instead of the whole table. Each load first tries the configured name, then a
 * variant with the table manager's suffix. All binary steps clear and reuse the table manager's
 * shared os stream before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class TianTiSeasonTable
{
    private CTableMgr                   m_oTableMgr;
    private string                      m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed variant; CreateOctetsFile
    /// appends ".bytes" to it to name the output.
    /// </summary>
    private string                      m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; _RealLoad returns true at once when it is set.
    /// </summary>
    private bool                        m_bRealLoad;
    /// <summary>
    /// True selects the tab text parser; false selects the binary formats.
    /// </summary>
    private bool                        m_bIsTabFile;
    /// <summary>
    /// Sorted, so CreateOctetsFile writes records and directory entries in ascending key order.
    /// </summary>
    private SortedDictionary<uint, TianTiSeason> m_oMapCfg = new SortedDictionary<uint, TianTiSeason>();
    private IFileReader                 m_pFileReader = null;
    /// <summary>
    /// Opened while reading the directory and kept open so _ReadLoadByKey can read single records
    /// from it later.
    /// </summary>
    private FileStream                  m_oFileStream = null;
    /// <summary>
    /// Static, so one setting covers every instance: it selects the directory format both when
    /// reading binary files and when writing them.
    /// </summary>
    public static bool                  HasTableAbstract = false;

    /// <summary>
    /// Loads the directory from the configured name, falling back to the suffixed name, and records
    /// which name worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string oFileName2 = "";
        // For "season.txt" with suffix "en" the fallback is "season_en.txt"; for
        // "season.txt.bytes" the second-last dot is used, giving "season_en.txt.bytes"; a name
        // with no dot just gets "_en" appended.
        var nLastPoint = m_strFileName.LastIndexOf('.');
        if (nLastPoint >= 0)
        {
            if (m_strFileName.Substring(nLastPoint + 1) == "bytes")
            {
                var nFristPoint = m_strFileName.Substring(0, nLastPoint).LastIndexOf('.');
                if (nFristPoint >= 0)
                {
                    nLastPoint = nFristPoint;
                }
            }
            oFileName2 = m_strFileName.Substring(0, nLastPoint) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastPoint);
        }
        else
        {
            oFileName2 = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(oFileName2))
        {
            m_strRealFileName = oFileName2;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads the whole table, trying the configured name and then the suffixed name built the same
    /// way as in _LoadTableAbstract.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string oFileName2 = "";
        var nLastPoint = m_strFileName.LastIndexOf('.');
        if (nLastPoint >= 0)
        {
            if (m_strFileName.Substring(nLastPoint + 1) == "bytes")
            {
                var nFristPoint = m_strFileName.Substring(0, nLastPoint).LastIndexOf('.');
                if (nFristPoint >= 0)
                {
                    nLastPoint = nFristPoint;
                }
            }
            oFileName2 = m_strFileName.Substring(0, nLastPoint) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastPoint);
        }
        else
        {
            oFileName2 = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(oFileName2))
        {
            m_strRealFileName = oFileName2;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes nothing until a directory has been loaded; Total counts directory entries and Loaded
    /// counts records cached so far.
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

    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }

        // An empty name fails without calling the reader, letting the caller move on to the
        // fallback name.
        if (strFileName == "")
        {
            return false;
        }

        if (!m_bIsTabFile)  // 二进制文件
        {
            // Without a directory the whole file is one marshaled map, the layout written by the
            // first branch of CreateOctetsFile.
            if (!HasTableAbstract)
            {
                var os              = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }

                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Loads the directory if needed, which also opens m_oFileStream and sets
                    // m_dwBeginDataOffset.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    var os = m_oTableMgr.os;
                    os.Clear();

                    // The data section runs from m_dwBeginDataOffset to the end of the file; a
                    // 1000-byte file whose data begins at 120 gives 880 bytes.
                    var nSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

                    os.Clear();
                    os.Resize(nSize);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nSize) != nSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("TianTiSeasonTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    
                    // The data section is a run of key and record pairs, read until the buffer is
                    // used up.
                    while (!os.eos())
                    {
                        uint key = 0;
                        var config = new TianTiSeason();
                        os.UnMarshal(ref key);
                        os.UnMarshal(config);

                        // Keys already read one at a time by _ReadLoadByKey keep their cached
                        // record rather than raising a duplicate error.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key , config);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Once every record from the data section is cached, GetTianTiSeason finds keys in
            // m_oMapCfg and returns before reading the stream again.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
        }
        else
        {
            var strStreamContent = m_pFileReader.ReadFile(strFileName);
            // Empty content counts as failure, so RealLoad goes on to try the suffixed name.
            if (strStreamContent == null || strStreamContent == System.String.Empty)
            {
                return false;
            }

            var csv = new TxtTabFile(false);

            if (!csv.LoadContent(strStreamContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            uint dwCurKey = 0;

            // A row with a new SeasonID starts a season; a row with an empty SeasonID continues
            // the previous season and only adds reward map entries.
            for (var row = 0; row < csv.GetRowCount(); row++)
            {
                string strValue;
                csv.GetUtf16StringWithoutEmpty(row, "SeasonID", "", out strValue);
                uint dwSeasonID = 0;
                csv.GetUInt32(row, "SeasonID", 0, out dwSeasonID);
                // A blank SeasonID in the first row means an empty table: it is marked loaded with
                // no records.
                if (strValue == "" && row == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                TianTiSeason pRow = null;
                // Because && binds tighter than ||, the first row always starts a season, and
                // later rows start one only when SeasonID is non-empty and differs from the
                // previous row's. IDs 1, blank, 2 give season 1 with two rows of rewards, then
                // season 2.
                if (strValue != "" && dwCurKey != dwSeasonID || row == 0)
                {
                    // A season ID that reappears after another season fails the whole load.
                    if (_GetTianTiSeason(dwSeasonID) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, dwSeasonID);
                        return false;
                    }
                    
                    pRow = new TianTiSeason();
                    pRow.m_dwSeasonID = dwSeasonID;
                    csv.GetUtf16String(row, "SeasonName", "", out pRow.m_strSeasonName);
                    csv.GetUInt32(row, "StartMonth", 0, out pRow.m_dwStartMonth);
                    csv.GetUInt32(row, "StartDay", 0, out pRow.m_dwStartDay);
                    csv.GetUInt32(row, "EndMonth", 0, out pRow.m_dwEndMonth);
                    csv.GetUInt32(row, "EndDay", 0, out pRow.m_dwEndDay);
                    m_oMapCfg[pRow.m_dwSeasonID] = pRow;
                }
                else
                {
                    // Continuation rows reuse the current season's key, so the lookup below finds
                    // the record started earlier.
                    dwSeasonID = dwCurKey;
                }

                pRow = _GetTianTiSeason(dwSeasonID);

                bool bIsSetValue = false;

                uint dwMapLocalServerSeasonRewardDropIDKey = 0;
                // Each row adds at most one pair to each reward map; a blank first column adds
                // nothing, and a repeated first value overwrites the earlier pair.
                csv.GetUtf16StringWithoutEmpty(row, "MapLocalServerSeasonRewardDropID.first", "", out strValue);
                bIsSetValue = (strValue != "");
                if (bIsSetValue)
                {
                    csv.GetUInt32(row, "MapLocalServerSeasonRewardDropID.first", 0, out dwMapLocalServerSeasonRewardDropIDKey);

                    uint dwMapLocalServerSeasonRewardDropIDValue = 0;
                    csv.GetUInt32(row, "MapLocalServerSeasonRewardDropID.second", 0, out dwMapLocalServerSeasonRewardDropIDValue);

                    pRow.m_oMapLocalServerSeasonRewardDropID[dwMapLocalServerSeasonRewardDropIDKey] = dwMapLocalServerSeasonRewardDropIDValue;
                }

                uint dwMapAllServerSeasonRewardDropIDKey = 0;
                csv.GetUtf16StringWithoutEmpty(row, "MapAllServerSeasonRewardDropID.first", "", out strValue);
                bIsSetValue = (strValue != "");
                if (bIsSetValue)
                {
                    csv.GetUInt32(row, "MapAllServerSeasonRewardDropID.first", 0, out dwMapAllServerSeasonRewardDropIDKey);

                    uint dwMapAllServerSeasonRewardDropIDValue = 0;
                    csv.GetUInt32(row, "MapAllServerSeasonRewardDropID.second", 0, out dwMapAllServerSeasonRewardDropIDValue);

                    pRow.m_oMapAllServerSeasonRewardDropID[dwMapAllServerSeasonRewardDropIDKey] = dwMapAllServerSeasonRewardDropIDValue;
                }

                // Remembers this season so the next row can tell a continuation from a new season.
                dwCurKey = pRow.m_dwSeasonID;
            }

            m_bRealLoad = true;
        }

        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read and true is returned; reading waits for the first
    /// lookup. Text format is the default.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return bRealLoad ? RealLoad() : true;
    }

    /// <summary>
    /// Only a loaded text table can be converted; the output goes to the real file name plus
    /// ".bytes", for example "season.txt.bytes", a name the ".bytes" handling in the fallback logic
    /// expects.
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

        if (!HasTableAbstract)  // 不需要目录的需要映射到一个二进制文件
        {
            var os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            var file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file.Write(os.Data(), 0, (int)os.Size());
            file.Flush();
            file.Close();
        }
        else
        {
            var tableAbstract = new TianTiSeasonTableAbstract();
            var os = m_oTableMgr.os;
            os.Clear();
            FileStream file = null;

            // Each record is marshaled as key then value; its offset is relative to the data
            // section start, so records of 40 and 24 bytes get offsets 0 and 40.
            foreach (var pair in m_oMapCfg)
            {
                var info = new TableAbstractOffsetInfo();
                info.m_dwOffset = os.Size();
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                info.m_dwSize = os.Size() - info.m_dwOffset;
                tableAbstract.m_oMapKey2OffsetInfo[pair.Key] = info;
            }

            // Output layout: header length field, data start field, directory triples of key,
            // offset and size, then the data bytes.
            var os1 = new COctetsStream();
            {
                uint dwValue = 0;
                // Placeholder for the header length, filled in once the directory size is known.
                os1.Marshal(dwValue);

                //写入目录
                var nBeginDataOffset = os1.Size();
                // Placeholder for the data start position, also filled in below.
                os1.Marshal(dwValue);
                foreach (var pair in tableAbstract.m_oMapKey2OffsetInfo)
                {
                    os1.Marshal(pair.Key);
                    os1.Marshal(pair.Value.m_dwOffset);
                    os1.Marshal(pair.Value.m_dwSize);
                }
                // With 4-byte fields, a header ending at byte 32 stores 28 here, the length
                // _RealLoadTableAbstract reads next, and 32 as the data start, which becomes
                // m_dwBeginDataOffset.
                os1.Set(nBeginDataOffset - 4, os1.Size() - nBeginDataOffset);
                os1.Set(nBeginDataOffset, os1.Size());

                // 写入数据
                os1.PushBack(os.Data(), os.Size());

                //写入文件
                file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                file.Write(os1.Data(), 0, (int)os1.Size());
                file.Flush();
                file.Close();
            }
        }

        return true;
    }

    /// <summary>
    /// Checks the cache first; in directory mode it loads the directory and then the one record,
    /// otherwise it loads the whole table. Returns null when the key is absent or loading fails.
    /// </summary>
    public TianTiSeason GetTianTiSeason(uint key)
    {
        TianTiSeason pRow = null;
        if(m_oMapCfg.TryGetValue(key, out pRow))
        {
            // A cached null counts as a miss and falls through to loading.
            if (pRow != null)
            {
                return pRow;
            }
        }

        if (HasTableAbstract && !m_bIsTabFile)  // 有目录
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }

            // A key missing from the directory returns null without reading the file.
            TableAbstractOffsetInfo value = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out value))
            {
                return null;
            }

            // The return value is not checked; the final cache lookup decides the result.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        else
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }

        pRow = null;
        m_oMapCfg.TryGetValue(key, out pRow);
        return pRow;
    }

    /// <summary>
    /// Cache-only lookup that never triggers loading, so it can be used while the text table is
    /// being parsed.
    /// </summary>
    private TianTiSeason _GetTianTiSeason(uint key)
    {
        TianTiSeason pRow = null;
        if (!m_oMapCfg.TryGetValue(key, out pRow))
        {
            return null;
        }

        return pRow;
    }

    /// <summary>
    /// Returns the live map, so changes by callers affect the table; in directory mode this forces
    /// a full load.
    /// </summary>
    public SortedDictionary<uint, TianTiSeason> GetAllTianTiSeason()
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
    /// In directory mode the count comes from the directory, so no records need to be read.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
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

        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    /// m_dwBeginDataOffset is an absolute file position; entry offsets are relative to it.
    /// </summary>
    public class TianTiSeasonTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Reads one record's bytes at m_dwBeginDataOffset plus its offset; with data starting at 32,
    /// offset 40 and size 20, it reads bytes 72 to 91, then unmarshals the stored key and record.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // Already cached, which also keeps the Add below from throwing on an existing key.
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo value = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out value))
        {
            return false;
        }

        try
        {
            var os = m_oTableMgr.os;
            os.Clear();
            os.Resize(value.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + value.m_dwOffset), os.Data(), 0, (int)value.m_dwSize) != value.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            
            var config = new TianTiSeason();
            os.UnMarshal(ref oKey);
            os.UnMarshal(config);
            m_oMapCfg.Add(oKey, config);
        }
        catch (Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    // 加载二进制文件的目录
    // 成功返回true，失败返回false
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The directory is loaded once per instance; later calls return true whatever path they
        // pass.
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // Directories exist only for binary files when the static flag is set.
        if (!HasTableAbstract)
        {
            return false;
        }

        if (m_bIsTabFile)  // 文本文件
        {
            return false;
        }

        if (strFilePath == "")
        {
            return false;
        }

        try
        {
            var os = m_oTableMgr.os;
            os.Clear();

            // The stream stays open in m_oFileStream for later per-key reads until UnInit closes
            // it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            var nBeginTableAbstractOffset = (uint)(0);
            var tableAbstract = new TianTiSeasonTableAbstract();

            os.Clear();
            os.Resize(4);
            // The first 4 bytes hold the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)nBeginTableAbstractOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint nBeginDataOffsetSize = 0;
            os.UnMarshal(ref nBeginDataOffsetSize);

            os.Clear();
            os.Resize(nBeginDataOffsetSize);

            // Reads the rest of the header, which starts right after the length field.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)nBeginTableAbstractOffset + 4, os.Data(), 0, (int)nBeginDataOffsetSize) != nBeginDataOffsetSize)
            {
                CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The header holds the data start position, then key, offset and size triples up to
            // its end.
            os.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint key = 0;
                var offset = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref offset.m_dwOffset);
                os.UnMarshal(ref offset.m_dwSize);
                // A repeated key makes Add throw, which the catch turns into a failed load.
                tableAbstract.m_oMapKey2OffsetInfo.Add(key, offset);
            }

            // Assigned only after the whole header is parsed, so a failed parse leaves no partial
            // directory behind.
            m_oTableAbstract = tableAbstract;
        }
        catch (Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

   /// <summary>
   /// Closes the directory stream through the reader; the field is cleared, so repeat calls do
   /// nothing.
   /// </summary>
   public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// Null until a directory has been loaded.
    /// </summary>
    public TianTiSeasonTableAbstract TableAbstract
    {
        get {return m_oTableAbstract;}
    }
    private TianTiSeasonTableAbstract m_oTableAbstract;
}
