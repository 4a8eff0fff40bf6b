/*
 * Loads the daily-gift rows, keyed by day, either from a tab-separated text table or from the
 * binary form that CreateOctetsFile writes from it. Load records the reader, file name and format,
 * and may leave the actual read to RealLoad, which tries the plain name and then one with the
 * table manager's suffix inserted. The binary form is either one marshalled map or, when the
 * static HasTableAbstract is set, a header of key/offset/size entries followed by the marshalled
 * rows. That indexed form keeps a file stream open until the rows are read or UnInit runs. All
 * reads and writes reuse the table manager's shared os buffer, clearing it before each use.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Holds every DayReceiveConf (daily gift) keyed by day, from Tables/common/dayreceive.txt, a plain
/// binary file or an indexed binary file, in the shape of the other tables.
/// </summary>
public class DayReceiveTable
{
    /// <summary>
    /// Index read from the head of an indexed binary file: where the row data begins and, for each
    /// day, the offset and byte size of its key and row within that data.
    /// </summary>
    public class DayReceiveTableAbstract
    {
        /// <summary>
        /// Absolute file position where row data starts, equal to the whole header size including
        /// the leading length word.
        /// </summary>
        public uint m_dwBeginDataOffset;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    };

    /// <summary>
    /// Loaded rows by day; SortedDictionary keeps days ascending, which fixes the order
    /// CreateOctetsFile writes them in.
    /// </summary>
    private SortedDictionary<ushort, DayReceiveConf> m_oMapCfg = new SortedDictionary<ushort, DayReceiveConf>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, plain or suffixed; CreateOctetsFile writes beside it with
    /// ".bytes" appended.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once any load succeeds, after which _RealLoad returns true without reading again.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Stream of an indexed binary file, opened by _RealLoadTableAbstract and kept for the data
    /// read that follows.
    /// </summary>
    private FileStream m_oFileStream;
    private DayReceiveTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static switch shared by all instances that selects the indexed binary layout for both
    /// reading and writing.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Returns true when either the plain or the suffixed name loads, and remembers that name in
    /// m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if(_RealLoad(m_strFileName) == true)
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealPath = "";
        // Example with suffix S: for "dayreceive.txt.bytes" the dot before "bytes" is passed over
        // for the one before "txt", giving "dayreceive_S.txt.bytes"; "dayreceive.txt" gives
        // "dayreceive_S.txt", and a name with no dot gets "_S" appended.
        int slashPos = m_strFileName.LastIndexOf('.');
        if(slashPos >= 0)
        {
            if(m_strFileName.Substring(slashPos + 1) == "bytes")
            {
                int slashPos1 = m_strFileName.Substring(0,slashPos).LastIndexOf('.');
                if(slashPos1 >= 0)
                {
                    slashPos = slashPos1;
                }
            }

            strRealPath = m_strFileName.Substring(0, slashPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(slashPos);
        }
        else
        {
            strRealPath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if(_RealLoad(strRealPath) == true)
        {
            m_strRealFileName = strRealPath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends a line only once an index has been read; with HasTableAbstract it also reports how
    /// many days the index lists.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract != null)
        {
            if (HasTableAbstract == true)
            {
                sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() +" Loaded=" + m_oMapCfg.Count.ToString() + "\n");
            }
            else
            {
                sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Picks one of three routes by m_bIsTabFile and HasTableAbstract. Returns false on a missing
    /// or empty file or a parse error and leaves m_bRealLoad unset, so RealLoad can go on to the
    /// next name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad == true)
        {
            return true;
        }
        if (strFileName == "")
        {
            return false;
        }
        if(m_bIsTabFile == false)
        {
            if(DayReceiveTable.HasTableAbstract == false)
            {
                // Plain binary: the whole file is read into the shared buffer and unmarshalled as
                // one day-to-row map.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if(false == m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch(Exception)
                {
                    CLogProcessor.Instance().LOG_CRI( "DayReceiveTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
                
            }
            else
            {
                try
                {
                    // Indexed binary: the header is read first to learn where row data begins.
                    if (_RealLoadTableAbstract(strFileName) == false)
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    uint dwLen;
                    // Everything from the data offset to the end of the file is read at once, so
                    // the rows are walked in sequence rather than fetched through the index
                    // entries.
                    dwLen = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    os.Clear();
                    os.Resize(dwLen);
                    if (null == m_oFileStream || dwLen != m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset), os.Data(), 0, (int)dwLen))
                    {
                        CLogProcessor.Instance().LOG_CRI( "DayReceiveTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (os.eos() == false)
                    {
                        ushort key = 0;
                        DayReceiveConf cfg = new DayReceiveConf();
                        os.UnMarshal(ref key);
                        os.UnMarshal(cfg);
                        // When a day occurs twice, the first row read is kept.
                        if(m_oMapCfg.ContainsKey(key) == false)
                        {
                            m_oMapCfg.Add(key, cfg);
                        }
                    }
                }
                catch(Exception)
                {
                    CLogProcessor.Instance().LOG_CRI( "DayReceiveTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream opened for the index is closed once the rows are in memory.
            if(m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        // Tab text: the reader returns the whole file as one string, and null or empty counts as
        // failure.
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(String.Empty))
        {
            return false;
        }

        TxtTabFile pFile = new TxtTabFile(false);
        if (!pFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // wOldDay carries the previous row's day, so rows that repeat it or leave Day empty
        // continue that day's row instead of starting a new one.
        ushort wOldDay = 0;
        int i;
        for(i = 0; i < pFile.GetRowCount(); i++)
        {
            string ssvalue;
            pFile.GetUtf16StringWithoutEmpty(i, "Day", "", out ssvalue);
            ushort wDay = 0;
            pFile.GetUInt16(i, "Day", 0, out wDay);
  
            DayReceiveConf curCfg = null;
            // An empty Day on the first row counts as an empty table and succeeds with no rows.
            if (ssvalue == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            // A new row starts on the first line, or when Day is filled and differs from the
            // previous row's day. Example: days 1, 1, 2 create rows for 1 and 2, and the second 1
            // takes the else branch.
            if (ssvalue != "" && wOldDay != wDay
                || i == 0)
            {
            
                // A day seen earlier but not on the previous row is a duplicate and fails the
                // whole load; the logged position is the row index plus 3.
                if(_GetDayReceiveConf(wDay) != null)
                {
                    CLogProcessor.Instance().LOG_CRI( "DayReceiveTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wDay);
                    return false;
                }

                curCfg = new DayReceiveConf();
    
    
                curCfg.m_wDay = wDay;
                pFile.GetUInt32(i, "ItemID", 0, out curCfg.m_dwItemID);
                pFile.GetUInt16(i, "ItemCount", 0, out curCfg.m_wItemCount);
                pFile.GetUInt32(i, "Yuanbao", 0, out curCfg.m_dwYuanbao);
            
                m_oMapCfg[curCfg.m_wDay] = curCfg;
                
            }
            else
            {
                // Continuation rows read no columns; they only keep the current day.
                wDay = wOldDay; 
            }

            // Looking the row up again sets wOldDay to the day just stored or carried on.
            curCfg = _GetDayReceiveConf(wDay);
            wOldDay = curCfg.m_wDay;

        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the reader, name and format; with bRealLoad false nothing is read, and RealLoad must
    /// run later, as CreateOctetsFile does when needed. bIsTabFile defaults to the text format.
    /// </summary>
    public bool Load(CTableMgr oTableMgr,IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad == true)
        {
            return RealLoad();
        }
        return true;
    }

    /// <summary>
    /// Converts a loaded text table to binary at m_strRealFileName with ".bytes" appended; returns
    /// false for a table loaded from binary or when loading fails.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if(m_bIsTabFile == false)
        {
            return false;
        }
        
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return false;
            }
        }
        
        if(DayReceiveTable.HasTableAbstract == false)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Plain layout: the whole map marshalled as one value, which _RealLoad's plain route
            // unmarshals back.
            os.Marshal(m_oMapCfg);
            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(os.Data(), 0, (int)os.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            DayReceiveTableAbstract oTableAbstract = new DayReceiveTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fileStream = null;
            // Each day's key and row are marshalled into the shared buffer, recording their start
            // and byte length relative to the start of the data.
            foreach(KeyValuePair<ushort, DayReceiveConf> pairValue in m_oMapCfg)
            {
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                offsetInfo.m_dwOffset = os.Size();
                os.Marshal(pairValue.Key);
                os.Marshal(pairValue.Value);
                offsetInfo.m_dwSize = os.Size() - offsetInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[pairValue.Key] = offsetInfo;
            }

            // The header is built in its own stream: a length word, the data offset word, then
            // key, offset and size for each day.
            COctetsStream tmpStream = new COctetsStream();
            uint dwRereadPoint = 0;
            tmpStream.Marshal(dwRereadPoint);

            uint dwEndPoint = tmpStream.Size();
            tmpStream.Marshal(dwRereadPoint);
            foreach(KeyValuePair<ushort, TableAbstractOffsetInfo> pairValue in oTableAbstract.m_oMapKey2OffsetInfo)
            {
                tmpStream.Marshal(pairValue.Key);
                tmpStream.Marshal(pairValue.Value.m_dwOffset);
                tmpStream.Marshal(pairValue.Value.m_dwSize);
            }

            // The two placeholders are patched once the header size is known: the first word
            // becomes the header length after itself, and the second becomes the total header
            // size, which is where data starts. With 20 bytes of entries the words are 24 and 28.
            tmpStream.Set(dwEndPoint - 4, tmpStream.Size() - dwEndPoint);
            tmpStream.Set(dwEndPoint, tmpStream.Size());
            // Row data follows the header, so a stored offset plus the data offset gives the file
            // position.
            tmpStream.PushBack(os.Data(), os.Size());

            fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(tmpStream.Data(), 0, (int)tmpStream.Size());
            fileStream.Flush();
            fileStream.Close();
        }

        return true;
    }

    /// <summary>
    /// Null when the day has no row.
    /// </summary>
    private DayReceiveConf _GetDayReceiveConf(ushort key)
    {
        DayReceiveConf pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) == false)
        {
            return null;
        }

        return pCfg;
    }

    public string GetFileName()
    {
        return m_strFileName;
    }

    /// <summary>
    /// Reads the index of an indexed binary file once; later calls return true at once. Fails for
    /// text tables or when HasTableAbstract is off.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if(m_oTableAbstract != null)
        {
            return true;
        }
        if(DayReceiveTable.HasTableAbstract == false)
        {
            return false;
        }
        if(m_bIsTabFile == true)
        {
            return false;
        }
        if(strFilePath == "")
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The stream stays open for _RealLoad's data read and is closed there or by UnInit.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if(m_oFileStream == null)
            {
                return false;
            }

            uint dwStartPos = 0;
            DayReceiveTableAbstract oTableAbstract = new DayReceiveTableAbstract();
            os.Clear();
            // The first 4 bytes hold the length of the header that follows them.
            os.Resize(4);
            if(4 != m_pFileReader.ReadFile(m_oFileStream, (int)dwStartPos
                , os.Data(), 0, 4))
            {
                CLogProcessor.Instance().LOG_CRI( "DayReceiveTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwHeadLen = 0;
            os.UnMarshal(ref dwHeadLen);
            os.Clear();
            os.Resize(dwHeadLen);
            if(dwHeadLen != m_pFileReader.ReadFile(m_oFileStream, (int)dwStartPos + 4
                , os.Data(), 0, (int)dwHeadLen))
            {
                CLogProcessor.Instance().LOG_CRI( "DayReceiveTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // Header body: the data offset, then entries until the buffer ends; a repeated key
            // makes Add throw, which the catch turns into a failed load.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while(os.eos() == false)
            {
                ushort kkey = 0;
                TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
                os.UnMarshal(ref kkey);
                os.UnMarshal(ref value.m_dwOffset);
                os.UnMarshal(ref value.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(kkey, value);
            }
            m_oTableAbstract = oTableAbstract;
        }
        catch(Exception)
        {
            CLogProcessor.Instance().LOG_CRI( "DayReceiveTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Closes the indexed file's stream through the reader if one is still held; does nothing
    /// otherwise.
    /// </summary>
    public void UnInit()
    {
        if(m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
}
