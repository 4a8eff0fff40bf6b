/*
 * Loads a byte-keyed table of YaBiaoCfg records from either a tab-separated text file or a binary
 * .bytes file, and can write the binary form back out. Load only stores the reader, the file name
 * and the format. RealLoad then tries the given name and after it a suffixed name, recording
 * whichever one worked. In binary mode the static HasTableAbstract switch picks the layout: either
 * one marshalled map, or a file led by an index of key, offset and size entries. The index lets
 * GetYaBiaoCfg read single records on demand through a file stream kept open for later reads.
 * Binary loading and record marshalling reuse the table manager's shared stream os, which is
 * cleared before each use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Data;
using OBBENOR;

/// <summary>
/// 自动生成的强类型表格数据访问基类
/// 警告：不要手动更改此文件（YaBiaoTable.cs）
/// 相关类：YaBiaoCfg
/// </summary>
public partial class YaBiaoTable
{
    /// <summary>
    /// 表格摘要（辅助数据）
    /// </summary>
    public class YaBiaoTableAbstract
    {
        /// <summary>
        /// 可表格数据起始位置（相对于文件头部）
        /// </summary>
        public uint m_dwBeginDataOffset;
        
        /// <summary>
        /// &lt;key, key表格偏移信息&gt;
        /// </summary>
        public SortedDictionary<byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<byte, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Supplies the file-name suffix used for the fallback path and the shared stream os that the
    /// binary loads and writes here reuse.
    /// </summary>
    private CTableMgr m_oTableMgr;
    /// <summary>
    /// 表格数据
    /// </summary>
    private SortedDictionary<byte, YaBiaoCfg> m_oMapCfg = new SortedDictionary<byte, YaBiaoCfg>();

    private string m_strFileName;
    /// <summary>
    /// Holds whichever of the plain or suffixed name last loaded successfully; CreateOctetsFile
    /// appends .bytes to it to name its output.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Becomes true only after a whole table has been read; records fetched one at a time through
    /// the index do not set it.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    /// <summary>
    /// In index mode, _RealLoadTableAbstract opens this stream and leaves it open so _ReadLoadByKey
    /// can seek to single records; UnInit releases it through the reader.
    /// </summary>
    private IFileReader m_pFileReader;
    private FileStream m_oFileStream;
    
    /// <summary>
    /// Stays null until an index has been read; once it is set, _RealLoadTableAbstract returns at
    /// once, so the index is parsed at most once per instance.
    /// </summary>
    private YaBiaoTableAbstract m_oTableAbstract;
    
    /// <summary>
    /// 是否采用表格摘要优化机制
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Reads only the index, trying the same two names as RealLoad and recording the one that
    /// worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = "";
        int iPos = m_strFileName.LastIndexOf('.');
        if (iPos >= 0)
        {
            if (m_strFileName.Substring(iPos + 1) == "bytes")
            {
                int iPos2 = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                if (iPos2 >= 0)
                {
                    iPos = iPos2;
                }
            }
            strFilePath = m_strFileName.Substring(0, iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iPos);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        
        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tries the configured name first and the suffixed one only if that fails; either success
    /// records the name used in m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = "";
        // With suffix S, Table.txt.bytes becomes Table_S.txt.bytes, because a trailing bytes
        // extension moves the insertion point back one dot; Table.txt becomes Table_S.txt, and a
        // name with no dot becomes Table_S.
        int iPos = m_strFileName.LastIndexOf('.');
        if (iPos >= 0)
        {
            if (m_strFileName.Substring(iPos + 1) == "bytes")
            {
                int iPos2 = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                if (iPos2 >= 0)
                {
                    iPos = iPos2;
                }
            }
            strFilePath = m_strFileName.Substring(0, iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iPos);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        
        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Appends one line per table to a profiling report; in index mode the line gives the number of
    /// indexed keys beside the number of records actually in memory. Nothing is written while no
    /// index has been loaded.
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
    /// Fills m_oMapCfg from one path in one of three ways: a single marshalled map, an indexed
    /// binary file, or tab text. It returns true at once if the table is already loaded, and false
    /// for an empty path.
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
                // Without an index the whole file is one marshalled map, read through the reader
                // into the shared stream.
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
                    CLogProcessor.Instance().LOG_CRI("YaBiaoTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Reading the index also opens m_oFileStream and sets m_dwBeginDataOffset,
                    // which this branch needs before it can size its read.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                
                    COctetsStream os = m_oTableMgr.os;
            
                    // Everything from the data offset to the end of the file is record data; for
                    // example, a 1000-byte file whose data starts at 120 gives 880 bytes to read.
                    uint dwReadSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwReadSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwReadSize) != dwReadSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("YaBiaoTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records are key and value pairs stored back to back. A key already fetched
                    // on its own by _ReadLoadByKey keeps its existing object instead of being
                    // replaced, so references handed out earlier still match the map.
                    while (!os.eos())
                    {
                        byte oKey = 0;
                        YaBiaoCfg oValue = new YaBiaoCfg();
                        os.UnMarshal(ref oKey);
                        os.UnMarshal(oValue);

                        if (!m_oMapCfg.ContainsKey(oKey))
                        {
                            m_oMapCfg.Add(oKey, oValue);
                        }
                    }
                 }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("YaBiaoTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The whole table is now in memory, so later lookups are served from m_oMapCfg rather
            // than from the file.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        // In text mode an empty or unreadable file counts as failure.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // oLastKey tracks the record the previous row belonged to, so that consecutive rows can be
        // grouped.
        byte oLastKey = 0;
        for (int iRow = 0; iRow < oTabFile.GetRowCount(); ++iRow)
        {
          
            string ID;
            oTabFile.GetUtf16StringWithoutEmpty(iRow, "ID", "", out ID);
            byte oKey = 0;
            // Both the raw ID text and its byte value are read; the text decides whether the row
            // starts a record, and the byte becomes the key.
            oTabFile.Getbyte(iRow, "ID", 0, out oKey);
            // An empty ID on the first row means the table has no records, and it still counts as
            // loaded.
            if (ID == "" && iRow == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            YaBiaoCfg oValue = null;
            // A row starts a new record when its ID is non-empty and differs from the previous
            // key, or when it is the first row. Any other row, such as one with an empty ID,
            // continues the previous record, and none of its columns are read.
            if ((ID != ""&&oLastKey != oKey) || iRow == 0)
            {
                if (_GetYaBiaoCfg(oKey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("YaBiaoTable::Load, Error in line {0}, Key '{1}' already exists!", iRow + 3, oKey);
                    return false;
                }

                oValue = new YaBiaoCfg();

                oValue.m_btID = oKey;
                string strVipMaxRobTimes;
                oTabFile.GetUtf16StringWithoutEmpty(iRow, "VipMaxRobTimes", "", out strVipMaxRobTimes);
                // The two list columns are split on '|' into the record's lists, and a failed
                // conversion aborts the whole load.
                if (!StringUtility.ToArray(strVipMaxRobTimes, '|', oValue.m_oVipMaxRobTimes))
                {
                    CLogProcessor.Instance().LOG_CRI("YaBiaoTable::Load, Column name 'VipMaxRobTimes' is error in Row {0}!", iRow + 3);
                    return false;
                }
                string strNewJieBiaoCost;
                oTabFile.GetUtf16StringWithoutEmpty(iRow, "NewJieBiaoCost", "", out strNewJieBiaoCost);
                if (!StringUtility.ToArray(strNewJieBiaoCost, '|', oValue.m_oNewJieBiaoCost))
                {
                    CLogProcessor.Instance().LOG_CRI("YaBiaoTable::Load, Column name 'NewJieBiaoCost' is error in Row {0}!", iRow + 3);
                    return false;
                }
                // The three rate columns default to 0 when missing.
                oTabFile.GetInt32(iRow, "PickRate", 0, out oValue.m_nPickRate);
                oTabFile.GetInt32(iRow, "SoldRate", 0, out oValue.m_nSoldRate);
                oTabFile.GetInt32(iRow, "FightRate", 0, out oValue.m_nFightRate);
                m_oMapCfg[oValue.m_btID] = oValue;
            }
            else
            {
                // Continuation rows keep the previous key so that the lookup below finds the
                // record they belong to.
                oKey = oLastKey;
            }
            // The record is read back from the map so that oLastKey follows the stored record in
            // both branches.
            oValue = _GetYaBiaoCfg(oKey);
            oLastKey = oValue.m_btID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// 载入文件
    /// </summary>
    /// <param name="oTableMgr">表格管理器</param>
    /// <param name="strFileName">文件名（不包含目录部分）</param>
    /// <param name="bRealLoad">是否真正载入文件</param>
    /// <param name="bIsTabFile">是否文本Tab文件</param>
    /// <returns>成功返回true，否则返回false</returns>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores the arguments; with bRealLoad false nothing is read here, and the first
        // getter that needs data triggers RealLoad.
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            return RealLoad();
        }
        else
        {
            return true;
        }
    }
    
    /// <summary>
    /// Converts a loaded tab file into its binary .bytes form, named after m_strRealFileName, in
    /// whichever layout HasTableAbstract selects. It refuses when the source is already binary.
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
            // The layout without an index is the whole map marshalled once, matching the first
            // binary branch of _RealLoad.
            os.Marshal(m_oMapCfg);
            
            FileStream oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFileStream.Write(os.Data(), 0, (int)os.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            YaBiaoTableAbstract oTableAbstract = new YaBiaoTableAbstract();
            
            COctetsStream oDataOs = m_oTableMgr.os;
            oDataOs.Clear();
            FileStream oFileStream = null;
            
            // Records are marshalled into the shared stream in key order; each entry's offset is
            // the stream size before it, and its size is the growth it caused.
            foreach (KeyValuePair<byte, YaBiaoCfg> kv in m_oMapCfg)
            {
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                oTableAbstractOffsetInfo.m_dwOffset = oDataOs.Size();
                oDataOs.Marshal(kv.Key);
                oDataOs.Marshal(kv.Value);
                oTableAbstractOffsetInfo.m_dwSize = oDataOs.Size() - oTableAbstractOffsetInfo.m_dwOffset;
                
                oTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = oTableAbstractOffsetInfo;
            }
            
            {
                // The header needs its own stream because the shared one still holds the record
                // data appended below.
                COctetsStream os = new COctetsStream();
                {
                    // Two placeholder words are written first, the header length and the data
                    // offset; both are filled in once the entries are known.
                    uint dwBeginDataOffset = 0;
                    os.Marshal(dwBeginDataOffset);
                    {
                        uint dwPosSize = os.Size();
                        os.Marshal(dwBeginDataOffset);
                        foreach (KeyValuePair<byte, TableAbstractOffsetInfo> kv in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            os.Marshal(kv.Key);
                            os.Marshal(kv.Value.m_dwOffset);
                            os.Marshal(kv.Value.m_dwSize);
                        }
                        // Position 0 gets the header length counted from after the first word, and
                        // position dwPosSize gets the total header size, which is where record
                        // data begins. With a 40-byte header, 36 and 40 are stored.
                        // _RealLoadTableAbstract reads the file back the same way.
                        os.Set(dwPosSize - 4, os.Size() - dwPosSize);
                        os.Set(dwPosSize, os.Size());
                        os.PushBack(oDataOs.Data(), oDataOs.Size());
                        
                        oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        oFileStream.Write(os.Data(), 0, (int)os.Size());
                        oFileStream.Flush();
                        oFileStream.Close();
                    }
                }
            }
        }

        return true;
    }

      
    /// <summary>
    /// 获得表格数据（强类型YaBiaoCfg表格，非克隆数据！）
    /// </summary>
    /// <param name="key">键值</param>
    /// <returns>YaBiaoCfg表格数据</returns>
    public YaBiaoCfg GetYaBiaoCfg(byte key)
    {
        YaBiaoCfg oValue = null;
        // Returns the record from memory when it is already loaded. Otherwise, without an index or
        // for tab files, the whole table is loaded; in index mode only the requested record is
        // read. Returns null for keys that are not in the table.
        if (m_oMapCfg.TryGetValue(key, out oValue) == true && oValue != null)
        {
            return oValue;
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
                
            TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
            // Keys absent from the index are rejected before any file read.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo))
            {
                return null;
            }
            
            _ReadLoadByKey(m_strRealFileName, key);
        }
        
        oValue = null;
        m_oMapCfg.TryGetValue(key, out oValue);
        return oValue;
    }
	
    /// <summary>
    /// Looks only in memory and never triggers loading; the tab parser uses it to detect duplicate
    /// keys.
    /// </summary>
    private YaBiaoCfg _GetYaBiaoCfg(byte key)
    {
        YaBiaoCfg oValue = null;
        if (!m_oMapCfg.TryGetValue(key, out oValue))
        {
            return null;
        }
        return oValue;
    }

    /// <summary>
    /// 获得全部表格数据（强类型YaBiaoCfg表格，非克隆数据！）
    /// </summary>
    /// <returns>YaBiaoCfg表格数据（非克隆数据）</returns>
    public SortedDictionary<byte, YaBiaoCfg> GetAllYaBiaoCfg()
    {
        // Always forces a full load, even in index mode, so the returned map holds every record.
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
    /// 获得全部表格数据记录数（强类型YaBiaoCfg表格）
    /// </summary>
    /// <returns>YaBiaoCfg表格数据记录数</returns>
    public uint GetCount()
    {
        // In index mode the count comes from the index alone, so no record needs to be read.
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
        else
        {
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

    /// <summary>
    /// 获得表格原始文件名
    /// </summary>
    /// <returns>表格原始文件名</returns>
    public string GetFileName()
    {
        return m_strFileName;
    }
	
	/// <summary>
    /// 获得表格真实文件名
    /// </summary>
    /// <returns>表格真实文件名</returns>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }
    
	/// <summary>
	/// Reads one record using the index: it seeks to m_dwBeginDataOffset plus the entry's offset in
	/// the stream opened by _RealLoadTableAbstract and reads exactly the entry's size. A record
	/// already in memory returns true without any read.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, byte oKey)
	{
        if (m_oTableAbstract == null)
        {
            return false;
        }
    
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
                CLogProcessor.Instance().LOG_CRI("YaBiaoTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            YaBiaoCfg oValue = new YaBiaoCfg();
            // The key is decoded from the record itself, since one is stored before each value.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oValue);
            
            m_oMapCfg.Add(oKey, oValue);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// Reads the index header: a 4-byte length, then that many bytes holding the data offset
    /// followed by key, offset and size entries until the buffer ends. Returns false outside index
    /// mode, for tab files, or for an empty path. Once the index is parsed, later calls return true
    /// at once whatever path they pass.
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
        
            // The stream stays open in m_oFileStream after this method returns so that later
            // per-key reads can use it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
        
            uint dwOffset = 0;
            YaBiaoTableAbstract oTableAbstract = new YaBiaoTableAbstract();

            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("YaBiaoTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwReadSize = 0;
            os.UnMarshal(ref dwReadSize);

            os.Clear();
            os.Resize(dwReadSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, os.Data(), 0, (int)dwReadSize) != dwReadSize)
            {
                CLogProcessor.Instance().LOG_CRI("YaBiaoTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                byte oKey = 0;
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref oKey);
                os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwOffset);
                os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwSize);
                // Add throws on a repeated key, and the catch below turns that into a failed load.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oTableAbstractOffsetInfo);
            }
                    
            // The index is assigned only after it has been fully parsed, so a failure leaves
            // m_oTableAbstract null and a later call retries.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }
    
   
    /// <summary>
    /// Releases the stream held open for index reads; records already in memory remain available.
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
    /// Exposes the parsed index, which is null until one has been loaded.
    /// </summary>
    public YaBiaoTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    
    
}
