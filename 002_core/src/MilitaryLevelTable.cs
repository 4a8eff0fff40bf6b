/*
 * Loads a table of MilitaryLevelCfg records keyed by a ushort level and serves lookups from an
 * in-memory sorted map. Records come from one of three sources: a tab-separated text file read
 * column by column, a binary file holding the whole marshaled map, or, when the static
 * HasTableAbstract switch is on, a binary file with an index header from which single records can
 * be read on demand. Load stores the source settings and may load at once; otherwise the getters
 * call RealLoad, or in indexed mode fetch records one at a time through _LoadTableAbstract and
 * _ReadLoadByKey. CreateOctetsFile converts a loaded text table into the matching binary layout,
 * and UnInit closes the stream kept open for on-demand reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

/// <summary>
/// The map doubles as a cache: in indexed mode it fills one key at a time, and after a full load it
/// holds every record.
/// </summary>
public class MilitaryLevelTable
{	
    /// <summary>
    /// Sorted by key, so enumeration and CreateOctetsFile write records in ascending level order.
    /// </summary>
    private SortedDictionary<ushort, MilitaryLevelCfg > m_oMapCfg = new SortedDictionary<ushort, MilitaryLevelCfg >();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed variant; CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load has finished; later RealLoad calls return true without reading again.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Held open after the index is read so _ReadLoadByKey can seek into the file; UnInit releases
    /// it.
    /// </summary>
    private System.IO.FileStream m_oFileStream;
    private MilitaryLevelTableAbstract m_oTableAbstract;
	/// <summary>
	/// Global switch shared by every instance; the binary layout written by CreateOctetsFile and
	/// the one expected when reading both follow it, so it must match how the file was produced.
	/// </summary>
	public static bool HasTableAbstract = false;
    /// <summary>
    /// Tries the configured name first, then the suffixed variant built the same way as in
    /// RealLoad, and records whichever one loaded.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        // Builds the fallback name by putting "_" plus the manager's suffix before the extension;
        // a trailing ".bytes" is skipped over, so "a.txt.bytes" becomes "a_<suffix>.txt.bytes",
        // "a.txt" becomes "a_<suffix>.txt" and "a" becomes "a_<suffix>".
        int nFilePos = m_strFileName.LastIndexOf('.');
        if (nFilePos >= 0)
        {
            string fileType = m_strFileName.Substring(nFilePos + 1);
            if (fileType == "bytes")
            {
                int tmpPos = m_strFileName.Substring(0, nFilePos).LastIndexOf('.');
                if (tmpPos >= 0)
                {
                    nFilePos = tmpPos;
                }
            }
            strFileName = m_strFileName.Substring(0, nFilePos) + "_" +
                m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nFilePos);
        }
        else
        {
            strFileName = m_strFileName + "_" +
                m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load with the same name fallback as _LoadTableAbstract: the plain name first, then the
    /// suffixed one; false only when both fail.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int nFilePos = m_strFileName.LastIndexOf('.');
        if (nFilePos >= 0)
        {
            string fileType = m_strFileName.Substring(nFilePos + 1);
            if (fileType == "bytes")
            {
                int tmpPos = m_strFileName.Substring(0, nFilePos).LastIndexOf('.');
                if (tmpPos >= 0)
                {
                    nFilePos = tmpPos;
                }
            }
            strFileName = m_strFileName.Substring(0, nFilePos) + "_" +
                m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nFilePos);
        }
        else
        {
            strFileName = m_strFileName + "_" +
                m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Appends one line of load statistics, but only once an index has been read; tables loaded
    /// without an index add nothing.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
        {
            // Total is the number of indexed records and Loaded is how many have been read so far,
            // which shows how far on-demand loading has gone.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
            return;
        }
        sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
    }


/// <summary>
/// Loads every record from strFileName into the map, picking text or binary parsing by m_bIsTabFile
/// and, for binary, the indexed or whole-map layout by HasTableAbstract.
/// </summary>
public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == "")
            return false;

        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // The stream belongs to the table manager, so its contents stay valid only until
                // the next Clear by any user of it.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                    return false;


                try
                {
                    // A file that does not match the marshaled map layout throws here, and the
                    // load reports false.
                    os.UnMarshal(m_oMapCfg);
                    
                }
                catch (Exception e)
                {					
                    CLogProcessor.Instance().LOG_CRI("MilitaryLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                ushort oTmpKey;
                try
                {
                    // Opens the file and reads the index header, which gives where the record data
                    // begins.
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;
                        
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // All bytes after the header are record data, stored as key and value pairs
                    // back to back; for example, a 500-byte file with data starting at 28 gives
                    // 472 bytes to read.
                    uint nFileSize = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    
                    os.Clear();
                    os.Resize(nFileSize);
                    if (m_pFileReader.ReadFile( m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nFileSize) != nFileSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("MilitaryLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                    return false;
                }
                    
                // Keys already fetched one at a time by _ReadLoadByKey keep their existing objects
                // rather than being replaced.
                while (!os.eos())
                {
                    oTmpKey = 0;
                    MilitaryLevelCfg oTmpVal = new MilitaryLevelCfg();
                    
                    os.UnMarshal(ref oTmpKey);
                    os.UnMarshal(oTmpVal);

                    // 之前处理过的Key不再添加
                    if (!m_oMapCfg.ContainsKey(oTmpKey))
                    {
                        m_oMapCfg.Add(oTmpKey, oTmpVal);
                    }
                }
                    
                }
                catch (Exception e)
                {					
                    CLogProcessor.Instance().LOG_CRI("MilitaryLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // After a full load, every indexed record is in the map, so the stream used for
            // per-key reads can be closed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        // A missing or empty text file counts as a failed load, not an empty table.
        string content = m_pFileReader.ReadFile(strFileName);
        if (content == null || content.Equals(string.Empty))
        {
            return false;
        }
        
        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(content))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
		
        // Level of the record the previous row belonged to; rows that continue a record are
        // matched against it.
        ushort prevkey = 0;

        for (int row = 0; row < oTabFile.GetRowCount(); row++)
        {
            string value;
            // Read both as text and as a number: the text tells an empty cell from a real 0, which
            // GetUInt16 alone cannot do.
            oTabFile.GetUtf16StringWithoutEmpty(row,"MilitaryLevel","",out value);
			ushort key = 0;
            oTabFile.GetUInt16(row,"MilitaryLevel",0,out key);
            // An empty level in the first row means the table has no records, and it is marked
            // loaded with an empty map.
            if (value == "" && row ==0)
            {
                m_bRealLoad = true;
                return true;
            }
	
			
            MilitaryLevelCfg oTmpCfg = null;
            // A row starts a new record when it has a level different from the previous row's, and
            // the first row always starts one; a blank level, or the same level as the row before,
            // makes the row a continuation of the previous record.
            if ((value!="" && prevkey!=key) || row==0)
            {							
				// Uses the non-loading lookup so it cannot re-enter RealLoad while parsing; a
				// level that repeats after other levels is rejected and the whole load fails.
				if (_GetMilitaryLevelCfg(key) != null)
				{
					CLogProcessor.Instance().LOG_CRI("MilitaryLevelTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, key);
					return false;
				}
                            
				oTmpCfg = new MilitaryLevelCfg();
                oTmpCfg.m_wMilitaryLevel = key;
                								
				oTabFile.GetUInt32(row,"LevelUpExp",0,out oTmpCfg.m_dwLevelUpExp);
				oTabFile.GetUInt32(row,"SimpleStartDropID",0,out oTmpCfg.m_dwSimpleStartDropID);
				oTabFile.GetUInt32(row,"SimpleStartLoopLowerBound",0,out oTmpCfg.m_dwSimpleStartLoopLowerBound);
				oTabFile.GetUInt32(row,"SimpleStartLoopUpperBound",0,out oTmpCfg.m_dwSimpleStartLoopUpperBound);
				oTabFile.GetUInt32(row,"SimpleEnterDropID",0,out oTmpCfg.m_dwSimpleEnterDropID);
				oTabFile.GetUInt32(row,"SimpleEnterLoopLowerBound",0,out oTmpCfg.m_dwSimpleEnterLoopLowerBound);
				oTabFile.GetUInt32(row,"SimpleEnterLoopUpperBound",0,out oTmpCfg.m_dwSimpleEnterLoopUpperBound);
				oTabFile.GetUInt32(row,"NormalStartDropID",0,out oTmpCfg.m_dwNormalStartDropID);
				oTabFile.GetUInt32(row,"NormalStartLoopLowerBound",0,out oTmpCfg.m_dwNormalStartLoopLowerBound);
				oTabFile.GetUInt32(row,"NormalStartLoopUpperBound",0,out oTmpCfg.m_dwNormalStartLoopUpperBound);
				oTabFile.GetUInt32(row,"NormalEnterDropID",0,out oTmpCfg.m_dwNormalEnterDropID);
				oTabFile.GetUInt32(row,"NormalEnterLoopLowerBound",0,out oTmpCfg.m_dwNormalEnterLoopLowerBound);
				oTabFile.GetUInt32(row,"NormalEnterLoopUpperBound",0,out oTmpCfg.m_dwNormalEnterLoopUpperBound);
				oTabFile.GetUInt32(row,"HardStartDropID",0,out oTmpCfg.m_dwHardStartDropID);
				oTabFile.GetUInt32(row,"HardStartLoopLowerBound",0,out oTmpCfg.m_dwHardStartLoopLowerBound);
				oTabFile.GetUInt32(row,"HardStartLoopUpperBound",0,out oTmpCfg.m_dwHardStartLoopUpperBound);
				oTabFile.GetUInt32(row,"HardEnterDropID",0,out oTmpCfg.m_dwHardEnterDropID);
				oTabFile.GetUInt32(row,"HardEnterLoopLowerBound",0,out oTmpCfg.m_dwHardEnterLoopLowerBound);
				oTabFile.GetUInt32(row,"HardEnterLoopUpperBound",0,out oTmpCfg.m_dwHardEnterLoopUpperBound);
				oTabFile.GetUInt32(row,"TianTiDropID",0,out oTmpCfg.m_dwTianTiDropID);
				oTabFile.GetUInt32(row,"TianTiLoopLowerBound",0,out oTmpCfg.m_dwTianTiLoopLowerBound);
				oTabFile.GetUInt32(row,"TianTiLoopUpperBound",0,out oTmpCfg.m_dwTianTiLoopUpperBound);
				oTabFile.GetUInt32(row,"PK3V3DropID",0,out oTmpCfg.m_dwPK3V3DropID);
				oTabFile.GetUInt32(row,"PK3V3LoopLowerBound",0,out oTmpCfg.m_dwPK3V3LoopLowerBound);
				oTabFile.GetUInt32(row,"PK3V3LoopUpperBound",0,out oTmpCfg.m_dwPK3V3LoopUpperBound);
				oTabFile.GetUInt32(row,"GuildWarDropID",0,out oTmpCfg.m_dwGuildWarDropID);
				oTabFile.GetUInt32(row,"GuildWarLoopLowerBound",0,out oTmpCfg.m_dwGuildWarLoopLowerBound);
				oTabFile.GetUInt32(row,"GuildWarLoopUpperBound",0,out oTmpCfg.m_dwGuildWarLoopUpperBound);
				oTabFile.GetUInt32(row,"EliteDropID",0,out oTmpCfg.m_dwEliteDropID);
				oTabFile.GetUInt32(row,"EliteLoopLowerBound",0,out oTmpCfg.m_dwEliteLoopLowerBound);
				oTabFile.GetUInt32(row,"EliteLoopUpperBound",0,out oTmpCfg.m_dwEliteLoopUpperBound);
				oTabFile.GetUInt32(row,"MoneyGift1DropID",0,out oTmpCfg.m_dwMoneyGift1DropID);
				oTabFile.GetUInt32(row,"MoneyGift1LowerBound",0,out oTmpCfg.m_dwMoneyGift1LowerBound);
				oTabFile.GetUInt32(row,"MoneyGift1UpperBound",0,out oTmpCfg.m_dwMoneyGift1UpperBound);
				oTabFile.GetUInt32(row,"MoneyGift2DropID",0,out oTmpCfg.m_dwMoneyGift2DropID);
				oTabFile.GetUInt32(row,"MoneyGift2LowerBound",0,out oTmpCfg.m_dwMoneyGift2LowerBound);
				oTabFile.GetUInt32(row,"MoneyGift2UpperBound",0,out oTmpCfg.m_dwMoneyGift2UpperBound);
				m_oMapCfg[oTmpCfg.m_wMilitaryLevel] = oTmpCfg;
			}
			else
			{
				// Continuation rows read no columns; they only carry the previous key forward.
				key = prevkey;
            }
			
            // Resolves the record this row belongs to so the next row can compare its level with
            // it.
            oTmpCfg = _GetMilitaryLevelCfg(key);
            prevkey = oTmpCfg.m_wMilitaryLevel;
        }
        
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the source settings; with bRealLoad false nothing is read until a getter needs data.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
            return RealLoad();
        return true;
    }

    /// <summary>
    /// Converts a text table into a binary file next to it; it returns false for binary sources and
    /// loads the text table first if needed.
    /// </summary>
    public bool CreateOctetsFile()
    {   
        if (!m_bIsTabFile)
            return false;
        if (!m_bRealLoad && !RealLoad())
            return false;
        if (!HasTableAbstract)
        {           
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
            
            // Whole-map layout: the marshaled map is the entire file, matching the non-indexed
            // branch of _RealLoad.
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Indexed layout: record data is marshaled first so each record's offset and size are
            // known, then a header is built in front of it.
            MilitaryLevelTableAbstract oTableAbstract = new MilitaryLevelTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            System.IO.FileStream fs = null;
                
            foreach(KeyValuePair<ushort, MilitaryLevelCfg> record in m_oMapCfg)
            {
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of the record data, not to the start of the
                // file.
                oTableAbstractOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(record.Key);
                os.Marshal(record.Value);
                oTableAbstractOffsetInfo.m_dwSize = os.Size() - oTableAbstractOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[record.Key] = oTableAbstractOffsetInfo;
            }

            {
                // The header begins with two uint placeholders: the header length and the data
                // start offset.
                COctetsStream os2 = new COctetsStream() ;
                uint nTmp32 = 0;
                os2.Marshal(nTmp32);
                uint nPos = os2.Size();

                os2.Marshal(nTmp32);
                foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> record in oTableAbstract.m_oMapKey2OffsetInfo)
                {
                    os2.Marshal(record.Key);
                    os2.Marshal(record.Value.m_dwOffset);
                    os2.Marshal(record.Value.m_dwSize);
                }

                // The first word becomes the number of header bytes after it, which
                // _RealLoadTableAbstract reads to size its second read.
                os2.Set(nPos - 4, os2.Size() - nPos);
                // The second word becomes the total header length, which is the file position of
                // the first record; for example, with 20 bytes of index entries the first word is
                // 24 and data starts at 28.
                os2.Set(nPos, os2.Size());
                os2.PushBack(os.Data(), os.Size());
                fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                fs.Write(os2.Data(), 0, (int)os2.Size());
                fs.Flush();
                fs.Close();
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record when present; otherwise it loads the whole table, or in indexed
    /// binary mode reads only this key's record, and then looks again. It returns null for unknown
    /// keys and failed loads.
    /// </summary>
    public MilitaryLevelCfg GetMilitaryLevelCfg(ushort key)
    {		
		MilitaryLevelCfg oTmpCfg = null;
		
        if (m_oMapCfg.TryGetValue(key, out oTmpCfg))
        {
			if (oTmpCfg != null)
				return oTmpCfg;
        }

        // Text sources and non-indexed binary files cannot be read per key, so a miss forces a
        // full load.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
		else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
            // A key that is not in the index has no record, so nothing is read from the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }

		oTmpCfg = null;
        m_oMapCfg.TryGetValue(key, out oTmpCfg);
        return oTmpCfg;
	}
	
    /// <summary>
    /// Plain map lookup that never triggers loading; the text parser uses it on the map while it is
    /// being built.
    /// </summary>
    private MilitaryLevelCfg _GetMilitaryLevelCfg(ushort key)
    {
		MilitaryLevelCfg oTmpCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oTmpCfg))
            return null;
        
		return oTmpCfg;
    }

    /// <summary>
    /// Forces a full load even in indexed mode and returns the live map itself, so changes made by
    /// a caller affect this table.
    /// </summary>
    public SortedDictionary<ushort, MilitaryLevelCfg> GetAllMilitaryLevelCfg()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed binary mode the count comes from the index, so no records need to be loaded; in
    /// other modes a full load is done first.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
            return (uint)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
            return 0;
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    /// Reads one record from the open stream at the data start offset plus the record's offset from
    /// the index; for example, data starting at 28 with an entry at offset 30 and size 60 reads 60
    /// bytes from file position 58.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // An already cached key is not read again, so existing objects stay the same.
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oTableAbstractOffsetInfo))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Resize(oTableAbstractOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize) != oTableAbstractOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("MilitaryLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            {
                MilitaryLevelCfg oTmpVal = new MilitaryLevelCfg();

                // The key stored in the record is read over oKey, so the map entry uses the key
                // found in the file.
                os.UnMarshal(ref oKey);
                os.UnMarshal(oTmpVal);

                m_oMapCfg.Add(oKey, oTmpVal);
            }
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("MilitaryLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        
        return true;
    }
    /// <summary>
    /// Reads and caches the index header once; later calls return true at once whatever path they
    /// pass. It fails for text sources or when the switch is off.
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
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            // The stream stays open after a successful read because per-key loads use it later.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            
            uint dwOffset = 0;
            MilitaryLevelTableAbstract oTableAbstract = new MilitaryLevelTableAbstract();

            {
                os.Clear();
                os.Resize(4);
                // The first 4 bytes give the number of header bytes that follow.
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
                {
                    CLogProcessor.Instance().LOG_CRI("MilitaryLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }

                uint nHeadSize = 0;
                os.UnMarshal(ref nHeadSize);

                os.Clear();
                os.Resize(nHeadSize);
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset+4, os.Data(), 0, (int)nHeadSize) != nHeadSize)
                {
                    CLogProcessor.Instance().LOG_CRI("MilitaryLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }

                // The header starts with the file position where record data begins; the index
                // entries fill the rest.
                os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

                ushort oTmpKey;
                TableAbstractOffsetInfo oTmpVal;

                // Each entry is a key followed by the record's offset and size; the loop ends when
                // the header bytes are used up.
                while (!os.eos())
                {
                    oTmpKey = 0;
                    oTmpVal = new TableAbstractOffsetInfo();

                    os.UnMarshal(ref oTmpKey);
                    os.UnMarshal(ref oTmpVal.m_dwOffset);
                    os.UnMarshal(ref oTmpVal.m_dwSize);
                    oTableAbstract.m_oMapKey2OffsetInfo.Add(oTmpKey, oTmpVal);
                }
            }
            m_oTableAbstract = oTableAbstract;
        } 
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("MilitaryLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Closes the stream through the file reader that opened it and clears the field.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public MilitaryLevelTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Index read from the header of an indexed binary file.
    /// </summary>
    public class MilitaryLevelTableAbstract
    {
        /// <summary>
        /// File position of the first record; entry offsets are added to it.
        /// </summary>
        public uint m_dwBeginDataOffset;        
        /// <summary>
        /// Maps each key to the offset of its record from the data start and the record's size in
        /// bytes.
        /// </summary>
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    };
}
