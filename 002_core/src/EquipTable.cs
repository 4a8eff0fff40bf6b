/*
 * Loads equipment config records keyed by a uint ID from either a tab-separated text table or a
 * binary file, and can turn a loaded tab table into that binary form. The binary layout depends on
 * the static HasTableAbstract flag: either one marshalled map, or a header of key-to-offset/size
 * entries followed by record data, which allows reading single records on demand. Load only stores
 * settings, and GetEquipCfg, GetCount, GetAllEquipCfg and RealLoad do the loading lazily. Both
 * file-name fallbacks first try the given name, then a variant with the table manager's suffix
 * inserted. Every read and write reuses the manager's shared stream m_oTableMgr.os, clearing it
 * first.
 */
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class EquipTable
{
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	/// <summary>
	/// Name that actually loaded, either the given name or the suffixed variant; CreateOctetsFile
	/// writes to this name plus ".bytes".
	/// </summary>
	private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; from then on _RealLoad returns true without
    /// reading anything.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so single records can be read later;
	/// _RealLoad closes it after a full binary load, and UnInit closes it through the file reader.
	/// </summary>
	private FileStream m_oFileStream;
	/// <summary>
	/// Cache of loaded records; in header mode it fills one key at a time, so it may hold only part
	/// of the table.
	/// </summary>
	private SortedDictionary<uint, EquipCfg> m_oMapCfg = new SortedDictionary<uint, EquipCfg>();
	private EquipTableAbstract m_oTableAbstract;

	// 兼容2个版本数据文件
	public static bool HasTableAbstract = true;

	//读取摘要数据
	private bool _LoadTableAbstract()
	{
		// The name as given is tried first; only on failure is the suffixed name built.
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileName = "";
		int nFind = m_strFileName.LastIndexOf('.');
		if (nFind >= 0)
		{
			if (m_strFileName.Substring(nFind + 1) == "bytes")
			{
				//bytes格式文件
				int nFind2 = m_strFileName.Substring(0, nFind).LastIndexOf('.');
				if (nFind2 >= 0)
				{
					nFind = nFind2;
				}
			}

			// With suffix S, "equip.txt.bytes" becomes "equip_S.txt.bytes" because a "bytes"
			// extension moves the insert point back one dot, "equip.txt" becomes "equip_S.txt",
			// and a name with no dot gets "_S" appended.
			strFileName = m_strFileName.Substring(0, nFind) + '_' + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nFind);
		}
		else
		{
			strFileName = m_strFileName + '_' + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same two-name fallback as _LoadTableAbstract, but loads the whole table; on success
	/// m_strRealFileName records which name worked.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileName = "";
		int nFind = m_strFileName.LastIndexOf('.');
		if (nFind >= 0)
		{
			if (m_strFileName.Substring(nFind + 1) == "bytes")
			{
				//bytes格式文件
				int nFind2 = m_strFileName.Substring(0, nFind).LastIndexOf('.');
				if (nFind2 >= 0)
				{
					nFind = nFind2;
				}
			}

			strFileName = m_strFileName.Substring(0, nFind) + '_' + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nFind);
		}
		else
		{
			strFileName = m_strFileName + '_' + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Appends one line per table; a table whose header was never read adds nothing, so tab-file
	/// and plain binary tables never show up here.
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
	/// Three paths: plain binary map, header-format binary read in full, or tab text parsed row by
	/// row.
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
                //正常文件读取方式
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
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EquipTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Returns true at once if a header is already loaded, so an earlier header and
                    // its open stream are reused whatever name is passed.
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // Everything after the header is record data, so its size is the file length
                    // minus the data start offset.
                    uint dwSize = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("EquipTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records sit back to back as key then config; keys already in the map are
                    // skipped, so records fetched earlier by key keep their existing instances.
                    while (!os.eos())
                    {
                        uint dwKey = 0;
                        EquipCfg cfg = new EquipCfg();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(cfg);
                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey, cfg);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EquipTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }


            // A full load no longer needs per-key reads, so the stream kept open for them is
            // closed here.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

		//读取文件内容
		string strContent = m_pFileReader.ReadFile(strFileName);
		// An empty file counts as a failed load, not an empty table.
		if (strContent == null || strContent.Equals(string.Empty))
		{
			return false;
		}

		//加载tab文件内容
		TxtTabFile oTabFile = new TxtTabFile(false);
		if (!oTabFile.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		uint dwLastKey = 0;
		// A row starts a new record only if its EquipID is non-empty and differs from the previous
		// row's, or it is the first row; any other row is treated as a continuation of the
		// previous record and its other columns are not read.
		for (int i = 0; i < oTabFile.GetRowCount(); ++i)
		{
			//key是否为空
			string strKey;
			oTabFile.GetUtf16StringWithoutEmpty(i, "EquipID", "", out strKey);
			uint dwKey = 0;
			oTabFile.GetUInt32(i, "EquipID", 0, out dwKey);
			// An empty key in the very first row means the table is empty, which is a successful
			// load.
			if (strKey == "" && i == 0)
			{
				//空行
				m_bRealLoad = true;
				return true;
			}

			EquipCfg pCfg = null;
			//key的记录是否合并
			if ( ( strKey != "" && dwLastKey != dwKey ) || i == 0 )
			{
                //现有记录
                if (_GetEquipCfg(dwKey) != null)
				{
					//key已经加载过了
					CLogProcessor.Instance().LOG_CRI("EquipTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwKey);
					// A key seen again after a different key fails the whole load; the reported
					// line is the row index plus 3.
					return false;
				}

				//是新的记录
				pCfg = new EquipCfg();
				pCfg.m_dwEquipID = dwKey;

				//加载数据
				string strEquipPart;
				string strQuality;
				oTabFile.GetUtf16StringWithoutEmpty(i, "EquipPart", "EQUIP_PART_NONE", out strEquipPart);
				// A name that doesn't parse as an enum member is ignored, leaving the field as
				// EquipCfg's default.
				try{ pCfg.m_eEquipPart = (EEquipPart)System.Enum.Parse(typeof(EEquipPart), strEquipPart); }catch(System.Exception){}
				oTabFile.GetUtf16StringWithoutEmpty(i, "EquipQuality", "QUALITY_NONE", out strQuality);
                try{ pCfg.m_eEquipQuality = (EQuality)System.Enum.Parse(typeof(EQuality), strQuality); }catch(System.Exception){}
				oTabFile.GetUInt32(i, "InitAttrMaxHP", 0, out pCfg.m_dwInitAttrMaxHP);
				oTabFile.GetUInt32(i, "InitAttrPhysicsAttack", 0, out pCfg.m_dwInitAttrPhysicsAttack);
				oTabFile.GetUInt32(i, "InitAttrMagicalAttack", 0, out pCfg.m_dwInitAttrMagicalAttack);
				oTabFile.GetUInt32(i, "InitAttrPhysicsDefence", 0, out pCfg.m_dwInitAttrPhysicsDefence);
				oTabFile.GetUInt32(i, "InitAttrMagicalDefence", 0, out pCfg.m_dwInitAttrMagicalDefence);
				oTabFile.GetUInt32(i, "AttrMaxHP", 0, out pCfg.m_dwAttrMaxHP);
				oTabFile.GetUInt32(i, "AttrPhysicsAttack", 0, out pCfg.m_dwAttrPhysicsAttack);
				oTabFile.GetUInt32(i, "AttrMagicalAttack", 0, out pCfg.m_dwAttrMagicalAttack);
				oTabFile.GetUInt32(i, "AttrPhysicsDefence", 0, out pCfg.m_dwAttrPhysicsDefence);
				oTabFile.GetUInt32(i, "AttrMagicalDefence", 0, out pCfg.m_dwAttrMagicalDefence);
				oTabFile.GetUInt32(i, "EquipExp", 0, out pCfg.m_dwEquipExp);
                oTabFile.GetInt32(i, "EquipCost", 0, out pCfg.m_nEquipCost);
				
				m_oMapCfg[pCfg.m_dwEquipID] = pCfg;
			}
			else //有合并记录
			{
				//沿用上一行的key数据
				dwKey = dwLastKey;
			}

			//句柄
			pCfg = _GetEquipCfg(dwKey);
			dwLastKey = pCfg.m_dwEquipID;
		}

	    m_bRealLoad = true;
		return true;
	}

	public EquipTable() 
	{
	}

	/// <summary>
	/// With bRealLoad false nothing is read and the call returns true; loading then happens on
	/// first access.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
			
		return (!bRealLoad || RealLoad());
	}

	//创建octets格式文件
	public bool CreateOctetsFile()
	{
        // Only a table loaded from a tab file can be written; binary-sourced tables return false.
        if (!m_bIsTabFile)
        {
            return false;
        }

		if (!m_bRealLoad && !RealLoad())
		{
			return false;
		}

        if (!HasTableAbstract)
        {
            //正常创建octets文件读取方式
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFileStream.Write(os.Data(), 0, (int)os.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            //摘要数据格式文件创建方式
            EquipTableAbstract oTableAbstract = new EquipTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream oFileStream = null;
            // Each offset is relative to the start of the record block; e.g. a first record of n
            // bytes gets offset 0 and size n, the next offset n.
            foreach (KeyValuePair<uint, EquipCfg> pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo stInfo = new TableAbstractOffsetInfo();
                stInfo.m_dwOffset = os.Size();
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                stInfo.m_dwSize = os.Size() - stInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = stInfo;
            }

            {
                COctetsStream oTemp = new COctetsStream();

                //总文件大小，开始设置为0
                uint dwTotalSize = 0;
                // The header is built in two passes: two uint slots are written as zero, then
                // patched with the real values once the entries' size is known.
                oTemp.Marshal(dwTotalSize);

                //先记录摘要部分大小
                {
                    uint dwBeginTotalSize = oTemp.Size();
                    //把摘要大小保存在文件里面
                    oTemp.Marshal(dwTotalSize);

                    //摘要数据加入key-offsetinfo
                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> pairTmp in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        oTemp.Marshal(pairTmp.Key);
                        oTemp.Marshal(pairTmp.Value.m_dwOffset);
                        oTemp.Marshal(pairTmp.Value.m_dwSize);
                    }

                    //计算总摘要大小
                    oTemp.Set(dwBeginTotalSize - 4, oTemp.Size() - dwBeginTotalSize);
                    oTemp.Set(dwBeginTotalSize, oTemp.Size());

                    //增加数据
                    oTemp.PushBack(os.Data(), os.Size());

                    oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    oFileStream.Write(oTemp.Data(), 0, (int)oTemp.Size());
                    oFileStream.Flush();
                    oFileStream.Close();
                }
            }
        }

		return true;
	}

	//根据key获得记录
	public EquipCfg GetEquipCfg(uint key)
	{
		EquipCfg pCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
		{
			//已经获取过
			return pCfg;
		}

        if (!HasTableAbstract || m_bIsTabFile)
        {
            //正常读取方式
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
            //摘要方式读取单条记录
            //获取Key到offset的数据
            TableAbstractOffsetInfo pChunk = null;
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pChunk) == false)
            {
                return null;
            }
            // The result of the read isn't checked; the map lookup below decides what is returned.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
	}

	//根据key获取记录
	private EquipCfg _GetEquipCfg(uint  key)
	{
		EquipCfg pCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pCfg))
		{
			return null;
		}

		return pCfg;
	}

    /// <summary>
    /// Forces a full load and returns the internal map itself, so a caller that modifies it changes
    /// the table's cache.
    /// </summary>
    public SortedDictionary<uint, EquipCfg> GetAllEquipCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

    //获得总个数
    public uint GetCount()
	{
        // In header mode the count comes from the header entries without loading any record.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            //摘要数据
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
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
    ///  读取指定编号的记录
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        //获取Key到offset的数据
        TableAbstractOffsetInfo pChunk = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pChunk) == false)
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Clear();
            os.Resize(pChunk.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset+pChunk.m_dwOffset), os.Data(), 0, (int)pChunk.m_dwSize) != pChunk.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("EquipTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            EquipCfg cfg = new EquipCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(cfg);

            m_oMapCfg.Add(oKey, cfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EquipTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    //摘要数据方式读取
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The header is parsed once; every later call returns true regardless of the path passed.
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (!HasTableAbstract)
        {
            return false;
        }

        // Tab-file tables never use the header format.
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

            //从文件头开始读摘要数据
            uint dwBeginOffset = 0;
            EquipTableAbstract oTableAbstract = new EquipTableAbstract();

            //先读取摘要数据
            //摘要数据的大小
            os.Clear();
            os.Resize(4);
            // The first 4 bytes hold the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("EquipTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwSize = 0;
            os.UnMarshal(ref dwSize);

            //摘要数据的内容
            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset + 4, os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("EquipTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            //每个key-offset 记录
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint dwKey = 0;
                TableAbstractOffsetInfo pChunk = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref pChunk.m_dwOffset);
                os.UnMarshal(ref pChunk.m_dwSize);

                oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, pChunk);
            }

            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EquipTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public EquipTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Parsed header: where record data starts in the file and, for each key, its record's offset
    /// relative to that start and its size.
    /// </summary>
    public class EquipTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
}
