/*
 * Loads package configuration records, each a PackageConf keyed by a 16-bit package ID, from a
 * tab-separated text file or from a binary ".bytes" file, and can write the text form out as
 * binary. The static HasTableAbstract flag picks the binary layout: either one marshalled map, or
 * an indexed file whose header maps each key to its record so single records can be read on
 * demand. Load stores the inputs, and loading can wait until the first lookup. Loading tries the
 * given file name first and then a name with the table manager's suffix added. Every read and
 * write goes through the manager's shared stream buffer, which each step clears before use.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

using OBBENOR;

public class PackageTable
{
    /// <summary>
    /// Index of the indexed binary layout: m_dwBeginDataOffset is the absolute file position where
    /// the data segment starts, and each map entry gives a record's offset within that segment and
    /// its byte size.
    /// </summary>
    public class PackageTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;

        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Provides the file name suffix used for the fallback name and the shared COctetsStream buffer
    /// "os" that every load and write step reuses.
    /// </summary>
    private CTableMgr m_oTableMgr = null;

    /// <summary>
    /// Records loaded so far, sorted by key; in indexed mode this fills one key at a time as
    /// lookups arrive.
    /// </summary>
    private SortedDictionary<ushort, PackageConf> m_oMapCfg = new SortedDictionary<ushort, PackageConf>();

    // 文件名
    private String m_strFileName;

    // 真实文件名
    private String m_strRealFileName;

    // 加载状态 true:加载 false: 未加载
    private bool m_bRealLoad;

    /// <summary>
    /// True selects text parsing in _RealLoad; false selects the binary paths, and CreateOctetsFile
    /// only works when this is true.
    /// </summary>
    private bool m_bIsTabFile;

    // 文件处理器
    private IFileReader m_pFileReader;

    /// <summary>
    /// Opened by _RealLoadTableAbstract and left open so _ReadLoadByKey can seek into it for each
    /// lookup.
    /// </summary>
    private FileStream m_oFileStream;

    /// <summary>
    /// Stays null until an index has been read, which only happens when HasTableAbstract is on and
    /// the source is binary.
    /// </summary>
    PackageTableAbstract m_oTableAbstract = null;
    
    public static bool HasTableAbstract = false; // 默认编译Table时候会关闭， 其他地方打开状态有问题
    
    /// <summary>
    /// Reads only the index, not the records, trying the plain name and then the suffixed name, and
    /// records whichever name worked in m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {

        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;

            return true;
        }
        else
        {
            String sRealName = "";

            // The suffix goes before the last extension, or before the one ahead of ".bytes": with
            // suffix "en", "Package.tab" becomes "Package_en.tab", "Package.tab.bytes" becomes
            // "Package_en.tab.bytes", and "Package" becomes "Package_en".
            int i = m_strFileName.LastIndexOf('.');

            if (i >= 0)
            {
                if (m_strFileName.Substring(i + 1) == "bytes")
                {
                    int n = m_strFileName.Substring(0, i).LastIndexOf('.');

                    if (n >= 0)
                    {
                        i = n;
                    }
                }
                sRealName = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
            }
            else
            {
                sRealName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoadTableAbstract(sRealName))
            {
                m_strRealFileName = sRealName;

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Full load using the same two-name fallback as _LoadTableAbstract; the name that succeeds
    /// becomes m_strRealFileName, which CreateOctetsFile later uses as its output base.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;

            return true;
        }
        else
        {
            String sRealName = "";

            int i = m_strFileName.LastIndexOf('.');

            if (i >= 0)
            {
                if (m_strFileName.Substring(i + 1) == "bytes")
                {
                    int n = m_strFileName.Substring(0, i).LastIndexOf('.');

                    if (n >= 0)
                    {
                        i = n;
                    }
                }

                sRealName = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
            }
            else
            {
                sRealName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoad(sRealName))
            {
                m_strRealFileName = sRealName;

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Appends a line only when an index has been read, so nothing is written in the non-indexed
    /// layout; Total counts indexed keys and Loaded counts records held in memory.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {

        if (m_oTableAbstract == null)
        {
            return;
        }

        if (PackageTable.HasTableAbstract) 
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
    }

    /// <summary>
    /// Loads every record from one file name, returning true at once when a full load has already
    /// happened; m_bRealLoad is set only on success, so a failed name can be retried with the
    /// suffixed one.
    /// </summary>
    public bool _RealLoad(String strFileName)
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
            // 是bytes文件
            if (!PackageTable.HasTableAbstract)
            {
                // Non-indexed binary: the whole file is a single marshalled map that is
                // unmarshalled straight into m_oMapCfg.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();

                if(!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("PackageTable::Load, Load file '{0}' fail, UnMarshal Error", new object[]{strFileName});
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed binary: the index is read first because it gives the data segment
                    // start; the data segment is then read from there to the end of the file in
                    // one block.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    UInt32 iFileSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(iFileSize);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)iFileSize) != iFileSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("PackageTableRoleTable::_RealLoad, Load file '{0}' fail", new object[] { strFileName });
                        return false;
                    }

                    UInt16 ikey = 0;
                    PackageConf value = new PackageConf();

                    // Each record in the data segment is the key followed by the value. A key
                    // already in the map, for example one loaded earlier by GetPackageConf, keeps
                    // its existing object, and the duplicate read from the file is dropped.
                    while (!os.eos())
                    {
                        ikey = 0;
                        value = new PackageConf();

                        os.UnMarshal(ref ikey);
                        os.UnMarshal(value);
                        if (!m_oMapCfg.ContainsKey(ikey))
                        {
                            m_oMapCfg.Add(ikey, value);
                        }
                    }

                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("PackageTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", new object[] { strFileName });
                    return false;
                }
            }

            // A full load no longer needs the stream kept open for per-key reads.
            if (m_oFileStream != null)
                m_oFileStream.Close();


        }
        else // 是.tab文件
        {
            String sFileContent = m_pFileReader.ReadFile(strFileName);
            if (sFileContent == null || sFileContent.Equals(String.Empty))
            {
                return false;
            }

            TxtTabFile pTxtTabFile = new TxtTabFile(false);
            if (!pTxtTabFile.LoadContent(sFileContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", new object[]{strFileName});
                return false;
            }

            // Holds the package that the previous row belonged to, so rows after it can add more
            // items to that package.
            UInt16 n_wLastPackageId = 0;
            for (int i = 0; i < pTxtTabFile.GetRowCount(); i++)
            {
                String sPackageID;
                pTxtTabFile.GetUtf16StringWithoutEmpty(i, "PackageID", "", out sPackageID);

                UInt16 n_wPackageID = 0;
                pTxtTabFile.GetUInt16(i, "PackageID", 0, out n_wPackageID);

                // If the first data row has an empty PackageID, loading stops there and succeeds
                // with no records.
                if (sPackageID == "" && i == 0) // 注释行
                {
                    m_bRealLoad = true;
                    return true;
                }

                PackageConf pCfg = null;
                // A row starts a new package when it is the first row or when it has a non-empty
                // ID that differs from the previous one. Rows (5, item 100), ("", item 101) and
                // (5, item 102) all add items to package 5; a later 5 after a 7 is rejected as a
                // duplicate.
                if ((sPackageID != "" && n_wLastPackageId != n_wPackageID) ||
                    i == 0)
                {
                    if (_GetPackageConf(n_wPackageID) != null)
                    {
                        // The reported line is the row index plus 3.
                        CLogProcessor.Instance().LOG_CRI("PackageTable::Load, Error in line {0}, Key '{1}' already exists!",
                            new object[]{i+3,n_wPackageID});
                        return false;
                    }

                    pCfg = new PackageConf();
                    pCfg.m_wPackageID = n_wPackageID;

                    pTxtTabFile.GetInt32(i, "Gold", 0, out pCfg.m_nGold);

                    pTxtTabFile.GetUInt32(i, "YuanBao", 0, out pCfg.m_dwYuanBao);

                    pTxtTabFile.GetUInt32(i, "Price", 0, out pCfg.m_dwPrice);

                    m_oMapCfg[pCfg.m_wPackageID] = pCfg;
                }
                else
                {
                    // Continuation row: only its item columns are used, and they are added to the
                    // previous package.
                    n_wPackageID = n_wLastPackageId;
                }

                pCfg = _GetPackageConf(n_wPackageID);

                bool bHasItem = false;
                {
                    ItemChangeInfo pItem = new ItemChangeInfo();

                    String sTemp;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(i, "ItemID", "", out sTemp);
                    bHasItem = sTemp != "";
                    // Rows with an empty ItemID add no item, so a package can have header columns
                    // only.
                    if (bHasItem)
                    {
                        pTxtTabFile.GetUInt32(i, "ItemID", 0, out pItem.m_dwItemID);

                        pTxtTabFile.GetUInt16(i, "ItemDelta", 0, out pItem.m_wItemDelta);

                        pCfg.m_oItems.Add(pItem);
                    }


                }

                n_wLastPackageId = pCfg.m_wPackageID;
            }
        }

        m_bRealLoad = true;

        return true;
    }

    /// <summary>
    /// Saves the inputs; with bRealLoad false nothing is read until a getter, RealLoad or
    /// CreateOctetsFile needs the data.
    /// </summary>
    public bool Load(CTableMgr oTableMgr,IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// Converts a loaded text table into binary at m_strRealFileName + ".bytes", for example
    /// "Package.tab" to "Package.tab.bytes", using whichever layout HasTableAbstract selects.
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

        if(!PackageTable.HasTableAbstract) 
        {

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            FileStream fsWrite = new FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);

            fsWrite.Write(os.Data(), 0, (int)os.Size());
            fsWrite.Flush();
            fsWrite.Close();
        }
        else
        {
            // 每个PackageConf 前面2个byte标记Key

            PackageTableAbstract oTableAbstract = new PackageTableAbstract();
            // Pass one marshals every key and value into the shared buffer as the data segment,
            // and records each record's start and length relative to the segment start.
            COctetsStream pTemp = m_oTableMgr.os;
            pTemp.Clear();

            FileStream fsWrite = null;
            foreach(KeyValuePair<UInt16, PackageConf> kvp in m_oMapCfg)
            {
                // 计算出每个PackageConf的数据段开始位置和大小 加入索引表
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                oOffsetInfo.m_dwOffset = pTemp.Size(); // data段的存储位置
                pTemp.Marshal(kvp.Key);
                pTemp.Marshal(kvp.Value);
                oOffsetInfo.m_dwSize = pTemp.Size() - oOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = oOffsetInfo;
            }

            {
                // A separate stream builds the header, so the data segment already held in the
                // shared buffer is not overwritten.
                COctetsStream os = new COctetsStream();

                UInt32 dwTemp = 0;
                os.Marshal(dwTemp); // 索引信息 == 加载文件时候 填充
                {
                    UInt32 iLastValue = os.Size();
                    os.Marshal(dwTemp); // data段开始位置 == 加载文件时候 填充
                    foreach (KeyValuePair<UInt16, TableAbstractOffsetInfo> kvp in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        os.Marshal(kvp.Key);
                        os.Marshal(kvp.Value.m_dwOffset);
                        os.Marshal(kvp.Value.m_dwSize);
                    }

                    // Back-patches the two placeholders: the first uint gets the byte count after
                    // it (the begin-offset field plus all entries), and the second gets the total
                    // header size, which is where the data segment starts once it is appended.
                    os.Set(iLastValue - 4, os.Size() - iLastValue);
                    os.Set(iLastValue, os.Size());

                    os.PushBack(pTemp.Data(), pTemp.Size());

                    fsWrite = new FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);

                    fsWrite.Write(os.Data(), 0, (int)os.Size());
                    fsWrite.Flush();
                    fsWrite.Close();
                }
            }
        }

        return true;

    }

    /// <summary>
    /// Returns a cached record first. Otherwise it does a full load in text or non-indexed mode, or
    /// in indexed mode reads only the requested record. Returns null for an unknown key or a failed
    /// load.
    /// </summary>
    public PackageConf GetPackageConf(UInt16 key)
    {
        PackageConf pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
        {
            return pCfg;
        }

        if (!PackageTable.HasTableAbstract || m_bIsTabFile)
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

            TableAbstractOffsetInfo totalOffsetInfo = null;
            // A key missing from the index is answered without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out totalOffsetInfo))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }

        pCfg = null;

        m_oMapCfg.TryGetValue(key, out pCfg);

        return pCfg;
    }

    private PackageConf _GetPackageConf(UInt16 key)
    {
        PackageConf pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }

        return pCfg;
    }

    public SortedDictionary<UInt16, PackageConf> GetAllPackageConf()
    {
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
    /// In indexed mode the count comes from the index alone, so no record has to be loaded to count
    /// them.
    /// </summary>
    public UInt32 GetCount()
    {
        if (!PackageTable.HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }

            return (UInt32)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }

            return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    public String GetFileName()
    {
        return m_strFileName;
    }

    public String GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record from the open stream at data segment start plus the entry's relative
    /// offset, for exactly the entry's size, and adds it to the map; a key already in the map
    /// returns true without reading.
    /// </summary>
    private bool _ReadLoadByKey(String strFilePath , UInt16 oKey) 
    {

        if (m_oTableAbstract == null)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo totalOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out totalOffsetInfo))
        {
            return false;
        }

        try
        {

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(totalOffsetInfo.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset + (int)totalOffsetInfo.m_dwOffset, os.Data(), 0, (int)totalOffsetInfo.m_dwSize) != totalOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("PackageTable::_ReadLoadByKey, Load file '{0}' fail", new object[] { strFilePath });
                return false;
            }

            PackageConf value = new PackageConf();

            // The stored key at the start of the record is read into oKey before the value, so the
            // following Add uses the key as stored in the file.
            os.UnMarshal(ref oKey);
            os.UnMarshal(value);
            m_oMapCfg.Add(oKey, value);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("PackageTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", new object[] { strFilePath, oKey });
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads the index header from an indexed binary file and keeps the stream open for later
    /// per-key reads. Returns false without opening anything when an index already exists, when
    /// indexing is off, or when the source is text.
    /// </summary>
    private bool _RealLoadTableAbstract(String strFilePath) 
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (!PackageTable.HasTableAbstract)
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
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;

            UInt32 dwBeginOffset = 0;
            PackageTableAbstract oTableAbstract = new PackageTableAbstract();

            // 读取索引信息数据段起始位置
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the index block that follows them; that block
            // is then read from offset 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("PackageTable::_LoadTableAbstract4, Load file '{0}' fail", new object[] { strFilePath });
                return false;
            }
            UInt32 dwSize = 0;
            os.UnMarshal(ref dwSize); //获取索引信息数据段的大小

            // 读取索引信息数据
            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset + 4, os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("PackageTable::_LoadTableAbstract5, Load file '{0}' fail", new object[] { strFilePath });
                return false;
            }

            // The index block starts with the absolute data segment offset, followed by key,
            // offset and size triples until the block ends.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            UInt16 ikey = 0;
            TableAbstractOffsetInfo obj = new TableAbstractOffsetInfo();
            while (!os.eos())
            {
                ikey = 0;
                obj = new TableAbstractOffsetInfo();
                os.UnMarshal(ref ikey);
                os.UnMarshal(ref obj.m_dwOffset);
                os.UnMarshal(ref obj.m_dwSize);

                oTableAbstract.m_oMapKey2OffsetInfo.Add(ikey, obj);
            }

            // Assigned only after the whole index parsed, so a parse failure leaves the table with
            // no index and a later call can try again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("PackageTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", new object[] { strFilePath });
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads; call it when the table is no longer used.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public PackageTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }


}
