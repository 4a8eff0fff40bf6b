/*
 * Holds kungfu configuration records keyed by uint ID, loaded from either a tab-separated text
 * table or a binary .bytes file. Loading is deferred unless Load asks for it. RealLoad tries the
 * configured name first, then a variant with the manager's suffix inserted, and records whichever
 * worked in m_strRealFileName. Indexed binary files start with a key-to-offset header, so single
 * records can be read on demand through the open m_oFileStream. CreateOctetsFile turns a loaded
 * text table into binary form, and all marshaling uses the manager's shared COctetsStream, cleared
 * before each use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;
public class KungfuTable
{
    /// <summary>
    /// Records in memory, ordered by key. With the indexed format it may hold only the records
    /// fetched singly by GetKungfuCfg. CreateOctetsFile relies on the ordering to write records in
    /// ascending key order.
    /// </summary>
    private SortedDictionary<uint, KungfuCfg> m_oMapCfg = new SortedDictionary<uint, KungfuCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;//文件名，不要后缀，例如RoleTable,注意如果是.bytes文件，那么是RoleTable.bytes就可以了
    private string m_strRealFileName;//真实文件名(可能带_dev,_rel后缀)
    /// <summary>
    /// Set once the whole table is in m_oMapCfg. After that, _RealLoad returns true without
    /// reading, whatever file name it is given.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened while reading the index header and kept so _ReadLoadByKey can read single records
    /// from it; UnInit releases it.
    /// </summary>
    private FileStream m_oFileStream;
    /// <summary>
    /// Null until _RealLoadTableAbstract succeeds. Once set, it is never replaced.
    /// </summary>
    private KungfuTableAbstract m_oTableAbstract;

    /// <summary>
    /// Same two-name fallback as RealLoad, but it reads only the index header, not the records.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName)) //优先使用原始文件
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        int iDotIndex = m_strFileName.LastIndexOf('.');
        if (iDotIndex >= 0)
        {
            if (m_strFileName.Substring(iDotIndex + 1) == "bytes")//注意，因为bytes文件的原因，可能存在.tab.bytes这种结尾
            {
                int iPrevDotIndex = m_strFileName.Substring(0, iDotIndex).LastIndexOf('.');
                if (iPrevDotIndex >= 0)
                {
                    iDotIndex = iPrevDotIndex;
                }
            }
            strFileName = m_strFileName.Substring(0, iDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iDotIndex);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    public bool RealLoad()//加载表格
    {
        if (_RealLoad(m_strFileName)) //优先使用原始文件
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        // The fallback name inserts '_' plus the manager's suffix before the extension, stepping
        // back over a trailing .bytes. With suffix "dev", "KungfuTable.tab.bytes" becomes
        // "KungfuTable_dev.tab.bytes" and "KungfuTable.tab" becomes "KungfuTable_dev.tab". A name
        // without a dot simply gets "_dev" appended.
        int iDotIndex = m_strFileName.LastIndexOf('.');
        if (iDotIndex >= 0)
        {
            if (m_strFileName.Substring(iDotIndex + 1) == "bytes")//注意，因为bytes文件的原因，可能存在.tab.bytes这种结尾
            {
                int iPrevDotIndex = m_strFileName.Substring(0, iDotIndex).LastIndexOf('.');
                if (iPrevDotIndex >= 0)
                {
                    iDotIndex = iPrevDotIndex;
                }
            }
            strFileName = m_strFileName.Substring(0, iDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iDotIndex);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Appends one line giving how many records are in memory; with an index it also gives the
    /// index total, e.g. Total=120 Loaded=3 after three single-key lookups. Prints nothing if no
    /// index has been read, as for text tables.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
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
    /// Loads the whole table from one candidate name by one of three paths: plain binary map,
    /// indexed binary, or text table. Returns false when the file is absent or malformed, so
    /// RealLoad can try the suffixed name.
    /// </summary>
    public bool _RealLoad(string strFileName)//加载表格
    {
        if (m_bRealLoad)
        {
            return true;
        }
        if(strFileName == "")
        {
            return false;
        }
        if (!m_bIsTabFile) //如果不是TAB，那么使用二进制读取
        {
            if (!HasTableAbstract)
            {
			    // The plain binary format is the whole SortedDictionary marshaled as one value, as
			    // CreateOctetsFile writes it when HasTableAbstract is false.
			    COctetsStream os = m_oTableMgr.os;
                os.Clear();
                //如果文件不存在，应该返回失败,不能使用LogProcessor，因为Client端不能使用LogProcessor
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))//Load File Content into COctetsStream
                {
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("KungfuTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The header is needed first to learn where record data begins; the data
                    // section runs from m_dwBeginDataOffset to the end of the file.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // For example, a 1000-byte file with a 32-byte header leaves 968 bytes of
                    // key/record pairs.
                    uint dwDataLen = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwDataLen);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataLen) != dwDataLen)//Load File Content into COctetsStream
                    {
                        CLogProcessor.Instance().LOG_CRI("KungfuTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Each entry is a key followed by its record, the layout CreateOctetsFile
                    // writes. A repeated key keeps the first record, and records already fetched
                    // singly are not replaced.
                    while (!os.eos())
                    {
                        uint key = 0u;
                        KungfuCfg value = new KungfuCfg();
                         
                        os.UnMarshal(ref key);  
                        os.UnMarshal(value);   

                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, value);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("KungfuTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The full table is now in memory, so the handle opened for the index is closed here.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
		// Text path. Missing or empty content counts as failure, so RealLoad goes on to the
		// suffixed name.
		string strFileContent = m_pFileReader.ReadFile(strFileName);
        if(strFileContent == null || strFileContent.Equals(string.Empty))
        {
            return false;
        }
		TxtTabFile oFile = new TxtTabFile(false);
        if (!oFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

		uint dwLastKey = 0;
        for (int dwRow = 0; dwRow < oFile.GetRowCount(); dwRow++)
        {
            string strKey;
            // The key is read twice: as text to detect a blank cell, and as a number for the map
            // key, since a blank cell yields the default 0.
            oFile.GetUtf16StringWithoutEmpty(dwRow, "KungfuID", "", out strKey);
            uint dwKey = 0;
            oFile.GetUInt32(dwRow, "KungfuID", 0, out dwKey);
            // A blank key in the first row means the table has no data, and this counts as a
            // successful, empty load.
            if(strKey == "" && dwRow == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            //多行的key
            KungfuCfg pCfg = null;
            // A row starts a new record when it is the first row, or when its key is non-blank and
            // differs from the previous row's. Rows with a blank key or the previous key continue
            // the last record, and no other column is read from them. Example: keys 5, blank, 5, 7
            // produce only records 5 and 7.
            if ((strKey != "" && dwLastKey != dwKey) || dwRow == 0)
            {
                if (_GetKungfuCfg(dwKey) != null)
                {
                    // A key that reappears after a different one, as in 5, 7, 5, aborts the whole
                    // load. Rows are reported as dwRow + 3, so data row 0 shows as 3.
                    CLogProcessor.Instance().LOG_CRI("KungfuTable::Load, Error in line {0}, Key '{1}' already exists!", dwRow + 3, dwKey);
                    return false;
                }
                pCfg = new KungfuCfg();
				pCfg.m_dwKungfuID = dwKey;
				oFile.GetUInt16(dwRow, "KungfuType", 0, out pCfg.m_wKungfuType);
				string m_strKungfuCompound;
				oFile.GetUtf16StringWithoutEmpty(dwRow, "KungfuCompound", "", out m_strKungfuCompound);
				// List columns are '|'-separated. A cell that ToArray rejects fails the entire
				// load and leaves m_bRealLoad false.
				if (!StringUtility.ToArray(m_strKungfuCompound, '|', pCfg.m_oKungfuCompound))
				{
					CLogProcessor.Instance().LOG_CRI("KungfuTable::Load, Column name 'KungfuCompound' is error in Row {0}!", dwRow + 3);
					return false;
				}
				string m_strKungfuCount;
				oFile.GetUtf16StringWithoutEmpty(dwRow, "KungfuCount", "", out m_strKungfuCount);
				if (!StringUtility.ToArray(m_strKungfuCount, '|', pCfg.m_oKungfuCount))
				{
					CLogProcessor.Instance().LOG_CRI("KungfuTable::Load, Column name 'KungfuCount' is error in Row {0}!", dwRow + 3);
					return false;
				}
				oFile.GetUInt16(dwRow, "NeedLevel", 0, out pCfg.m_wNeedLevel);
				oFile.GetUInt32(dwRow, "AttrMaxHP", 0, out pCfg.m_dwAttrMaxHP);
				oFile.GetUInt32(dwRow, "AttrPhysicsAttack", 0, out pCfg.m_dwAttrPhysicsAttack);
				oFile.GetUInt32(dwRow, "AttrMagicalAttack", 0, out pCfg.m_dwAttrMagicalAttack);
				oFile.GetUInt32(dwRow, "AttrPhysicsDefence", 0, out pCfg.m_dwAttrPhysicsDefence);
				oFile.GetUInt32(dwRow, "AttrMagicalDefence", 0, out pCfg.m_dwAttrMagicalDefence);
				oFile.GetUInt32(dwRow, "AttrMortalRate", 0, out pCfg.m_dwAttrMortalRate);
				oFile.GetUInt32(dwRow, "AttrMortalResistRate", 0, out pCfg.m_dwAttrMortalResistRate);
				oFile.GetUInt32(dwRow, "AttrMortalAmplify", 0, out pCfg.m_dwAttrMortalAmplify);
				oFile.GetUInt32(dwRow, "AttrMortalReduction", 0, out pCfg.m_dwAttrMortalReduction);
				oFile.GetUInt32(dwRow, "AttrDashRate", 0, out pCfg.m_dwAttrDashRate);
				oFile.GetUInt32(dwRow, "AttrDashReduction", 0, out pCfg.m_dwAttrDashReduction);
				oFile.GetUInt32(dwRow, "AttrDamageResist", 0, out pCfg.m_dwAttrDamageResist);
				oFile.GetUInt32(dwRow, "AttrDamageStrike", 0, out pCfg.m_dwAttrDamageStrike);
				string m_strSource;
				oFile.GetUtf16StringWithoutEmpty(dwRow, "Source", "", out m_strSource);
				if (!StringUtility.ToArray(m_strSource, '|', pCfg.m_oSource))
				{
					CLogProcessor.Instance().LOG_CRI("KungfuTable::Load, Column name 'Source' is error in Row {0}!", dwRow + 3);
					return false;
				}
				oFile.GetInt32(dwRow, "Cost", 0, out pCfg.m_nCost);
				oFile.GetUInt32(dwRow, "EnchantValue", 0, out pCfg.m_dwEnchantValue);
				oFile.GetUInt32(dwRow, "NeedExchangeValue", 0, out pCfg.m_dwNeedExchangeValue);
				oFile.GetUInt32(dwRow, "ExchangeValue", 0, out pCfg.m_dwExchangeValue);

                m_oMapCfg[pCfg.m_dwKungfuID] = pCfg;
            }
            else
            {
                dwKey = dwLastKey;
            }
            // Looking the record up again keeps dwLastKey on the current record's ID in both
            // branches.
            pCfg = _GetKungfuCfg(dwKey);
			dwLastKey = pCfg.m_dwKungfuID;
		}
        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// Stores the reader, manager and name. With bRealLoad false nothing is read until an accessor
    /// needs data, and bIsTabFile picks text or binary reading for every later load.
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
    /// Only tab-sourced tables can be converted. Output goes to m_strRealFileName + ".bytes", e.g.
    /// "KungfuTable.tab" becomes "KungfuTable.tab.bytes", replacing any existing file.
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
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
            return true;
        }

        // Indexed layout: each key and record is marshaled into datain, and its offset from the
        // start of the data and its byte length go into the index.
        KungfuTableAbstract oTableAbstract = new KungfuTableAbstract();
        COctetsStream datain = m_oTableMgr.os;
        datain.Clear();
        foreach (KeyValuePair<uint, KungfuCfg> pPair in m_oMapCfg)
        {
            TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
            offsetInfo.m_dwOffset = datain.Size();
            datain.Marshal(pPair.Key);
            datain.Marshal(pPair.Value);
            offsetInfo.m_dwSize = datain.Size() - offsetInfo.m_dwOffset;
            oTableAbstract.m_oMapKey2OffsetInfo[pPair.Key] = offsetInfo;
        }
        COctetsStream abstractos = new COctetsStream();
        // Two uint placeholders are written first and patched below once the header length is
        // known.
        uint dwType = 0u;
        abstractos.Marshal(dwType);
        uint pos = abstractos.Size();
        abstractos.Marshal(dwType);
        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> pPair in oTableAbstract.m_oMapKey2OffsetInfo)
        {
            abstractos.Marshal(pPair.Key);
            abstractos.Marshal(pPair.Value.m_dwOffset);
            abstractos.Marshal(pPair.Value.m_dwSize);
        }
        // The first uint becomes the header length after itself; the second becomes the absolute
        // offset where data starts. With 4-byte uints, as pos - 4 assumes, two records give a 4 +
        // 4 + 2 × 12 = 32 byte header, so the fields are 28 and 32. _RealLoadTableAbstract reads
        // them back in this order.
        abstractos.Set(pos - 4u, abstractos.Size() - pos);
        abstractos.Set(pos, abstractos.Size());
        abstractos.PushBack(datain.Data(), datain.Size());
        FileStream abstractfs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
        abstractfs.Write(abstractos.Data(), 0, (int)abstractos.Size());
        abstractfs.Flush();
        abstractfs.Close();
        return true;
    }

    /// <summary>
    /// Static, so one switch sets every KungfuTable to the indexed or the plain binary format, both
    /// for reading and for what CreateOctetsFile writes.
    /// </summary>
    public static bool HasTableAbstract = true;
    //获取单个KungfuCfg的信息
    public KungfuCfg GetKungfuCfg(uint key)
    {
        // Returns a cached record if present. Otherwise text tables and plain binaries are loaded
        // in full, while indexed binaries read the header and then only the requested record.
        // Unknown keys give null.
        KungfuCfg pRecord;
        if (m_oMapCfg.TryGetValue(key, out pRecord) && pRecord != null)
        {
            return pRecord;
        }
        if (!HasTableAbstract || m_bIsTabFile)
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
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo offsetInfo = null;
            // A key absent from the index returns null before any record is read.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
            {
                return null;
            }
            // The result is ignored; success is judged by the map lookup that follows.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pRecord = null;
        m_oMapCfg.TryGetValue(key, out pRecord);
        return pRecord;
    }
    /// <summary>
    /// Plain cache lookup with no loading. Text parsing uses it because GetKungfuCfg would start
    /// another full load while m_bRealLoad is still false.
    /// </summary>
    private KungfuCfg _GetKungfuCfg(uint key)
    {
        KungfuCfg pRecord;
        if (!m_oMapCfg.TryGetValue(key, out pRecord))
        {
            return null;
        }
        return pRecord;
    }

    //获取所有KungfuCfg
    public SortedDictionary<uint, KungfuCfg> GetAllKungfuCfg()
    {
        // Forces a full load even for indexed binaries and returns the live map itself, or null if
        // loading fails.
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }

    public uint GetCount()
    {
        // With an index, the count comes from the header without loading records; otherwise the
        // whole table is loaded first. Failure returns 0, the same as an empty table.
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

    //返回该表是否已经加载到内存
    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }

    //返回文件全路径
    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }
    /// <summary>
    /// Reads one record from the stream left open by _RealLoadTableAbstract, at m_dwBeginDataOffset
    /// plus the record's offset. For example, data starting at 32 with a record offset of 40 reads
    /// from file position 72.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if(m_oTableAbstract == null)
        {
            return false;
        }
        if(m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo offsetInfo = null;
        if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(offsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), os.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("KungfuTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            KungfuCfg value = new KungfuCfg();
            // The key stored in the file overwrites oKey; in files written by CreateOctetsFile the
            // two match.
            os.UnMarshal(ref oKey);
            os.UnMarshal(value);
            m_oMapCfg.Add(oKey, value);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KungfuTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reads the header only once; later calls return true whatever path they are given. It reads a
    /// 4-byte length, then that many bytes holding the data offset followed by key/offset/size
    /// triples.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if(m_oTableAbstract != null)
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
            // On success this stream stays open for later single-record reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if(m_oFileStream == null)
            {
                return false;
            }

            uint begin = 0;
            KungfuTableAbstract oTableAbstract = new KungfuTableAbstract();

            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(begin), os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("KungfuTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwLen = 0;
            os.UnMarshal(ref dwLen);

            os.Clear();
            os.Resize(dwLen);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(begin + 4), os.Data(), 0, (int)dwLen) != dwLen)
            {
                CLogProcessor.Instance().LOG_CRI("KungfuTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint key = 0;
                TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();

                os.UnMarshal(ref key);
                os.UnMarshal(ref value.m_dwOffset);
                os.UnMarshal(ref value.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, value);
            }
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KungfuTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }        
        return true;
    }

    /// <summary>
    /// Releases the stream through the same reader that opened it and clears the field, so later
    /// single-record reads have no stream.
    /// </summary>
    public void UnInit()//反初始化函数，清除文件句柄
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public KungfuTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// In-memory form of the header: where record data begins in the file, and for each key its
    /// offset from that point and its byte size.
    /// </summary>
    public class KungfuTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
}
