/*
 * Holds one RestrictionCfg per EUnitType, filled either by parsing a tab-separated text table or
 * by unmarshalling a binary .bytes file through the CTableMgr's shared COctetsStream. Load only
 * records the manager, reader, file name and format; RealLoad, GetRestrictionCfg,
 * GetAllRestrictionCfg and GetCount then load on demand, trying the given name first and then a
 * variant carrying the manager's suffix. The static HasTableAbstract switches the binary layout
 * between one marshalled map and an indexed file whose header maps each key to an offset and size.
 * With the indexed layout, GetRestrictionCfg reads single entries from a file stream kept open
 * until UnInit. CreateOctetsFile turns a loaded text table into the matching binary layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

using BYTE = System.Byte;
using WORD = System.UInt16;
using DWORD = System.UInt32;
using QWORD = System.UInt64;
using FLOAT = System.Single;

public class RestrictionTable
{
    /// <summary>
    /// Cache of loaded configurations, kept sorted by unit type; in indexed mode it fills one key
    /// at a time, otherwise all at once.
    /// </summary>
    private SortedDictionary<EUnitType, RestrictionCfg> m_oMapCfg = new SortedDictionary<EUnitType, RestrictionCfg>();

    private CTableMgr m_oTableMgr = null;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, either the plain name or the suffixed variant;
    /// CreateOctetsFile appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; after that _RealLoad returns true at once without reading
    /// again.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile;
	private IFileReader m_pFileReader = null;

    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it later;
    /// released by UnInit.
    /// </summary>
    private System.IO.FileStream m_oFileStream = null;
    /// <summary>
    /// Index of the binary file, built once and then reused; null until the header has been read.
    /// </summary>
    private RestrictionTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Reads only the index header, using the same name fallback as RealLoad, so single entries can
    /// be fetched later without loading the whole table.
    /// </summary>
    private bool _LoadTableAbstract()
    {
	    if(_RealLoadTableAbstract(m_strFileName))
	    {
		    m_strRealFileName = m_strFileName;
		    return true;
	    }

	    string strTableFullName = "";
	    // Builds the suffixed name by inserting "_" plus the manager's suffix before the last
	    // extension; for a name ending in ".bytes" it goes before the extension in front of that.
	    // For example, with suffix "x", "R.txt.bytes" becomes "R_x.txt.bytes", "R.txt" becomes
	    // "R_x.txt" and "R" becomes "R_x".
	    int nPos = m_strFileName.LastIndexOf('.');
	    if(nPos >= 0)
	    {
		    if(m_strFileName.Substring(nPos+1) == "bytes")
		    {
			    int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
			    if(nPos2 >= 0)
				    nPos = nPos2;
		    }

		    strTableFullName += m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
	    }
	    else
	    {
		    strTableFullName += m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix; 
	    }
        if (_RealLoadTableAbstract(strTableFullName))
        {
            m_strRealFileName = strTableFullName;
            return true;
        }

	    return false;
    }

    /// <summary>
    /// Full load with name fallback: the plain file name is tried first, then the suffixed variant
    /// built the same way as in _LoadTableAbstract.
    /// </summary>
    public bool RealLoad()
    {
	    if(_RealLoad(m_strFileName))
	    {
		    m_strRealFileName = m_strFileName;
		    return true;
	    }

	    string strTableFullName = "";
	    int nPos = m_strFileName.LastIndexOf('.');
	    if(nPos >= 0)
	    {
		    if(m_strFileName.Substring(nPos+1) == "bytes")
		    {
			    int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
			    if(nPos2 >= 0)
				    nPos = nPos2;
		    }

		    strTableFullName += m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
	    }
	    else
	    {
		    strTableFullName += m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix; 
	    }
        if (_RealLoad(strTableFullName))
        {
            m_strRealFileName = strTableFullName;
            return true;
        }

	    return false;
    }

    /// <summary>
    /// Appends one line of load statistics; nothing is written until the index header exists. In
    /// indexed mode, Total is the number of keys in the file and Loaded is the number fetched so
    /// far.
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
    /// Loads every entry from the given file into m_oMapCfg, taking one of three paths: a whole-map
    /// binary, an indexed binary, or a text table.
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

	    if(!m_bIsTabFile)
	    {
		    if(!HasTableAbstract)
		    {
			    // The stream belongs to the manager and is cleared before use, so its contents are
			    // only valid until the next load through the same manager.
			    COctetsStream oStream = m_oTableMgr.os;
			    oStream.Clear();
			    if(!m_pFileReader.ReadOctetsFile(strFileName, oStream))
			    {
				    return false;
			    }

			    try
			    {
				    oStream.UnMarshal(m_oMapCfg);
			    }
			    catch(Exception e)
			    {
				    CLogProcessor.Instance().LOG_CRI("RestrictionTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
				    return false;
			    }
		    }
		    else
		    {
			    try
			    {
				    // The header must be read first, because it supplies the file stream and the
				    // offset where entry data begins.
				    if(!_RealLoadTableAbstract(strFileName))
				    {
					    return false;
				    }
				    COctetsStream oStream = m_oTableMgr.os;
				    oStream.Clear();
				    // Everything after the header is entry data. For example, a 500-byte file with
				    // a begin offset of 32 gives a 468-byte buffer read from offset 32.
				    DWORD dwDataBufferSize = (DWORD)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
				    oStream.Clear();
				    oStream.Resize(dwDataBufferSize);

				    if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oStream.Data(), 0, (int)dwDataBufferSize) != (long)dwDataBufferSize)
				    {
					    CLogProcessor.Instance().LOG_CRI("RestrictionTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
							    return false;
				    }

				    // Entries are stored back to back as key then value, so they are read in pairs
				    // until the stream ends.
				    while(!oStream.eos())
						    {
					    EUnitType eKey = EUnitType.EUT_INVALID;
					    RestrictionCfg oValue = new RestrictionCfg();

					    oStream.UnMarshal(ref eKey);
					    oStream.UnMarshal(oValue);
					    // If a key appears twice in the data, the first value is kept and later
					    // ones are dropped.
					    if(!m_oMapCfg.ContainsKey(eKey))
					    {
						    m_oMapCfg.Add(eKey, oValue);
					    }

						    }
			    }
			    catch(Exception e)
			    {
				    CLogProcessor.Instance().LOG_CRI("RestrictionTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
				    return false;
			    }
		    }

		    // Both binary paths close the stream after a full load, because every entry is now in
		    // memory.
		    if(m_oFileStream != null)
		    {
			    m_oFileStream.Close();
		    }

		    m_bRealLoad = true;
		    return true;
	    }

        // Text path: a missing or empty file counts as a failed load.
        string fileContent = m_pFileReader.ReadFile(strFileName);
        if (fileContent == null || fileContent.Equals(String.Empty))
        {
            return false;
        }

        TxtTabFile oTabFile = new TxtTabFile(false);

        if( !oTabFile.LoadContent(fileContent) )
	    {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
	    }

        // Rows are grouped by unit type: a row with an empty UnitType cell belongs to the group of
        // the row above it.
        EUnitType eLastUnitType = EUnitType.EUT_INVALID;

	    // 循环所有行
	    int k=0;
	    for(k=0; k< oTabFile.GetRowCount(); k++)
	    {
            //根据表中数据生成它们的配置对象，并产生关联
            string strSource;

		    // Fill m_eUnitType
		    oTabFile.GetUtf16StringWithoutEmpty(k, "UnitType", "", out strSource);
		    EUnitType eUnitType = EUnitType.EUT_INVALID;
		    if(strSource != "")
		    {
                try
                {
                    // A name that does not parse leaves the key as EUT_INVALID, and the row is
                    // still processed under that key.
                    eUnitType = (EUnitType)Enum.Parse(typeof(EUnitType), strSource);
                }
                catch (Exception e)
                {
                }
		    }

            // An empty UnitType on the very first row marks the table as loaded with no entries
            // and stops reading the remaining rows.
            if (strSource == "" && k == 0)
            {
                //兼容运营配置中有空行，无关数据的情况
                m_bRealLoad = true;
                return true;
            }

		    // 第1条记录，或者是读到新总类
		    RestrictionCfg pNewRestrictionCfg = null;
		    // A new group starts on row 0 or when a non-empty type differs from the previous row's
		    // type. A type that comes back after another type has appeared fails the whole load
		    // with a duplicate error.
		    if( (strSource != "" && eLastUnitType != eUnitType) || k == 0) 
		    {
			    // 判断是否已经相同的角色职业配置
			    if(_GetRestrictionCfg(eUnitType) != null)
			    {
				    // The reported line is the row index plus 3.
				    CLogProcessor.Instance().LOG_CRI("RestrictionTable::Load, Error in line {0}, Key '{1}' already exists!", k+3, eUnitType);	
				    return false;
			    }

			    pNewRestrictionCfg = new RestrictionCfg();
			    pNewRestrictionCfg.m_eUnitType		     = eUnitType;

			    m_oMapCfg[pNewRestrictionCfg.m_eUnitType] = pNewRestrictionCfg;
		    }
		    else
		    {
			    // 把eUnitType设回去
			    eUnitType = eLastUnitType;
		    }
		

		    // 索引出相应职业的配置
		    RestrictionCfg pRestrictionCfg = _GetRestrictionCfg(eUnitType);

		    // 记录已经Load的限制类型
		    bool bLoadCfg = false;

		    RestrictionDetail oRestrictionDetail = new RestrictionDetail();

            string strNpcType, strHeroType;

            oTabFile.GetUtf16StringWithoutEmpty(k, "NpcType", "", out strNpcType);
            // A row adds a RestrictionDetail only when its NpcType cell is filled; rows without it
            // only set or continue the unit type group.
            bLoadCfg = strNpcType != "";
            if (bLoadCfg)
            {
                if (strNpcType == "")
                {
                    strNpcType = "ENpcType.ENT_INVALID_NPC";
                }
                try
                {
                    // On a parse failure the detail keeps its default field values.
                    oRestrictionDetail.m_eNpcType = (ENpcType)Enum.Parse(typeof(ENpcType), strNpcType);
                }
                catch (Exception e)
                {
                }

                oTabFile.GetUtf16StringWithoutEmpty(k, "HeroType", "", out strHeroType);
                if (strHeroType == "")
                {
                    strHeroType = "EHeroType.EHERO_TYPE_INVALIDE";
                }
                try
                {
                    oRestrictionDetail.m_eHeroType = (EHeroType)Enum.Parse(typeof(EHeroType), strHeroType);
                }
                catch (Exception e)
                {
                }

                // A missing coefficient cell reads as 0.
                oTabFile.GetFloat(k, "PhysicsCoef", 0.0f, out oRestrictionDetail.m_fPhysicsCoef);

                oTabFile.GetFloat(k, "AgilityCoef", 0.0f, out oRestrictionDetail.m_fAgilityCoef);

                oTabFile.GetFloat(k, "ControlCoef", 0.0f, out oRestrictionDetail.m_fControlCoef);

                oTabFile.GetFloat(k, "InvalidCoef", 0.0f, out oRestrictionDetail.m_fInvalidCoef);
                pRestrictionCfg.m_oRestrictionDetailVector.Add(oRestrictionDetail);
            }

            // 记录该行读出的总类
            eLastUnitType = pRestrictionCfg.m_eUnitType;
	    }

	
	    m_bRealLoad = true;
	    return true;
    }

    /// <summary>
    /// Records the manager, reader, name and format. When bRealLoad is false nothing is read and
    /// the method returns true, so loading happens later on first access.
    /// </summary>
    public bool Load(	CTableMgr	oTableMgr,
                        IFileReader pFileReader,
                        string		strFileName,
                        bool		bRealLoad,
                        bool		bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
	    m_pFileReader = pFileReader;

	    m_bIsTabFile = bIsTabFile;

        // With bRealLoad set, the result is that of RealLoad.
        return (bRealLoad == false || RealLoad());
    }
 
    /// <summary>
    /// Writes the loaded text table as a binary file. It returns false for a table that was itself
    /// loaded from binary, or when the load fails.
    /// </summary>
    public bool CreateOctetsFile()
    {
	    if(!m_bIsTabFile)
		    return false;

	    if(!m_bRealLoad)
	    {
		    if(!RealLoad())
			    return false;
	    }

	    if(!HasTableAbstract)  
	    {  
		    COctetsStream oStream = m_oTableMgr.os;
		    oStream.Clear();
		    // Whole-map layout: the file holds the marshalled dictionary and nothing else, which
		    // is what the non-indexed branch of _RealLoad unmarshals.
		    oStream.Marshal(m_oMapCfg);

        System.IO.FileStream writeStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
        writeStream.Write(oStream.Data(), 0, (int)oStream.Size());
        writeStream.Flush();
        writeStream.Close();
	    }
	    else
	    {
		    RestrictionTableAbstract oRestrictionTableAbstract = new RestrictionTableAbstract();
		    COctetsStream oDataStream = m_oTableMgr.os;
		    oDataStream.Clear();

		    System.IO.FileStream pWriteFile = null;
		    // Each entry's offset is measured from the start of the data block, not from the start
		    // of the file. The size is the number of bytes its key and value took.
		    foreach(KeyValuePair<EUnitType, RestrictionCfg> kv in m_oMapCfg)
		    {
			    TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
			    oInfo.m_dwOffset = oDataStream.Size();
			    oDataStream.Marshal(kv.Key);
			    oDataStream.Marshal(kv.Value);
			    oInfo.m_dwSize       = oDataStream.Size() - oInfo.m_dwOffset;
			    oRestrictionTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = oInfo; 

		    }
		    {
			    COctetsStream oHeaderStream = new COctetsStream();
			    //写入索引头
			    {
				    // Header layout: a DWORD giving the header length after itself, a DWORD giving
				    // the absolute start of the data, then one key, offset and size entry per
				    // table entry.
				    DWORD dwIndexHeaderOffsetPos = 0;
				    DWORD dwTemp = 0;
				    oHeaderStream.Marshal(dwIndexHeaderOffsetPos);
				    //TablePartial::TablePartialAbstract中， 将完整的FileStream中前面Marshal到一个新的Stream中的大小， 跳过这些就可以Map到我们的数据
				    DWORD dwHeaderBeginSetPos = oHeaderStream.Size();
				    //压入与TablePartial::TablePartialAbstract字节对齐的数据，确保无任何问题
				    oHeaderStream.Marshal(dwTemp);
				    //将所有数据偏移的头压入，便于识别
				    foreach(KeyValuePair<EUnitType, TableAbstractOffsetInfo> kv in oRestrictionTableAbstract.m_oMapKey2OffsetInfo)
				    {
					    oHeaderStream.Marshal(kv.Key);
					    oHeaderStream.Marshal(kv.Value.m_dwOffset);
					    oHeaderStream.Marshal(kv.Value.m_dwSize);
				    }
				    //数据包括： _begin, _size, Header, Data
				    oHeaderStream.Set(dwHeaderBeginSetPos-4, oHeaderStream.Size()-dwHeaderBeginSetPos);
				    // The second placeholder becomes the full header size (32 in the example
				    // above), which the reader uses as m_dwBeginDataOffset.
				    oHeaderStream.Set(dwHeaderBeginSetPos, oHeaderStream.Size());
				    //移动数据
				    oHeaderStream.PushBack(oDataStream.Data(), oDataStream.Size());
				    pWriteFile = new System.IO.FileStream(m_strRealFileName +  ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				    pWriteFile.Write(oHeaderStream.Data(), 0, (int)oHeaderStream.Size());
				    pWriteFile.Flush();
				    pWriteFile.Close();
			    }
		    }
	    }
	    return true;
    }

    /// <summary>
    /// Returns the cached entry if there is one. Otherwise it reads only this key from the indexed
    /// binary file, or does a full load in the other modes. It returns null when the key is absent
    /// or loading fails.
    /// </summary>
    public RestrictionCfg GetRestrictionCfg(EUnitType key)
    {
        RestrictionCfg result = null;
        if (m_oMapCfg.TryGetValue(key, out result) && result != null)
        {
            return result;
        }

        // Lazy per-key reading applies only to indexed binary files; a text source is always
        // loaded in full.
        if (HasTableAbstract && !m_bIsTabFile)
        {
            if (! _LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo oOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
            {
                return null;
            }
	     
            // Its return value is ignored; the lookup below yields null if the read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        else
        {
            if (!m_bRealLoad)
            {
                if (!this.RealLoad())
                {
                    return null;
                }
            }
           
        }
        result = null;
        m_oMapCfg.TryGetValue(key, out result);
	    return result;
    }

    private RestrictionCfg _GetRestrictionCfg(EUnitType key)
    {
        RestrictionCfg result = null;
        if(!m_oMapCfg.TryGetValue(key, out result))
	    {
		    return null;
	    } 
	    return result;
    }

    /// <summary>
    /// Forces a full load and returns the live internal dictionary, so changes made by the caller
    /// affect this table.
    /// </summary>
    public SortedDictionary<EUnitType, RestrictionCfg> GetAllRestrictionCfg()
    {
	    if(!m_bRealLoad)
	    {
		    if(!RealLoad())
		    {
			    return null;
		    }

	    }
	    return m_oMapCfg;
    }

    /// <summary>
    /// For indexed binary files the count comes from the header alone, without reading any entry
    /// data; otherwise a full load is needed.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract && ! m_bIsTabFile)
        {
            if (! _LoadTableAbstract())
            {
                return 0;
            }

            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
        else
        {
            if (!m_bRealLoad)
            {
                if (!this.RealLoad())
                {
                    return 0;
                }

            }

            return (uint)m_oMapCfg.Count;
        }
    }

    public bool HasRealLoad { get { return m_bRealLoad; } }

    public string GetFileName()
    {
	    return m_strFileName;
    }

    public string GetRealFileName()
    {
	    return m_strRealFileName;
    }

    /// <summary>
    /// Static, so one setting governs the binary layout written and read by every RestrictionTable
    /// instance.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Reads one entry at m_dwBeginDataOffset plus its own offset, using the size recorded in the
    /// header. It needs the header and its open file stream to be loaded already.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, EUnitType oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo oOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
        {
            return false;
        }

        try
        {
            COctetsStream oStream = m_oTableMgr.os;
            oStream.Clear();
            oStream.Resize(oOffsetInfo.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), oStream.Data(), 0, (int)oOffsetInfo.m_dwSize) != (long)oOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("RestrictionTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            RestrictionCfg oValue = new RestrictionCfg();
            // The key read back from the data overwrites oKey, and that stored key is the one
            // added to the cache.
            oStream.UnMarshal(ref oKey);
            oStream.UnMarshal(oValue);
            m_oMapCfg.Add(oKey, oValue);
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("RestrictionTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Opens the binary file and parses only its header into m_oTableAbstract, leaving the file
    /// open. It gives up unless HasTableAbstract is set and the source is binary.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (!RestrictionTable.HasTableAbstract)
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
            COctetsStream oStream = m_oTableMgr.os;
            oStream.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            int nOffset = 0;

            RestrictionTableAbstract oRestrictionTableAbstract = new RestrictionTableAbstract();

            oStream.Clear();
            oStream.Resize(4);
            // The first four bytes give the length of the rest of the header, as written by
            // CreateOctetsFile.
            if (m_pFileReader.ReadFile(m_oFileStream, nOffset, oStream.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("RestrictionTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            DWORD dwTemp = 0;
            oStream.UnMarshal(ref dwTemp);
            oStream.Clear();
            oStream.Resize(dwTemp);

            if (m_pFileReader.ReadFile(m_oFileStream, nOffset + 4, oStream.Data(), 0, (int)dwTemp) != (long)dwTemp)
            {
                CLogProcessor.Instance().LOG_CRI("RestrictionTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The first header field is the absolute file offset where entry data begins.
            oStream.UnMarshal(ref oRestrictionTableAbstract.m_dwBeginDataOffset);

            // The remaining header bytes are key, offset and size entries; a repeated key makes
            // Add throw, and the catch below turns that into a failed load.
            while (!oStream.eos())
            {
                EUnitType eKey = EUnitType.EUT_INVALID;
                TableAbstractOffsetInfo oValue = new TableAbstractOffsetInfo();
                oStream.UnMarshal(ref eKey);
                oStream.UnMarshal(ref oValue.m_dwOffset);
                oStream.UnMarshal(ref oValue.m_dwSize);

                oRestrictionTableAbstract.m_oMapKey2OffsetInfo.Add(eKey, oValue);
            }

            m_oTableAbstract = oRestrictionTableAbstract;
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("RestrictionTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the file stream kept open for per-key reads and clears the field.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public RestrictionTableAbstract TableAbstract { get { return m_oTableAbstract; } }

    /// <summary>
    /// In-memory form of the binary index: where entry data starts in the file, and each key's
    /// offset and size relative to that point.
    /// </summary>
    public class RestrictionTableAbstract
    {
        public DWORD m_dwBeginDataOffset = 0;
        public SortedDictionary<EUnitType, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<EUnitType,TableAbstractOffsetInfo>();
    }
}
