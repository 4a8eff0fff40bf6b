/*
 * Loads a table of weapon configurations keyed by a uint weapon ID, where each configuration holds
 * a list of position/rotation/scale entries, and can convert a tab-separated source into a binary
 * .bytes file. Tab files are parsed row by row, and rows without a new WeaponID add entries to the
 * previous weapon. Binary files are read in one of two layouts chosen by the static
 * HasTableAbstract flag: one marshaled map, or a key index followed by per-key records. The
 * indexed layout lets single records be read on demand through a file stream that stays open. All
 * reads go through the owner's shared stream buffer, and each load first tries the given file name
 * and then a suffixed variant.
 */
using OBBENOR;
using System;
using System.Collections.Generic;
using System.IO;

public class WeaponTransformTable
{
    /// <summary>
    /// Static, so it applies to every instance; it has to match the layout CreateOctetsFile wrote,
    /// because the two binary layouts are not interchangeable. Tab files ignore it.
    /// </summary>
    public static bool HasTableAbstract = true;

    /// <summary>
    /// Index read from the head of an indexed binary file: where record data starts, and for each
    /// key the record's offset (relative to that start) and its byte size.
    /// </summary>
    public class WeaponTransformTableAbstract
    {
        public uint m_dwBeginDataOffset;

        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Supplies the shared os buffer and the file name suffix; every read here clears that buffer,
    /// so its contents only last until the next load call.
    /// </summary>
    CTableMgr m_oTableMgr;

    string m_strFileName;
    string m_strRealFileName;
    bool m_bRealLoad;//读取实际文件标记
    bool m_bIsTabFile;//是否是Tab文件

    IFileReader m_pFileReader;

    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so single records can be read later; a full
    /// binary load closes it, and UnInit closes it through the reader.
    /// </summary>
    FileStream m_oFileStream;
    WeaponTransformTableAbstract m_oTableAbstract;

    /// <summary>
    /// Holds every record after a full load, but in indexed lazy mode only the keys requested so
    /// far.
    /// </summary>
    SortedDictionary<UInt32, WeaponTransformCfg> m_oMapCfg = new SortedDictionary<UInt32, WeaponTransformCfg>();


    /// <summary>
    /// Uses the same name fallback as RealLoad but reads only the index; on success it records
    /// which name worked so later per-key reads and CreateOctetsFile use it.
    /// </summary>
    bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int dotIndex = m_strFileName.LastIndexOf('.');

