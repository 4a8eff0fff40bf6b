/*
 * Loads CampWarCfg records keyed by uint from either a tab-separated text table or a binary
 * ".bytes" file, caches them in a sorted map, and can write a text table back out as binary.
 * Unless Load asks for it, reading waits until the first accessor call, and each load tries the
 * configured name first and then the same name with the table manager's suffix inserted. When the
 * static HasTableAbstract switch is on, a binary file starts with an index of key, offset and
 * size, so single records are read on demand from a stream kept open until UnInit. All
 * serialization goes through the table manager's shared stream, and each step clears it before
 * use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;


public class CampWarTable
{

    /// <summary>
    /// Sorted by key, so marshalled output and index entries come out in ascending key order. In
    /// index mode it holds only the records read so far.
    /// </summary>
    private SortedDictionary<uint, CampWarCfg> m_oMapCfg = new SortedDictionary<uint, CampWarCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, plain or suffixed; CreateOctetsFile builds its output path
    /// from it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; after that _RealLoad returns true at once without rereading.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Stays open after the index is read so _ReadLoadByKey can read from it; _RealLoad closes it
    /// after a full binary load, and UnInit releases it.
    /// </summary>
    private FileStream m_oFileStream = null;
    private CampWarTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so one switch selects the binary layout for every instance; it must match the layout
    /// the .bytes files were written with.
    /// </summary>
    public static bool HasTableAbstract = false;


    /// <summary>
    /// Loads only the index for lazy lookups, with the same plain-then-suffixed name fallback as
    /// RealLoad. Once an index is held, any name succeeds at once because _RealLoadTableAbstract
    /// returns early.
    /// </summary>
    bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileNameWithLanIndex = "";
        {
            // The suffix goes before the last extension, or before the one in front of ".bytes".
            // With suffix "en": "camp.txt" becomes "camp_en.txt", "camp.txt.bytes" becomes
            // "camp_en.txt.bytes", "camp.bytes" becomes "camp_en.bytes" because no second dot is
            // found, and "camp" becomes "camp_en".
            int nPos = m_strFileName.LastIndexOf('.');
            if (nPos >= 0)
            {
                if (m_strFileName.Substring(nPos + 1) == "bytes")
                {
                    int nPos_ = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                    if (nPos_ >= 0)
                    {
                        nPos = nPos_;
                    }
                }
                strFileNameWithLanIndex = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
            }
            else
            {
                strFileNameWithLanIndex = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
        }

        if (_RealLoadTableAbstract(strFileNameWithLanIndex))
        {
            m_strRealFileName = strFileNameWithLanIndex;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load with the same name fallback. The suffixed name is tried only when the plain one
    /// fails, and that includes a plain file with empty content.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileNameWithLanIndex = "";
        {
            int nPos = m_strFileName.LastIndexOf('.');
            if (nPos >= 0)
            {
                if (m_strFileName.Substring(nPos + 1) == "bytes")
                {
                    int nPos_ = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                    if (nPos_ >= 0)
                    {
                        nPos = nPos_;
                    }
                }
                strFileNameWithLanIndex = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
            }
            else
            {
                strFileNameWithLanIndex = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
        }

        if (_RealLoad(strFileNameWithLanIndex))
        {
            m_strRealFileName = strFileNameWithLanIndex;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends one line per table to a profiling report. Nothing is written until an index has been
    /// loaded, so tables read without one are left out. Total counts indexed keys and Loaded counts
    /// records read so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (null == m_oTableAbstract)
            return;
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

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

        if (m_bIsTabFile)
        {
            string strContent = m_pFileReader.ReadFile(strFileName);
            if (strContent == null || strContent.Equals(String.Empty))
            {
                return false;
            }

            TxtTabFile oTabFile = new TxtTabFile(false);
            if (!oTabFile.LoadContent(strContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // Holds the previous row's key so that rows can be grouped under the record they
            // follow.
            uint dwLastKey = 0;
            for (int i = 0; i < oTabFile.GetRowCount(); i++)
            {
                string strTmp;
                oTabFile.FastGetValue(i, 0, "", out strTmp);
                uint oKey = 0;
                oTabFile.FastGetValue(i, 0, 0u, out oKey);

                // An empty key cell in the very first row counts as an empty table and still marks
                // the load as done.
                if ((strTmp == "") && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                CampWarCfg oValue = null;
                // A row opens a new record only when its key cell is filled and differs from the
                // previous row's key, or when it is the first row. Rows with an empty key, or with
                // the previous row's key again, go to the else branch and add nothing. So a key is
                // reported as a duplicate only when it comes back after a different key.
                if (((strTmp != "" && dwLastKey != oKey) || i == 0))
                {
                    oValue = _GetCampWarCfg(oKey);
                    if (oValue != null)
                    {
                        // The reported line number is the row index plus 3.
                        CLogProcessor.Instance().LOG_CRI("CampWarTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, oKey);
                        return false;
                    }
                    oValue = new CampWarCfg();

                    oValue.m_dwCampWarID = oKey;

                    String strTmp1;
                    oTabFile.FastGetValue(i, 1, "", out strTmp1);

                    // Column 1 holds the zone IDs separated by '|'; a value it rejects stops the
                    // load.
                    if (!StringUtility.ToArray(strTmp1, '|', oValue.m_oZoneIDList))
                    {
                        CLogProcessor.Instance().LOG_CRI("CampWarTable::Load, Column name  is error in Row {0}!", i + 3);
                        return false;
                    }


                    oTabFile.FastGetValue(i, 2, "", out oValue.m_strDescription);



                    m_oMapCfg[oValue.m_dwCampWarID] = oValue;
                }
                else
                {
                    oKey = dwLastKey;
                }

                // Whichever branch ran, the record for oKey now exists, so dwLastKey follows the
                // last opened key.
                oValue = _GetCampWarCfg(oKey);


                dwLastKey = oValue.m_dwCampWarID;
            }
            m_bRealLoad = true;
            return true;

        }
        else
        {
            // Binary source: either an indexed file read in full after its index, or one
            // marshalled map.
            COctetsStream oContent = m_oTableMgr.os;
            oContent.Clear();
            if (HasTableAbstract)
            {
                if (!_RealLoadTableAbstract(strFileName))
                {
                    return false;
                }
                oContent.Clear();

                // Everything after the index is record data and is read in one piece. For example,
                // with two keys and four-byte uints the index ends at byte 32, so a 132-byte file
                // gives 100 bytes of data.
                long oneKeyByteCount = m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                oContent.Clear();
                oContent.Resize((uint)oneKeyByteCount);

                if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oContent.Data(), 0, (int)oneKeyByteCount) != oneKeyByteCount)
                {
                    CLogProcessor.Instance().LOG_CRI("CampWarTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // Records are a key then its value, back to back until the stream ends. Keys
                    // already fetched one by one are kept, and their copy here is skipped.
                    while (!oContent.eos())
                    {
                        uint oKey = 0;
                        CampWarCfg oValue = new CampWarCfg();
                        oContent.UnMarshal(ref oKey);


                        oContent.UnMarshal(oValue);

                        if (m_oMapCfg.ContainsKey(oKey) == false)
                        {
                            m_oMapCfg.Add(oKey, oValue);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("CampWarTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }

            }
            else
            {
                // Without an index the file is one marshalled map, read straight into m_oMapCfg.
                if (!m_pFileReader.ReadOctetsFile(strFileName, oContent))
                {
                    return false;
                }

                try
                {
                    oContent.UnMarshal(m_oMapCfg);

                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("CampWarTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }

            }

            // The stream is not needed once every record is in memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
    }

    /// <summary>
    /// Stores the source settings. With bRealLoad false nothing is read and true is returned, so a
    /// missing file shows up only at the first accessor call.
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
    /// Writes the loaded text table as a binary file named after the real file name plus ".bytes".
    /// It refuses binary sources and loads the text first if needed. The layout follows
    /// HasTableAbstract at the time of writing.
    /// </summary>
    public bool CreateOctetsFile()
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
            COctetsStream oContent = m_oTableMgr.os;
            oContent.Clear();
            oContent.Marshal(m_oMapCfg);

            FileStream oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFileStream.Write(oContent.Data(), 0, (int)oContent.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            CampWarTableAbstract pTableAbstract = new CampWarTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            FileStream oFileStream = null;

            // Each record is marshalled as key then value into one data blob, and its start and
            // length within the blob go into the index.
            foreach (var p in m_oMapCfg)
            {
                TableAbstractOffsetInfo offset_info = new TableAbstractOffsetInfo();
                offset_info.m_dwOffset = os.Size();
                os.Marshal(p.Key);
                os.Marshal(p.Value);
                offset_info.m_dwSize = os.Size() - offset_info.m_dwOffset;
                pTableAbstract.m_oMapKey2OffsetInfo[p.Key] = offset_info;
            }

            {
                COctetsStream osTableAbstract = new COctetsStream();

                uint nTotalSize = 0;

                // The header begins with two placeholder uints, the index length and the data
                // start, which are patched once the index length is known.
                osTableAbstract.Marshal(nTotalSize);
                uint head_end = osTableAbstract.Size();
                osTableAbstract.Marshal(nTotalSize);

                foreach (var p in pTableAbstract.m_oMapKey2OffsetInfo)
                {
                    osTableAbstract.Marshal(p.Key);
                    osTableAbstract.Marshal(p.Value.m_dwOffset);
                    osTableAbstract.Marshal(p.Value.m_dwSize);
                }
                // The first slot gets the byte count after itself, which the reader uses as its
                // read length. The second gets the whole header length, where the data blob
                // starts. With two keys and four-byte uints the header is 32 bytes, so the slots
                // hold 28 and 32.
                osTableAbstract.Set(head_end - 4, osTableAbstract.Size() - head_end);
                osTableAbstract.Set(head_end, osTableAbstract.Size());

                // Index offsets are relative to the blob start, so the reader adds
                // m_dwBeginDataOffset to them.
                osTableAbstract.PushBack(os.Data(), os.Size());

                oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                oFileStream.Write(osTableAbstract.Data(), 0, (int)osTableAbstract.Size());
                oFileStream.Flush();
                oFileStream.Close();
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the cached record if present. Otherwise text tables, and binary ones without an
    /// index, load in full. In index mode only the index is loaded and the one record read, and a
    /// key absent from the index gives null without touching the data. Null is also returned when
    /// loading fails.
    /// </summary>
    public CampWarCfg GetCampWarCfg(uint key)
    {
        CampWarCfg ptr = null;

        if (m_oMapCfg.TryGetValue(key, out ptr) && ptr != null)
        {
            return ptr;
        }
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {

            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo offset_info = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offset_info))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);

        }

        ptr = null;
        m_oMapCfg.TryGetValue(key, out ptr);

        return ptr;
    }

    /// <summary>
    /// Looks only in the cache and never triggers a load; parsing uses it to detect duplicate keys.
    /// </summary>
    private CampWarCfg _GetCampWarCfg(uint key)
    {
        CampWarCfg ptr = null;
        if (!m_oMapCfg.TryGetValue(key, out ptr))
        {
            return null;
        }

        return ptr;
    }

    /// <summary>
    /// Forces a full load even in index mode and returns the live map itself, so changes made
    /// through it change the table.
    /// </summary>
    public SortedDictionary<uint, CampWarCfg> GetAllCampWarCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In index mode counts indexed keys without reading any record; otherwise it forces a full
    /// load. Returns 0 on failure, which looks the same as an empty table.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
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
    /// Reads one record by reading its recorded size at the data start plus its index offset, and
    /// returns true without reading if the key is already cached. The key read from the bytes
    /// overwrites oKey before the record is added.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (null == m_oTableAbstract)
            return false;
        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo offset_info = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offset_info))
        {
            return false;
        }

        try
        {

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(offset_info.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offset_info.m_dwOffset), os.Data(), 0, (int)offset_info.m_dwSize)
                != offset_info.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("CampWarTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            CampWarCfg kValue = new CampWarCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(kValue);
            m_oMapCfg.Add(oKey, kValue);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("CampWarTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads the index: first a four-byte length, then that many bytes holding the data start
    /// followed by key, offset and size triples until the end. It runs only in binary index mode
    /// and only until one index is held. The opened stream stays in m_oFileStream for later per-key
    /// reads, and any exception is logged and returns false.
    /// </summary>
    bool _RealLoadTableAbstract(string strFilePath)
    {
        try
        {
            if (null != m_oTableAbstract)
                return true;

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

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }



            uint nBegin = 0;
            CampWarTableAbstract pTableAbstract = new CampWarTableAbstract();

            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)nBegin, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("CampWarTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            {
                uint nTotalSize = 0;
                os.UnMarshal(ref nTotalSize);

                os.Clear();
                os.Resize(nTotalSize);

                if (m_pFileReader.ReadFile(m_oFileStream, (int)nBegin + 4, os.Data(), 0, (int)nTotalSize) != nTotalSize)
                {
                    CLogProcessor.Instance().LOG_CRI("CampWarTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }
            }



            os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint oKey = 0;
                TableAbstractOffsetInfo offset_info = new TableAbstractOffsetInfo();
                os.UnMarshal(ref oKey);
                os.UnMarshal(ref offset_info.m_dwOffset);
                os.UnMarshal(ref offset_info.m_dwSize);

                pTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, offset_info);
            }
            // Assigned only after the whole index has parsed, so a failure leaves no partial index
            // and a later call tries again.
            m_oTableAbstract = pTableAbstract;


        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("CampWarTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream through the reader that opened it; setting the field to null keeps a
    /// second call from closing it again.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public CampWarTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Index of a binary file: where the data blob starts, and each key's offset and size within
    /// that blob.
    /// </summary>
    public class CampWarTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();

    }
}
