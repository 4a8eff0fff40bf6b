/*
 * Loads BiaoCheCfg records, keyed by uint ID, from either a tab-separated text table or a binary
 * octets file, and can turn the text form into the binary one. Load only stores its settings, so
 * the first full load, count or lookup does the reading, and each read tries the given file name
 * before a platform-suffixed variant. When the static HasTableAbstract switch is on, a binary file
 * starts with an index of key, offset and size. GetBiaoCheCfg and GetCount can then work from that
 * index and read single records through a file stream that stays open until UnInit. All binary
 * reads share the table manager's COctetsStream and clear it first.
 */
using System;
using System.Collections.Generic;
using System.Text;
//=================================================
using OBBENOR;
using System.IO;

/////////////////////////////////////////////////////////
//-----------------------------------------------------
// 表车
public class BiaoCheTable
{
    //-----------------------------------------------------
    public static bool HasTableAbstract = true;
    //-----------------------------------------------------
    public class BiaoCheTableAbstract
    {
        /// <summary>
        /// Byte position in the file where the record data begins; every index offset is relative
        /// to it. CreateOctetsFile sets it to the total header length.
        /// </summary>
        public uint m_dwBeginDataOffset = 0;
        /// <summary>
        /// Index from record key to offset and size inside the data area. It is sorted, so
        /// CreateOctetsFile writes records in ascending key order.
        /// </summary>
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
    //-----------------------------------------------------
    private CTableMgr m_oTableMgr = null;
    private string m_strFileName = null;         //不同的文件名平台，有不同的文件后缀，代表不同平台的数据
    private string m_strRealFileName = null;     //用_LoadTableAbstract判断读取的文件名是否存在，读取成功的话把文件名存在这里
    //-----------------------------------------------------
    private bool m_bRealLoad = false;            //是否是真正的加载，当文件的索引表很长时，我们就不用真真正正的读取里面的实体部分
    private bool m_bIsTabFile = false;                  //判读是否是Tab文件格式，php配置（.txt）工具默认是Tab格式的
    /// <summary>
    /// Handles all file access: whole-file reads, and, for the indexed format, opening a stream and
    /// reading a byte range at a given position.
    /// </summary>
    private IFileReader m_pFileReader = null;
    //-----------------------------------------------------
    private SortedDictionary<uint, BiaoCheCfg> m_oMapCfg = new SortedDictionary<uint, BiaoCheCfg>();
    //-----------------------------------------------------
    private FileStream m_oFileStream = null;
    /// <summary>
    /// Stays null until an index is read successfully. Once it is set, _RealLoadTableAbstract
    /// returns true at once, whatever file name it is given.
    /// </summary>
    private BiaoCheTableAbstract m_oTableAbstract = null;
    //-----------------------------------------------------
    private bool _LoadTableAbstract()
    {
        // The name is tried as given first. Only on failure is the suffixed name built and tried,
        // and the name that worked is kept for later per-key reads.
        if (_RealLoadTableAbstract(m_strFileName) == true)
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string newFileName = "";
        // Examples with suffix "ios": "biaoche.txt" becomes "biaoche_ios.txt", "biaoche.txt.bytes"
        // becomes "biaoche_ios.txt.bytes" because the earlier dot is used, "biaoche.bytes" becomes
        // "biaoche_ios.bytes", and "biaoche" becomes "biaoche_ios".
        int nLashFilePos = m_strFileName.LastIndexOf('.');
        if (nLashFilePos >= 0)
        {
            if (m_strFileName.Substring(nLashFilePos + 1) == "bytes")
            {
                int nNewLashFilePos = m_strFileName.Substring(0, nLashFilePos).LastIndexOf('.');
                if (nNewLashFilePos >= 0)
                    nLashFilePos = nNewLashFilePos;
            }
            
            newFileName = m_strFileName.Substring(0, nLashFilePos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLashFilePos);
        }
        else
        {
            newFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(newFileName) == true)
        {
            m_strRealFileName = newFileName;
            return true;
        }
        return false;
    }
    //-----------------------------------------------------
    public bool RealLoad()
    {
        // Uses the same two-name fallback as _LoadTableAbstract, but through _RealLoad. If the
        // table is already loaded, _RealLoad returns true at once and the plain name is recorded.
        if (_RealLoad(m_strFileName) == true)
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string newFileName = "";
        int nLashFilePos = m_strFileName.LastIndexOf('.');
        if (nLashFilePos >= 0)
        {
            if (m_strFileName.Substring(nLashFilePos + 1) == "bytes")
            {
                int nNewLashFilePos = m_strFileName.Substring(0, nLashFilePos).LastIndexOf('.');
                if (nNewLashFilePos >= 0)
                    nLashFilePos = nNewLashFilePos;
            }

            newFileName = m_strFileName.Substring(0, nLashFilePos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLashFilePos);
        }
        else
        {
            newFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(newFileName) == true)
        {
            m_strRealFileName = newFileName;
            return true;
        }
        return false;
    }
    //-----------------------------------------------------
    public void ProfileLoaded(StringBuilder sb)
    {
        // Prints nothing until an index has been read, so tables loaded from tab text or without
        // the index switch produce no line. Total counts indexed records and Loaded counts those
        // decoded so far.
        if (m_oTableAbstract == null)
            return;
        if (BiaoCheTable.HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }
    //-----------------------------------------------------
    public bool _RealLoad(string strFileName)
    {
        // Once the table is loaded, later calls do nothing, even with a different file name. An
        // empty name fails.
        if (m_bRealLoad == true)
            return true;
        if (strFileName == "")
            return false;
        if (m_bIsTabFile == false)
        {
            //因为有配置文件Refresh功能， 先不用静态变量，以免清理不干净造成内存浪费
            if (BiaoCheTable.HasTableAbstract == false)
            {
                // Without the index, the whole file is read into the shared stream and decoded as
                // a complete map in one call. A decode exception is logged and returned as
                // failure.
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
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("BiaoCheTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The index must be read first because it says where record data begins.
                    // Everything from there to the end of the file is read in one block; for
                    // example, a 100-byte file with BeginDataOffset 32 reads 68 bytes.
                    if (_RealLoadTableAbstract(strFileName) == false)
                    {
                        return false;
                    }
                    {
                        COctetsStream os = m_oTableMgr.os;
                        os.Clear();

                        uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

                        os.Clear();
                        os.Resize(dwSize);
                        if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset), os.Data(), 0, (int)dwSize) != dwSize)
                        {
                            CLogProcessor.Instance().LOG_CRI("BiaoCheTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                            return false;
                        }
                        // Records are stored as key then value, back to back, and decoding runs
                        // until the stream is used up. A key already in the map, such as one read
                        // earlier by GetBiaoCheCfg, keeps its existing object and the newly
                        // decoded copy is dropped.
                        while (os.eos() == false)
                        {
                            uint key = 0;
                            BiaoCheCfg value = new BiaoCheCfg();

                            os.UnMarshal(ref key);
                            os.UnMarshal(value);

                            if (!m_oMapCfg.ContainsKey(key))
                            {
                                m_oMapCfg.Add(key, value);
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("BiaoCheTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // After a full load every record is in the map, so the stream opened for the index is
            // closed here.
            if (m_oFileStream != null)
                m_oFileStream.Close();

            m_bRealLoad = true;
            return true;
        }

        //Tab格式的读取
        string strFileContext = m_pFileReader.ReadFile(strFileName);
        // A file that can't be read, or is empty, counts as a failure.
        if (strFileContext == null || strFileContext.Equals(string.Empty))
        {
            return false;
        }
        TxtTabFile TabFile = new TxtTabFile(false);	// 配置表不使用强SQL方式
        if (!TabFile.LoadContent(strFileContext))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the ID of the record built by the last row that started a record.
        uint uLashKey = 0;
        for (int i = 0; i < TabFile.GetRowCount(); i++)
        {
            string strErrorTest;
            // strErrorTest holds the ID cell's text and is used only to tell an empty cell from a
            // filled one. key is the cell's numeric value, 0 by default.
            TabFile.GetUtf16StringWithoutEmpty(i, "ID", "", out strErrorTest);
            uint key = 0;
            TabFile.GetUInt32(i, "ID", 0, out key);

            // An empty ID in the first data row is taken to mean an empty table: it is marked as
            // loaded with no records.
            if (strErrorTest == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            BiaoCheCfg value = null;
            // A row starts a new record when it is the first row, or when its ID is filled in and
            // differs from the previous record's ID. Rows with a blank ID, or with the previous ID
            // repeated, fold into that record and their columns are not read. Example: IDs 1,
            // blank, 1, 2 build only records 1 and 2.
            if ((strErrorTest != "" && uLashKey != key) || i == 0)
            {
                if (_GetBiaoCheCfg(key) != null)
                {
                    // A filled ID that matches an earlier record that is not the one just above
                    // fails the load. m_bRealLoad stays false and rows already parsed stay in the
                    // map. The reported line is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("BiaoCheTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }
                value = new BiaoCheCfg();

                value.m_dwID = key;
                //获得列的值
                TabFile.GetUInt32(i, "BiaoCheLevel", 0, out value.m_dwBiaoCheLevel);
                TabFile.GetUInt32(i, "HeroLevel", 0, out value.m_dwHeroLevel);
                TabFile.GetUInt32(i, "YaBiaoTime", 0, out value.m_dwYaBiaoTime);

                TabFile.GetInt32(i, "GoldCount", 0, out value.m_nGoldCount);
                TabFile.GetUInt32(i, "ItemID", 0, out value.m_dwItemID);
                TabFile.GetInt32(i, "ItemCount", 0, out value.m_nItemCount);

                TabFile.Getbyte(i, "CanRobTimes", (byte)0, out value.m_btCanRobTimes);
                TabFile.GetFloat(i, "JieBiaoBouns", 0f, out value.m_fJieBiaoBouns);
                TabFile.GetFloat(i, "YaBiaoLost", 0f, out value.m_fYaBiaoLost);

                TabFile.GetUInt16(i, "DropBagID", (ushort)0, out value.m_wDropBagID);

                TabFile.GetUInt32(i, "YuanBaoBouns", 0, out value.m_dwYuanBaoBouns);

                m_oMapCfg[value.m_dwID] = value;
            }
            else
            {
                key = uLashKey;
            }

            // The stored record is looked up again so that uLashKey follows its ID for the next
            // row's comparison.
            value = _GetBiaoCheCfg(key);
            uLashKey = value.m_dwID;
        }

        m_bRealLoad = true;
        return true;
    }
    //-----------------------------------------------------
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores the inputs; with bRealLoad false nothing is read until a later call needs
        // data. The table manager and file reader set here are needed by every other method, so
        // this must run first.
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        return bRealLoad ? RealLoad() : true;
    }
    //-----------------------------------------------------
    public bool CreateOctetsFile()
    {
        // Conversion only works for tables loaded from tab text. The output is the real file name
        // plus ".bytes", so "biaoche.txt" is written as "biaoche.txt.bytes".
        if (m_bIsTabFile == false)
            return false;
        if (m_bRealLoad == false && RealLoad() == false)
            return false;

        if (BiaoCheTable.HasTableAbstract == false)
        {
            // Without the index, the whole map is written as one block, matching the single
            // UnMarshal in _RealLoad.
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(),0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            BiaoCheTableAbstract oTableAbstract = new BiaoCheTableAbstract();
            //生成新的资源文件
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();

                FileStream fs = null;
                //生成内容
                foreach (KeyValuePair<uint, BiaoCheCfg> kvp in m_oMapCfg)
                {
                    TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                    offsetInfo.m_dwOffset = os.Size();
                    os.Marshal(kvp.Key);
                    os.Marshal(kvp.Value);
                    offsetInfo.m_dwSize = os.Size() - offsetInfo.m_dwOffset;
                    oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = offsetInfo;
                }
                //生成TableAbstract文件
                {
                    COctetsStream osAbsTable = new COctetsStream();
                    //加入头文件
                    {
                        // Header layout: a uint giving the byte count after it, then
                        // BeginDataOffset, then one key, offset and size triple per record. Two
                        // placeholders are written first and patched once the triples are in.
                        uint dwSize = 0;
                        osAbsTable.Marshal(dwSize);
                        {
                            uint first = osAbsTable.Size();
                            //BeginDataOffset
                            osAbsTable.Marshal(dwSize);

                            foreach (KeyValuePair<uint, TableAbstractOffsetInfo> kvp in oTableAbstract.m_oMapKey2OffsetInfo)
                            {
                                osAbsTable.Marshal(kvp.Key);
                                osAbsTable.Marshal(kvp.Value.m_dwOffset);
                                osAbsTable.Marshal(kvp.Value.m_dwSize);
                            }
                            // Example, with 4-byte uints as the reader expects: with two records,
                            // first is 4 and the header ends at 4 + 4 + 2*12 = 32. The length
                            // field becomes 28 and BeginDataOffset becomes 32, which is where the
                            // data block is appended.
                            osAbsTable.Set(first - 4, osAbsTable.Size() - first);
                            osAbsTable.Set(first, osAbsTable.Size());
                            //创建文件
                            osAbsTable.PushBack(os.Data(), (uint)os.Size());
                            fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                            fs.Write(osAbsTable.Data(), 0, (int)osAbsTable.Size());
                            fs.Flush();
                            fs.Close();
                        }
                    }
                }
            }
        }
        return true;
    }
    //-----------------------------------------------------
    public BiaoCheCfg GetBiaoCheCfg(uint key)
    {
        // A cached record is returned without touching the file.
        BiaoCheCfg value = null;
        if (m_oMapCfg.TryGetValue(key, out value) && value != null)
            return value;

        // Tab files and the unindexed format have no per-record access, so a miss loads the whole
        // table once. After that, a missing key still returns null.
        if (BiaoCheTable.HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return null;
        }
        else
        {
            // Indexed binary: the index is read on first use. An unknown key returns null without
            // reading any data, and a known key has only its own record read and cached.
            if(_LoadTableAbstract() == false)
                return null;
            TableAbstractOffsetInfo offsetInfo = null;
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo) == false)
                return null;
            _ReadLoadByKey(m_strRealFileName, key);
        }

        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }
    //-----------------------------------------------------
    private BiaoCheCfg _GetBiaoCheCfg(uint key)
    {
        // Looks only in the map and never loads anything; the tab parser uses it to detect
        // duplicate IDs.
        BiaoCheCfg value = null;
        if (m_oMapCfg.TryGetValue(key, out value) == false)
            return null;
        return value;
    }
    //-----------------------------------------------------
    public SortedDictionary<uint, BiaoCheCfg> GetAllBiaoCheCfg()
    {
        // Forces a full load, then returns the internal map itself, so a caller that changes it
        // changes the table.
        if (m_bRealLoad == false && RealLoad() == false)
            return null;
        return m_oMapCfg;
    }
    //-----------------------------------------------------
    public uint GetCount()
    {
        // In indexed binary mode the count comes from the index without decoding any record.
        // Otherwise a full load is needed first.
        if (BiaoCheTable.HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return 0;
            else
            {
                return (uint)m_oMapCfg.Count;
            }
        }
        else
        {
            if (_LoadTableAbstract() == false)
                return 0;
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    //-----------------------------------------------------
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
    //-----------------------------------------------------
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        // Needs the index and its open stream from _RealLoadTableAbstract. A record that is
        // already cached is not read again.
        if (m_oTableAbstract == null)
            return false;
        if (m_oMapCfg.ContainsKey(oKey) == true)
            return true;


        TableAbstractOffsetInfo offsetInfo = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo) == false)
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Reads exactly the recorded size, starting at BeginDataOffset plus the record's
            // offset. The leading key is decoded only to step past it, and the record is stored
            // under the requested key.
            os.Resize(offsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), os.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("BiaoCheTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            {
                uint key = 0;
                BiaoCheCfg value = new BiaoCheCfg();
                os.UnMarshal(ref key);
                os.UnMarshal(value);
                m_oMapCfg.Add(oKey, value);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("BiaoCheTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    //-----------------------------------------------------
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Gives up when the index switch is off or the table is a tab file, because such files
        // have no index.
        if (m_oTableAbstract != null)
            return true;
        if (BiaoCheTable.HasTableAbstract == false)
            return false;
        if (m_bIsTabFile == true)//tab格式配置初始化呢文件传进来时文件名字，而这个函数里读的是索引文件。
            return false;
        if (strFilePath == "")
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The stream opened here stays in m_oFileStream for later per-key reads. Each failure
            // path below closes it and clears the field.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint offset = 0;
            //-------------
            BiaoCheTableAbstract oTableAbstct = new BiaoCheTableAbstract();
            //整张表总大小先读出来
            os.Clear();
            // The first four bytes give the length of the rest of the header. That many bytes
            // follow from offset 4, holding BeginDataOffset and then triples until the buffer
            // ends.
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("BiaoCheTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                m_pFileReader.CloseFile(m_oFileStream);
                m_oFileStream = null;
                return false;
            }
            uint dwSize = 0;
            os.UnMarshal(ref dwSize);

            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset + 4, os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("BiaoCheTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                m_pFileReader.CloseFile(m_oFileStream);
                m_oFileStream = null;
                return false;
            }

            os.UnMarshal(ref oTableAbstct.m_dwBeginDataOffset);
            while (os.eos() == false)
            {
                uint uKey = 0;
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();

                os.UnMarshal(ref uKey);
                os.UnMarshal(ref offsetInfo.m_dwOffset);
                os.UnMarshal(ref offsetInfo.m_dwSize);

                // Dictionary Add throws on a repeated key, which lands in the catch block and
                // fails the whole index load.
                oTableAbstct.m_oMapKey2OffsetInfo.Add(uKey, offsetInfo);
            }
            // Assigned only after the whole index has been parsed, so a failure leaves
            // m_oTableAbstract null and a later call can try again.
            m_oTableAbstract = oTableAbstct;

        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("BiaoCheTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            if (m_oFileStream != null)
            {
                m_pFileReader.CloseFile(m_oFileStream);
                m_oFileStream = null;
            }
            return false;
        }
        return true;
    }
    //-----------------------------------------------------
    public void UnInit()
    {
        // Releases the stream kept open for per-key reads; call this when finished with the table.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    //-----------------------------------------------------
    public BiaoCheTableAbstract TableAbstract { get { return m_oTableAbstract; } }
    //-----------------------------------------------------
}

//-----------------------------------------------------
/////////////////////////////////////////////////////////
