/*
 * Loads a table of LevelGoodsCfg records keyed by a ushort level from one of three sources: a
 * tab-separated text file, a binary file holding the whole marshalled map, or a binary file that
 * starts with a key-to-offset index so single records can be read on demand. Load only records the
 * manager, reader and file name, and reading can be deferred; the getters then start RealLoad, or
 * load only the index, the first time they need data. The static HasTableAbstract switch picks
 * which binary layout every instance reads and writes. CreateOctetsFile turns a table already read
 * from text into the binary layout. In index mode the opened FileStream stays open for later
 * per-key reads until UnInit closes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

#pragma warning disable 1591

public class LevelGoodsTable
{	
    /// <summary>
    /// Supplies the suffix used for the fallback file name, and a shared scratch COctetsStream that
    /// every read and write here clears before use, so its contents never survive from one call to
    /// the next.
    /// </summary>
    private CTableMgr m_oTableMgr;
	private String m_strFileName;
    /// <summary>
    /// Whichever name actually loaded, either the plain name or the suffixed fallback;
    /// CreateOctetsFile appends ".bytes" to it.
    /// </summary>
    private String m_strRealFileName;
	/// <summary>
	/// Set once a full load has succeeded; _RealLoad then returns true at once without reading
	/// again.
	/// </summary>
	private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it for single
    /// records.
    /// </summary>
    private FileStream m_oFileStream;
    /// <summary>
    /// Null until an index header has been read; once set, _RealLoadTableAbstract never reads it
    /// again.
    /// </summary>
    private LevelGoodsTableAbstract m_oTableAbstract;

    /// <summary>
    /// Static, so one setting governs every instance: true selects the indexed binary layout, false
    /// the plain marshalled map.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Tries the index of the plain file name first, then of the name with the manager's suffix,
    /// and records whichever one worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        // Suffix goes before the last extension, skipping a trailing "bytes" one: with suffix
        // "en", "Goods.txt.bytes" becomes "Goods_en.txt.bytes", "Goods.txt" becomes
        // "Goods_en.txt", and "Goods" becomes "Goods_en".
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nTemp = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nTemp >= 0)
                    nIndex = nTemp;
            }
            strRealFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoadTableAbstract(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    //外部必须保证不会被反复调用
    public bool RealLoad()
    {
        // Full load with the same plain-then-suffixed name fallback as the index loader;
        // m_strRealFileName is set only on success.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nTemp = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nTemp >= 0)
                    nIndex = nTemp;
            }
            strRealFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoad(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends nothing unless an index has been loaded; in indexed mode it reports how many records
    /// the index lists against how many have been read into memory so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract != null)
        {
            if (HasTableAbstract)
            {
                sb.Append(
                    "FileName=" + m_strFileName
                    + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count
                    + " Loaded=" + m_oMapCfg.Count
                    + "\n"
                    );
            }

            else
                sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }
	
	/// <summary>
	/// Fills m_oMapCfg from one file in one of three ways depending on m_bIsTabFile and
	/// HasTableAbstract, and sets m_bRealLoad only on success.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if(m_bRealLoad)
        {
            return true;
        }

		if(strFileName == "")
        {
			return false;
        }
        // Binary source: either the whole map in one marshalled block, or an index followed by
        // key/record pairs.
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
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
                    CLogProcessor.Instance().LOG_CRI("LevelGoodsTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // The data area runs from the offset recorded in the index to the end of the
                    // file and is read in one call.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(
                        m_oFileStream,
                        (int)m_oTableAbstract.m_dwBeginDataOffset,
                        os.Data(),
                        0,
                        (int)dwSize
                        ) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("LevelGoodsTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Pairs are read until the stream ends; a short or corrupt record throws and
                    // is logged by the catch below.
                    while (!os.eos())
                    {
                        ushort usKey = 0;
                        LevelGoodsCfg oCfg = new LevelGoodsCfg();
                        os.UnMarshal(ref usKey);
                        os.UnMarshal(oCfg);

                        // Records already loaded one by one through GetLevelGoodsCfg are kept, and
                        // later duplicates of a key are ignored.
                        if (!m_oMapCfg.ContainsKey(usKey))
                        {
                            m_oMapCfg.Add(usKey, oCfg);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("LevelGoodsTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Closing here means the stream is no longer open for later per-key reads once the
            // whole table is in memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        // Text source: an empty or unreadable file counts as failure.
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            return false;
        }
		// 列定义：				
		//Level	DropID	Price(金币)	LimitedMinutes	注释
			
		// 主键名：
		//Level
        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // Tracks the key of the previous row so that continuation rows can be attached to it.
        UInt16 usLastKey = 0;
		int nRowIndex;
		for(nRowIndex = 0; nRowIndex < oTabFile.GetRowCount(); nRowIndex++)
		{
			// 读取主键
			String strPrimarykey;
			oTabFile.GetUtf16StringWithoutEmpty(nRowIndex, "Level", "", out strPrimarykey);

            ushort usPrimarykey = 0;
            oTabFile.GetUInt16(nRowIndex, "Level", 0, out usPrimarykey);

            // A first row with an empty Level ends the load at once and counts as success, leaving
            // the table empty.
            if (strPrimarykey == "" && nRowIndex==0)
            {
                //开头就为空行 直接跳过
                m_bRealLoad = true;
                return true;
            }
			
			// 创建或获取对应该主键的结构
			LevelGoodsCfg pCfg = null;
			// A new record starts on the first row, or on a row whose Level is filled in and
			// differs from the previous row's; rows with an empty or repeated Level only carry the
			// previous key forward and read no columns.
			if(strPrimarykey != "" && usLastKey != usPrimarykey || nRowIndex == 0)
			{
				//非空行 或首行
				if(_GetLevelGoodsCfg(usPrimarykey) != null)
				{
					// A key that reappears later, not directly below itself, aborts the whole
					// load; the line reported is the row index plus three.
					CLogProcessor.Instance().LOG_CRI("LevelGoodsTable::Load, Error in line {0}, Key '{1}' already exists!", nRowIndex + 3, usPrimarykey);
					return false;
				}
				pCfg = new LevelGoodsCfg();
				pCfg.m_wLevel = usPrimarykey;
				oTabFile.GetUInt32(nRowIndex, "DropID", 0, out pCfg.m_dwDropID);
				oTabFile.GetUInt32(nRowIndex, "Price", 0, out pCfg.m_dwPrice);
				oTabFile.GetUInt32(nRowIndex, "LimitedMinutes", 0, out pCfg.m_dwLimitedMinutes);
				
				m_oMapCfg[pCfg.m_wLevel] = pCfg;					
			}
			else
			{
				usPrimarykey = usLastKey;
			}
			// Looks up the record just created or carried forward so the next row compares against
			// its level.
			pCfg = _GetLevelGoodsCfg(usPrimarykey);
            usLastKey = pCfg.m_wLevel;
		}
		
		m_bRealLoad = true;
		return true;
	}
	/*-------------------------------------------------------------------*/
	// cache数据文件 
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Stores only the load settings; with bRealLoad false nothing is read and the call always
        // returns true.
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        return !bRealLoad || RealLoad();
    }
	
	// 创建cache数据文件
	public bool CreateOctetsFile()
	{
        // Only a table read from a text file can be converted into a binary file.
        if (!m_bIsTabFile)
        {
            //不存在tab文件 不创建Octets文件
            return false;
        }
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            // Plain layout: the whole map marshalled into one block, written to the real file name
            // plus ".bytes".
            FileStream oWriter1 = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oWriter1.Write(os.Data(), 0, (int)os.Size());
            oWriter1.Flush();
            oWriter1.Close();
        }
        else
        {
            // Indexed layout: record data is marshalled first so that each key's offset and size
            // within the data area are known before the index is written.
            LevelGoodsTableAbstract oFile = new LevelGoodsTableAbstract();

            COctetsStream osValue = m_oTableMgr.os;
            osValue.Clear();
            FileStream oWriter = null;

            foreach (KeyValuePair<ushort, LevelGoodsCfg> KeyValuePair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();

                // Offsets are relative to the start of the data area, not to the start of the
                // file.
                oInfo.m_dwOffset = osValue.Size();
                osValue.Marshal(KeyValuePair.Key);
                osValue.Marshal(KeyValuePair.Value);
                oInfo.m_dwSize = osValue.Size() - oInfo.m_dwOffset;

                oFile.m_oMapKey2OffsetInfo[KeyValuePair.Key] = oInfo;
            }
            {
                COctetsStream osAbstract = new COctetsStream();
                {
                    // Two uint placeholders are written: the first will hold the size of
                    // everything after it in the header, the second the file offset where data
                    // begins.
                    uint dwValue = 0;
                    osAbstract.Marshal(dwValue);
                    uint nOldSize = osAbstract.Size();

                    osAbstract.Marshal(dwValue);
                    foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> oPair in oFile.m_oMapKey2OffsetInfo)
                    {
                        osAbstract.Marshal(oPair.Key);
                        osAbstract.Marshal(oPair.Value.m_dwOffset);
                        osAbstract.Marshal(oPair.Value.m_dwSize);
                    }
                    
                    // Overwrites the first placeholder with the header length after the first
                    // uint, which is the amount _RealLoadTableAbstract reads in its second step.
                    osAbstract.Set(nOldSize - 4, osAbstract.Size() - nOldSize);
                    // Overwrites the second placeholder with the full header length: if the index
                    // after the first uint takes 24 bytes, the first word holds 24 and this one
                    // 28.
                    osAbstract.Set(nOldSize, osAbstract.Size());
                    // Record data follows straight after the header, matching m_dwBeginDataOffset.
                    osAbstract.PushBack(osValue.Data(), osValue.Size());
                    oWriter = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    oWriter.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
                    oWriter.Flush();
                    oWriter.Close();
                }
            }
        }
		return true;
	}

	// 根据键索引
	public LevelGoodsCfg GetLevelGoodsCfg(ushort key)
	{
        // Records already in memory are returned without touching the file.
        LevelGoodsCfg oValue = null;
        if (m_oMapCfg.TryGetValue(key, out oValue))
        {
            if (oValue != null)
            {
                return oValue;
            }
        }
		// In text or plain binary mode a miss forces a full load; only the indexed binary mode
		// reads a single record.
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if(!m_bRealLoad && !RealLoad())
			{
				return null;
			}
		}
		else
		{
			// Keys not listed in the index return null without reading any record data.
			if(!_LoadTableAbstract())
			{
				return null;
			}
			
			TableAbstractOffsetInfo pInfo = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pInfo))
			{
				return null;
			}			
			// Reads just this key's record into m_oMapCfg; the lookup below then finds it, or
			// finds nothing if the read failed.
			_ReadLoadByKey(m_strRealFileName, key);
		}
        oValue = null;
        m_oMapCfg.TryGetValue(key, out oValue);
		return oValue;
	}
	
	/// <summary>
	/// Lookup in memory only, with no loading; used while parsing to detect keys that already
	/// exist.
	/// </summary>
	private LevelGoodsCfg _GetLevelGoodsCfg(ushort key)
	{
        LevelGoodsCfg oValue = null;
        if (!m_oMapCfg.TryGetValue(key, out oValue))
        {
            return null;
        }
		return oValue;
	}
	
	// 取得所有的cfg
	public SortedDictionary<ushort,LevelGoodsCfg> GetAllLevelGoodsCfg()
	{
        // Forces a full load even in indexed mode, and returns the live internal map itself, so
        // changes made by the caller affect this table.
        if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
        
		return m_oMapCfg;
	}
	
	// 获得行数
	public uint GetCount()
	{
		// Text and plain binary modes count records after a full load.
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if(!m_bRealLoad && !RealLoad())
			{
				return 0;
			}
			
			return (uint)m_oMapCfg.Count;
		}
		else
		{
			// Indexed mode counts index entries, so no record data needs to be read.
			if (!_LoadTableAbstract())
			{
				return 0;
			}

            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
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
    /// Reads one record from the open stream at the data-area start plus the record's offset, and
    /// adds it to the map.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        // An already-loaded key counts as success, so this never adds a key twice.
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
            // A short read counts as failure and leaves the map unchanged.
            if (m_pFileReader.ReadFile(
                m_oFileStream,
                (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset),
                os.Data(),
                0,
                (int)oInfo.m_dwSize
                ) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("LevelGoodsTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            LevelGoodsCfg oPair = new LevelGoodsCfg();
            // The key stored in the record overwrites oKey, so the map entry uses the key read
            // from the file.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oPair);

            m_oMapCfg.Add(oKey, oPair);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI(
                "LevelGoodsTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error",
                strFilePath,
                oKey
                );
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads only the header: the first uint gives the header length, then the begin-data offset
    /// and the key, offset and size triples follow until that block ends.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Returns success at once when an index is already loaded, whatever file name is passed.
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

            // The stream opened here is kept in the field and is not closed when the index read
            // fails.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint dwOffset = 0;

            LevelGoodsTableAbstract oFile = new LevelGoodsTableAbstract();

            os.Clear();
            os.Resize(sizeof(uint));
            if (m_pFileReader.ReadFile(
                m_oFileStream,
                (int)dwOffset,
                os.Data(),
                0,
                sizeof(uint)
                ) != sizeof(uint))
            {
                CLogProcessor.Instance().LOG_CRI("LevelGoodsTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwAbstractSize = 0;
            os.UnMarshal(ref dwAbstractSize);

            os.Clear();
            // The second read starts right after the first uint and reads exactly the number of
            // bytes that uint gives.
            os.Resize(dwAbstractSize);
            if (m_pFileReader.ReadFile(
                m_oFileStream,
                (int)dwOffset + sizeof(uint),
                os.Data(),
                0,
                (int)dwAbstractSize
                ) != dwAbstractSize)
            {
                CLogProcessor.Instance().LOG_CRI("LevelGoodsTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The first value in the block is the data-area offset, followed by the index triples.
            os.UnMarshal(ref oFile.m_dwBeginDataOffset);
            while (!os.eos())
            {
                ushort nKey = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref nKey);
                os.UnMarshal(ref oInfo.m_dwOffset);
                os.UnMarshal(ref oInfo.m_dwSize);

                oFile.m_oMapKey2OffsetInfo.Add(nKey, oInfo);
            }

            m_oTableAbstract = oFile;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("LevelGoodsTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream kept open for indexed reads; safe to call when no stream is open.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public LevelGoodsTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Index of the indexed binary layout: where record data starts, and each key's offset and size
    /// within that data area, sorted by key.
    /// </summary>
    public class LevelGoodsTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// The records loaded so far, sorted by level; in indexed mode this can hold only part of the
    /// table.
    /// </summary>
    private SortedDictionary<ushort, LevelGoodsCfg> m_oMapCfg = new SortedDictionary<ushort, LevelGoodsCfg>();
}
#pragma warning restore 1591
