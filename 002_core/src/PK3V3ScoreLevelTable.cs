/*
 * Loads score-level configuration records, keyed by minimum score, into a sorted map from either a
 * tab-separated text file or a binary octets file, and can write the loaded map back out as a
 * binary ".bytes" file. Load stores the manager, reader, file name and mode, and RealLoad runs
 * either then or lazily from the getters. For binary files, when the static HasTableAbstract flag
 * is set, the file starts with a summary of key to offset and size, so single records can be read
 * on demand through a file stream kept open. Decoding and encoding reuse the manager's
 * COctetsStream buffer, which each step clears before use.
 */
#pragma warning disable 1591
using System.IO;
using OBBENOR;
using System.Text;
using System;
using System.Collections.Generic;

public class PK3V3ScoreLevelTable
{
    /// <summary>
    /// Records keyed by MinScore; being sorted, iteration runs in ascending key order, which fixes
    /// the record order CreateOctetsFile writes. In summary mode it holds only the records fetched
    /// so far until a full load.
    /// </summary>
    private SortedDictionary<uint, PK3V3ScoreLevelCfg>
        m_oMapCfg = new SortedDictionary<uint, PK3V3ScoreLevelCfg>();

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; from then on _RealLoad returns true at once whatever name it
    /// is given. Per-key reads never set it.
    /// </summary>
    private bool m_bRealLoad = false;
    /// <summary>
    /// Chooses text parsing over binary decoding, and also disables every summary path.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;

