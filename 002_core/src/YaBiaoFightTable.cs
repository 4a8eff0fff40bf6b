/*
 * Holds a table of YaBiaoFight records keyed by byte, filled from a tab-separated text file or
 * from a binary file built out of one. Load only stores its parameters. RealLoad, or the first
 * lookup that needs data, reads the file, trying the given name first and then the name with the
 * table manager's suffix added. Binary files use one of two layouts, chosen by the static
 * HasTableAbstract flag: a single marshalled map, or an index header followed by per-key records
 * that GetYaBiaoFight can read one at a time through a file stream kept open between calls.
 * CreateOctetsFile writes a loaded text table in the layout the flag selects. Every decode and
 * encode reuses the table manager's shared stream, which is cleared before each use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

/// <summary>
/// 运镖战斗配表ID
/// </summary>
public class YaBiaoFightTable
{
    ///<summary>
    /// 表数据结构抽象
    /// 文件信息: [[key[offset, size] offset[offset,size] ..]
    /// 对应字节信息: [[data1]...[datan]]
    /// 然后加载时候可读取文件内偏移地址.
    ///</summary>
    public class YaBiaoFightTableAbstract
    {
        /// <summary>
        /// Absolute file offset where the record data begins, equal to the full header length; the
        /// per-key offsets in the map are relative to it.
        /// </summary>
        public uint m_dwBeginDataOffset = 0;
        /// <summary>
        /// Maps each key to where its marshalled key-and-record bytes sit after m_dwBeginDataOffset
        /// and how many bytes they span, kept in ascending key order.
        /// </summary>
        public SortedDictionary<byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo =
             new SortedDictionary<byte, TableAbstractOffsetInfo>();
    }
    /// <summary>
    /// Loads the index header from the configured name, then from the suffixed name, and records
    /// which one worked so later per-key reads use it. With suffix X, YaBiaoFight.txt.bytes becomes
    /// YaBiaoFight_X.txt.bytes, YaBiaoFight.bytes becomes YaBiaoFight_X.bytes, and a name with no
    /// dot just gets _X appended.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName) == true)
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strRealFileName = "";
        int nLast = m_strFileName.LastIndexOf('.');
        if (nLast >= 0)
        {
            // CreateOctetsFile appends .bytes to the full loaded name, so YaBiaoFight.txt yields
            // YaBiaoFight.txt.bytes; skipping that final extension puts the suffix before .txt.
            if (m_strFileName.Substring(nLast + 1) == "bytes")
            {
                int nLast2 = m_strFileName.Substring(0, nLast).LastIndexOf('.');
                if (nLast2 >= 0)
                {
                    nLast = nLast2;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nLast) + "_" + m_oTableMgr.m_strTableFileNameSuffix +
                m_strFileName.Substring(nLast);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        
        if (_RealLoadTableAbstract(strRealFileName) == true)
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Does a full load with the same two-name fallback as _LoadTableAbstract; on success
    /// m_strRealFileName holds the name that loaded, which CreateOctetsFile uses as the base of its
    /// output name.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName) == true)
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        
        String strRealFileName = "";
        int nLast = m_strFileName.LastIndexOf('.');
        if (nLast >= 0)
        {
            if (m_strFileName.Substring(nLast + 1) == "bytes")
            {
                int nLast2 = m_strFileName.Substring(0, nLast).LastIndexOf('.');
                if (nLast2 >= 0)
                {
                    nLast = nLast2;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nLast) + "_" + m_oTableMgr.m_strTableFileNameSuffix +
                m_strFileName.Substring(nLast);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strRealFileName) == true)
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes nothing until an index header has been loaded; with the index it reports the total
    /// indexed keys against the records read so far, which shows how much lazy loading has pulled
    /// in.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + 
                m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() +
                " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
            return;
        }
        sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }

    /// <summary>
    /// Fills m_oMapCfg from one file and marks the table loaded; later calls return true without
    /// rereading, whatever name is passed. On failure the flag stays false so callers may retry,
    /// and records added before the failure stay in the map.
    /// </summary>
    public bool _RealLoad(String strFileName)
    {
        if (m_bRealLoad == true)
        {
            return true;
        }

        if (strFileName == "")
        {
            return false;
        }

        // For binary files without an index, the whole file is one marshalled map; with an index,
        // the header is read first and then every record after it is decoded in turn.
        if (m_bIsTabFile == false)
        {
            if (HasTableAbstract == false)
            {
                // The manager's shared stream is reused, so its contents stay valid only until the
                // next table operation clears it.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (m_pFileReader.ReadOctetsFile(strFileName, os) == false)
                {
                    return false;
                }

                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception )
                {
                    CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (_RealLoadTableAbstract(strFileName) == false)
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything past the header is record data: for a 100-byte file whose data
                    // begins at 22, this reads 78 bytes starting at offset 22.
                    UInt32 nNeedContinueToRead = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(nNeedContinueToRead);
                    if (m_pFileReader.ReadFile(m_oFileStream,
                        (int)m_oTableAbstract.m_dwBeginDataOffset,
                        os.Data(), 0, (int)nNeedContinueToRead) != nNeedContinueToRead)
                    {
                        CLogProcessor.Instance().LOG_CRI("YaBiaoFightTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    while (os.eos() == false)
                    {
                        byte bKey = 0;
                        YaBiaoFight stRecord = new YaBiaoFight();
                        ((IOctetsStream)os).UnMarshal(ref bKey);
                        ((IOctetsStream)os).UnMarshal(stRecord);
                        // Records already fetched one at a time are kept, so the first copy of a
                        // key wins and no duplicate-key exception is raised.
                        if (m_oMapCfg.ContainsKey(bKey) == false)
                        {
                            m_oMapCfg.Add(bKey, stRecord);
                        }
                    }
                }
                catch (Exception )
                {
                    CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
           

            // The stream opened by the index load is no longer needed once every record is in
            // memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }
        
        // On the text path, an empty or unreadable file counts as a failure, not as an empty
        // table.
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile tabfile = new TxtTabFile(false);
        if (tabfile.LoadContent(strFileContent) == false)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        byte lastkey = 0;

        for (int nLine = 0; nLine < tabfile.GetRowCount(); ++nLine)
        {
            string strEmpty;
            tabfile.GetUtf16StringWithoutEmpty(nLine, "ID", "", out strEmpty);
            byte blastkey = 0;
            tabfile.Getbyte(nLine, "ID", 0, out blastkey);
            // An empty ID in the first data row is taken as an empty table and counts as a
            // successful load.
            if (strEmpty == "" && nLine == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            
            YaBiaoFight stYaBiaoFight = null;
            // A row starts a new record when its ID is non-empty and differs from the previous
            // row's, or when it is the first row; rows with an empty or repeated ID are skipped.
            // With IDs 1,1,2 the second row is skipped and two records result; with IDs 1,2,1 the
            // third row fails as a duplicate.
            if ((strEmpty != "" && lastkey != blastkey) || nLine == 0)
            {
                if (_GetYaBiaoFight(blastkey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::Load, Error in line {0}, Key '{1}' already exists!", nLine + 3, blastkey);
                    return false;
                }
                stYaBiaoFight = new YaBiaoFight();
                stYaBiaoFight.m_btID = blastkey;
                tabfile.GetUInt32(nLine, "Role1", 0, out stYaBiaoFight.m_dwRole1);
                tabfile.GetUInt32(nLine, "Role2", 0, out stYaBiaoFight.m_dwRole2);
                tabfile.GetUInt32(nLine, "Role3", 0, out stYaBiaoFight.m_dwRole3);
                tabfile.GetUInt32(nLine, "Role4", 0, out stYaBiaoFight.m_dwRole4);
                tabfile.GetInt32(nLine, "TotalFightingGrade", 0, out stYaBiaoFight.m_nTotalFightingGrade);
                tabfile.GetUInt16(nLine, "DropBagID", 0, out stYaBiaoFight.m_wDropBagID);

                m_oMapCfg[stYaBiaoFight.m_btID] = stYaBiaoFight;
            }
            else
            {
                // A skipped row keeps the previous key, so the next row is compared against the
                // last record actually created.
                blastkey = lastkey;
            }
            // Reading the ID back from the stored record makes lastkey the key of the record this
            // row belongs to.
            stYaBiaoFight = _GetYaBiaoFight(blastkey);
            lastkey = stYaBiaoFight.m_btID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// 加载
    /// </summary>
    /// <param name="bRealLoad">是否真的加载资源，有加载缓冲限制的加载的传false</param>
    /// <returns></returns>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        // With bRealLoad false nothing is read and true is returned; a later RealLoad,
        // GetYaBiaoFight, GetAllYaBiaoFight or GetCount reads the data then.
        return !bRealLoad || RealLoad();
    }

    /// <summary>
    /// Converts a loaded text table into a binary file named after the file that actually loaded
    /// plus .bytes; binary-backed tables return false. The static HasTableAbstract flag picks the
    /// layout, and readers must run with the same flag value to decode it.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
        {
            return false;
        }

        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return false;
            }
        }

        if (HasTableAbstract == false)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream fileOperator = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileOperator.Write(os.Data(), 0, (int)os.Size());
            fileOperator.Flush();
            fileOperator.Close();
        }
        else
        {
            YaBiaoFightTableAbstract oTableAbstract = new YaBiaoFightTableAbstract();
           
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fileOperator = null;
            TableAbstractOffsetInfo stTableAbstractOffsetInfo;
            // Records are marshalled back to back in ascending key order; each entry's offset is
            // taken before writing and its size is how much the stream grew, so offsets are
            // relative to the start of the data block.
            foreach (KeyValuePair<byte, YaBiaoFight> ptPair in m_oMapCfg)
            {
                stTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                stTableAbstractOffsetInfo.m_dwOffset = os.Size();
                ((IOctetsStream)os).Marshal(ptPair.Key);
                ((IOctetsStream)os).Marshal(ptPair.Value);
                stTableAbstractOffsetInfo.m_dwSize = os.Size() - stTableAbstractOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[ptPair.Key] = stTableAbstractOffsetInfo;
            }

            //写statr
            {
                // The header holds the length of the rest of the header, then the absolute offset
                // of the data block, then key, offset and size for each entry; the data block
                // follows it.
                COctetsStream os2 = new COctetsStream();

                //写文件头
                {
                    // Both leading values start as zero placeholders and are patched once the
                    // index length is known.
                    UInt32 dwBeginDataOffset = 0;
                    ((IOctetsStream)os2).Marshal(dwBeginDataOffset);
                    //位置标记
                    UInt32 pMark = os2.Size();
                    ((IOctetsStream)os2).Marshal(dwBeginDataOffset);
                    //写索引
                    foreach (KeyValuePair<byte, TableAbstractOffsetInfo> ptPair in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        ((IOctetsStream)os2).Marshal(ptPair.Key);
                        ((IOctetsStream)os2).Marshal(ptPair.Value.m_dwOffset);
                        ((IOctetsStream)os2).Marshal(ptPair.Value.m_dwSize);
                    }

                    //将位置偏移调整到真实数据
                    os2.Set(pMark - 4, os2.Size() - pMark);
                    // The first placeholder now holds the header length minus the bytes of that
                    // first field, and this one becomes the full header length, which is where the
                    // data will start; a 22-byte header gives 18 and 22, the values
                    // _RealLoadTableAbstract reads back.
                    os2.Set(pMark, os2.Size());
                    // The record block is copied after the header, so an entry's offset plus this
                    // start offset gives its absolute position in the file.
                    os2.PushBack(os.Data(), os.Size());

                    //存储文件
                    fileOperator = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    fileOperator.Write(os2.Data(), 0, (int)os2.Size());
                    fileOperator.Flush();
                    fileOperator.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 查找某个特定的属性类型
    /// </summary>
    /// <param name="key">查询的键值</param>
    /// <returns></returns>
    public YaBiaoFight GetYaBiaoFight(byte key)
    {    
        YaBiaoFight m_ptYaBiaoFightType = null;
        // A cached non-null record is returned without touching the file.
        if (m_oMapCfg.TryGetValue(key, out m_ptYaBiaoFightType) == true)
        {
            if (m_ptYaBiaoFightType != null)
            {
                return m_ptYaBiaoFightType;
            }
        }

        // Text tables and unindexed binaries need a full load; indexed binaries load only the
        // header and then this one record, leaving the rest unread.
        if (HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false)
            {
                //表示需要检查表格加载了
                if (RealLoad() == false)
                {
                    return null;
                }
            }
        }
        else
        {
            //读取信息
            if (_LoadTableAbstract() == false)
            {
                return null;
            }

            //获取偏移信息
            TableAbstractOffsetInfo stTableAbstractOffsetInfo = null;
            // A key absent from the index gives null without reading any record.
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out stTableAbstractOffsetInfo) == false)
            {
                return null;
            }

            //读取信息
            _ReadLoadByKey(m_strRealFileName, key);
        }


        m_ptYaBiaoFightType = null;
        // Looks the key up again because either branch may have just filled the map; the result is
        // null when loading failed or the key is not in the table.
        if (m_oMapCfg.TryGetValue(key, out m_ptYaBiaoFightType) == true)
        {
            return m_ptYaBiaoFightType;
        }

        return null;
    }

    /// <summary>
    /// Map-only lookup with no loading, used while parsing text rows so the duplicate check sees
    /// only the records created so far.
    /// </summary>
    YaBiaoFight _GetYaBiaoFight(byte key)
    {
        YaBiaoFight m_ptYaBiaoFightType = null;
        if (m_oMapCfg.TryGetValue(key, out m_ptYaBiaoFightType) == true)
        {
            return m_ptYaBiaoFightType;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 获取所有的记录
    /// </summary>
    public SortedDictionary<byte, YaBiaoFight> GetAllYaBiaoFight()
    {
        // Forces a full load, which also reads every indexed record, and returns the internal map
        // itself, so any change the caller makes alters the table.
        if (m_bRealLoad == false)
        {
            //表示需要检查表格加载了
            if (RealLoad() == false)
            {
                return null;
            }
        }

        return m_oMapCfg;
    }

    public UInt32 GetCount()
    {
        // Indexed binaries report the index count without reading any records; other tables load
        // fully first. A failed load returns 0, the same as an empty table.
        if (HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false)
            {
                //表示需要检查表格加载了
                if (RealLoad() == false)
                {
                    return 0;
                }
            }

            return (UInt32)m_oMapCfg.Count;
        }
        else
        {
            //读取信息
            if (_LoadTableAbstract() == false)
            {
                return 0;
            }

            return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public Boolean HasRealLoad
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
    /// Reads one record from the stream held open by the index load, at m_dwBeginDataOffset plus
    /// the entry's offset: with data starting at 22 and an entry at offset 10 of size 30, bytes 32
    /// to 61 are decoded. The key decoded from the data replaces oKey and is the key the record is
    /// stored under.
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

        TableAbstractOffsetInfo stTableAbstractOffsetInfo = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out stTableAbstractOffsetInfo) == false)
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(stTableAbstractOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream,
                (int)(m_oTableAbstract.m_dwBeginDataOffset + stTableAbstractOffsetInfo.m_dwOffset),
                os.Data(), 0, (int)stTableAbstractOffsetInfo.m_dwSize) != stTableAbstractOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            YaBiaoFight stYaBiaoFight = new YaBiaoFight();
            ((IOctetsStream)os).UnMarshal(ref oKey);
            ((IOctetsStream)os).UnMarshal(stYaBiaoFight);
            // Add throws if the decoded key is already present, and the catch turns that into a
            // logged false.
            m_oMapCfg.Add(oKey, stYaBiaoFight);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        
        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // A cached index is returned whatever path is passed, so the first name that succeeds
        // wins.
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (HasTableAbstract == false)
        {
            return false;
        }

        if (m_bIsTabFile == true)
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
            //没有加载缓冲的资源每次要打开文件
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            UInt32 dwOffset = 0;
            YaBiaoFightTableAbstract oYaBiaoFightTableAbstract = new YaBiaoFightTableAbstract();

            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            UInt32 dwTableSize = 0;
            ((IOctetsStream)os).UnMarshal(ref dwTableSize);

            os.Clear();
            os.Resize(dwTableSize);
            if (m_pFileReader.ReadFile(m_oFileStream,
                (int)dwOffset + 4,
                os.Data(), 0, (int)dwTableSize) != dwTableSize)
            {
                CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            ((IOctetsStream)os).UnMarshal(ref oYaBiaoFightTableAbstract.m_dwBeginDataOffset);
            // After the data start offset, entries are decoded until the header buffer ends; a
            // repeated key makes Add throw, which is logged and fails the load.
            while (os.eos() == false)
            {
                byte bKey = 0;
                TableAbstractOffsetInfo stTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                ((IOctetsStream)os).UnMarshal(ref bKey);
                ((IOctetsStream)os).UnMarshal(ref stTableAbstractOffsetInfo.m_dwOffset);
                ((IOctetsStream)os).UnMarshal(ref stTableAbstractOffsetInfo.m_dwSize);
                oYaBiaoFightTableAbstract.m_oMapKey2OffsetInfo.Add(bKey, stTableAbstractOffsetInfo);
            }

            // The index is published only after the whole header decodes, so a failed read leaves
            // no partial index behind.
            m_oTableAbstract = oYaBiaoFightTableAbstract;
        }
        catch (Exception )
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept for per-key reads; call it once the table is no longer queried.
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
    /// Null until an index header has been read.
    /// </summary>
    public YaBiaoFightTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    // 列表配置存储
    private SortedDictionary<byte, YaBiaoFight> m_oMapCfg = new SortedDictionary<byte, YaBiaoFight>();
    CTableMgr m_oTableMgr;
    String m_strFileName;
    /// <summary>
    /// The name that loaded successfully, plain or suffixed, and the base of the name
    /// CreateOctetsFile writes.
    /// </summary>
    String m_strRealFileName;
    /// <summary>
    /// Set only after a full load; per-key loads leave it false.
    /// </summary>
    Boolean m_bRealLoad = false;
    Boolean m_bIsTabFile = false;
    /// <summary>
    /// Static, so one setting applies to every instance and selects both the read and the write
    /// layout of binary files.
    /// </summary>
    public static Boolean HasTableAbstract = false;

    IFileReader m_pFileReader;
    /// <summary>
    /// Opened by the index load and shared by the full and per-key binary reads.
    /// </summary>
    FileStream m_oFileStream;
    YaBiaoFightTableAbstract m_oTableAbstract;
}
