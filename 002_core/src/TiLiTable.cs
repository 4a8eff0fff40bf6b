/*
 * Loads rows keyed by a 16-bit AccountLevel from either a tab-separated text file or a binary
 * ".bytes" file, and can write the binary form back out. Load only stores the manager, reader and
 * name. RealLoad, called directly or lazily by the getters, tries the given name and then a
 * suffixed variant, and fills the sorted map. When the static HasTableAbstract flag is set and the
 * source is binary, the file begins with a key-to-offset index, so GetTiLiTableCfg can read single
 * rows on demand through a kept-open FileStream. All parsing reuses the manager's shared
 * COctetsStream, so these calls must not interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using OBBENOR;

//体力消耗表
public class TiLiTable
{
    /// <summary>
    /// The manager supplies the shared stream used for all marshalling and the suffix used to build
    /// the fallback file name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded: m_strFileName or its suffixed variant. CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds. _RealLoad then returns early, so repeated loads do nothing.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// True means the file is parsed as text columns; false means binary octets.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;


    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read individual rows
    /// from it later.
    /// </summary>
    private FileStream m_oFileStream;
    /// <summary>
    /// The index parsed from the binary header. Once it is non-null, _RealLoadTableAbstract returns
    /// true without reading again.
    /// </summary>
    private TiLiTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so it selects the indexed binary layout for every instance at once. The writer
    /// (CreateOctetsFile) and the readers must see the same value.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Kept sorted by key, so CreateOctetsFile writes rows in ascending key order.
    /// </summary>
    private SortedDictionary<ushort, TiLiTableCfg> m_oMapCfg = new SortedDictionary<ushort, TiLiTableCfg>();

    /// <summary>
    /// 载入抽象表。
    /// </summary>
    /// <returns></returns>
    private bool _LoadTableAbstract()
    {
        // The name as given is tried first; if it loads, it becomes the real file name.
        if (this._RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strFileNameTmp = "";
        // Builds the fallback name by inserting "_" plus the suffix before the extension, counting
        // a trailing ".bytes" as part of it. For example, "TiLi.txt.bytes" first finds the dot
        // before "bytes", then the dot at index 4, giving "TiLi_" + suffix + ".txt.bytes". A name
        // with no dot simply gets the suffix appended.
        int i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                int j = (m_strFileName.Substring(0, i)).LastIndexOf('.');
                if (j >= 0) i = j;
            }
            strFileNameTmp = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
        }
        else
        {
            strFileNameTmp = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (this._RealLoadTableAbstract(strFileNameTmp))
        {
            m_strRealFileName = strFileNameTmp;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 真正的载入全部表
    /// </summary>
    /// <returns></returns>
    public bool RealLoad()
    {
        if (this._RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Uses the same fallback naming as _LoadTableAbstract. If both names fail, m_bRealLoad
        // stays false, so later getters try again.
        String strFileNameTmp = "";
        int i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                int j = (m_strFileName.Substring(0, i)).LastIndexOf('.');
                if (j >= 0) i = j;
            }
            strFileNameTmp = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
        }
        else
        {
            strFileNameTmp = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (this._RealLoad(strFileNameTmp))
        {
            m_strRealFileName = strFileNameTmp;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends a one-line load summary, or nothing if the index was never loaded. In indexed mode
    /// it shows indexed rows against cached rows; for example, Total=50 Loaded=3 after three
    /// single-row lookups.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (this.m_oTableAbstract == null)
        {
            return;
        }
        if (HasTableAbstract == true)
        {
            sb.Append("FileName=" + this.m_strFileName + " Total=" + this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + this.m_strFileName + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Public, but it relies on Load having set the manager and reader first. It returns true at
    /// once if the table is already loaded.
    /// </summary>
    public bool _RealLoad(String strFileName)
    {
        if (m_bRealLoad) return true;

        if (strFileName == "") return false;
        
        if (m_bIsTabFile == false)
        {
            if (HasTableAbstract == false)
            {
                // Without an index, the whole binary file is one marshalled map, which a single
                // UnMarshal turns into m_oMapCfg.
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
                    CLogProcessor.Instance().LOG_CRI("TiLiTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    //载入抽象表
                    if (!this._RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    //载入数据
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data region is everything after the header. For example, a 120-byte file
                    // with a begin offset of 20 gives 100 bytes to read.
                    UInt32 dwSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("TiLiTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records are stored as key then row, back to back, until the stream ends. If
                    // a key is already cached, for example from an earlier _ReadLoadByKey, the
                    // existing object is kept.
                    while (os.eos() == false)
                    {
                        UInt16 key = 0;
                        TiLiTableCfg v = new TiLiTableCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(v);
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, v);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("TiLiTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Every row is now in memory, so the stream opened for the index is closed if one was
            // opened.
            if (null != m_oFileStream)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;

            return true;
        }

        // Text path: the content is parsed as a tab file and its columns are looked up by name.
        String strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile tabFile = new TxtTabFile(false);
        if (!tabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the previous row's level, so that consecutive rows sharing a level collapse into
        // one entry.
        UInt16 lastLineKey = 0;

        for (int line = 0; line < tabFile.GetRowCount(); ++line)
        {
            String tmpStr;
            // The string form is read only to detect a blank AccountLevel cell; v is the numeric
            // value, or 0 when the cell is missing.
            tabFile.GetUtf16StringWithoutEmpty(line, "AccountLevel", "", out tmpStr);
            UInt16 v = 0;
            tabFile.GetUInt16(line, "AccountLevel", 0, out v);
            // A blank level in the first row counts as an empty table, and the load still
            // succeeds.
            if ((tmpStr == "") && (line == 0))
            {
                m_bRealLoad = true;
                return true;
            }

            TiLiTableCfg pInfo = null;

            // A new entry is created when the level is present and differs from the previous row's
            // level, and always on the first row. Otherwise the row is skipped. For example,
            // levels 1,1,2 produce entries 1 and 2.
            if ((tmpStr != "") && (lastLineKey != v) || (line == 0))//处理忽略多个同等级区间
            {
                if (_GetTiLiTableCfg(v) != null)
                {
                    // A level that repeats without being adjacent, such as 1,2,1, fails the whole
                    // load.
                    CLogProcessor.Instance().LOG_CRI("TiLiTable::Load, Error in line {0}, Key '{1}' already exists!", line + 3, v);
                    return false;
                }

                pInfo = new TiLiTableCfg();
                pInfo.m_wAccountLevel = v;
                tabFile.GetUInt16(line, "RestoreTiLi", 0, out pInfo.m_wRestoreTiLi);
                tabFile.GetUInt16(line, "TiLiMax", 0, out pInfo.m_wTiLiMax); 
                
                m_oMapCfg[pInfo.m_wAccountLevel] = pInfo;
            }
            else
            {
                // For a skipped row, the previous level is kept so the lookup below finds the
                // existing entry.
                v = lastLineKey;
            }

            pInfo = _GetTiLiTableCfg(v);
            lastLineKey = pInfo.m_wAccountLevel;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only records the inputs. When bRealLoad is false, it returns true without touching the file,
    /// and loading waits for the first getter call.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return !bRealLoad || RealLoad();
    }

    /// <summary>
    /// Converts a loaded text table into a ".bytes" file next to the real file name. It returns
    /// false if the source is already binary.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false) return false;

        if (m_bRealLoad == false)
        {
            if (!RealLoad()) return false;
        }

        // Without an index, the whole map is marshalled in one go, which matches the single
        // UnMarshal in _RealLoad.
        if (HasTableAbstract == false)
        {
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
            TiLiTableAbstract oTableAbstract = new TiLiTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            //写数据
            FileStream fs = null;
            // Each record's offset is measured from the start of the data block, and its size
            // covers both key and row. For example, a first record of 6 bytes gets offset 0, and
            // the next starts at offset 6.
            foreach (KeyValuePair<UInt16, TiLiTableCfg> kv in m_oMapCfg)
            {
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                oTableAbstractOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(kv.Key);
                os.Marshal(kv.Value);
                oTableAbstractOffsetInfo.m_dwSize = os.Size() - oTableAbstractOffsetInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = oTableAbstractOffsetInfo;
            }

            //写抽象表
            {
                // Header layout: a 4-byte word, a 4-byte data-start offset, then key/offset/size
                // triples, with the data block appended after them.
                COctetsStream osTableAbstract = new COctetsStream();
                {
                    UInt32 u = 0;
                    // A placeholder for the index length; it is patched at the first Set below.
                    osTableAbstract.Marshal(u);
                    {
                        // uAbstract is the position of the second placeholder, which holds the
                        // data-start offset.
                        UInt32 uAbstract = (UInt32)osTableAbstract.Size();
                        osTableAbstract.Marshal(u);
                        foreach (KeyValuePair<UInt16, TableAbstractOffsetInfo> kv in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            osTableAbstract.Marshal(kv.Key);
                            osTableAbstract.Marshal(kv.Value.m_dwOffset);
                            osTableAbstract.Marshal(kv.Value.m_dwSize);
                        }
                        // With a header of S bytes, the first word becomes S-4, which
                        // _RealLoadTableAbstract reads as dwConfigSize. The second word becomes S,
                        // the absolute offset where the data block begins.
                        osTableAbstract.Set(uAbstract - 4, (UInt32)osTableAbstract.Size() - uAbstract);
                        osTableAbstract.Set(uAbstract, (UInt32)osTableAbstract.Size());
                        osTableAbstract.PushBack(os.Data(), os.Size());
                        fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        fs.Write(osTableAbstract.Data(), 0, (int)osTableAbstract.Size());
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Returns a cached row if there is one. Otherwise, in full-load mode it runs RealLoad once and
    /// looks again. In indexed binary mode it loads the index if needed and reads just this row
    /// from the stream. It returns null for unknown keys or on failure.
    /// </summary>
    public TiLiTableCfg GetTiLiTableCfg(UInt16 key)
    {
        TiLiTableCfg oTableCfg = null;

        if (m_oMapCfg.TryGetValue(key, out oTableCfg))
        {
            if (null != oTableCfg)
                return oTableCfg;
        }
        if (HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false)
            {
                if (!RealLoad()) return null;
            }
        }
        else
        {
            if (!this._LoadTableAbstract()) return null;
            TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }

        oTableCfg = null;
        m_oMapCfg.TryGetValue(key, out oTableCfg);
    
        return oTableCfg;
    }

    /// <summary>
    /// A lookup only, with no loading; the text parser uses it to detect duplicate levels.
    /// </summary>
    private TiLiTableCfg _GetTiLiTableCfg(UInt16 key)
    {
        TiLiTableCfg pConfig = null;
        if (!m_oMapCfg.TryGetValue(key, out pConfig))
        {
            return null;
        }
        return pConfig;
    }

    /// <summary>
    /// Returns m_oMapCfg itself, so changes made by callers affect the table. Even in indexed mode,
    /// RealLoad reads every row here.
    /// </summary>
    public SortedDictionary<UInt16, TiLiTableCfg> GetAllTiLiTableCfg()
    {
        if (m_bRealLoad == false)
        {
            if (!RealLoad()) return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode the count comes from the index without loading rows, so it can exceed the
    /// number of rows cached.
    /// </summary>
    public UInt32 GetCount()
    {
        if (HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false)
            {
                if (!RealLoad()) return 0;
            }

            return (UInt32)m_oMapCfg.Count;
        }
        else
        {
            if (!this._LoadTableAbstract()) return 0;

            return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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

    public String GetRealFileName()
    {
        return m_strRealFileName;
    }


    //通过key读入具体某行配置表
    private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
    {
        // Needs the index and open stream set up by _RealLoadTableAbstract. A key that is already
        // cached counts as success.
        if (null == m_oTableAbstract) return false;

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
            //载入数据
            os.Clear();
            os.Resize(oTableAbstractOffsetInfo.m_dwSize);
            // The absolute position is the data-start offset plus the record offset. For example,
            // a start of 20 and a record offset of 6 gives byte 26.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset + (int)oTableAbstractOffsetInfo.m_dwOffset, os.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize) != oTableAbstractOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("TiLiTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            TiLiTableCfg v = new TiLiTableCfg();
            // The key stored in the record is read back into oKey before the row is added.
            os.UnMarshal(ref oKey);
            os.UnMarshal(v);
            m_oMapCfg.Add(oKey, v);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TiLiTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 载入抽象表
    /// </summary>
    /// <returns></returns>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The index is loaded once per instance; after that, strFilePath is ignored.
        if (m_oTableAbstract != null) return true;

        // Only binary files read with the static flag set have an index.
        if (HasTableAbstract == false) return false;

        if (m_bIsTabFile == true)
            return false;

        if (strFilePath == "") return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // This stream stays open after the method returns, so later single-row reads can use
            // it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            UInt32 dwBeginOffset = 0;
            TiLiTableAbstract oTableAbstract = new TiLiTableAbstract();
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("TiLiTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            UInt32 dwConfigSize = 0;
            // The first word gives the byte count of the rest of the index, which is read next
            // from offset 4.
            os.UnMarshal(ref dwConfigSize);
            os.Clear();
            os.Resize(dwConfigSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset + 4, os.Data(), 0, (int)dwConfigSize) != dwConfigSize)
            {
                CLogProcessor.Instance().LOG_CRI("TiLiTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The first index value is the absolute offset of the data block. The rest are
            // key/offset/size triples until the index bytes run out.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                UInt16 key = 0;
                TableAbstractOffsetInfo v = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref v.m_dwOffset);
                os.UnMarshal(ref v.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, v);
            }
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TiLiTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept for on-demand row reads. Setting it to null makes repeated calls do
    /// nothing.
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
    /// Exposes the index, which stays null until _RealLoadTableAbstract succeeds.
    /// </summary>
    public TiLiTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// The in-memory index: where the data block starts, plus each key's record offset and size
    /// relative to that start.
    /// </summary>
    public class TiLiTableAbstract
    {
        public UInt32 m_dwBeginDataOffset;
        public SortedDictionary<UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt16, TableAbstractOffsetInfo>();
    }
}
