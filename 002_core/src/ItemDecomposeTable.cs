/*
 * Loads item decompose config records, keyed by a uint source item ID, from either a tab-separated
 * text table or a binary ".bytes" file, and can write the binary form back out from a loaded text
 * table. Load stores the settings and can load everything at once; otherwise the getters load on
 * first use. When the static HasTableAbstract is set, the binary file starts with an index of key,
 * offset and size, so single records can be read by key from a file stream that stays open until
 * UnInit. Reads and writes go through the table manager's shared octets stream, which each step
 * clears before use. When the given file name fails, the loaders retry with the manager's suffix
 * inserted into the name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

public class ItemDecomposeTable
{
	/// <summary>
	/// Holds every record loaded so far. In indexed mode it may hold only the keys read on demand,
	/// so its count can be below the index count.
	/// </summary>
	private SortedDictionary<uint, ItemDecomposeCfg> m_oMapCfg = new SortedDictionary<uint, ItemDecomposeCfg>();
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table has been loaded; after that _RealLoad returns true at once.
    /// </summary>
    private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;

	/// <summary>
	/// Opened by _RealLoadTableAbstract and left open so _ReadLoadByKey can read at offsets in it.
	/// A full indexed load closes it, and UnInit releases it through the reader.
	/// </summary>
	private FileStream	m_oFileStream;
	private ItemDecomposeTableAbstract m_oTableAbstract;

	/// <summary>
	/// Static, so it selects the binary layout for every table instance at once; tab files ignore
	/// it.
	/// </summary>
	public static bool HasTableAbstract = false;

    // 检查是否相应文件，防止要的文件不存在，先把总文件读取成功
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // 没读到，转读分key的分文件
        string strRealFileName = "";
        // For "ItemDecompose.txt.bytes" the last dot is before "bytes", so the split moves to the
        // dot before "txt", giving "ItemDecompose_" + suffix + ".txt.bytes". "a.txt" gives "a_" +
        // suffix + ".txt", and a name with no dot just gets "_" + suffix appended.
        int dotPos = m_strFileName.LastIndexOf('.');
        if (dotPos >= 0)
        {
            if (m_strFileName.Substring(dotPos+1) == "bytes")
            {
                int tempPos = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                if (tempPos >= 0)
                {
                    dotPos = tempPos;
                }
            }
            strRealFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strRealFileName))
        {
            // m_strRealFileName records which name worked, so CreateOctetsFile writes its ".bytes"
            // file next to it.
            m_strRealFileName = strRealFileName;
            return true;
        }
        return false;
    }

	/// <summary>
	/// Loads the whole table, trying the plain name first and then the suffixed name built the same
	/// way as in _LoadTableAbstract.
	/// </summary>
	public bool RealLoad()
	{
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // 没读到，转读分key的分文件
        string strRealFileName = "";
        int dotPos = m_strFileName.LastIndexOf('.');
        if (dotPos >= 0)
        {
            if (m_strFileName.Substring(dotPos + 1) == "bytes")
            {
                int tempPos = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                if (tempPos >= 0)
                {
                    dotPos = tempPos;
                }
            }
            strRealFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }
        return false;
    }

	/// <summary>
	/// Appends one profiling line. Nothing is written until an index has been loaded; with the
	/// index, the line compares the indexed key count with the number of records in memory.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if (m_oTableAbstract == null) return;
		if (HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count +"\n");
		}
	}
    /// <summary>
    /// Reads every record from one file name, either as a whole binary map, as an indexed binary
    /// file, or as a tab table, and marks the table loaded on success.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == "")
            return false;
			
		if(!m_bIsTabFile)
		{
			// Without an index the whole file is one marshalled map, so a single bad record fails
			// the whole load.
			if(!HasTableAbstract)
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
				// 如果某个配置数据错误，全部数据都不能加载，抛出异常，警告配置错误
				catch (Exception ex)
				{
					// 必须输出指出是哪个文件，否则没人帮你查
					CLogProcessor.Instance().LOG_CRI("ItemDecomposeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
					// Record data runs from the index's begin offset to the end of the file, so it
					// is read in one piece.
					uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
					{
						// 必须输出指出是哪个文件，否则没人帮你查
						CLogProcessor.Instance().LOG_CRI("ItemDecomposeTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					while (!os.eos())
					{
						uint Key = 0;
						ItemDecomposeCfg tempData = new ItemDecomposeCfg();
						os.UnMarshal(ref Key);
						os.UnMarshal(tempData);
						// Keys that were already read one at a time through _ReadLoadByKey are
						// kept, not replaced.
						if (!m_oMapCfg.ContainsKey(Key))
						{
							m_oMapCfg.Add(Key, tempData);
						}
					}
				}
				// 如果某个配置数据错误，全部数据都不能加载，抛出异常，警告配置错误
				catch (Exception ex)
				{
					// 必须输出指出是哪个文件，否则没人帮你查
					CLogProcessor.Instance().LOG_CRI("ItemDecomposeTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// The stream is closed once the indexed data has been read in full.
			if(m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(String.Empty))
            return false;

        TxtTabFile pTabFile = new TxtTabFile(false);
        if (!pTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the ID of the record that the previous row created or continued, so that
        // consecutive rows can be grouped.
        uint dwCurSrcItemID = 0;
        for (int row = 0; row < pTabFile.GetRowCount(); ++row)
        {
            string strSrcItemID;
            pTabFile.GetUtf16StringWithoutEmpty(row, "SrcItemID", "", out strSrcItemID);
            uint dwSrcItemID;
            dwSrcItemID = 0;
            pTabFile.GetUInt32(row, "SrcItemID", 0, out dwSrcItemID);
            // 遇到第一个clone定义有问题的记录时中止
            if (strSrcItemID == "" && row == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            ItemDecomposeCfg pCurCfg = null;
            if (strSrcItemID != "" && dwCurSrcItemID != dwSrcItemID || row == 0)
            {
                if (_GetItemDecomposeCfg(dwSrcItemID) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("ItemDecomposeTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, dwSrcItemID);
                    return false;
                }
                pCurCfg = new ItemDecomposeCfg();
                pCurCfg.m_dwSrcItemID = dwSrcItemID;
                pTabFile.GetUInt32(row, "DstItemID", 0, out pCurCfg.m_dwDstItemID);
                pTabFile.GetUInt16(row, "DstItemCount", 0, out pCurCfg.m_wDstItemCount);

                m_oMapCfg[pCurCfg.m_dwSrcItemID] = pCurCfg;
            }
            else
            {
                dwSrcItemID = dwCurSrcItemID;
            }

            // Looks up the record just created or continued so that the next row compares against
            // its ID.
            pCurCfg = _GetItemDecomposeCfg(dwSrcItemID);
            dwCurSrcItemID = pCurCfg.m_dwSrcItemID;
        }
        m_bRealLoad = true;
        return true;
    }

	/// <summary>
	/// Stores the reader, file name and format. With bRealLoad false nothing is read now, and the
	/// getters load later.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		// 有时候，可以单座服务器可以只加载需要的(少的)部分配置
		// 避免加载全部数据，费时费内存（如Demon）
		if (bRealLoad)
		{
			return RealLoad();
		}
		return true;
	}

	/// <summary>
	/// Converts a loaded tab table to binary, so it refuses non-tab tables and loads the table
	/// first if needed. The output is m_strRealFileName plus ".bytes", and an existing file is
	/// overwritten.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if(!m_bIsTabFile)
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
		if(!HasTableAbstract)
		{
			// 防止分文件生成时报错
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
			System.IO.FileStream kds = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			kds.Write(os.Data(), 0, (int)os.Size());
			kds.Flush();
			kds.Close();
		}
		else
		{
			ItemDecomposeTableAbstract pAbstract = new ItemDecomposeTableAbstract();
			COctetsStream osMain = m_oTableMgr.os;
			osMain.Clear();
			FileStream kdsKeySplit = null;

			// Each record is marshalled as key then value into the shared stream. Its offset is
			// counted from the start of the data region, not from the start of the file.
			foreach(KeyValuePair<uint, ItemDecomposeCfg> oPair in m_oMapCfg)
			{
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				oOffsetInfo.m_dwOffset = osMain.Size();
				osMain.Marshal(oPair.Key);
				osMain.Marshal(oPair.Value);
				oOffsetInfo.m_dwSize = osMain.Size() - oOffsetInfo.m_dwOffset;
				pAbstract.m_oMapKey2OffsetInfo[oPair.Key] = oOffsetInfo;
			}
			// The header uses a separate stream because the shared one still holds the record
			// data.
			COctetsStream os = new COctetsStream();
			{
				// Two placeholder uints: the header length after the first uint, then the offset
				// where record data begins.
				uint dwInf = 0;
				os.Marshal(dwInf);
				uint pos = os.Size();
				os.Marshal(dwInf);
				foreach(KeyValuePair<uint, TableAbstractOffsetInfo> oPair in pAbstract.m_oMapKey2OffsetInfo)
				{
					os.Marshal(oPair.Key);
					os.Marshal(oPair.Value.m_dwOffset);
					os.Marshal(oPair.Value.m_dwSize);
				}
				// Back-fills the placeholders to match what _RealLoadTableAbstract reads. With two
				// keys the header is 4 + 4 + 2 * 12 = 32 bytes, so the first uint becomes 28, the
				// second becomes 32, and record data starts at byte 32.
				os.Set(pos - 4, os.Size() - pos);
				os.Set(pos, os.Size());

				os.PushBack(osMain.Data(), osMain.Size());
				kdsKeySplit = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				kdsKeySplit.Write(os.Data(), 0, (int)os.Size());
				kdsKeySplit.Flush();
				kdsKeySplit.Close();
			}
		}
		return true;
	}

    /// <summary>
    /// Returns a cached record first. Otherwise a tab or unindexed table is fully loaded once,
    /// while an indexed binary table loads its index and reads only this key. A key missing from
    /// the index returns null without reading any data.
    /// </summary>
    public ItemDecomposeCfg GetItemDecomposeCfg(uint key)
	{
		ItemDecomposeCfg pData = null;
        if (m_oMapCfg.TryGetValue(key, out pData) && pData != null)
		{
			return pData;
		}
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if(!m_bRealLoad && !RealLoad())
			{
				return null;
			}
		}
		else
		{
			if(!_LoadTableAbstract())
			{
				return null;
			}
			TableAbstractOffsetInfo oInfo = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
			{
				return null;
			}
			_ReadLoadByKey(m_strRealFileName, key);
		}
		pData = null;
        m_oMapCfg.TryGetValue(key, out pData);
        return pData;
	}

    /// <summary>
    /// A lookup in the cache only, with no loading; the tab parser uses it for its duplicate check.
    /// </summary>
    private ItemDecomposeCfg _GetItemDecomposeCfg(uint key)
    {
        ItemDecomposeCfg pData = null;
        if (!m_oMapCfg.TryGetValue(key, out pData))
        {
			return null;
		}
        return pData;
    }

	/// <summary>
	/// Returns the live map, not a copy, so callers that change it change the table. It forces a
	/// full load, even in indexed mode.
	/// </summary>
	public SortedDictionary<uint, ItemDecomposeCfg> GetAllItemDecomposeCfg()
	{
		if(!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}
		return m_oMapCfg;
	}

    /// <summary>
    /// In indexed binary mode the count comes from the index without reading any records; otherwise
    /// the table is fully loaded first.
    /// </summary>
    public uint GetCount()
    {
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return 0;
			}
			return (uint)m_oMapCfg.Count;
		}
		if(!_LoadTableAbstract())
		{
			return 0;
		}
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
    // 按Key分读
   private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        // Needs the index and the open stream from _RealLoadTableAbstract. A key that is already
        // cached is not read again.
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
        // 可能是第一次加载
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The buffer is sized to exactly this record's bytes at begin offset plus record
            // offset. These bytes hold the key followed by the record, in the order
            // CreateOctetsFile wrote them.
            os.Resize(oInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                // 输出指出是哪个文件，否则没人帮你查
                CLogProcessor.Instance().LOG_CRI("ItemDecomposeTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            ItemDecomposeCfg tempData = new ItemDecomposeCfg();
            // The key stored in the file overwrites oKey before the add.
            os.UnMarshal(ref oKey);
            os.UnMarshal(tempData);
            m_oMapCfg.Add(oKey, tempData);
        }
        // 如果某个配置数据错误，全部数据都不能加载，抛出异常，警告配置错误
        catch (Exception ex)
        {
            // 输出指出是哪个文件，否则没人帮你查
            CLogProcessor.Instance().LOG_CRI("ItemDecomposeTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

	// 只加载Abstract表
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// The index is read only once per instance; later calls succeed without touching the file.
		if (m_oTableAbstract != null)
			return true;

		if(!HasTableAbstract)
			return false;

		if(m_bIsTabFile)
			return false;

        if (strFilePath == "")
            return false;

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			// The stream stays open after this method returns, so per-key reads can use it.
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if( m_oFileStream == null)
				return false;
			uint pos = 0;
			ItemDecomposeTableAbstract oAbstract = new ItemDecomposeTableAbstract();
			// 先读压缩数据的大小
			os.Clear();
			// The first 4 bytes hold the length of the rest of the header.
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)pos, os.Data(), 0, 4) != 4)
			{
				// 必须输出指出是哪个文件，否则没人帮你查
				CLogProcessor.Instance().LOG_CRI("ItemDecomposeTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint leftSize = 0;
			os.UnMarshal(ref leftSize);
			os.Clear();
			os.Resize(leftSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)pos + 4, os.Data(), 0, (int)leftSize) != leftSize)
			{
				// 必须输出指出是哪个文件，否则没人帮你查
				CLogProcessor.Instance().LOG_CRI("ItemDecomposeTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			// The header goes on with the data start offset, then key, offset and size triples
			// until the buffer ends.
			os.UnMarshal(ref oAbstract.m_dwBeginDataOffset);

			while (!os.eos())
			{
				uint Key = 0;
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref Key);
				os.UnMarshal(ref oInfo.m_dwOffset);
				os.UnMarshal(ref oInfo.m_dwSize);
				oAbstract.m_oMapKey2OffsetInfo.Add(Key, oInfo);
			}
			m_oTableAbstract = oAbstract;
		}
		// 如果某个配置数据错误，全部数据都不能加载，抛出异常，警告配置错误
		catch (Exception ex)
		{
			// 必须输出指出是哪个文件，否则没人帮你查
			CLogProcessor.Instance().LOG_CRI("ItemDecomposeTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Closes the stream opened for the index. Call it only when the table is finished, because
	/// per-key reads need the stream open until then.
	/// </summary>
	public void UnInit()
	{
		if(m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
	/// <summary>
	/// Exposes the index, which is null until it has been loaded.
	/// </summary>
	public ItemDecomposeTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}


	/// <summary>
	/// In-memory index of an indexed binary file: where record data starts and, for each key, its
	/// offset from that start and its size in bytes.
	/// </summary>
	public class ItemDecomposeTableAbstract
	{
		public uint	m_dwBeginDataOffset;
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	}

}
