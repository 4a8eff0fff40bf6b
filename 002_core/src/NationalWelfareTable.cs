/*
 * Loads a table of NationalWelfareCfg records keyed by a uint people count and serves lookups from
 * a sorted map. The data comes from one of three sources, chosen by m_bIsTabFile and the static
 * HasTableAbstract: a tab-separated text file parsed row by row, a binary file holding the whole
 * marshaled map, or a binary file with an index header that lets single records be read on demand.
 * Load only records settings; the first lookup, count or RealLoad call does the reading, and each
 * loader tries the given name first and then a name carrying the table manager's suffix.
 * CreateOctetsFile turns a loaded text table into either binary form, and UnInit closes the stream
 * kept open for on-demand reads.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using System.IO;

public class NationalWelfareTable
{
    /// <summary>
    /// Loaded records keyed by people count; in indexed mode it is filled one key at a time and may
    /// hold only part of the table.
    /// </summary>
    SortedDictionary<uint, NationalWelfareCfg> m_oMapCfg = new SortedDictionary<uint, NationalWelfareCfg>();
    CTableMgr m_oTableMgr;
    /// <summary>
    /// m_strFileName is the name passed to Load; m_strRealFileName is the name that actually
    /// loaded, possibly suffixed, and is the base name for the generated .bytes file.
    /// </summary>
    string m_strFileName;
    string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; after that _RealLoad returns true at once, so the table is
    /// not read twice.
    /// </summary>
    bool m_bRealLoad;
    bool m_bIsTabFile;
    IFileReader m_pFileReader;
    /// <summary>
    /// Opened when the index header is read and left open so _ReadLoadByKey can read record data
    /// from it later; UnInit closes it.
    /// </summary>
    FileStream m_oFileStream = null;
    NationalWelfareTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so it selects the binary layout for every instance of this class at once;
    /// CreateOctetsFile writes and the loaders read whichever layout it selects.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Reads the index header, trying the plain name and then the suffixed name. The suffix goes
    /// before the last extension, or before the one ahead of a trailing "bytes": with suffix "en",
    /// "welfare.txt.bytes" becomes "welfare_en.txt.bytes" and "welfare" becomes "welfare_en". The
    /// name that worked is stored in m_strRealFileName.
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
            string strB = "";
            int dotIndex = m_strFileName.LastIndexOf('.');
            if (dotIndex >= 0)
            {
                string suffix = m_strFileName.Substring(dotIndex + 1);
                if (suffix == "bytes")
                {
                    // Steps back one more dot so the suffix lands before the inner extension
                    // rather than between it and "bytes"; "welfare.bytes" has no inner dot and
                    // keeps the first index, giving "welfare_en.bytes".
                    int dotIndex2 = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
                    if (dotIndex2 >= 0)
                        dotIndex = dotIndex2;
                }

                strB = m_strFileName.Substring(0, dotIndex)
                    + "_" + m_oTableMgr.m_strTableFileNameSuffix
                    + m_strFileName.Substring(dotIndex);
            }
            else
                strB = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

            if (_RealLoadTableAbstract(strB))
            {
                m_strRealFileName = strB;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Full load with the same name fallback as _LoadTableAbstract; the suffixed name is only tried
    /// when the plain name fails.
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
            string strB = "";
            int dotIndex = m_strFileName.LastIndexOf('.');
            if (dotIndex >= 0)
            {
                string suffix = m_strFileName.Substring(dotIndex + 1);
                if (suffix == "bytes")
                {
                    int dotIndex2 = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
                    if (dotIndex2 >= 0)
                        dotIndex = dotIndex2;
                }

                strB = m_strFileName.Substring(0, dotIndex)
                    + "_" + m_oTableMgr.m_strTableFileNameSuffix
                    + m_strFileName.Substring(dotIndex);
            }
            else
                strB = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

            if (_RealLoad(strB))
            {
                m_strRealFileName = strB;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Appends a one-line load report, but writes nothing unless the index header has been read,
    /// even when records were fully loaded. Total is the key count in the index, Loaded the number
    /// of records in memory.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;

        if (HasTableAbstract)
        {
            sb.Append("FileName="+m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
                + " Loaded=" +m_oMapCfg.Count.ToString()+"\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }

    }

    //load the table sets, called by RealLoad only.
    public bool _RealLoad(string strFileName)
    {
        // After a success every call returns true whatever name is passed, so the fallback in
        // RealLoad never reloads.
        if(m_bRealLoad)
            return true;

        if(strFileName == "")
            return false;

        if (!m_bIsTabFile)
        {
            // Whole-map binary layout: the file is one marshaled SortedDictionary, decoded through
            // the table manager's shared stream, which is cleared before each use.
            if (!HasTableAbstract)
            {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                return false;

            try
            {
                os.UnMarshal(m_oMapCfg);
            }
            catch (Exception e)
            {
                CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                return false;
            }
            }
            else
            {
                // Indexed layout read in full: the header says where record data begins, and
                // everything after it is decoded as consecutive key and record pairs; a key seen
                // twice keeps its first record.
                try
                {
                    //here we load the table data through stream reading~
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data region is the file length minus the header length stored as
                    // m_dwBeginDataOffset; a 132-byte file with a 32-byte header yields 100 bytes
                    // to read.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != (long)dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("NationalWelfareTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        uint id = 0;
                        NationalWelfareCfg cfg = new NationalWelfareCfg();
                        os.UnMarshal(ref id);
                        os.UnMarshal(cfg);
                        if (!m_oMapCfg.ContainsKey(id))
                        {
                            m_oMapCfg.Add(id, cfg);
                        }
                    }

                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }

            }

            if (m_oFileStream != null)
                m_oFileStream.Close();

            m_bRealLoad = true;
            return true;
        }

        // Text path: an unreadable or empty file fails the load.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
            return false;

        TxtTabFile os2 = new TxtTabFile(false);
        if (!os2.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the previous row; a row whose PeopleCount is empty or equal to it continues that
        // record and only contributes its item.
        uint peopleCount = 0;
        for (int i = 0; i < os2.GetRowCount(); ++i)
        {
            string strValue; uint key;

            os2.GetUtf16StringWithoutEmpty(i, "PeopleCount", "", out strValue);
            key = 0;
            os2.GetUInt32(i, "PeopleCount", 0, out key);
            // An empty PeopleCount in the first row means the table has no records, and it still
            // counts as loaded.
            if (strValue == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            NationalWelfareCfg cfg = null;

            // A new record starts when PeopleCount is given and differs from the previous row, or
            // on the first row. For PeopleCount values 10, empty, 10, 20 this gives record 10 with
            // up to three items and record 20 with up to one.
            if ((strValue != "" && peopleCount != key) || i == 0)
            {
                //create new cfg
                if (_GetNationalWelfareCfg(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), key);
                    return false;
                }

                cfg = new NationalWelfareCfg();
                cfg.m_dwPeopleCount = key;
                os2.GetUInt32(i, "Money", 0, out cfg.m_dwMoney);
                os2.GetUInt32(i, "Yuanbao", 0, out cfg.m_dwYuanbao);
                os2.GetUtf16String(i, "Desc", "", out cfg.m_strDesc);
                m_oMapCfg[cfg.m_dwPeopleCount] = cfg;
            }
            else
            {
                // Continuation row: the parsed key is discarded and the previous record is reused.
                key = peopleCount;
            }

            //fill the item change
            cfg = _GetNationalWelfareCfg(key);
            bool bHas = false;
            ItemChangeInfo oInfo = new ItemChangeInfo();

            // Every row, new or continuation, adds at most one item, and only when Items.ItemID is
            // non-empty.
            string strTempValue;
            os2.GetUtf16StringWithoutEmpty(i, "Items.ItemID", "", out strTempValue);
            bHas = strTempValue != "";
            if (bHas)
            {
                os2.GetUInt32(i, "Items.ItemID", (uint)0, out oInfo.m_dwItemID);
                os2.GetUInt16(i, "Items.ItemDelta", (ushort)0, out oInfo.m_wItemDelta);
                cfg.m_oItems.Add(oInfo);
            }

            peopleCount = cfg.m_dwPeopleCount;
        }

        m_bRealLoad = true;
        return true; 
    }

    /// <summary>
    /// Stores the settings; with bRealLoad false nothing is read and true is returned, leaving
    /// loading to the first access.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return !bRealLoad || RealLoad();
    }

    //create octets table file by excel
    public bool CreateOctetsFile()
    {
        // Conversion only works from a text source; the table is fully loaded first if needed, and
        // the output file is the loaded name with ".bytes" appended.
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad)
        {
            if (!RealLoad())
                return false;
        }

        // Whole-map output: the entire map is marshaled in one piece, matching the non-indexed
        // read in _RealLoad.
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Marshal(m_oMapCfg);
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush(); fs.Close();
        }
        else
        {
            NationalWelfareTableAbstract tableAbstract = new NationalWelfareTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            FileStream fs = null;

            // Records are marshaled back to back in key order; each index entry keeps the record's
            // offset from the start of the data region and its length, key included.
            foreach (var pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                info.m_dwOffset = os.Size();
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                info.m_dwSize = os.Size() - info.m_dwOffset;
                tableAbstract.m_oMapKey2OffsetInfo[pair.Key] = info;
            }
            COctetsStream tmpStream = new COctetsStream();

            // Header layout: the header length excluding these first four bytes, then the
            // data-region start, then a key, offset and size per record. Both leading values are
            // written as placeholders and patched by Set, which relies on st minus 4 being the
            // first value's position. With two records and four-byte uints the header is 4 + 4 + 2
            // × 12 = 32 bytes, so the values become 28 and 32, as _RealLoadTableAbstract reads
            // them back.
            uint beginDataOffset = 0;
            tmpStream.Marshal(beginDataOffset);
            {
                uint st = tmpStream.Size();
                tmpStream.Marshal(beginDataOffset);

                foreach (var info in tableAbstract.m_oMapKey2OffsetInfo)
                {
                    tmpStream.Marshal(info.Key);
                    tmpStream.Marshal(info.Value.m_dwOffset);
                    tmpStream.Marshal(info.Value.m_dwSize);
                }

                tmpStream.Set(st - 4, tmpStream.Size() - st);
                tmpStream.Set(st, tmpStream.Size());

                // The data region follows the header directly, so its start equals the header's
                // total length.
                tmpStream.PushBack(os.Data(), os.Size());

                fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(tmpStream.Data(), 0, (int)tmpStream.Size());
                fs.Flush(); fs.Close();
            }
        }


        return true;
    }

    /// <summary>
    /// Returns a cached record, otherwise loads on demand: in indexed binary mode only this key's
    /// record is read, and a key missing from the index returns null without reading data; in other
    /// modes the whole table is loaded once. Null also covers a failed load.
    /// </summary>
    public NationalWelfareCfg GetNationalWelfareCfg(uint key)
    {
        NationalWelfareCfg cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg))
        {
            if (cfg != null)
                return cfg;
        }

        if (!m_bIsTabFile && HasTableAbstract)
        {
            if (_LoadTableAbstract())
            {
                TableAbstractOffsetInfo tableInfo = null;
                if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out tableInfo))
                {
                    return null;
                }

                _ReadLoadByKey(m_strRealFileName, key);
            }
            else
                return null;
        }
        else
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                    return null;
            }
        }

        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;

    }

    /// <summary>
    /// Cache-only lookup used while parsing text, so it never starts a load.
    /// </summary>
    NationalWelfareCfg _GetNationalWelfareCfg(uint key)
    {
        NationalWelfareCfg cfg = null;
        if (!m_oMapCfg.TryGetValue(key, out cfg))
            return null;

        return cfg;
    }

    /// <summary>
    /// Forces a full load, even in indexed mode, and returns the map itself, so changes made by the
    /// caller change the table.
    /// </summary>
    public SortedDictionary<uint, NationalWelfareCfg> GetAllNationalWelfareCfg()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
                return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode counts index entries without reading any record; otherwise loads fully and
    /// counts records. A failed load gives 0.
    /// </summary>
    public uint GetCount()
    {
        if (!m_bIsTabFile && HasTableAbstract)
        {
            if (_LoadTableAbstract())
            {
                return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
            }
            return 0;
        }
        else
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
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
    /// Reads one record at m_dwBeginDataOffset plus the entry's offset, e.g. byte 72 for offset 40
    /// behind a 32-byte header, and decodes the key stored ahead of the record. A key already
    /// cached returns true without reading.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        if (m_oMapCfg.ContainsKey(oKey))
            return true;


        TableAbstractOffsetInfo tableInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out tableInfo))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(tableInfo.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + tableInfo.m_dwOffset), os.Data(), 0, (int)tableInfo.m_dwSize) != (long)tableInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            NationalWelfareCfg cfg = new NationalWelfareCfg();
            // The key decoded from the file overwrites oKey and is the one used as the map key.
            os.UnMarshal(ref oKey);
            os.UnMarshal(cfg);
            m_oMapCfg.Add(oKey, cfg);
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }


        return true;
    }

    /// <summary>
    /// Reads the index header once; later calls return true at once. In text mode, with
    /// HasTableAbstract off, or for an empty name it fails without opening anything.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;

        if (!HasTableAbstract)
            return false;

        if (m_bIsTabFile)
            return false;

        if (strFilePath == "")
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            // The stream stays in m_oFileStream for later record reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;

            uint fileOffset = 0;

            NationalWelfareTableAbstract tableAbstract = new NationalWelfareTableAbstract();

            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)fileOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The first four bytes give the length of the rest of the header. That part is then
            // read in one piece and decoded as the data-region start followed by key, offset and
            // size triples until the buffer ends.
            uint hdrSize = 0;
            os.UnMarshal(ref hdrSize);

            os.Clear();
            os.Resize(hdrSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)fileOffset + 4, os.Data(), 0, (int)hdrSize) != (long)hdrSize)
            {
                CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint key = 0;
                TableAbstractOffsetInfo tableAbstractInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref tableAbstractInfo.m_dwOffset);
                os.UnMarshal(ref tableAbstractInfo.m_dwSize);
                tableAbstract.m_oMapKey2OffsetInfo.Add(key, tableAbstractInfo);
            }

            // Assigned only after the whole header decodes, so a failed read leaves the index
            // unset and a later call tries again.
            m_oTableAbstract = tableAbstract;

        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Closes the record stream through the file reader and clears it; per-key reads need
    /// _RealLoadTableAbstract to open the file again.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public NationalWelfareTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    /// <summary>
    /// Decoded index header: where record data starts in the file and, for each key, the record's
    /// offset from there and its length.
    /// </summary>
    public class NationalWelfareTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
}
