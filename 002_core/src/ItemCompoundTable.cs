/*
 * Loads item compound configs into a sorted map keyed by item ID, either by parsing a
 * tab-separated text table or by unmarshalling a binary .bytes file, and can write a parsed text
 * table back out in that binary form. Load only stores the source settings; unless bRealLoad is
 * set, data is read on first use through RealLoad, GetItemCompoundCfg, GetAllItemCompoundCfg or
 * GetCount. When the static HasTableAbstract is set, the binary file starts with an index of key,
 * offset and size, so single records can be read on demand from a file stream kept open until
 * UnInit. Every read and write reuses the manager's shared COctetsStream and clears it before each
 * use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

/*
    物品合成
*/ 
public class ItemCompoundTable
{
    /// <summary>
    /// Index at the head of an indexed binary file: where record data starts, plus each key's
    /// record position and length.
    /// </summary>
    public class ItemCompoundTableAbstract
    {
        /// <summary>
        /// Absolute file position of the first record; the offsets in the map below are relative to
        /// it.
        /// </summary>
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    // 只读区, 不为空时，认为已读取成功
    SortedDictionary<uint, ItemCompoundCfg> m_oMapCfg = new SortedDictionary<uint, ItemCompoundCfg>();

    // 基础配置
    CTableMgr m_oTableMgr; // 父级
    string m_strFileName; // 文件名
    /// <summary>
    /// Name that the last successful load attempt was made with; CreateOctetsFile writes its output
    /// to this name plus ".bytes".
    /// </summary>
    string m_strRealFileName; // 真实文件名
    /// <summary>
    /// Set only after a full load succeeds; once it is true, _RealLoad returns true at once and
    /// reads nothing more.
    /// </summary>
    bool m_bRealLoad; // 是否已读取加载
    bool m_bIsTabFile; // 是否tab文件
    // 选项配置
    //<option>
    public static bool HasTableAbstract; //是否有启动简要表, 用于多项配置分多个文件加载
                                                //</option>
    OBBENOR.IFileReader m_pFileReader;

