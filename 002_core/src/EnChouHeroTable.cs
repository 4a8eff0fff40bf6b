/*
 * Loads a table of EnChouHeroCfg records keyed by a byte ID, either from a tab-separated text file
 * or from a binary octets file, and can write the binary form back out. Binary files use one of
 * two layouts, chosen by the static HasTableAbstract flag: a plain marshalled map, or a header of
 * per-key offsets followed by the records, so that single entries can be read on demand. Load
 * stores the manager, reader and path, and can load everything at once; otherwise
 * GetEnChouHeroCfg, GetAllEnChouHeroCfg and GetCount load lazily on first use. RealLoad and
 * _LoadTableAbstract first try the given name and then a variant with the manager's suffix
 * inserted. Every read and write uses the manager's shared octets stream as a scratch buffer, so
 * its contents do not survive from one call to the next.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

public class EnChouHeroTable
{
    /// <summary>
    /// Set by Load. It supplies the shared scratch stream os and the file-name suffix, so Load must
    /// run before any other method.
    /// </summary>
    private CTableMgr m_oTableMgr = null;
    private string m_strFileName;
    /// <summary>
    /// Whichever candidate path actually loaded. CreateOctetsFile appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only after a full load; it turns _RealLoad into a no-op from then on. Records read one
    /// at a time by key do not set it.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and left open so that _ReadLoadByKey can read single
    /// records from it; UnInit releases it.
    /// </summary>
    private System.IO.FileStream m_oFileStream = null;
    /// <summary>
    /// Sorted by key, so CreateOctetsFile writes the records in ascending key order.
    /// </summary>
    private SortedDictionary<byte, EnChouHeroCfg> m_oMapCfg = new SortedDictionary<byte, EnChouHeroCfg>();

    public class EnChouHeroTableAbstract
    {
        /// <summary>
        /// Absolute file position where the record data starts; each record offset in the map is
        /// relative to it.
        /// </summary>
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<byte, TableAbstractOffsetInfo>();
    }
    private EnChouHeroTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so it is shared by every table instance. It selects the binary layout for both
    /// reading and writing, and must match the layout the file was written with.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Reads only the binary header. It tries the plain name and then the suffixed name, and
    /// remembers the one that worked. Once the header is cached, _RealLoadTableAbstract returns
    /// true at once, so repeated calls are cheap.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFilePath = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            // A trailing "bytes" extension is skipped so the suffix goes before the inner
            // extension. With suffix "tw": "hero.txt.bytes" becomes "hero_tw.txt.bytes",
            // "hero.txt" becomes "hero_tw.txt", and "hero" becomes "hero_tw".
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int n = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (n >= 0)
                    nIndex = n;
            }
            strFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load with the same two-step name fallback as _LoadTableAbstract.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFilePath = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int n = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (n >= 0)
                    nIndex = n;
            }
            strFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends nothing until a binary header has been read, which means it stays silent for
    /// text-file tables.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }

    /// <summary>
    /// Chooses one of three load paths: text file, plain binary map, or header-indexed binary.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;
        if (strFileName == "")
            return false;
        if (m_bIsTabFile == false)
        {
            if (HasTableAbstract == false)
            {
                // Plain layout: the whole file is one marshalled map and is decoded in a single
                // call.
                COctetsStream oOs = m_oTableMgr.os;
                oOs.Clear();
                if (m_pFileReader.ReadOctetsFile(strFileName, oOs) == false)
                    return false;
                try
                {
                    oOs.UnMarshal(m_oMapCfg); //把配置数据加载进来
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Reads the header, which leaves m_oFileStream open at the file.
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;
                    COctetsStream oOs = m_oTableMgr.os;
                    oOs.Clear();
                    //把文件后面全部数据读出来
                    uint dwReadSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    oOs.Clear();
                    oOs.Resize(dwReadSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oOs.Data(), 0, (int)dwReadSize) != dwReadSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("EnChouHeroTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Each entry is a key followed by its record, repeated until the buffer ends.
                    // Keys already loaded lazily keep their existing object, and the newly read
                    // copy is dropped.
                    while (!oOs.eos())
                    {
                        byte key = 0;
                        EnChouHeroCfg Cfg = new EnChouHeroCfg();
                        oOs.UnMarshal(ref key);
                        oOs.UnMarshal(Cfg);
                        if (!m_oMapCfg.ContainsKey(key))
                            m_oMapCfg[key] = Cfg;
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            //关闭它
            if (m_oFileStream != null)
                m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
        }

        // The reader returns the file's text, which is passed to LoadContent; a null or empty
        // result fails the load.
        string strPath = m_pFileReader.ReadFile(strFileName);
        if (strPath == null || strPath.Equals(string.Empty))
            return false;
        TxtTabFile oTabCfgFile = new TxtTabFile(false);
        if (oTabCfgFile.LoadContent(strPath) == false)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // ID of the entry that the previous row belongs to.
        byte btCurFile = 0;
        for (int row = 0; row < oTabCfgFile.GetRowCount(); row++)
        {
            // 这是一个空行，表示文件内容结束
            string strValue;
            oTabCfgFile.GetUtf16StringWithoutEmpty(row, "ID", "", out strValue);
            byte btFile = 0;
            oTabCfgFile.Getbyte(row, "ID", 0, out btFile);
            // A blank ID in the first row counts as an empty table and still marks the table as
            // loaded.
            if (strValue == "" && row == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            EnChouHeroCfg pCfg = null;

            // 表示下一个类别
            if ((strValue != "" && btCurFile != btFile) || row == 0)
            {
                if (_GetEnChouHeroCfg(btFile) != null)
                {
                    // A non-adjacent repeated ID aborts the load. The reported line is the row
                    // index plus 3.
                    CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, btFile);
                    return false;
                }
                pCfg = new EnChouHeroCfg();
                pCfg.m_btID = (byte)btFile;

                string strTmp;
                // An empty cell defaults to "EECT_YYL". A name that fails to parse is ignored, so
                // the field keeps the value EnChouHeroCfg gave it.
                oTabCfgFile.GetUtf16StringWithoutEmpty(row, "EnChouType", "EECT_YYL", out strTmp);
                try
                {
                    pCfg.m_eEnChouType = (EEnChouType)Enum.Parse(typeof(EEnChouType), strTmp);
                }
                catch (Exception)
                { }
                oTabCfgFile.GetUtf16StringWithoutEmpty(row, "Level1", "", out strTmp);
                // A '|'-separated list. A bad value aborts the whole load, but entries already
                // added stay in the map and m_bRealLoad remains false.
                if (!StringUtility.ToArray(strTmp, '|', pCfg.m_oLevel1))
                {
                    CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::Load, Column name 'Level1' is error in Row {0}!", row + 3);
                    return false;
                }
                oTabCfgFile.GetUInt16(row, "HighBuffID", 0, out pCfg.m_wHighBuffID);
                oTabCfgFile.GetUInt16(row, "HighBuffLevel", 0, out pCfg.m_wHighBuffLevel);
                oTabCfgFile.GetUtf16StringWithoutEmpty(row, "Level2", "", out strTmp);
                if (!StringUtility.ToArray(strTmp, '|', pCfg.m_oLevel2))
                {
                    CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::Load, Column name 'Level2' is error in Row {0}!", row + 3);
                    return false;
                }
                oTabCfgFile.GetUInt16(row, "LowBuffID", 0, out pCfg.m_wLowBuffID);
                oTabCfgFile.GetUInt16(row, "LowBuffLevel", 0, out pCfg.m_wLowBuffLevel);
                oTabCfgFile.GetUInt32(row, "BossID", 0, out pCfg.m_dwBossID);

                m_oMapCfg[pCfg.m_btID] = pCfg; // 加入到结构中去
            }
            else
            {
                btFile = btCurFile;
            }

            // Re-reads the stored entry so that btCurFile tracks the ID of the entry this row
            // belongs to.
            pCfg = _GetEnChouHeroCfg(btFile);

            btCurFile = pCfg.m_btID;
        }
        m_bRealLoad = true;
        return true;
    }

    // 载入配置文件
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
            if (RealLoad() == false)
                return false;
        return true;
    }

    //使用时又可能需要创建一个二进制的文件
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false) //文件是bytes的，那么就不需要创建了
            return false;
        if (!m_bRealLoad && RealLoad() == false) //真实加载内存
            return false;
        if (HasTableAbstract == false)
        {
            COctetsStream oOs = m_oTableMgr.os;
            oOs.Clear();
            oOs.Marshal(m_oMapCfg);
            //拼装文件路径
            System.IO.FileStream writeFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            writeFile.Write(oOs.Data(), 0, (int)oOs.Size());
            writeFile.Flush();
            writeFile.Close();
        }
        else
        {
            EnChouHeroTableAbstract oTableAbstract = new EnChouHeroTableAbstract();
            COctetsStream oOs = m_oTableMgr.os;
            oOs.Clear();
            System.IO.FileStream writeFile = null;
            //把数据全部打包进来，把地址压入到m_oMapKey2OffsetInfo
            foreach (KeyValuePair<byte, EnChouHeroCfg> pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                oOffsetInfo.m_dwOffset = oOs.Size();
                oOs.Marshal(pair.Key);
                oOs.Marshal(pair.Value);
                oOffsetInfo.m_dwSize = oOs.Size() - oOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oOffsetInfo;
            }

            //生成文件头
            COctetsStream oTableAbstractOs = new COctetsStream();
            // Header layout: a uint giving the length of the rest of the header, a uint data-start
            // offset, then one (key, offset, size) triplet per record.
            uint dwCheckCode = 0;
            {
                oTableAbstractOs.Marshal(dwCheckCode);
                // pos marks the end of the first uint; the reader assumes that uint is 4 bytes.
                uint pos = oTableAbstractOs.Size();

                uint dwBeginDataOffSet = 0;
                oTableAbstractOs.Marshal(dwBeginDataOffSet);
                foreach (KeyValuePair<byte, TableAbstractOffsetInfo> pair in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        oTableAbstractOs.Marshal(pair.Key);
                        oTableAbstractOs.Marshal(pair.Value.m_dwOffset);
                        oTableAbstractOs.Marshal(pair.Value.m_dwSize);
                    }

                // After the triplets are written, the two placeholders are patched. If the
                // triplets take T bytes, the first field becomes 4+T and the second becomes 8+T,
                // the full header length.
                oTableAbstractOs.Set(pos - 4, oTableAbstractOs.Size() - pos);
                oTableAbstractOs.Set(pos, oTableAbstractOs.Size());
                // The records go directly after the header, so their offsets are relative to the
                // header length, as _ReadLoadByKey expects.
                oTableAbstractOs.PushBack(oOs.Data(), oOs.Size());
                //拼装文件路径
                writeFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                writeFile.Write(oTableAbstractOs.Data(), 0, (int)oTableAbstractOs.Size());
                writeFile.Flush();
                writeFile.Close();
            }
        }
        return true;
    }

    /// <summary>
    /// Checks the map first. Text or plain-binary tables then do a full load; header-indexed tables
    /// read the header and only this record. An unknown key returns null.
    /// </summary>
    public EnChouHeroCfg GetEnChouHeroCfg(byte key)
    {
        EnChouHeroCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (pCfg != null)
                return pCfg;
        }

        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (!m_bRealLoad && RealLoad() == false)
                return null;
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;

            TableAbstractOffsetInfo oInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
                return null;
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    /// <summary>
    /// Map lookup only, with no loading. The text parser uses it to detect duplicate IDs.
    /// </summary>
    private EnChouHeroCfg _GetEnChouHeroCfg(byte key)
    {
        EnChouHeroCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) == false)
            return null;
        return pCfg;
    }

    /// <summary>
    /// Returns the live map itself. For header-indexed files this forces every record to load.
    /// </summary>
    public SortedDictionary<byte, EnChouHeroCfg> GetAllEnChouHeroCfg()
    {
        if (!m_bRealLoad && RealLoad() == false)
            return null;
        return m_oMapCfg;
    }

    /// <summary>
    /// With a header, counts the header entries without loading any records; otherwise does a full
    /// load and counts the map.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (!m_bRealLoad && RealLoad() == false)
                return 0;
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
                return 0;
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    /// Reads exactly one record's bytes at data start plus offset from the open stream. This
    /// depends on m_oFileStream still being open.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, byte oKey)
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
            COctetsStream oOs = m_oTableMgr.os;
            oOs.Clear();
            oOs.Resize(oInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), oOs.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            EnChouHeroCfg Cfg = new EnChouHeroCfg();
            // The key is read back from the record bytes, overwriting the argument.
            oOs.UnMarshal(ref oKey);
            oOs.UnMarshal(Cfg);
            // Add throws on a duplicate key; the catch below turns that into a logged failure.
            m_oMapCfg.Add(oKey, Cfg);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the header once. It returns false before opening anything for text tables or when
    /// HasTableAbstract is off.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;
        if (HasTableAbstract == false)
            return false;
        if (m_bIsTabFile == true)
            return false;
        if (strFilePath == "")
            return false;
        try
        {
            COctetsStream oOs = m_oTableMgr.os;
            oOs.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;
            uint begin = 0;

            EnChouHeroTableAbstract oTableAbstract = new EnChouHeroTableAbstract();
            //首先把要记入头数据读进来
            {
                oOs.Clear();
                // The first 4 bytes give the length of the rest of the header, which is then read
                // in one call starting at byte 4.
                oOs.Resize(sizeof(uint));
                if (m_pFileReader.ReadFile(m_oFileStream, (int)begin, oOs.Data(), 0, sizeof(uint)) != sizeof(uint))
                {
                    CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }
                uint dwTableAbstractBufSize = 0;
                oOs.UnMarshal(ref dwTableAbstractBufSize);
                oOs.Clear();
                oOs.Resize(dwTableAbstractBufSize);
                if (m_pFileReader.ReadFile(m_oFileStream, (int)begin + 4, oOs.Data(), 0, (int)dwTableAbstractBufSize) != dwTableAbstractBufSize)
                {
                    CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }
            }

            oOs.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            // Everything after the data-start field is triplets, up to the end of the header
            // buffer.
            while (!oOs.eos())
            {
                byte oKey = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();

                oOs.UnMarshal(ref oKey);
                oOs.UnMarshal(ref oInfo.m_dwOffset);
                oOs.UnMarshal(ref oInfo.m_dwSize);

                // A duplicate key throws, and the whole header load then fails.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oInfo);
            }

            // Assigned only after the header is fully parsed, so a partly read header is never
            // cached.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases, through the reader, the stream kept open for per-key reads.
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
    /// Stays null until a binary header has been read.
    /// </summary>
    public EnChouHeroTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