        if (dotIndex >= 0)
        {
            if (m_strFileName.Substring(dotIndex + 1) == "bytes")
            {//有.bytes 扩展名

                //继续找
                int tmp = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');

                if (tmp >= 0) dotIndex = tmp;
            }
            // Inserts "_" plus the suffix before the extension, e.g. with suffix "en",
            // "weapon.txt.bytes" becomes "weapon_en.txt.bytes" and "weapon.txt" becomes
            // "weapon_en.txt".
            strFileName = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
        }
        else
        {
            // With no dot at all, "weapon" becomes "weapon_en".
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    // 从文件中导入真实数据 
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int dotIndex = m_strFileName.LastIndexOf('.');

        if (dotIndex >= 0)
        {
            if (m_strFileName.Substring(dotIndex + 1) == "bytes")
            {//有.bytes 扩展名

                //继续找
                int tmp = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');

                if (tmp >= 0) dotIndex = tmp;
            }
            strFileName = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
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

    /// <summary>
    /// Writes the number of indexed keys next to the number of records in memory, which shows how
    /// much of a lazy table has been pulled in; it writes nothing while no index has been read.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;

        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
                + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Returns true right away if a full load already happened, so it can be called repeatedly;
    /// binary and tab inputs take separate paths below.
    /// </summary>
    public bool _RealLoad(string strFileName)// 从文件中导入真实数据 
    {
        if (m_bRealLoad)//已经读取真实数据
            return true;

        if (strFileName == "") return false;

        if (!m_bIsTabFile)//不是Tab文件
        {
            if (!HasTableAbstract)//原来流程
            {
                // Old layout: the whole file is one marshaled map, read into the shared buffer and
                // unmarshaled in a single call.
                COctetsStream contentOs = m_oTableMgr.os;

                contentOs.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, contentOs))
                    return false;

                try
                {
                    contentOs.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("WeaponTransformTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);

                    return false;
                }
            }
            else//用TableAbstract分段加载流程
            {
                try
                {
                    // The index has to be read first, because it opens m_oFileStream and supplies
                    // the offset where record data begins.
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;

                    COctetsStream contentOs = m_oTableMgr.os;
                    contentOs.Clear();

                    // Everything after the index is record data; e.g. a 100-byte file whose data
                    // starts at 32 yields 68 bytes to read.
                    uint nFileLength = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    contentOs.Clear();
                    contentOs.Resize(nFileLength);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, contentOs.Data(), 0, (int)nFileLength) != nFileLength)
                    {
                        CLogProcessor.Instance().LOG_CRI("WeaponTransformTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);

                        return false;
                    }
                    // Records are stored back to back as key then config, so they are read until
                    // the buffer ends.
                    while (!contentOs.eos())
                    {
                        uint nKey = 0;
                        WeaponTransformCfg cfg = new WeaponTransformCfg();

                        contentOs.UnMarshal(ref nKey);
                        contentOs.UnMarshal(cfg);

                        // Keys already fetched one at a time by _ReadLoadByKey are kept, so the
                        // full load does not fail on Add.
                        if (!m_oMapCfg.ContainsKey(nKey))
                        {
                            m_oMapCfg.Add(nKey, cfg);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("WeaponTransformTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);

                    return false;
                }
            }

            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            // From here on every lookup is served from m_oMapCfg.
            m_bRealLoad = true;
            return true;
        }

        // 读取tab配置文件
        string rStrRead = m_pFileReader.ReadFile(strFileName);
        // An empty or unreadable text file counts as a failure, not as an empty table.
        if (rStrRead == null || rStrRead.Equals(String.Empty))
        {
            return false;
        }

        TxtTabFile tabFile = new TxtTabFile(false);
        if (!tabFile.LoadContent(rStrRead))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        UInt32 useless = 0;
        WeaponTransformCfg curTable = null;
        // A row that names a new WeaponID starts a new weapon; a row with a blank WeaponID, or the
        // same ID as the row above, adds its transform to the current weapon.
        for (int r = 0; r < tabFile.GetRowCount(); ++r)
        {
            //获取主键
            string strMainKey;

            tabFile.GetUtf16StringWithoutEmpty(r, "WeaponID", "", out strMainKey);
            uint nWeaponID = 0;
            tabFile.GetUInt32(r, "WeaponID", 0, out nWeaponID);

            // A first row with no WeaponID is treated as an empty table and counts as a successful
            // load.
            if (strMainKey == "" && r == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            // && binds tighter than ||, so row 0 always starts a weapon; later rows do so only
            // with a non-empty ID that differs from the previous row's. Rows 5,(blank),5,7 give
            // weapon 5 three rows and weapon 7 one.
            if (strMainKey != "" && useless != nWeaponID || r == 0)
            {
                if (_GetWeaponTransformCfg(nWeaponID) != null)
                {
                    // The same ID showing up again after another weapon is rejected. The reported
                    // line is r + 3, which offsets the zero-based row index into a line number of
                    // the text file.
                    CLogProcessor.Instance().LOG_CRI("WeaponTransformTable::Load, Error in line {0}, Key '{1}' already exists!", r + 3, nWeaponID);
                    return false;
                }

                curTable = new WeaponTransformCfg();

                curTable.m_dwWeaponID = nWeaponID;
                m_oMapCfg[nWeaponID] = curTable;
            }
            else
            {
                // Continuation row: reuse the weapon from the row above.
                nWeaponID = useless;
            }

            // Looked up without loading, since the table is in the middle of loading and the
            // public getter would call RealLoad again.
            curTable = _GetWeaponTransformCfg(nWeaponID);

            bool bAdd = false;
            TransformInfo transformCfg = new TransformInfo();

            tabFile.GetUtf16StringWithoutEmpty(r, "Transform.ID", "", out strMainKey);
            // A row whose Transform.ID is blank adds no entry but still belongs to the current
            // weapon.
            bAdd = (strMainKey != "");

            if (bAdd)
            {
                tabFile.GetUInt32(r, "Transform.ID", 0, out transformCfg.m_dwID);
                tabFile.GetFloat(r, "Transform.Position.X", 0, out transformCfg.m_oPosition.m_fX);
                tabFile.GetFloat(r, "Transform.Position.Y", 0, out transformCfg.m_oPosition.m_fY);
                tabFile.GetFloat(r, "Transform.Position.Z", 0, out transformCfg.m_oPosition.m_fZ);
                tabFile.GetFloat(r, "Transform.Rotation.X", 0, out transformCfg.m_oRotation.m_fX);
                tabFile.GetFloat(r, "Transform.Rotation.Y", 0, out transformCfg.m_oRotation.m_fY);
                tabFile.GetFloat(r, "Transform.Rotation.Z", 0, out transformCfg.m_oRotation.m_fZ);
                tabFile.GetFloat(r, "Transform.Scale.X", 0, out transformCfg.m_oScale.m_fX);
                tabFile.GetFloat(r, "Transform.Scale.Y", 0, out transformCfg.m_oScale.m_fY);
                tabFile.GetFloat(r, "Transform.Scale.Z", 0, out transformCfg.m_oScale.m_fZ);

                curTable.m_oTransform.Add(transformCfg);
            }

            // Remembers this row's weapon so the next row can tell whether it is a continuation.
            useless = curTable.m_dwWeaponID;
        }

        m_bRealLoad = true;

        return true;
    }



    /// <summary>
    /// Only stores its arguments unless bRealLoad is set; otherwise data is fetched on first use by
    /// the getters. bIsTabFile defaults to true, so binary callers have to pass false.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// Works only from a tab source. It loads the data if needed, then writes "&lt;real file
    /// name&gt;.bytes" in the layout HasTableAbstract selects.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile) return false;
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        if (!HasTableAbstract)
        {
            COctetsStream contentOs = m_oTableMgr.os;

            contentOs.Clear();
            contentOs.Marshal(m_oMapCfg);

            FileStream pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            pFile.Write(contentOs.Data(), 0, (int)contentOs.Size());
            pFile.Flush();
            pFile.Close();
        }
        else
        {
            // Indexed layout: [uint index length][uint data start][key, offset, size per
            // key][records]. Records are marshaled first so their offsets are known before the
            // index is written.
            WeaponTransformTableAbstract tableAbstract = new WeaponTransformTableAbstract();

            COctetsStream contentOs = m_oTableMgr.os;
            contentOs.Clear();

            FileStream writer = null;

            foreach (KeyValuePair<uint, WeaponTransformCfg> item in m_oMapCfg)
            {
                TableAbstractOffsetInfo tableOffsetInfo = new TableAbstractOffsetInfo();

                // Offsets are measured from the start of the record block, not from the start of
                // the file.
                tableOffsetInfo.m_dwOffset = contentOs.Size();
                contentOs.Marshal(item.Key);
                contentOs.Marshal(item.Value);
                tableOffsetInfo.m_dwSize = contentOs.Size() - tableOffsetInfo.m_dwOffset;

                tableAbstract.m_oMapKey2OffsetInfo[item.Key] = tableOffsetInfo;
            }


            COctetsStream outputContentOs = new COctetsStream();

            uint nBeginOffset = 0;
            // Two placeholders that are patched once the index length is known.
            outputContentOs.Marshal(nBeginOffset);

            uint nAbstractEndMarkOffset = 0;

            uint nBeginAbstractDataOffset = outputContentOs.Size();
            outputContentOs.Marshal(nAbstractEndMarkOffset);

            foreach (KeyValuePair<uint, TableAbstractOffsetInfo> item in tableAbstract.m_oMapKey2OffsetInfo)
            {
                outputContentOs.Marshal(item.Key);
                outputContentOs.Marshal(item.Value.m_dwOffset);
                outputContentOs.Marshal(item.Value.m_dwSize);
            }

            // With 4-byte uints and two keys the index ends at 8 + 24 = 32, so position 0 gets 28
            // (the bytes after the first field), which is how many bytes the reader reads next.
            outputContentOs.Set(nBeginAbstractDataOffset - sizeof(uint) * 1, outputContentOs.Size() - nBeginAbstractDataOffset);
            // Position 4 gets 32, the absolute file offset where records begin, read back as
            // m_dwBeginDataOffset.
            outputContentOs.Set(nBeginAbstractDataOffset, outputContentOs.Size());

            // The record block goes after the index, which makes stored offsets plus data start
            // give file positions.
            outputContentOs.PushBack(contentOs.Data(), contentOs.Size());

            writer = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            writer.Write(outputContentOs.Data(), 0, (int)outputContentOs.Size());
            writer.Flush();
            writer.Close();
        }

        return true;
    }


    /// <summary>
    /// Cache first; on a miss, tab files and the non-indexed layout load everything, while indexed
    /// binaries read only the index and this one record.
    /// </summary>
    public WeaponTransformCfg GetWeaponTransformCfg(uint key)
    {
        WeaponTransformCfg curTable = null;
        if (m_oMapCfg.TryGetValue(key, out curTable) && curTable != null)
        {
            return curTable;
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

            TableAbstractOffsetInfo tableOffsetInfo = null;

            // A key missing from the index gives null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out tableOffsetInfo))
            {
                return null;
            }

            // The result is not checked; the map lookup below returns null if the read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        curTable = null;
        m_oMapCfg.TryGetValue(key, out curTable);
        return curTable;
    }

    /// <summary>
    /// Plain map lookup that never triggers loading, for use while parsing.
    /// </summary>
    private WeaponTransformCfg _GetWeaponTransformCfg(uint key)
    {
        WeaponTransformCfg curTable = null;
        if (!m_oMapCfg.TryGetValue(key, out curTable))
        {
            return null;
        }
        return curTable;
    }



    /// <summary>
    /// Forces a full load even in indexed mode and returns the live map rather than a copy.
    /// </summary>
    public SortedDictionary<uint, WeaponTransformCfg> GetAllWeaponTransformCfg()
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
    /// In indexed mode it counts index entries, so no records need to be read.
    /// </summary>
    public uint GetCount()
    {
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

    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record from the open stream using its index entry; already-cached keys return true
    /// without I/O.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo tableOffsetInfo = null;

        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out tableOffsetInfo))
        {
            return false;
        }

        try
        {
            COctetsStream contentOs = m_oTableMgr.os;

            contentOs.Clear();
            contentOs.Resize(tableOffsetInfo.m_dwSize);
            // The absolute position is data start plus the record's relative offset, e.g. 32 + 40
            // = 72.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + tableOffsetInfo.m_dwOffset), contentOs.Data(), 0, (int)tableOffsetInfo.m_dwSize) != tableOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("WeaponTransformTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            WeaponTransformCfg tableInfo = new WeaponTransformCfg();

            // oKey is overwritten with the key stored in the record itself before insertion.
            contentOs.UnMarshal(ref oKey);
            contentOs.UnMarshal(tableInfo);

            m_oMapCfg.Add(oKey, tableInfo);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("WeaponTransformTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns early once an index is held, whatever path is passed. It fails for tab files or when
    /// the indexed layout is off, which lets callers fall back.
    /// </summary>
    bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;

        if (!HasTableAbstract)
            return false;

        if (m_bIsTabFile)
            return false;

        if (strFilePath == "") return false;

        try
        {
            COctetsStream contentOs = m_oTableMgr.os;

            contentOs.Clear();

            // The stream is kept in a field rather than closed here, because per-key reads need it
            // later.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);

            if (m_oFileStream == null)
                return false;

            { //read head length
                // The head always sits at file offset 0.
                uint nHeadLength = 0;
                WeaponTransformTableAbstract tableAbstract = new WeaponTransformTableAbstract();

                contentOs.Clear();
                contentOs.Resize(sizeof(uint));
                if (m_pFileReader.ReadFile(m_oFileStream, (int)nHeadLength, contentOs.Data(), 0, sizeof(uint)) != sizeof(uint))
                {
                    CLogProcessor.Instance().LOG_CRI("WeaponTransformTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }

                uint nSize = 0;
                // The first uint is the byte count of the rest of the index, which is read in the
                // next step from offset 4.
                contentOs.UnMarshal(ref nSize);

                contentOs.Clear();
                contentOs.Resize(nSize);
                if (m_pFileReader.ReadFile(m_oFileStream, (int)nHeadLength + sizeof(uint), contentOs.Data(), 0, (int)nSize) != nSize)
                {
                    CLogProcessor.Instance().LOG_CRI("WeaponTransformTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }

                // The first value in the index is the data start offset; key/offset/size triples
                // follow until the buffer ends.
                contentOs.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);

                while (!contentOs.eos())
                {
                    uint nKey = 0;
                    TableAbstractOffsetInfo tableOffsetInfo = new TableAbstractOffsetInfo();

                    contentOs.UnMarshal(ref nKey);
                    contentOs.UnMarshal(ref tableOffsetInfo.m_dwOffset);
                    contentOs.UnMarshal(ref tableOffsetInfo.m_dwSize);

                    tableAbstract.m_oMapKey2OffsetInfo.Add(nKey, tableOffsetInfo);
                }

                // Assigned only after the whole index parsed, so a failure leaves m_oTableAbstract
                // null and a later call can retry.
                m_oTableAbstract = tableAbstract;
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("WeaponTransformTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);

            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream held for lazy reads; records already in m_oMapCfg stay usable.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public WeaponTransformTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