    //文件流副本,用于在显式读取时保证 IFileReader.ReadFile(fileStream,offset,byte[] ...)
    private FileStream m_oFileStream;
    /// <summary>
    /// Stays null until a summary header has been read; once set, _RealLoadTableAbstract returns
    /// true without reading again.
    /// </summary>
    private PK3V3ScoreLevelTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so shared by every instance; it selects the summary layout both when reading binary
    /// files and when CreateOctetsFile writes them, so it must match how the file was produced.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// 加载摘要数据
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if(_RealLoadTableAbstract(this.m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }

        string fileNameEx = "";
        // Fallback name inserts the manager's suffix before the extension, treating ".x.bytes" as
        // one extension: with suffix "en", "Level.tab.bytes" becomes "Level_en.tab.bytes",
        // "Level.bytes" becomes "Level_en.bytes", and "Level" becomes "Level_en".
        int findIdx = this.m_strFileName.LastIndexOf('.');
        if(findIdx >= 0)
        {
            if(this.m_strFileName.Substring(findIdx + 1) == "bytes")
            {
                int subFindIdx = this.m_strFileName.Substring(0, findIdx).LastIndexOf('.');
                if(subFindIdx >= 0)
                    findIdx = subFindIdx;
            }
            fileNameEx = this.m_strFileName.Substring(0, findIdx) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(findIdx);
        }
        else
            fileNameEx = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;

        if(_RealLoadTableAbstract(fileNameEx))
        {
            this.m_strRealFileName = fileNameEx;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tries the plain name, then the suffixed name built as in _LoadTableAbstract; the name that
    /// works is kept in m_strRealFileName, which CreateOctetsFile uses for its output path.
    /// </summary>
    public bool RealLoad()
    {
        //! 文件主名不要换语言版本

        if(_RealLoad(this.m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }

        string fileNameEx = "";
        int findIdx = this.m_strFileName.LastIndexOf('.');
        if(findIdx >= 0)
        {
            if(this.m_strFileName.Substring(findIdx + 1) == "bytes")
            {
                int subFindIdx = this.m_strFileName.Substring(0, findIdx).LastIndexOf('.');
                if(subFindIdx >= 0)
                    findIdx = subFindIdx;
            }
            fileNameEx = this.m_strFileName.Substring(0, findIdx) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(findIdx);
        }
        else
            fileNameEx = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;

        if(_RealLoad(fileNameEx))
        {
            this.m_strRealFileName = fileNameEx;
            return true;
        }

        return false;
    }

    public void ProfileLoaded(StringBuilder sb)
    {
        // Appends nothing unless a summary has been read; Total counts keys in the summary and
        // Loaded counts records already in memory.
        if(this.m_oTableAbstract == null)
        {
            return;
        }

        if(HasTableAbstract)
        {
            sb.Append("FileName=" + this.m_strFileName + " Total=" + this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + this.m_strFileName + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        }
    }

    public bool _RealLoad(string strFileName)
    {
        if(this.m_bRealLoad)
        {
            return true;
        }

        if(strFileName == "")
        {
            return false;
        }

        if(!m_bIsTabFile)
        {
            //不使用摘要
            if(!HasTableAbstract)
            {
                // Without a summary, the whole binary file is one marshalled map, decoded straight
                // into m_oMapCfg.
                COctetsStream os = this.m_oTableMgr.os;
                os.Clear();

                if(!this.m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }

                try
                {
                    os.UnMarshal(this.m_oMapCfg);
                }
                catch(Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("PK3V3ScoreLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Reading the summary also opens m_oFileStream; everything from
                    // m_dwBeginDataOffset to the end of the file is then read in one go and
                    // decoded as key/record pairs until the buffer is exhausted.
                    if(!_RealLoadTableAbstract(strFileName))
                        return false;

                    COctetsStream os = this.m_oTableMgr.os;
                    os.Clear();
                    // For example, a 1000-byte file whose data begins at 120 gives 880 bytes of
                    // records.
                    uint contentSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(contentSize);
                    if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)contentSize) != contentSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("PK3V3ScoreLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    while(!os.eos())
                    {
                        uint Key = 0;
                        var Value = new PK3V3ScoreLevelCfg();
                        os.UnMarshal(ref Key);
                        os.UnMarshal(Value);
                        // Records already fetched by per-key reads are kept, and a repeated key
                        // later in the data is ignored.
                        if(!this.m_oMapCfg.ContainsKey(Key))
                        {
                            this.m_oMapCfg.Add(Key, Value);
                        }
                    }
                }
                catch(Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("PK3V3ScoreLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // All records are now in memory, so the stream used for per-key reads is closed here.
            if(this.m_oFileStream != null)
            {
                this.m_oFileStream.Close();
            }
            this.m_bRealLoad = true;
            return true;
        }

        string strFileContent = this.m_pFileReader.ReadFile(strFileName);
        // A missing or empty text file counts as failure, not as an empty table.
        if((null == strFileContent) || strFileContent.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile kTxtTabFile = new TxtTabFile(false);
        if(false == kTxtTabFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
    
        UInt32 curKey = 0;
        for(int iRow = 0; iRow < kTxtTabFile.GetRowCount(); ++iRow )
        {
            string strKey_MinScore;
            kTxtTabFile.GetUtf16StringWithoutEmpty(iRow, "MinScore", "", out strKey_MinScore);
            uint Key_MinScore = 0;
            kTxtTabFile.GetUInt32(iRow, "MinScore", 0, out Key_MinScore);
            // A blank MinScore in the first row means the table has no records; this is reported
            // as a successful load.
            if(strKey_MinScore == "" && iRow == 0)
            {
                this.m_bRealLoad = true;
                return true;
            }

            PK3V3ScoreLevelCfg kCfg = null;
            // A row starts a new record only when its MinScore cell is non-empty and differs from
            // the previous record's key, or on the first row; other rows continue the previous
            // record and their columns are not read. Keys 0, 0, 100 give two records.
            if((strKey_MinScore != "" && curKey != Key_MinScore) || iRow == 0)
            {
                // A key that reappears after a different key fails the whole load: keys 0, 100, 0
                // fail on the third row, since adjacent repeats are continuations and not
                // duplicates.
                if(_GetPK3V3ScoreLevelCfg(Key_MinScore) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("PK3V3ScoreLevelTable::Load, Error in line {0}, Key '{1}' already exists!", iRow + 3, Key_MinScore);
                    return false;
                }

                kCfg = new PK3V3ScoreLevelCfg();
                kCfg.m_dwMinScore = Key_MinScore;
                kTxtTabFile.GetUInt32(iRow, "LevelName", 0, out kCfg.m_dwLevelName);
                kTxtTabFile.GetUInt32(iRow, "LevelType", 0, out kCfg.m_dwLevelType);
                kTxtTabFile.GetUtf16String(iRow, "LevelDesc", "", out kCfg.m_strLevelDesc);
                kTxtTabFile.GetUInt32(iRow, "IconID", 0, out kCfg.m_dwIconID);
                kTxtTabFile.GetUInt32(iRow, "LevelUpRewardDropID", 0, out kCfg.m_dwLevelUpRewardDropID);
                kTxtTabFile.GetUInt32(iRow, "WinRewardDropID", 0, out kCfg.m_dwWinRewardDropID);
                kTxtTabFile.GetUInt32(iRow, "FailRewardDropID", 0, out kCfg.m_dwFailRewardDropID);
                kTxtTabFile.GetInt32(iRow, "DamageResist", 0, out kCfg.m_nDamageResist);
                kTxtTabFile.GetInt32(iRow, "DamageStrike", 0, out kCfg.m_nDamageStrike);

                this.m_oMapCfg[kCfg.m_dwMinScore] = kCfg;
            }
            else
            {
                Key_MinScore = curKey;
            }

            // curKey follows the key of the record this row belongs to, so the next row can tell a
            // continuation from a new record.
            kCfg = _GetPK3V3ScoreLevelCfg(Key_MinScore);
            curKey = kCfg.m_dwMinScore;
        }
        this.m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read here; the first getter triggers the load. Text mode is
    /// the default.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        this.m_oTableMgr = oTableMgr;
        this.m_strFileName = strFileName;
        this.m_pFileReader = pFileReader;
        this.m_bIsTabFile = bIsTabFile;

        if(bRealLoad && !RealLoad())
	        	return false;
        return true;
    }

    /// <summary>
    /// 生成ocetes文件
    /// </summary>
    public bool CreateOctetsFile()
    {
        // Only a text-loaded table can be converted; it is loaded first if still pending.
        if(!this.m_bIsTabFile)
        {
            // 非TAB文件不支持转换为二进制Octets文件
            return false;
        }
        if(!this.m_bRealLoad && !RealLoad())
        {
            return false;
        }
        if(!PK3V3ScoreLevelTable.HasTableAbstract)
        {
            // Plain layout: the whole map is marshalled as one value, the form _RealLoad reads
            // when HasTableAbstract is off.
            COctetsStream os = this.m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream fs = new FileStream(this.m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            PK3V3ScoreLevelTableAbstract oAbstract = new PK3V3ScoreLevelTableAbstract();

            // Records are first marshalled into osTmp so each key's offset, relative to the start
            // of the record data, and its byte size are known before the header is built.
            COctetsStream osTmp = this.m_oTableMgr.os;
            osTmp.Clear();
            foreach(var item in this.m_oMapCfg)
            {
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();

                offsetInfo.m_dwOffset = osTmp.Size();
                osTmp.Marshal(item.Key);
                osTmp.Marshal(item.Value);
                offsetInfo.m_dwSize = osTmp.Size() - offsetInfo.m_dwOffset;

                oAbstract.m_oMapKey2OffsetInfo[item.Key] = offsetInfo;
            }
            // A separate stream is needed because the manager's buffer still holds the marshalled
            // records.
            COctetsStream os = new COctetsStream();
            {
                // Two placeholder words are written, then one key, offset and size entry per
                // record; Set later overwrites the placeholders in place once the header length is
                // known.
                uint dwTag = 0;
                os.Marshal(dwTag);
                uint dwBeginOffset = os.Size();
                os.Marshal(dwTag);
                foreach(var item in oAbstract.m_oMapKey2OffsetInfo)
                {
                    os.Marshal(item.Key);
                    os.Marshal(item.Value.m_dwOffset);
                    os.Marshal(item.Value.m_dwSize);
                }
                // The first word gets the byte count after it, which is what
                // _RealLoadTableAbstract reads as dataSize; the second gets the header's total
                // size, the absolute offset where records begin. With 24 bytes of entries, these
                // are 28 and 32.
                os.Set(dwBeginOffset - 4, os.Size() - dwBeginOffset);
                os.Set(dwBeginOffset, os.Size());
                os.PushBack(osTmp.Data(), osTmp.Size());

                FileStream fs = new FileStream(this.m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(os.Data(), 0, (int)os.Size());
                fs.Flush();
                fs.Close();
            }
        }

        return true;
    }

    /// <summary>
    /// Cached records are returned first. In binary summary mode only the summary and this one
    /// record are read, and a key absent from the summary returns null without touching the data;
    /// otherwise the full table is loaded.
    /// </summary>
    public PK3V3ScoreLevelCfg GetPK3V3ScoreLevelCfg(UInt32 key)
    {
        PK3V3ScoreLevelCfg retValue = null;
        if(m_oMapCfg.TryGetValue(key, out retValue) && retValue != null)
        {
            return retValue;
        }

        if(HasTableAbstract && !m_bIsTabFile)
        {
            if(!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo offsetInfo = null;
            if(!this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
            {
                return null;
            }

            _ReadLoadByKey(this.m_strRealFileName, key);
        }
        else
        {
            if(!this.m_bRealLoad && !this.RealLoad())
            {
                return null;
            }
        }
        {
            retValue = null;
            // Final lookup covers every path: a failed per-key read leaves the key absent, so null
            // is returned.
            m_oMapCfg.TryGetValue(key, out retValue);
            return retValue;
        }
    }

    /// <summary>
    /// Lookup in memory only, with no loading; the text parser uses it to detect duplicate keys.
    /// </summary>
    private PK3V3ScoreLevelCfg _GetPK3V3ScoreLevelCfg(UInt32 key)
    {
        PK3V3ScoreLevelCfg retValue = null;
        if(!m_oMapCfg.TryGetValue(key, out retValue))
        {
            return null;
        }

        return retValue;
    }

    /// <summary>
    /// Triggers a full load if needed and returns the live map itself, so changes made by callers
    /// alter the table.
    /// </summary>
    public SortedDictionary<uint, PK3V3ScoreLevelCfg> GetAllPK3V3ScoreLevelCfg()
    {
        if(!this.m_bRealLoad && !this.RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    public uint GetCount()
    {
        // In binary summary mode the count comes from the summary, so no records need to be
        // decoded.
        if(!HasTableAbstract || m_bIsTabFile)
        {
            if(!this.m_bRealLoad && !this.RealLoad())
            {
                return 0;
            }
            return (uint)this.m_oMapCfg.Count;
        }
        if(!_LoadTableAbstract())
        {
            return 0;
        }
        return (uint)this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

    public bool HasRealLoad
    {
        get { return this.m_bRealLoad; }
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
    /// Needs the summary and open stream from _RealLoadTableAbstract; the record is read at the
    /// data start plus its stored offset, for its stored size.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, UInt32 oKey)
    {
        if(this.m_oTableAbstract == null)
        {
            return false;
        }
        if(this.m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo offsetInfo = null;
        if(!this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo))
        {
            return false;
        }

        try
        {
            COctetsStream os = this.m_oTableMgr.os;
            //读取内容
            os.Clear();
            os.Resize(offsetInfo.m_dwSize);
            if(this.m_pFileReader.ReadFile(m_oFileStream, (int)(this.m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), os.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("PK3V3ScoreLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            {
                var Value = new PK3V3ScoreLevelCfg();
                // Each stored record begins with its key, which is read back into oKey before the
                // record body.
                os.UnMarshal(ref oKey);
                os.UnMarshal(Value);
                this.m_oMapCfg.Add(oKey, Value);
            }
        }
        catch(Exception)
        {
            CLogProcessor.Instance().LOG_CRI("PK3V3ScoreLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Returns false when summaries are disabled or the table is text, so callers fall back to
        // a full load.
        if(this.m_oTableAbstract != null)
            return true;
        if(!HasTableAbstract)
            return false;
        if(m_bIsTabFile)
        {
            return false;
        }
        if(strFilePath == "")
        {
            return false;
        }
        try
        {
            COctetsStream os = this.m_oTableMgr.os;
            os.Clear();
            //读取文件
            this.m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if(this.m_oFileStream == null)
            {
                return false;
            }
            uint dwCurOffset = 0;

            PK3V3ScoreLevelTableAbstract oAbstract = new PK3V3ScoreLevelTableAbstract();
            //读取摘要
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the size of the rest of the header.
            if(this.m_pFileReader.ReadFile(m_oFileStream, (int)dwCurOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("PK3V3ScoreLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            {
                uint dataSize = 0;
                os.UnMarshal(ref dataSize);
                //读取内容
                os.Clear();
                os.Resize(dataSize);
                if(this.m_pFileReader.ReadFile(m_oFileStream, (int)dwCurOffset + 4, os.Data(), 0, (int)dataSize) != dataSize)
                {
                    CLogProcessor.Instance().LOG_CRI("PK3V3ScoreLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }


                // The header holds the absolute data start, then key, offset and size entries
                // until the buffer ends; a repeated key makes Add throw, and the catch below turns
                // that into a failed load.
                os.UnMarshal(ref oAbstract.m_dwBeginDataOffset);

                while(!os.eos())
                {
                    uint Key = 0;
                    var Value = new TableAbstractOffsetInfo();
                    os.UnMarshal(ref Key);
                    os.UnMarshal(ref Value.m_dwOffset);
                    os.UnMarshal(ref Value.m_dwSize);
                    oAbstract.m_oMapKey2OffsetInfo.Add(Key, Value);
                }
            }

            this.m_oTableAbstract = oAbstract;
        }
        catch(Exception)
        {
            CLogProcessor.Instance().LOG_CRI("PK3V3ScoreLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    public void UnInit()
    {
        // Closes the kept stream through the reader and clears the field, so a second call does
        // nothing.
        if(this.m_oFileStream != null)
        {
            this.m_pFileReader.CloseFile(m_oFileStream);
            this.m_oFileStream = null;
        }
    }

    public PK3V3ScoreLevelTableAbstract TableAbstract
    {
        get { return this.m_oTableAbstract; }
    }

    /// <summary>
    /// In-memory summary: the absolute file offset where records start, and for each key the
    /// record's offset from that point and its byte size.
    /// </summary>
    public class PK3V3ScoreLevelTableAbstract
    {
        public UInt32 m_dwBeginDataOffset;
        public SortedDictionary<UInt32, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt32, TableAbstractOffsetInfo>();
    }
}

#pragma warning restore 1591