    /// <summary>
    /// Reads only the index, first under the exact name and then under the suffixed name, using the
    /// same naming rule as RealLoad.
    /// </summary>
    private bool _LoadTableAbstract()// 已不检测_RealLoad
    {
        // 优先精确文件名
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // 添加后缀文件名
        string strFileName = "";
        // The suffix goes before the extension, or before a second extension when the last one is
        // "bytes": with suffix "en", "item.txt.bytes" becomes "item_en.txt.bytes", "item.bytes"
        // becomes "item_en.bytes" and "item" becomes "item_en".
        int nLastPointPos = m_strFileName.LastIndexOf('.');
        if (nLastPointPos >= 0)
        {
            if (m_strFileName.Substring(nLastPointPos + 1) == "bytes")
            {
                int nOtherPointPos = m_strFileName.Substring(0, nLastPointPos).LastIndexOf('.');
                if (nOtherPointPos >= 0)
                {
                    nLastPointPos = nOtherPointPos;
                }
            }
            strFileName = m_strFileName.Substring(0, nLastPointPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastPointPos);
        } else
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
    /// <summary>
    /// Full load: tries the exact file name first, then the suffixed name, and records whichever
    /// succeeded in m_strRealFileName.
    /// </summary>
    public bool RealLoad() // 不判断_LoadTableAbstract
    {
        // 优先精确文件名
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // 添加后缀文件名
        string strFileName = "";
        int nLastPointPos = m_strFileName.LastIndexOf('.');
        if (nLastPointPos >= 0)
        {
            if (m_strFileName.Substring(nLastPointPos + 1) == "bytes")
            {
                int nOtherPointPos = m_strFileName.Substring(0, nLastPointPos).LastIndexOf('.');
                if (nOtherPointPos >= 0)
                {
                    nLastPointPos = nOtherPointPos;
                }
            }
            strFileName = m_strFileName.Substring(0, nLastPointPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastPointPos);
        } else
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
    /// <summary>
    /// Appends a statistics line only after an index has been read; Total counts the index entries
    /// and Loaded counts the records held in memory so far.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
                + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        } else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }
    /// <summary>
    /// Reads every record from one file: the whole serialized map, all indexed records, or every
    /// row of a tab table, depending on the flags.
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
            // 非tab文件
            if (!HasTableAbstract)
            {
                // 一次性加载
                COctetsStream os = m_oTableMgr.os;
                // The shared stream may still hold bytes from another table, so it is emptied
                // before the file is read into it.
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    // The file holds the whole map marshalled at once, as written by
                    // CreateOctetsFile without an index.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception e)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemCompoundTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // 部分加载
                try
                {
                    // Reads the index first, because the data start offset is needed to find the
                    // records.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Records run from the data start to the end of the file, so everything after
                    // the index is read in a single call.
                    uint total_size = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(total_size);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)total_size) != total_size)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemCompoundTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Each record is a key followed by a config, written in that order by
                    // CreateOctetsFile.
                    while (!os.eos())
                    {
                        uint offset = 0;
                        ItemCompoundCfg value = new ItemCompoundCfg();
                        os.UnMarshal(ref offset);
                        os.UnMarshal(value);
                        // Keys already fetched one at a time by _ReadLoadByKey are kept, so config
                        // objects returned earlier stay the same instances.
                        if (!m_oMapCfg.ContainsKey(offset))
                        {
                            m_oMapCfg.Add(offset, value);
                        }
                    }
                } catch (Exception e)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemCompoundTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream is only opened when an index is read; in whole-map mode it stays null.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
        } else
        {
            // tab文件
            string strContent = m_pFileReader.ReadFile(strFileName);
            if (strContent == null || strContent.Equals(string.Empty))
            {
                return false;
            }
            OBBENOR.TxtTabFile file = new OBBENOR.TxtTabFile(false);
            if (!file.LoadContent(strContent))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }
            // Rows of one item are grouped: a row with a new non-empty ItemID starts an item, and
            // a row with an empty or repeated ItemID adds another compound entry to the previous
            // item.
            uint dwLastItemID = 0;
            for (int i = 0; i < file.GetRowCount(); i++)
            {
                string strTemp;
                file.GetUtf16StringWithoutEmpty(i, "ItemID", "", out strTemp);
                uint dwItemID = 0;
                file.GetUInt32(i, "ItemID", 0, out dwItemID);
                // An empty ItemID in the first row is taken as an empty table, and the load counts
                // as successful.
                if (strTemp == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }
                // 基础数据行，记录合成物品基础信息
                ItemCompoundCfg value = null;
                #region
                // Example: rows (1001, Gold 50, 2001 x2), ("", 2002 x1), (1002, ...) give item
                // 1001 two compound entries, then start item 1002.
                if ((strTemp != "" && dwLastItemID != dwItemID) || i == 0)
                {
                    value = _GetItemCompoundCfg(dwItemID);
                    if (value != null)
                    {
                        // The same ItemID appearing again after other items is rejected here; the
                        // reported row is i + 3.
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemCompoundTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwItemID);
                        return false;
                    }
                    value = new ItemCompoundCfg();
                    value.m_dwItemID = dwItemID;
                    file.GetInt32(i, "Gold", 0, out value.m_nGold);
                    m_oMapCfg[value.m_dwItemID] = value;
                }
                else
                {
                    // Continuation rows belong to the item of the previous row.
                    dwItemID = dwLastItemID;
                }
                #endregion

                value = _GetItemCompoundCfg(dwItemID);
                // 需要合成物品数据
                bool bHaveCompoundItem = false;
                ItemChangeInfo de = new ItemChangeInfo();
                string strCompoundItemID;
                file.GetUtf16StringWithoutEmpty(i, "CompoundItemID", "", out strCompoundItemID);
                // A row without CompoundItemID adds no entry, so an item can have base data only.
                bHaveCompoundItem = strCompoundItemID != "";
                if (bHaveCompoundItem)
                {
                    file.GetUInt32(i, "CompoundItemID", 0, out de.m_dwItemID);
                    file.GetUInt16(i, "CompoundItemDelta", 0, out de.m_wItemDelta);
                    value.m_oCompoundItem.Add(de);
                }
                dwLastItemID = value.m_dwItemID;
            }
        }
        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// Only stores the settings; with bRealLoad false, nothing is read until the first lookup. Text
    /// tables are the default source.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Converts a loaded tab table into a .bytes file; a binary source returns false.
    /// </summary>
    public bool CreateOctetsFile()// 当跳过读取后，执行无效
    {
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream of = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            of.Write(os.Data(), 0, (int)os.Size());
            of.Flush();
            of.Close();
        } else
        {
            // 部分加载
            ItemCompoundTableAbstract oTableAbstract = new ItemCompoundTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Records are marshalled back to back into the shared stream; each index entry stores
            // the record's start and byte length within that block.
            foreach (KeyValuePair<uint, ItemCompoundCfg> kvp in m_oMapCfg)
            {
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                oTableAbstractOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(kvp.Key);
                os.Marshal(kvp.Value);
                oTableAbstractOffsetInfo.m_dwSize = os.Size() - oTableAbstractOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = oTableAbstractOffsetInfo;
            }
            // 根文件
            COctetsStream os2 = new COctetsStream();
            {
                // The index goes into a separate stream because the shared one holds the record
                // block until it is appended.
                uint OffsetBegin = 0;
                // Placeholder for the index length, patched below once the index is complete.
                os2.Marshal(OffsetBegin);
                {
                    // Start of the index block: first the data start offset, then one key, offset
                    // and size triple per record.
                    uint mapBegin = os2.Size();
                    os2.Marshal(OffsetBegin);
                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> kvp in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        os2.Marshal(kvp.Key);
                        os2.Marshal(kvp.Value.m_dwOffset);
                        os2.Marshal(kvp.Value.m_dwSize);
                    }
                    // Header value = bytes of the index block. Assuming 4-byte uints, as the
                    // 4-byte header read expects, two records give 4 + 24 = 28.
                    os2.Set(mapBegin - 4, os2.Size() - mapBegin);
                    // Data start = end of the index, written as an absolute position: 32 in the
                    // two-record example.
                    os2.Set(mapBegin, os2.Size());
                    os2.PushBack(os.Data(), os.Size());
                    FileStream of = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    of.Write(os2.Data(), 0, (int)os2.Size());
                    of.Flush();
                    of.Close();
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Returns a cached config at once; otherwise it reads just that record when indexed binary
    /// loading applies, or loads the whole table. It returns null if the key is still absent.
    /// </summary>
    public ItemCompoundCfg GetItemCompoundCfg(uint key)
    {
        ItemCompoundCfg o = null;
        if (m_oMapCfg.TryGetValue(key, out o))
        {
            if (o != null)
            {
                return o;
            }
        }
        // Indexed loading works only for binary files; text tables are always loaded in full.
        if (HasTableAbstract && !m_bIsTabFile)
        {
            // 部分加载, 且非tab
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo))
            {
                return null;
            }
            // The key is known to be in the index, so this reads that single record into the map.
            _ReadLoadByKey(m_strRealFileName, key);
        } else
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        o = null;
        m_oMapCfg.TryGetValue(key, out o);
        return o;
    }
    /// <summary>
    /// Plain map lookup with no loading; the tab parser uses it to detect duplicate ItemIDs.
    /// </summary>
    private ItemCompoundCfg _GetItemCompoundCfg(uint key) // 使用前需确保已调用过_ReadLoadByKey
    {
        ItemCompoundCfg o = null;
        if (!m_oMapCfg.TryGetValue(key, out o))
        {
            return null;
        }
        return o;
    }

    /// <summary>
    /// Forces a full load; in indexed mode this reads every record.
    /// </summary>
    public SortedDictionary<uint, ItemCompoundCfg> GetAllItemCompoundCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed binary mode the count comes from the index without loading records; otherwise the
    /// table is loaded in full.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract && !m_bIsTabFile)
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
        else
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            return (uint)m_oMapCfg.Count;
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
    /// Reads one record at its indexed position through the stream opened by
    /// _RealLoadTableAbstract; the index must already be loaded.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        ItemCompoundCfg value;
        if (m_oMapCfg.ContainsKey(oKey))
        {
            // 已读取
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
            // The stored offset is relative to the data start, so the two are added to get the
            // file position.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize) != oTableAbstractOffsetInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemCompoundTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            value = new ItemCompoundCfg();
            // The record repeats its own key before the config, so the key is read again from the
            // stream.
            os.UnMarshal(ref oKey);
            os.UnMarshal(value);
            m_oMapCfg.Add(oKey, value);
        } catch (Exception e)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemCompoundTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Opens the file, reads the 4-byte index length, then reads the index itself. The result is
    /// kept only if every step succeeds.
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
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint file_offset = 0;
            ItemCompoundTableAbstract oTableAbstract = new ItemCompoundTableAbstract();
            os.Clear();
            // The first 4 bytes give the length of the index block that follows them.
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)file_offset, os.Data(), 0, 4) != 4)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemCompoundTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwTemp = 0;
            os.UnMarshal(ref dwTemp);
            os.Clear();
            os.Resize(dwTemp);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)file_offset + 4, os.Data(), 0, (int)dwTemp) != dwTemp)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemCompoundTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The first index value is the absolute data start, as written by CreateOctetsFile.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            // Entries are read until the index block runs out; a duplicate key makes Add throw,
            // which the catch turns into a false result.
            while (!os.eos())
            {
                uint dwIndex = 0;
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwIndex);
                os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwOffset);
                os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(dwIndex, oTableAbstractOffsetInfo);
            }
            // Assigned only after the whole index is parsed, so a failed read leaves it null and a
            // later call tries again.
            m_oTableAbstract = oTableAbstract;
        } catch (Exception e)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemCompoundTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Closes the stream kept open for on-demand record reads and clears it.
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
    /// Open handle to an indexed binary file, set by _RealLoadTableAbstract and shared with the
    /// single-record and full reads.
    /// </summary>
    private FileStream m_oFileStream;
    private ItemCompoundTableAbstract m_oTableAbstract;
    public ItemCompoundTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
};
