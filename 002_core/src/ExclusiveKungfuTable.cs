/*
 * Holds ExclusiveKungfuCfg records keyed by a ushort number. It fills them from one of three
 * sources: a tab-separated text table, a binary file holding the whole marshaled map, or a binary
 * file whose header (the table abstract) maps each key to an offset and size so single records can
 * be read on demand. Load stores the manager, reader and name, and may load at once; otherwise the
 * getters load lazily, either the whole table through RealLoad or, for indexed binary files, just
 * the header and then one record per requested key. Reads and writes go through the manager's
 * shared octets stream, which is cleared before use, so its contents do not outlive a call.
 * CreateOctetsFile turns a loaded text table into the binary form the loaders expect, and UnInit
 * closes the file stream kept open for per-key reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;

using OBBENOR;

public class ExclusiveKungfuTable
{
    /// <summary>
    /// Static, so it switches every instance at once. It must match how the binary files were
    /// written, since CreateOctetsFile emits the indexed layout only when it is true and the
    /// loaders parse that layout only when it is true.
    /// </summary>
    public static bool  HasTableAbstract = true;  //  是否启用数据表概要
    private CTableMgr  m_oTableMgr;           // CTable管理器
    private string m_strFileName;        //  机能名
    private string m_strRealFileName;    //  真正文件名 
    private bool m_bRealLoad;          //  是否已经读取
    private bool m_bIsTabFile;		  //是否是策划表，非策划导出文件
    /// <summary>
    /// Supplies the file access used here: whole-file reads, opening a stream, reading byte ranges
    /// from it and closing it.
    /// </summary>
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
    /// later; closed after a full indexed binary load or by UnInit.
    /// </summary>
    private FileStream m_oFileStream;
    private ExclusiveKungfuTableAbstract m_oTableAbstract; //  数据表概要

    /// <summary>
    /// Loaded records; in indexed mode this may hold only the keys requested so far. Sorted order
    /// matters when writing, since CreateOctetsFile lays records out in key order.
    /// </summary>
    private SortedDictionary<ushort, ExclusiveKungfuCfg> m_oMapCfg = new SortedDictionary<ushort, ExclusiveKungfuCfg>();


    public class ExclusiveKungfuTableAbstract
    {
        /// <summary>
        /// Absolute file position where the data section starts; every record offset in the map
        /// below is relative to it.
        /// </summary>
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// For each key, the record's offset within the data section and its length in bytes.
        /// </summary>
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    };

    public ExclusiveKungfuTable()
    {
    }

    /// <summary>
    /// Same two-step name lookup as RealLoad, but reading only the header; on success
    /// m_strRealFileName names the file whose stream is now held open.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // 如果原名没有读到，尝试取得后缀
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strRealFileName = "";
        int nPosDot = m_strFileName.LastIndexOf('.');
        if (nPosDot >= 0)
        {
            if (m_strFileName.Substring(nPosDot + 1) == "bytes")
            {
                int nPosDot1 = m_strFileName.Substring(0, nPosDot).LastIndexOf('.');
                if (nPosDot1 >= 0)
                {
                    nPosDot = nPosDot1;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nPosDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPosDot);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads the whole table, first under the configured name and then under a name with the
    /// manager's suffix inserted. m_strRealFileName records which one worked, and CreateOctetsFile
    /// later writes beside it.
    /// </summary>
    public bool RealLoad()
    {
        // 如果原名没有读到，尝试取得后缀
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strRealFileName = "";
        int nPosDot = m_strFileName.LastIndexOf('.');
        if (nPosDot >= 0)
        {
            // For a double extension ending in bytes, the suffix goes before the earlier dot. With
            // suffix en, kf.txt.bytes becomes kf_en.txt.bytes, kf.bytes becomes kf_en.bytes, and a
            // name with no dot such as kf becomes kf_en.
            if (m_strFileName.Substring(nPosDot + 1) == "bytes")
            {
                int nPosDot1 = m_strFileName.Substring(0, nPosDot).LastIndexOf('.');
                if (nPosDot1 >= 0)
                {
                    nPosDot = nPosDot1;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nPosDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPosDot);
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

    // 统计读取
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null) return;
        if (HasTableAbstract)
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }

    // 读取
    public bool _RealLoad(string strFileName)
    {
        // Once loaded, any later call succeeds without rereading, whatever name is passed.
        if (m_bRealLoad)
            return true;

        if (strFileName == "")
        {
            return false;
        }

        if (!m_bIsTabFile)
        {

            // Non-indexed binary: the file is the marshaled map in one piece.
            if (!HasTableAbstract)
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
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The header must be read first, because it gives where the data section
                    // begins and leaves m_oFileStream open for the read below.
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;

					COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data section runs from the begin offset to the end of the file. For
                    // example, a 1000-byte file with offset 120 yields 880 bytes, read in one
                    // call.
                    uint dataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dataSize);
                    if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dataSize) != dataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records are a key followed by its cfg, back to back, until the buffer is
                    // used up.
                    while (!(os.eos()))
                    {
                        ushort key = 0;
                        ExclusiveKungfuCfg oTmp = new ExclusiveKungfuCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(oTmp);
                        // Keys already present, such as ones fetched earlier by _ReadLoadByKey,
                        // keep their existing object.
                        if (!m_oMapCfg.ContainsKey(key))
                            m_oMapCfg.Add(key, oTmp);
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Closed once the whole data section has been copied into the map.
            if (m_oFileStream != null)
                m_oFileStream.Close();

            m_bRealLoad = true;
        }
        else
        {
            String strTxt = m_pFileReader.ReadFile(strFileName);
            if (strTxt == null || strTxt.Equals(string.Empty))
                return false;

            TxtTabFile oTabFile = new TxtTabFile(false);
            if (!oTabFile.LoadContent(strTxt))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // Key of the record the previous row belonged to, so that rows with an empty key are
            // attached to it.
            ushort wLastExclusiveKungfuNumber = 0;
            for (int i = 0; i < oTabFile.GetRowCount(); ++i)
            {
                String strExclusiveKungfuNumber;
                oTabFile.GetUtf16StringWithoutEmpty(i, "ExclusiveKungfuNumber", "", out strExclusiveKungfuNumber);

                ushort wExclusiveKungfuNumber = 0;
                oTabFile.GetUInt16(i, "ExclusiveKungfuNumber", 0, out wExclusiveKungfuNumber);

                // An empty key in the first row means the table has no data; it counts as loaded
                // with an empty map.
                if (strExclusiveKungfuNumber == "" && i == 0)
                {
                    m_bRealLoad=true;
                    return true;
                }

                ExclusiveKungfuCfg oRow = null;

                // Parsed as (key non-empty and different from the previous row's) or first row.
                // Example: keys 5, empty, 5, 7 put rows 0 to 2 into record 5 and start record 7 at
                // row 3; a later 5 after the 7 is then rejected as a duplicate.
                if (strExclusiveKungfuNumber != "" && wLastExclusiveKungfuNumber != wExclusiveKungfuNumber || i == 0)
                {
                    if (_GetExclusiveKungfuCfg(wExclusiveKungfuNumber) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), wExclusiveKungfuNumber);
                        return false;
                    }

                    oRow = new ExclusiveKungfuCfg();
                    oRow.m_wExclusiveKungfuNumber = wExclusiveKungfuNumber;
                    m_oMapCfg[oRow.m_wExclusiveKungfuNumber] = oRow;
                }
                else
                    wExclusiveKungfuNumber = wLastExclusiveKungfuNumber;

                // Looked up again so both branches end with the record this row belongs to.
                oRow = _GetExclusiveKungfuCfg(wExclusiveKungfuNumber);


                bool bHaveKungfuData = false;
                ushort wKungfuData = 0;
                {
                    string strTemp;
                    oTabFile.GetUtf16StringWithoutEmpty(i, "KungfuData.first", "", out strTemp);
                    // A row without KungfuData.first adds no entry and only carries the record key
                    // forward.
                    bHaveKungfuData = strTemp != "";
                }
                if (bHaveKungfuData)
                {
                    oTabFile.GetUInt16(i, "KungfuData.first", 0, out wKungfuData);
                    ExclusiveKungfuData oData = new ExclusiveKungfuData();
                    {
                        string strCostItemID;
                        oTabFile.GetUtf16StringWithoutEmpty(i, "KungfuData.second.CostItemID", "", out strCostItemID);

                        // Cells are split on '|' into the data's collections. A parse error aborts
                        // the load with false, leaving the rows read so far in m_oMapCfg while
                        // m_bRealLoad stays false.
                        if (!StringUtility.ToArray(strCostItemID, '|', oData.m_oCostItemID))
                        {  // 解释字符串到数组..
                            CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable::Load, Column name 'KungfuData.second.CostItemID' is error in Row {0}!", (i + 3));
                            return false;
                        }
                    }

                    {
                        string strCostItemCount;
                        oTabFile.GetUtf16StringWithoutEmpty(i, "KungfuData.second.CostItemCount", "", out strCostItemCount);

                        if (!StringUtility.ToArray(strCostItemCount, '|', oData.m_oCostItemCount))
                        {  // 解释字符串到数组..
                            CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable::Load, Column name 'KungfuData.second.CostItemCount' is error in Row {0}!", (i + 3));
                            return false;
                        }
                    }

                    {
                        string strCostSpecialItemCount;
                        oTabFile.GetUtf16StringWithoutEmpty(i, "KungfuData.second.CostSpecialItemCount", "", out strCostSpecialItemCount);

                        if (!StringUtility.ToArray(strCostSpecialItemCount, '|', oData.m_oCostSpecialItemCount))
                        {  // 解释字符串到数组..
                            CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable::Load, Column name 'KungfuData.second.CostSpecialItemCount' is error in Row {0}!", (i + 3));
                            return false;
                        }
                    }

                    // Numeric columns are read with 0 passed as the default value.
                    oTabFile.GetInt32(i, "KungfuData.second.CostGold", 0, out oData.m_nCostGold);
                    oTabFile.GetUInt16(i, "KungfuData.second.MaxSkillLevel", 0, out oData.m_wMaxSkillLevel);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrMaxHP", 0, out oData.m_dwAttrMaxHP);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrPhysicsAttack", 0, out oData.m_dwAttrPhysicsAttack);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrMagicalAttack", 0, out oData.m_dwAttrMagicalAttack);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrPhysicsDefence", 0, out oData.m_dwAttrPhysicsDefence);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrMagicalDefence", 0, out oData.m_dwAttrMagicalDefence);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrMortalRate", 0, out oData.m_dwAttrMortalRate);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrMortalResistRate", 0, out oData.m_dwAttrMortalResistRate);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrMortalAmplify", 0, out oData.m_dwAttrMortalAmplify);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrMortalReduction", 0, out oData.m_dwAttrMortalReduction);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrDashRate", 0, out oData.m_dwAttrDashRate);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrDashReduction", 0, out oData.m_dwAttrDashReduction);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrDamageResist", 0, out oData.m_dwAttrDamageResist);
                    oTabFile.GetUInt32(i, "KungfuData.second.AttrDamageStrike", 0, out oData.m_dwAttrDamageStrike);
                    // Indexed by KungfuData.first, so a later row of the same record with the same
                    // value replaces the earlier entry.
                    oRow.m_oKungfuData[wKungfuData] = oData;
                }

                wLastExclusiveKungfuNumber = oRow.m_wExclusiveKungfuNumber;
            }
            m_bRealLoad = true;
        }
        return true;
    }

    // 加载
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
            return RealLoad();
        return true;
    }

    /// <summary>
    /// Converts a text table into its binary form, written to the real file name plus .bytes;
    /// returns false for a table not loaded from text.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile) return false;
        if (!m_bRealLoad && !RealLoad()) return false;
        if (!HasTableAbstract)
        {
			COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Data records are marshaled first into the shared stream, so that each key's offset
            // (relative to the data start) and size are known before the header is built.
            ExclusiveKungfuTableAbstract oTable = new ExclusiveKungfuTableAbstract();
			COctetsStream dataStream = m_oTableMgr.os;
            dataStream.Clear();
            foreach (KeyValuePair<ushort, ExclusiveKungfuCfg> oPair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                oInfo.m_dwOffset = dataStream.Size();
                dataStream.Marshal(oPair.Key);
                dataStream.Marshal(oPair.Value);
                oInfo.m_dwSize = dataStream.Size() - oInfo.m_dwOffset;
                oTable.m_oMapKey2OffsetInfo[oPair.Key] = oInfo;
            }

			// A separate stream is used because the shared one still holds the data section that
			// is appended at the end.
			COctetsStream os = new COctetsStream();
            {
                // Header layout is head size, begin data offset, then key, offset and size for
                // each record. The first two are written as placeholders and patched below.
                uint zero = 0;
                os.Marshal(zero);
                uint begSize = os.Size();
                os.Marshal(begSize);
                foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> oPair in oTable.m_oMapKey2OffsetInfo)
                {
                    os.Marshal(oPair.Key);
                    os.Marshal(oPair.Value.m_dwOffset);
                    os.Marshal(oPair.Value.m_dwSize);
                }
                // Patches the placeholders: head size counts the bytes after the first field, and
                // the begin offset is the full header length. If the header totals 64 bytes and
                // begSize is 4, they become 60 and 64, matching how _RealLoadTableAbstract reads 4
                // bytes and then headSize bytes from offset 4.
                os.Set(begSize - 4, os.Size() - begSize);
                os.Set(begSize, os.Size());
                // The data section follows the header directly, so a stored offset plus the begin
                // offset gives an absolute position.
                os.PushBack(dataStream.Data(), dataStream.Size());
                FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(os.Data(), 0, (int)os.Size());
                fs.Flush();
                fs.Close();
            }

            
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record if present. Otherwise text tables and non-indexed files are loaded
    /// in full, while indexed files read the header and then only this key. Returns null when the
    /// key is absent or loading fails.
    /// </summary>
    public ExclusiveKungfuCfg GetExclusiveKungfuCfg(ushort key)
    {
        ExclusiveKungfuCfg oRet = null;
        if (m_oMapCfg.TryGetValue(key, out oRet))
        {
            if (oRet != null)
                return oRet;
        }

        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;
            TableAbstractOffsetInfo oInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
                return null;
            // The result is not checked; the map lookup below yields null if the read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        oRet = null;
        m_oMapCfg.TryGetValue(key, out oRet);
        return oRet;
    }

    /// <summary>
    /// Looks only in memory, with no loading, for use while the text table is being built.
    /// </summary>
    private ExclusiveKungfuCfg _GetExclusiveKungfuCfg(ushort key)
    {
        ExclusiveKungfuCfg oRet = null;
        if (!m_oMapCfg.TryGetValue(key, out oRet))
            return null;
        return oRet;
    }

    /// <summary>
    /// Forces a full load, so in indexed mode this reads the whole data section; returns null on
    /// failure.
    /// </summary>
    public SortedDictionary<ushort, ExclusiveKungfuCfg> GetAllExclusiveKungfuCfg()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;
        return m_oMapCfg;
    }

    // 取得行数
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;

            return (uint)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
            return 0;
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

    // 是否已经读取了
    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }

    //获取文件名
    public String GetFileName()
    {
        return m_strFileName;
    }

    // 获取实际文件名
    public String GetRealFileName()
    {
        return m_strRealFileName;
    }

    //按索引读取
    private bool _ReadLoadByKey(String strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo oInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
            return false;

        try
        {
			COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oInfo.m_dwSize);
            // Absolute position is the begin offset plus the record offset; for example 120 + 40
            // reads from byte 160.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            ExclusiveKungfuCfg oTmp = new ExclusiveKungfuCfg();
            // The stored key is read back before its cfg, matching the key-then-cfg layout written
            // by CreateOctetsFile.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oTmp);
            m_oMapCfg.Add(oKey, oTmp);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    // 读表概要
    private bool _RealLoadTableAbstract(String strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;

        if (!HasTableAbstract)
            return false;

        if (m_bIsTabFile)
            return false;

        if (strFilePath == "")
        {
            return false;
        }

        try
        {
			COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // On success the stream stays open for per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            const uint readOffset = 0;
            ExclusiveKungfuTableAbstract oTable = new ExclusiveKungfuTableAbstract();

            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)readOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The first 4 bytes give the size of the rest of the header, which is read next from
            // offset 4.
            uint headSize = 0;
            os.UnMarshal(ref headSize);
            os.Clear();
            os.Resize(headSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)readOffset + 4, os.Data(), 0, (int)headSize) != headSize)
            {
                CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref oTable.m_dwBeginDataOffset);
            // The rest of the header is key, offset and size triples; a repeated key makes Add
            // throw, which fails the load.
            while (!(os.eos()))
            {
                ushort key = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref oInfo.m_dwOffset);
                os.UnMarshal(ref oInfo.m_dwSize);
                oTable.m_oMapKey2OffsetInfo.Add(key, oInfo);
            }
            m_oTableAbstract = oTable;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the held stream through the reader; records already loaded stay in memory.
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
    /// Null until a header has been read.
    /// </summary>
    public ExclusiveKungfuTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
};
