/*
 * Loads hero awakening config records keyed by hero ID, either by parsing a tab-separated text
 * table or from a binary file, and can export the text form to binary. Load stores the manager,
 * reader and file name, and the actual read happens either at once or lazily on the first query
 * through RealLoad. RealLoad tries the plain file name first and then a suffixed name. Binary
 * files come in one of two layouts, chosen by the static HasTableAbstract flag: a single marshaled
 * map, or a header of key/offset/size entries followed by the record data. The indexed layout lets
 * GetHeroAwakeCfg read one record at a time from a file stream that stays open until UnInit.
 * Loaded records build up in one sorted map, and all marshaling goes through the manager's shared
 * byte stream, which each step clears before use.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class HeroAwakeTable
{
	/// <summary>
	/// Header of the indexed binary layout: the absolute file position where record data begins
	/// and, for each key, the record's offset relative to that position and its byte length.
	/// </summary>
	public class HeroAwakeTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
    /// <summary>
    /// Supplies the shared stream os and the file-name suffix used to build the fallback name.
    /// </summary>
    CTableMgr m_oTableMgr;
    
    // 文件名
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either the given name or the suffixed fallback; CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;

    // 表是否已经真正加载
    // 1 加载到内存里 m_oMapCfg, 然后可以导出为二进制文件
    // 2 直接加载二进制文件
    bool m_bRealLoad;
    /// <summary>
    /// Selects text parsing in _RealLoad, and also turns off the indexed per-key path in
    /// GetHeroAwakeCfg, GetCount and _RealLoadTableAbstract.
    /// </summary>
    bool m_bIsTabFile;

    IFileReader m_pFileReader;
    
    /// <summary>
    /// Opened by _RealLoadTableAbstract and used by _ReadLoadByKey for positioned reads of single
    /// records.
    /// </summary>
    System.IO.FileStream m_oFileStream;
    /// <summary>
    /// Stays null until a header has been parsed completely, so a failed parse is tried again on
    /// the next call.
    /// </summary>
    HeroAwakeTableAbstract m_oTableAbstract;

    /// <summary>
    /// Static, so one setting governs the binary layout for every instance of this class.
    /// </summary>
    public static bool HasTableAbstract;

    /// <summary>
    /// Sorted by hero ID, so export writes records in ascending key order.
    /// </summary>
    SortedDictionary<uint, HeroAwakeCfg> m_oMapCfg = new SortedDictionary<uint, HeroAwakeCfg>();

    /// <summary>
    /// Loads only the header, using the same name fallback as RealLoad.
    /// </summary>
    bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int iFind = m_strFileName.LastIndexOf('.');
        if (iFind >= 0)
        {
            if (m_strFileName.Substring(iFind + 1) == "bytes")
            {
                int _iFind = m_strFileName.Substring(0, iFind).LastIndexOf('.');
                if (_iFind >= 0)
                {
                    iFind = _iFind;
                }
            }

            strFileName = m_strFileName.Substring(0, iFind) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iFind);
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

    public bool RealLoad()
    {        
        // Tries the name as given first; m_strRealFileName records whichever name succeeded.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        // Builds the fallback name by inserting "_" and the manager's suffix before the extension,
        // and a trailing "bytes" extension is stepped over to the dot before it. With suffix "en",
        // "hero.txt.bytes" becomes "hero_en.txt.bytes", "hero.bytes" becomes "hero_en.bytes", and
        // "hero" becomes "hero_en".
        int iFind = m_strFileName.LastIndexOf('.');
        if (iFind >= 0)
        {
            if (m_strFileName.Substring(iFind + 1) == "bytes")
            {
                int _iFind = m_strFileName.Substring(0, iFind).LastIndexOf('.');
                if (_iFind >= 0)
                {
                    iFind = _iFind;
                }
            }

            strFileName = m_strFileName.Substring(0, iFind) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iFind);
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

    // 显示加载情况
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        // Writes nothing until a header has been loaded.
        if (m_oTableAbstract == null)return;
        // Total is the header's key count, and Loaded is how many records have been read into
        // memory so far.
        if (HasTableAbstract == true)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    // 真正的加载
    public bool _RealLoad(string strFileName)
    {
        // Returns early once any load has succeeded, so repeated calls and lazy lookups do no
        // further reading.
        if (m_bRealLoad)
            return true;

        if (strFileName == "")
            return false;

        if (m_bIsTabFile == false)
        {
            // 如果存在表概要，那么表概要代表整个表的结构；表数据来源于自定义数据文件；如果不存在表概要，那么表数据来源于该文件整体
            if (HasTableAbstract == false)
            {
                // Whole-map layout: the file holds one marshaled SortedDictionary, which is read
                // into m_oMapCfg in one step.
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
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // 加载表概要之后紧接着就进行分段读取
                try
                {
                    if (_RealLoadTableAbstract(strFileName) == false)
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything from the data start offset to the end of the file is record data,
                    // fetched in one positioned read.
                    uint dwFileSize = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    os.Clear();

                    //读取该文件之后的所有数据
                    os.Resize(dwFileSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset), os.Data(), 0, (int)dwFileSize) != dwFileSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("HeroAwakeTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are consecutive key/value pairs; if a key repeats, the first record
                    // read is kept.
                    while (!os.eos())
                    {
                        uint dwKey = 0;
                        HeroAwakeCfg value = new HeroAwakeCfg();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(value);

                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey, value);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Only the header load opens this stream; once all records are in memory, lookups find
            // them in m_oMapCfg first.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        // 只有该文件读取出来才能知道版本号
        string strContent = m_pFileReader.ReadFile(strFileName);
        // An empty or unreadable text file fails the load.
        if (strContent == null || strContent.Equals(string.Empty)) return false;

        TxtTabFile pFile = new TxtTabFile(false);
        if (!pFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }



        // Holds the key of the most recent record, so that continuation rows can be tied to it.
        uint _HeroID = 0;
        for (int iRow = 0; iRow < pFile.GetRowCount(); iRow++)
        {
            string strHeroID;
            pFile.GetUtf16StringWithoutEmpty(iRow, "HeroID", "", out strHeroID);

            uint dwHeroID = 0;
            pFile.GetUInt32(iRow, "HeroID", 0, out dwHeroID);

            // A blank HeroID on the first data row counts as an empty table, and the table is
            // still marked loaded.
            if (strHeroID == "" && iRow == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            HeroAwakeCfg pNewData = null;
            // A new record starts on the first row, or on a row whose HeroID is filled in and
            // differs from the previous record's. A blank or repeated HeroID makes the row a
            // continuation that adds nothing. For example, HeroID values 5, blank, 5, 7 produce
            // records 5 and 7 only.
            if ((strHeroID != "" && _HeroID != dwHeroID) || iRow == 0)
            {
                // A HeroID already seen in an earlier, non-adjacent block fails the whole load;
                // the reported line number is iRow + 3.
                if (_GetHeroAwakeCfg(dwHeroID) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::Load, Error in line {0}, Key '{1}' already exists!", iRow + 3, dwHeroID);
                    return false;
                }

                pNewData = new HeroAwakeCfg();

                pNewData.m_dwHeroID = dwHeroID;

                string strAwakeTasks;
                pFile.GetUtf16StringWithoutEmpty(iRow, "AwakeTasks", "", out strAwakeTasks);
                // Pipe-separated lists fill the record's collections, and a parse failure stops
                // the load with the column name logged.
                if (StringUtility.ToArray(strAwakeTasks, '|', pNewData.m_oAwakeTasks) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::Load, Column name 'AwakeTasks' is error in Row {0}!", iRow + 3);
                    return false;
                }
                string strAwakeTasksDesc;
                pFile.GetUtf16StringWithoutEmpty(iRow, "AwakeTasksDesc", "", out strAwakeTasksDesc);
                if (StringUtility.ToArray(strAwakeTasksDesc, '|', pNewData.m_oAwakeTasksDesc) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::Load, Column name 'AwakeTasksDesc' is error in Row {0}!", iRow + 3);
                    return false;
                }
                // Scalar columns are read with a fallback value of 0 or false.
                pFile.GetUInt32(iRow, "ExclusiveEquip", 0, out pNewData.m_dwExclusiveEquip);
                pFile.GetUInt32(iRow, "ExclusiveKungfu", 0, out pNewData.m_dwExclusiveKungfu);
                pFile.GetUInt16(iRow, "ActiveSkill", 0, out pNewData.m_wActiveSkill);
                pFile.GetUInt16(iRow, "PassiveSkill", 0, out pNewData.m_wPassiveSkill);
                pFile.GetUInt16(iRow, "AwakeNeedLevel", 0, out pNewData.m_wAwakeNeedLevel);
                string strEquipCostItemID;
                pFile.GetUtf16StringWithoutEmpty(iRow, "EquipCostItemID", "", out strEquipCostItemID);
                if (StringUtility.ToArray(strEquipCostItemID, '|', pNewData.m_oEquipCostItemID) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::Load, Column name 'EquipCostItemID' is error in Row {0}!", iRow + 3);
                    return false;
                }
                string strKungfuCostItemID;
                pFile.GetUtf16StringWithoutEmpty(iRow, "KungfuCostItemID", "", out strKungfuCostItemID);
                if (StringUtility.ToArray(strKungfuCostItemID, '|', pNewData.m_oKungfuCostItemID) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::Load, Column name 'KungfuCostItemID' is error in Row {0}!", iRow + 3);
                    return false;
                }
                string strClothesID;
                pFile.GetUtf16StringWithoutEmpty(iRow, "ClothesID", "", out strClothesID);
                if (StringUtility.ToArray(strClothesID, '|', pNewData.m_oClothesID) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::Load, Column name 'ClothesID' is error in Row {0}!", iRow + 3);
                    return false;
                }
                pFile.GetUInt32(iRow, "FashionID", 0, out pNewData.m_dwFashionID);
                pFile.GetBoolean(iRow, "BornAwake", false, out pNewData.m_bBornAwake);

                // 加入新记录
                m_oMapCfg[pNewData.m_dwHeroID] = pNewData;
            }
            else
            {
                // 重复填写之前的键值
                dwHeroID = _HeroID;
            }
            // Fetching from the map again gives the current record for both new and continuation
            // rows, and its key becomes the previous key for the next row.
            pNewData = _GetHeroAwakeCfg(dwHeroID);
            _HeroID = pNewData.m_dwHeroID;
        }

        m_bRealLoad = true;
        return true;
    }

    // 加载数据表
    public bool Load( CTableMgr oTableMgr,   // 资源管理
                      IFileReader pFileReader,  // 文件读取接口
                      string strFileName, // 文件名
                      bool bRealLoad, // 是否真正加载
                      bool bIsTabFile = true    // 是否是tab文件
                  )
    {
        // Only stores the arguments when bRealLoad is false; nothing is read until a lookup,
        // GetAllHeroAwakeCfg, GetCount or CreateOctetsFile needs the data.
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        // 尝试预先加载
        if (bRealLoad)
            return RealLoad();

        return true;
    }

    // 导出数据
    public bool CreateOctetsFile()
    {
        // 只支持Tab表格的
        if (m_bIsTabFile == false)
            return false;

        // Export works from the parsed text table and loads it first if needed.
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return false;
            }
        }

        // 如果不存在概要，那么直接一次性读取完整的内存数据
        if (HasTableAbstract == false)
        {
            // Whole-map layout: the file is the marshaled map, which is the form the non-tab
            // branch of _RealLoad reads back.
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Marshal(m_oMapCfg);

            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            HeroAwakeTableAbstract pTableAbstract = new HeroAwakeTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            System.IO.FileStream fs = null;

            // 存储各个数据段
            foreach (KeyValuePair<uint, HeroAwakeCfg> each in m_oMapCfg)
            {
                TableAbstractOffsetInfo oTmpValue = new TableAbstractOffsetInfo();
                // Each record's offset is its position within the data section, before the header
                // is put in front, and its size covers the marshaled key and value together.
                oTmpValue.m_dwOffset = os.Size();

                os.Marshal(each.Key);
                os.Marshal(each.Value);

                oTmpValue.m_dwSize = os.Size() - oTmpValue.m_dwOffset;

                pTableAbstract.m_oMapKey2OffsetInfo[each.Key] = oTmpValue;
            }

            {
                COctetsStream oData2 = new COctetsStream();

                {
                    // Header layout: a 4-byte header-size field, the data start offset, then one
                    // key/offset/size triple per record. The first two fields are written as zeros
                    // and filled in afterwards.
                    UInt32 dwEmptyU32 = 0;
                    oData2.Marshal(dwEmptyU32);
                    UInt32 dwPos = oData2.Size();


                    oData2.Marshal(dwEmptyU32);
                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> each in pTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        oData2.Marshal(each.Key);
                        oData2.Marshal(each.Value.m_dwOffset);
                        oData2.Marshal(each.Value.m_dwSize);
                    }

                    // The size field counts the bytes after itself, which is exactly what the
                    // header reader loads in its second read; for a header ending at byte 40 it
                    // holds 36.
                    oData2.Set(dwPos - 4, oData2.Size() - dwPos);

                    // Because the data is appended directly after the header, the header's total
                    // length is the absolute start of record data; in the same example it is 40.
                    oData2.Set(dwPos, oData2.Size());
                    oData2.PushBack(os.Data(), os.Size());

                    fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fs.Write(oData2.Data(), 0, (int)oData2.Size());
                    fs.Flush();
                    fs.Close();
                }
            }
        }

        return true;
    }

    public HeroAwakeCfg GetHeroAwakeCfg(uint key)
    {
        HeroAwakeCfg pHeroAwakeCfg = null;
        // A record already in memory is returned without touching any file.
        if (m_oMapCfg.TryGetValue(key, out pHeroAwakeCfg) && pHeroAwakeCfg != null)
        {
            return pHeroAwakeCfg;
        }

        // Text tables and whole-map files can only be loaded all at once, so a miss triggers one
        // full load.
        if (HasTableAbstract == false || m_bIsTabFile == true)
        {
            // 如果要查询的数据尚未存在，那么需要检查数据全部load入来并重试一次
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
                {
                    return null;
                }
            }
        }
        else
        {
            // 尝试先load下概要数据
            if (_LoadTableAbstract() == false)
            {
                return null;
            }

            // 取出当前数据存在的情况，不然没必要循环去查找
            TableAbstractOffsetInfo oValue = null;
            // Keys missing from the header return null without any file read.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oValue))
            {
                return null;
            }

            // 尝试load这个key的数据，避免load全部数据
            _ReadLoadByKey(m_strRealFileName, key);
        }



        pHeroAwakeCfg = null;
        m_oMapCfg.TryGetValue(key, out pHeroAwakeCfg);

        return pHeroAwakeCfg;
    }

    private HeroAwakeCfg _GetHeroAwakeCfg(uint key)
    {
        // Looks in the map only and never loads; the text parser uses it for duplicate checks and
        // continuation rows.
        HeroAwakeCfg pHeroAwakeCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pHeroAwakeCfg))
        {
            return null;
        }
        return pHeroAwakeCfg;
    }

    // 获得整个表
    public SortedDictionary<uint, HeroAwakeCfg> GetAllHeroAwakeCfg()
    {
        // Returns the internal map itself after making sure of a full load, so changes made by
        // callers affect later lookups.
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return null;
            }
        }

        return m_oMapCfg;
    }

    // 取得key的个数
    public uint GetCount()
    {
        // Text and whole-map tables count loaded records, while the indexed layout counts header
        // entries without reading any record.
        if (HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
                {
                    return 0;
                }
            }

            return (uint)m_oMapCfg.Count;
        }

        // 尝试先load下概要数据
        if (_LoadTableAbstract() == false)
        {
            return 0;
        }

        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }



    // 表是否已经真正加载到内存里
    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }

    // Table的文件名
    public string GetFileName()
    {
        return m_strFileName;
    }

    // Table的真正文件名
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }


    #region 大表的一些处理

    // 根据Key值去读取相应的数据
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        // Needs a parsed header, which supplies the record positions.
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // 如果数据已经存在，那么不需要重复load
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        // 取出当前数据存在的情况，不然没必要循环去查找
        TableAbstractOffsetInfo oValue = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oValue))
        {
            return false;
        }

        // 按照偏移加载某个数据
        try
        {
            // Reads exactly one record. The absolute position is the data start plus the record's
            // offset, so with data starting at 40 and an offset of 120 it reads from byte 160.
            COctetsStream os = m_oTableMgr.os;
            //清空数据
            os.Clear();

            //重新申请新的大小
            os.Resize(oValue.m_dwSize); 

            //读取数据
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oValue.m_dwOffset), os.Data(), 0, (int)oValue.m_dwSize) != oValue.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            HeroAwakeCfg value = new HeroAwakeCfg();
            // The stored key is unmarshaled over oKey before the value, matching the
            // key-then-value order that CreateOctetsFile writes.
            os.UnMarshal(ref oKey);

            os.UnMarshal(value);

            m_oMapCfg.Add(oKey, value);
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    // 加载表概要
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // 已经读取过表概要，那么不需要重复读取
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // 如果不存在表概要，那么直接返回失败
        if (HasTableAbstract == false)
        {
            return false;
        }

        // Tab模式的一定是小表，不适用于这种方式，因为Tab文件本身需要整体分析
        if (m_bIsTabFile)
        {
            return false;
        }

        if (strFilePath == "")
            return false;

        // 表概要数据存在，那么进行概要读取；数据来源是管理器读取的原始文件流
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            // The opened stream stays in m_oFileStream for later per-key reads and is released by
            // UnInit or by the full load.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);

            if (m_oFileStream == null)
            {
                return false;
            }

            // 表概要信息从文件最开始位置开始
            uint dwFileBeginPos = 0;
            HeroAwakeTableAbstract oTableAbstract = new HeroAwakeTableAbstract();

            os.Clear();

            // 第一步读取表概要信息的总大小
            os.Resize(4); 

            //读取数据
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFileBeginPos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The first 4 bytes hold the length of the rest of the header, as filled in by
            // CreateOctetsFile.
            uint dwTableAbstarctSize = 0;
            os.UnMarshal(ref dwTableAbstarctSize);
            os.Clear();

            // 第二步读取完整的表概要信息
            os.Resize(dwTableAbstarctSize);
            //读取数据
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFileBeginPos + 4, os.Data(), 0, (int)dwTableAbstarctSize) != dwTableAbstarctSize)
            {
                CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The rest starts with the data start offset, followed by key/offset/size triples
            // until the buffer is used up. A repeated key makes Add throw, which fails the load.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint dwKey = 0;
                TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();

                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref value.m_dwOffset);
                os.UnMarshal(ref value.m_dwSize);

                oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, value);
            }

            // Assigned only after a complete parse.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("HeroAwakeTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    // 最后资源关闭处理
    public void UnInit()
    {
        // Closes through the reader and clears the field, so a second call does nothing.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    #endregion
    public HeroAwakeTableAbstract TableAbstract
    {
        get
        {
            // Null until a header has been loaded.
            return m_oTableAbstract;
        }
    }
}
