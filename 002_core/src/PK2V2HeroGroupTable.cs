/*
 * Loads a keyed table of PK2V2HeroGroupCfg records, either by parsing a tab-separated text file
 * row by row or by unmarshaling a binary octets file, and can write a parsed text table back out
 * as that binary file. Records are cached in a sorted map. The public getters load on first use,
 * so callers only need to call Load before querying. When HasTableAbstract is set and the source
 * is binary, only an index header is read up front, and each record is fetched by offset from a
 * file stream kept open for that purpose. All reading and writing goes through the table manager's
 * shared octets buffer, which each step clears before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using OBBENOR;

using uint8 = System.Byte;
using int8 = System.SByte;
using uint16 = System.UInt16;
using int16 = System.Int16;
using uint32 = System.UInt32;
using int32 = System.Int32;
using uint64 = System.UInt64;
using int64 = System.Int64;
using Octets = COctetsStream;

/// <summary>
/// Each loader tries the configured file name first and then a platform variant. m_strRealFileName
/// records whichever name worked, and m_bRealLoad stops the full table from being loaded twice.
/// </summary>
public class PK2V2HeroGroupTable
{
    //--------------------------------------------
    // 存放实际数据的Map
    //--------------------------------------------
    private SortedDictionary<uint32, PK2V2HeroGroupCfg> m_oMapCfg = new SortedDictionary<uint32, PK2V2HeroGroupCfg>();
    //--------------------------------------------
    // 成员变量
    //--------------------------------------------
    private CTableMgr m_oTableMgr;
    // 文件名
    private string m_strFileName;
    // 实际文件名, 有可能转化为平台相关的文件名
    private string m_strRealFileName;
    // 是否已经实际加载文件
    private bool m_bRealLoad;
    // 标记是文本文件还是二进制文件
    private bool m_bIsTabFile;
    // 文件读取接口
    private OBBENOR.IFileReader m_pFileReader;
    // 当前正在读取的文件流
    private FileStream m_oFileStream;
    
    //--------------------------------------------
    // 表抽要类
    //--------------------------------------------
    public class PK2V2HeroGroupTableAbstract
    {
        // 数据Tagle偏移
        public uint32 m_dwBeginDataOffset;
        // KeyID与数据Table的偏移对应关系
        public SortedDictionary<uint32, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint32, TableAbstractOffsetInfo>();
    };
    // 抽要数据
    private PK2V2HeroGroupTableAbstract m_oTableAbstract;
    
    /// <summary>
    /// Reads only the index header, trying the configured name and then the platform-suffixed name,
    /// in the same way as RealLoad.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // If the plain name works, the name derivation below is skipped.
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strPlatFormFileName = "";
        // Derives the platform file name by inserting "_" plus the manager's suffix before the
        // extension. For "hero.tab.bytes" with suffix "pc", the dot before "bytes" moves back to
        // the ".tab" dot, giving "hero_pc.tab.bytes".
        int lastIdxOfDot = m_strFileName.LastIndexOf('.');
        if (lastIdxOfDot >= 0)
        {
            if(m_strFileName.Substring(lastIdxOfDot+1) == "bytes")
            {
                int lastIdxOfTabDot = m_strFileName.Substring(0,lastIdxOfDot).LastIndexOf('.');
                if(lastIdxOfTabDot >= 0){
                    lastIdxOfDot = lastIdxOfTabDot;
                }
            }
            strPlatFormFileName = m_strFileName.Substring(0, lastIdxOfDot)
                + "_" + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(lastIdxOfDot);
        }
        else
        {
            // With no dot at all, e.g. "hero", the suffix is simply appended, giving "hero_pc".
            strPlatFormFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strPlatFormFileName))
        {
            m_strRealFileName = strPlatFormFileName;
            return true;
        }
        return false;
    }
    //--------------------------------------------
    // 实際讀取表格文件，如果舊檔名讀取失敗，則讀取該平台檔名
    //--------------------------------------------
    public bool RealLoad()
    {
        // Full load with the same two-name fallback. The name that succeeded is kept so
        // CreateOctetsFile and per-key reads use the file that was actually found.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // Same derivation as in _LoadTableAbstract: "hero.txt" with suffix "pc" becomes
        // "hero_pc.txt", and a trailing ".bytes" keeps the inner extension after the suffix.
        string strPlatFormFileName = "";
        int lastIdxOfDot = m_strFileName.LastIndexOf('.');
        if (lastIdxOfDot >= 0)
        {
            if(m_strFileName.Substring(lastIdxOfDot+1) == "bytes")
            {
                int lastIdxOfTabDot = m_strFileName.Substring(0,lastIdxOfDot).LastIndexOf('.');
                if(lastIdxOfTabDot >= 0){
                    lastIdxOfDot = lastIdxOfTabDot;
                }
            }
            strPlatFormFileName = m_strFileName.Substring(0, lastIdxOfDot)
                + "_" + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(lastIdxOfDot);
        }
        else
        {
            strPlatFormFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strPlatFormFileName))
        {
            m_strRealFileName = strPlatFormFileName;
            return true;
        }
        return false;
    }
    //--------------------------------------------
    // LOG输出加载的信息
    //--------------------------------------------
    public void ProfileLoaded(StringBuilder sb)
    {
        // With no index header loaded nothing is printed, even if the records were fully loaded.
        if (m_oTableAbstract == null)
        {
            return;
        }
		// Total is the key count from the index and Loaded is the number of records decoded so
		// far, so a lower Loaded shows partial on-demand loading.
		if (HasTableAbstract)
		{
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
		else
		{
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }
    //--------------------------------------------
    // 實際讀取表格文件
    //--------------------------------------------
    public bool _RealLoad(string strFileName)
    {
        // Once loaded, later calls succeed at once whatever file name is passed, so repeated calls
        // from the getters do no work.
        if (m_bRealLoad)
        {
            return true;
        }
        if (strFileName == "")
        {
            return false;
        }
        
		// Binary source: either one marshaled map (no index) or an indexed file whose data region
		// is decoded record by record.
		if (!m_bIsTabFile)
		{
			if (!HasTableAbstract)
			{
				// The manager's shared buffer is reused, and its previous contents are discarded
				// here.
				Octets mos = m_oTableMgr.os;
				mos.Clear();
				if(!m_pFileReader.ReadOctetsFile(strFileName, mos))
				{
					return false;
				}
				try
				{
					// Decodes the whole sorted map in one call. A decode error is logged and
					// reported as failure rather than thrown.
					mos.UnMarshal(m_oMapCfg);
				}
				catch (Exception ex)
				{
					CLogProcessor.Instance().LOG_CRI("PK2V2HeroGroupTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					// The index header must be read first because it supplies the data region's
					// start offset and opens m_oFileStream.
					if(!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}
                    
                    Octets mos = m_oTableMgr.os;
                    mos.Clear();
					
					// The data region runs from the header's begin offset to the end of the file.
					// For example, a 100-byte file with begin offset 32 leaves 68 bytes to decode.
					uint32 dwSize = (uint32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					mos.Clear();
					mos.Resize(dwSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, mos.Data(), 0, (int)dwSize) != dwSize)
					{
						CLogProcessor.Instance().LOG_CRI("PK2V2HeroGroupTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					
					// Each record in the data region is a key followed by its config, the same
					// layout CreateOctetsFile writes.
					while( !mos.eos() )
					{
						uint32 oKey = 0;
						PK2V2HeroGroupCfg oCfg = new PK2V2HeroGroupCfg();
						((IOctetsStream)mos).UnMarshal(ref oKey);
						((IOctetsStream)mos).UnMarshal(oCfg);
						// If a key repeats, the first record is kept and later ones are dropped.
						if( !m_oMapCfg.ContainsKey(oKey) )
						{
							m_oMapCfg.Add(oKey, oCfg);
						}
					}
				}
				catch (Exception ex)
				{
					CLogProcessor.Instance().LOG_CRI("PK2V2HeroGroupTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			
			// After a full load every record is in memory, so the stream used for per-key reads is
			// closed here.
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
            m_bRealLoad = true;
			return true;
		}
        // Text source: an empty or unreadable file counts as failure.
        string strText = m_pFileReader.ReadFile(strFileName);
        if (strText == null || strText.Equals(string.Empty))
        {
            return false;
        }
        // Passing false turns off automatic splitting of the first folded column.
        TxtTabFile oFile = new TxtTabFile(false); //不需要自动分割第1折叠列
        if (!oFile.LoadContent(strText))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // curkey holds the ID of the record the current row belongs to, so rows with a blank or
        // repeated ID are treated as continuation rows of the record above.
        uint32 curkey = 0;
        for (int i = 0; i < oFile.GetRowCount(); i++)
        {
			string sLeader;
            oFile.GetUtf16StringWithoutEmpty(i, "ID", "", out sLeader);
            uint32 key = 0;
            oFile.GetUInt32(i, "ID", 0, out key);
            // A first row with no ID means the table is empty, and this still counts as a
            // successful load.
            if (sLeader == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            PK2V2HeroGroupCfg cfg = null;
 
            // A new record starts when the row has a non-empty ID that differs from the current
            // one, and row 0 always starts one. Adjacent rows with the same ID are therefore not
            // counted as duplicates, but a repeat further down is.
            if ((sLeader != "" && curkey != key) || i == 0)
            {
                if( _GetPK2V2HeroGroupCfg(key) != null )
                {
					// The logged line number is the row index plus three.
					CLogProcessor.Instance().LOG_CRI("PK2V2HeroGroupTable::Load, Error in line {0}, Key '{1}' already exists!", (i+3), key);
                    return false;
                }
                cfg = new PK2V2HeroGroupCfg();
                ///< 唯一表现
                cfg.m_dwID = key;
                ///< 推荐上阵英雄数量(S降序)
                oFile.GetUInt32(i, "VisibleHeroCountS", 0, out cfg.m_dwVisibleHeroCountS);
                ///< 推荐上阵替补英雄数量(S降序)
                oFile.GetUInt32(i, "HideHeroCountS", 0, out cfg.m_dwHideHeroCountS);
                ///< 推荐上阵英雄数量(A4降序)
                oFile.GetUInt32(i, "VisibleHeroCountA", 0, out cfg.m_dwVisibleHeroCountA);
                ///< 推荐上阵替补英雄数量(A4降序)
                oFile.GetUInt32(i, "HideHeroCountA", 0, out cfg.m_dwHideHeroCountA);
                ///< 每日概率
                oFile.GetUInt32(i, "Probability", 0, out cfg.m_dwProbability);
                ///< APP推荐组成图（etc. ID1_ID2_ID3_ImageID）
                oFile.GetUtf16String(i, "IconId", "", out cfg.m_strIconId);
                ///< APP推荐说明文本
                oFile.GetUtf16String(i, "Text", "", out cfg.m_strText);
                ///< 窗口背景颜色R
                oFile.Getbyte(i, "R", 0, out cfg.m_btR);
                ///< 窗口背景颜色G
                oFile.Getbyte(i, "G", 0, out cfg.m_btG);
                ///< 窗口背景颜色B
                oFile.Getbyte(i, "B", 0, out cfg.m_btB);

                // Records are keyed by their ID column, and a missing ID reads as 0.
                m_oMapCfg[cfg.m_dwID] = cfg;
            }
            else
            {
                // Continuation row: nothing is read from it, and the record above stays current.
                key = curkey;
            }
            // Looks up the current record again so curkey follows the record just created or kept.
            cfg = _GetPK2V2HeroGroupCfg(key);
			curkey = cfg.m_dwID;
        }
        m_bRealLoad = true;
        return true;
    }
    //--------------------------------------------
    // 讀取表格文件(并不实际读取)
    //--------------------------------------------
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores the settings. Unless bRealLoad is true, the file is read later by the first
        // getter that needs it.
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return bRealLoad ? RealLoad() : true;
    }
    //--------------------------------------------
    // 生成该表OCTETS文件
    //--------------------------------------------
    public bool CreateOctetsFile()
    {
        // Output can only be produced from a text source, so calling this on a binary table
        // returns false.
        if ( !m_bIsTabFile )
        {
            return false;
        }
		// Makes sure the text table is parsed before marshaling.
		if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
		// Without an index, the output file is the whole sorted map marshaled in one piece,
		// written as the real file name plus ".bytes".
		if (!HasTableAbstract)
		{
			Octets mos = m_oTableMgr.os;
			mos.Clear();
			mos.Marshal(m_oMapCfg);
			FileStream file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			file.Write(mos.Data(), 0, (int)mos.Size());
			file.Flush();
			file.Close();
		}
		else
		{
			PK2V2HeroGroupTableAbstract pAbstract = new PK2V2HeroGroupTableAbstract();
			
			Octets mos = m_oTableMgr.os;
			mos.Clear();
			
			FileStream file = null;
			// The sorted map means records are written in ascending key order. Each index entry
			// records where that record's key-plus-config bytes start in the data region and how
			// long they are.
			foreach( KeyValuePair<uint32, PK2V2HeroGroupCfg> _item in m_oMapCfg )
			{
				TableAbstractOffsetInfo item = new TableAbstractOffsetInfo();
				// Offsets are relative to the start of the data region, which is why readers add
				// m_dwBeginDataOffset.
				item.m_dwOffset = mos.Size();
				((IOctetsStream)mos).Marshal(_item.Key);
				((IOctetsStream)mos).Marshal(_item.Value);
				item.m_dwSize = mos.Size() - item.m_dwOffset;
				pAbstract.m_oMapKey2OffsetInfo[_item.Key] = item;
			}
			//别名文件头信息
			Octets mosTA = new Octets();
			{
				// Header layout is: header length, then data start offset, then key, offset and
				// size for each record. Two zero placeholders are written first and patched once
				// the index size is known.
				uint32 u32Position = 0;
				((IOctetsStream)mosTA).Marshal(u32Position);//数据区起始标记
				// uLen is the size after the first placeholder, which is also the offset of the
				// second placeholder.
				uint32 uLen = mosTA.Size();
				((IOctetsStream)mosTA).Marshal(u32Position);//索引表位置
				//抽要
				foreach( KeyValuePair<uint32, TableAbstractOffsetInfo> _item in pAbstract.m_oMapKey2OffsetInfo )
				{
					((IOctetsStream)mosTA).Marshal(_item.Key);
					((IOctetsStream)mosTA).Marshal(_item.Value.m_dwOffset);
					((IOctetsStream)mosTA).Marshal(_item.Value.m_dwSize);
				}
				// Patches the first field with the number of bytes that follow it. With four-byte
				// integers and two records of 12 index bytes each, the header is 32 bytes and this
				// stores 28.
				mosTA.Set(uLen-sizeof(uint32), mosTA.Size()-uLen);//头信息长度
				
				// Patches the data start offset with the full header size (32 in that example), so
				// the data bytes appended next begin exactly there.
				mosTA.Set(uLen, mosTA.Size());//数据区起始标记
				mosTA.PushBack(mos.Data(),mos.Size());//数据
				
				file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
				file.Write(mosTA.Data(), 0, (int)mosTA.Size());
				file.Flush();
				file.Close();
			}
		}
		
        return true;
    }
    //--------------------------------------------
    // 根据Key找到对应的Cfg
    //--------------------------------------------
    public PK2V2HeroGroupCfg GetPK2V2HeroGroupCfg(uint32 key)
    {
        PK2V2HeroGroupCfg cfg = null;
        // A cached record is returned at once without touching any file.
        if (m_oMapCfg.TryGetValue(key, out cfg))
        {
            if (cfg != null)
            {
                return cfg;
            }
        }
        // Without an index, or from a text source, a cache miss means a full load of the table.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !this.RealLoad())
            {
                return null;
            }
        }
        else
        {
            // With an index only the header is needed, and a key absent from it returns null
            // without reading any data.
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo pOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffsetInfo))
            {
                return null;
            }
            // Reads just this record from the open stream. Its result is not checked because the
            // map lookup below returns null when it failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
		
        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;
    }
    private PK2V2HeroGroupCfg _GetPK2V2HeroGroupCfg(uint32 key)
    {
        PK2V2HeroGroupCfg cfg = null;
        if (!m_oMapCfg.TryGetValue(key, out cfg))
        {
            return null;
        }
        return cfg;
    }
    //--------------------------------------------
    // 获取全部CFG数据 (用于遍历行结构表)
    //--------------------------------------------
    public SortedDictionary<uint32, PK2V2HeroGroupCfg> GetAllPK2V2HeroGroupCfg()
    {
        // Returns the live map, not a copy. In indexed mode this triggers a full load so every
        // record is present.
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }
    //--------------------------------------------
    // 获取条目总数
    //--------------------------------------------
    public uint32 GetCount()
    {
        // Text or unindexed tables are counted after a full load, returning 0 on failure.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !this.RealLoad())
            {
                return 0;
            }
            return (uint32)m_oMapCfg.Count;
        }
        else
        {
            // Indexed binary tables are counted from the header alone, without decoding any
            // record.
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (uint32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }
    //--------------------------------------------
    // 是否需要真实加载
    //--------------------------------------------
    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }
    //--------------------------------------------
    // 获取文件名
    //--------------------------------------------
    public string GetFileName()
    {
        return m_strFileName;
    }
    //--------------------------------------------
    // 获取真实文件名
    //--------------------------------------------
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }
    //--------------------------------------------
    // 按KeyID读取数据
    //--------------------------------------------
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        // Needs the header to have been read, since it holds the offsets and opened the stream.
        if (m_oTableAbstract == null)
        {
            return false;
        }
        // Already cached, so no read is needed.
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo pOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pOffsetInfo))
        {
            return false;
        }
		
        try
        {
            Octets mos = m_oTableMgr.os;
            mos.Clear();
			
			// The buffer is sized to exactly one record's stored bytes.
			mos.Resize(pOffsetInfo.m_dwSize);
			// The absolute position is the data start plus the record's relative offset; e.g.
			// begin offset 32 and record offset 40 reads from byte 72. A short read is logged and
			// reported as failure.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset+pOffsetInfo.m_dwOffset), mos.Data(), 0, (int)pOffsetInfo.m_dwSize) != pOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("PK2V2HeroGroupTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			// The stored bytes begin with the key, which is decoded again before the config.
			PK2V2HeroGroupCfg oCfg = new PK2V2HeroGroupCfg();
			((IOctetsStream)mos).UnMarshal(ref oKey);
			((IOctetsStream)mos).UnMarshal(oCfg);
			m_oMapCfg.Add(oKey, oCfg);
        }
        catch (Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2HeroGroupTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath,oKey);
            return false;
        }
        return true;
    }
	
    //--------------------------------------------
    // 讀取表格頭信息
    //--------------------------------------------
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The header is read once and then reused for every later lookup.
        if (m_oTableAbstract != null)
        {
            return true;
        }
        // Headers exist only for binary files while HasTableAbstract is enabled. Otherwise this
        // fails and callers fall back to a full load.
        if (!HasTableAbstract)
        {
            return false;
        }
		if ( m_bIsTabFile )
		{
			return false;
		}
        if (strFilePath == "")
        {
            return false;
        }
        try
        {
            Octets mos = m_oTableMgr.os;
            mos.Clear();
            
            // The stream stays open after this method so _ReadLoadByKey can read records later.
            // UnInit or a full load closes it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
			
			uint32 u32Position = 0;
			PK2V2HeroGroupTableAbstract pAbstract = new PK2V2HeroGroupTableAbstract();
			//头信息长度
			mos.Clear();
			// The first four bytes hold the length of the rest of the header.
			mos.Resize(sizeof(uint32));
			if (m_pFileReader.ReadFile(m_oFileStream, (int)u32Position, mos.Data(), 0, sizeof(uint32)) != sizeof(uint32))
			{
				CLogProcessor.Instance().LOG_CRI("PK2V2HeroGroupTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint32 uFileHeadLength = 0;
			((IOctetsStream)mos).UnMarshal(ref uFileHeadLength);
			//头信息
			mos.Clear();
			// Reads the rest of the header, starting right after the length field. It begins with
			// the data start offset, followed by index entries until the buffer ends.
			mos.Resize(uFileHeadLength);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)u32Position+sizeof(uint32), mos.Data(),0,(int)uFileHeadLength) != uFileHeadLength)
			{
				CLogProcessor.Instance().LOG_CRI("PK2V2HeroGroupTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
            ((IOctetsStream)mos).UnMarshal(ref pAbstract.m_dwBeginDataOffset);
			// A key listed twice in the header makes Add throw, which the catch turns into a
			// failed load.
			while( !mos.eos() )
			{
				uint32 oKey = 0;
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				((IOctetsStream)mos).UnMarshal(ref oKey);
				((IOctetsStream)mos).UnMarshal(ref oInfo.m_dwOffset);
				((IOctetsStream)mos).UnMarshal(ref oInfo.m_dwSize);
				pAbstract.m_oMapKey2OffsetInfo.Add(oKey, oInfo);
			}
			// Assigned only after the whole header has parsed, so a failure leaves no partial
			// index behind.
			m_oTableAbstract = pAbstract;
        }
        catch (Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2HeroGroupTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }        
        return true;
    }
    //--------------------------------------------
    //释放该表
    //--------------------------------------------
    public void UnInit()
    {
        // Releases the stream held open for on-demand reads; records already cached remain.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    //--------------------------------------------
    // 取得抽要数据
    //--------------------------------------------
    public PK2V2HeroGroupTableAbstract TableAbstract
    {
        get
        {
            // Null until the header has been read.
            return m_oTableAbstract;
        }
    }
    //是否有索引头
    public static bool HasTableAbstract = false;
}
