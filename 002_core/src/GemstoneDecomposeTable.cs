/*
 * Loads a table of GemstoneDecomposeCfg records keyed by a byte, from either a tab-separated text
 * file or a binary octets file, and can write the text form back out as binary. Load stores the
 * file context and can defer parsing, so most getters call RealLoad on first use. When the static
 * HasTableAbstract flag is set, the binary file starts with an index of key, offset and size
 * entries. Records are then read one at a time through a file stream that stays open until a full
 * load or UnInit. Every method works through the shared m_oTableMgr.os buffer and clears it first,
 * so its contents never last across calls.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

public class GemstoneDecomposeTable
{
//<GeneratorCode>
    public class GemstoneDecomposeTableAbstract
    {
        /// <summary>
        /// Absolute file position where the record data begins, just after the index header; the
        /// offsets stored in the map are relative to this position.
        /// </summary>
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// Maps each key to where its marshalled key and record sit within the data section and how
        /// many bytes they take.
        /// </summary>
        public SortedDictionary<byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<byte, TableAbstractOffsetInfo>();
    };

    /// <summary>
    /// Cache of parsed records, filled all at once by a full load or one key at a time by
    /// _ReadLoadByKey.
    /// </summary>
    private SortedDictionary<byte, GemstoneDecomposeCfg> m_oMapCfg = new SortedDictionary<byte, GemstoneDecomposeCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, which is either m_strFileName or its suffixed variant;
    /// CreateOctetsFile writes to this name plus ".bytes".
    /// </summary>
    private string m_strRealFileName;
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open for lazy per-key reads.
    /// </summary>
    private IFileReader m_pFileReader;
    private FileStream m_oFileStream;
    private GemstoneDecomposeTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so one setting governs every instance; it chooses the indexed binary layout for
    /// reading and for writing, and files must have been written with the same setting.
    /// </summary>
    public static bool HasTableAbstract = false;

    //加载索引
    private bool _LoadTableAbstract()
    {
        //判断是否是切分的文件格式
        if(_RealLoadTableAbstract(m_strFileName) == true)
        {
            // The index loaded from the name as given, so no suffixed variant is tried.
            m_strRealFileName = m_strFileName;
            return true;
        }

        //直接加载要求的文件没有加载到新的切分的文件，则特殊处理
        string strRealPath = "";
        // Builds the fallback name by putting "_" plus the manager's suffix before the extension;
        // a trailing "bytes" extension moves the cut to the dot before it. Example: "a.txt.bytes"
        // becomes "a_<suffix>.txt.bytes", "a.bytes" becomes "a_<suffix>.bytes", and "a" becomes
        // "a_<suffix>".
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

        if(_RealLoadTableAbstract(strRealPath) == true)
        {
            m_strRealFileName = strRealPath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries the requested name first, then the same suffixed variant that _LoadTableAbstract
    /// builds, and records whichever one succeeded.
    /// </summary>
    public bool RealLoad()
    {
        if(_RealLoad(m_strFileName) == true)
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //直接加载要求的文件没有加载到新的切分的文件，则特殊处理
        string strRealPath = "";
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
    /// Appends one line only when the index has been loaded; the total is the number of index
    /// entries and Loaded is the number of records cached so far.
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
    /// Fills the cache in one of three ways: a whole binary map, every record of an indexed binary
    /// file, or text rows. Once m_bRealLoad is set, later calls return true at once.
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
            // Plain binary layout: the whole file is one marshalled map.
            if(GemstoneDecomposeTable.HasTableAbstract == false)
            {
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
                    CLogProcessor.Instance().LOG_CRI( "GemstoneDecomposeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
                
            }
            else
            {
                try
                {
                    // Indexed layout: load the header, then read the entire data section in a
                    // single block and walk it record by record.
                    if (_RealLoadTableAbstract(strFileName) == false)
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // 必须是顺序遍历
                    uint dwLen;
                    // The data section runs from the begin offset to the end of the file.
                    dwLen = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    os.Clear();
                    os.Resize(dwLen);
                    if (null == m_oFileStream || dwLen != m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset), os.Data(), 0, (int)dwLen))
                    {
                        CLogProcessor.Instance().LOG_CRI( "GemstoneDecomposeTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (os.eos() == false)
                    {
                        byte key = 0;
                        GemstoneDecomposeCfg cfg = new GemstoneDecomposeCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(cfg);
                        // Keys already cached, such as those read earlier by _ReadLoadByKey, keep
                        // their existing record, and a duplicate key in the data keeps its first
                        // occurrence.
                        if(m_oMapCfg.ContainsKey(key) == false)
                        {
                            m_oMapCfg.Add(key, cfg);
                        }
                    }
                }
                catch(Exception)
                {
                    CLogProcessor.Instance().LOG_CRI( "GemstoneDecomposeTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream closes once every record is cached, because no further per-key reads are
            // needed.
            if(m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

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

        // Text rows may leave SrcItemQuality blank to continue the previous key;
        // byOldSrcItemQuality tracks that key.
        byte byOldSrcItemQuality = 0;
        int i;
        for(i = 0; i < pFile.GetRowCount(); i++)
        {
            string ssvalue;
            pFile.GetUtf16StringWithoutEmpty(i, "SrcItemQuality", "", out ssvalue);
            byte bSrcItemQuality = 0;
            pFile.Getbyte(i, "SrcItemQuality", 0,out bSrcItemQuality);
  
            GemstoneDecomposeCfg curCfg = null;
            // A blank key on the first row is treated as an empty table and still counts as
            // loaded.
            if (ssvalue == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            // 避免在策划配置表格时手动填写相同内容
            if (ssvalue != "" && byOldSrcItemQuality != bSrcItemQuality
                || i == 0)
            {
            
                // Uses the cache-only lookup so that parsing never triggers a nested load; the
                // logged line number is the row index plus 3.
                if(_GetGemstoneDecomposeCfg(bSrcItemQuality) != null)
                {
                    CLogProcessor.Instance().LOG_CRI( "GemstoneDecomposeTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, bSrcItemQuality);
                    return false;
                }

                // 生成新的行数据
                curCfg = new GemstoneDecomposeCfg();
    
    
                curCfg.m_btSrcItemQuality = bSrcItemQuality;
                pFile.GetUInt32(i, "DstItemID", 0, out curCfg.m_dwDstItemID);
                pFile.GetUInt16(i, "DstItemCount", 0,out curCfg.m_wDstItemCount);
            
                m_oMapCfg[curCfg.m_btSrcItemQuality] = curCfg;
                
            }
            else
            {
                //缺省的时候保持原始的值
                bSrcItemQuality = byOldSrcItemQuality; 
            }


            // Re-reads the current key's record so that byOldSrcItemQuality carries forward to the
            // next row.
            curCfg = _GetGemstoneDecomposeCfg(bSrcItemQuality);
            byOldSrcItemQuality = curCfg.m_btSrcItemQuality;

        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only stores the context unless bRealLoad is set; otherwise loading happens lazily on the
    /// first getter call. The default treats the source as a text file.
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
    /// Converts a text-sourced table to binary and refuses binary sources. The layout it writes
    /// depends on HasTableAbstract, matching what _RealLoad and _RealLoadTableAbstract expect.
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
        
        if(GemstoneDecomposeTable.HasTableAbstract == false)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(os.Data(), 0, (int)os.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            // Marshals every key followed by its record into os, recording for each the start
            // offset and the byte length relative to the data section.
            GemstoneDecomposeTableAbstract oTableAbstract = new GemstoneDecomposeTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fileStream = null;
            foreach(KeyValuePair<byte, GemstoneDecomposeCfg> pairValue in m_oMapCfg)
            {
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                offsetInfo.m_dwOffset = os.Size();
                os.Marshal(pairValue.Key);
                os.Marshal(pairValue.Value);
                offsetInfo.m_dwSize = os.Size() - offsetInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[pairValue.Key] = offsetInfo;
            }


            // 构造临时的stream
            COctetsStream tmpStream = new COctetsStream();
            // Writes two placeholder uints: the header length, then the absolute start of the
            // data. Both are patched once the index size is known.
            uint dwRereadPoint = 0;
            tmpStream.Marshal(dwRereadPoint);

            uint dwEndPoint = tmpStream.Size();
            tmpStream.Marshal(dwRereadPoint);
            foreach(KeyValuePair<byte, TableAbstractOffsetInfo> pairValue in oTableAbstract.m_oMapKey2OffsetInfo)
            {
                tmpStream.Marshal(pairValue.Key);
                tmpStream.Marshal(pairValue.Value.m_dwOffset);
                tmpStream.Marshal(pairValue.Value.m_dwSize);
            }

            // dwEndPoint is the size after the first uint, and writing at dwEndPoint - 4 treats
            // that uint as 4 bytes wide. Example: with dwEndPoint at 4 and the header ending at
            // byte 30, the first value becomes 26, the header bytes that follow it, and the second
            // becomes 30, where the data starts.
            tmpStream.Set(dwEndPoint - 4, tmpStream.Size() - dwEndPoint);
            tmpStream.Set(dwEndPoint, tmpStream.Size());
            tmpStream.PushBack(os.Data(), os.Size());

            fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(tmpStream.Data(), 0, (int)tmpStream.Size());
            fileStream.Flush();
            fileStream.Close();
        }




        return true;
    }

    /// <summary>
    /// Returns a cached record at once. Otherwise it either does a full load or, for indexed binary
    /// files, loads the index and reads only this key's record. It returns null when the key is
    /// absent or loading fails.
    /// </summary>
    public GemstoneDecomposeCfg GetGemstoneDecomposeCfg(byte key)
    {
        GemstoneDecomposeCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg)
            && pCfg != null)
        {
            return pCfg;
        }
        //用了索引后，后面的set和操作都需要自己负责了
        if(GemstoneDecomposeTable.HasTableAbstract == false || m_bIsTabFile == true)
        {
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

            if (_LoadTableAbstract() == false)
            {
                return null;
            }

            TableAbstractOffsetInfo offsetInfo = null;
            // A key missing from the index returns null without touching the file.
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo) == false)
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }

        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    /// <summary>
    /// Cache-only lookup with no loading, used while parsing text rows.
    /// </summary>
    private GemstoneDecomposeCfg _GetGemstoneDecomposeCfg(byte key)
    {
        GemstoneDecomposeCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) == false)
        {
            return null;
        }

        return pCfg;
    }

    /// <summary>
    /// Forces a full load and returns the table's own map rather than a copy, so changes made by
    /// callers affect later lookups.
    /// </summary>
    public SortedDictionary<byte, GemstoneDecomposeCfg> GetAllGemstoneDecomposeCfg()
    {
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return null;
            }
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// For indexed binary files, counts the index entries without reading any records; otherwise it
    /// counts cached records after a full load.
    /// </summary>
    public uint GetCount()
    {
        if (GemstoneDecomposeTable.HasTableAbstract == false || m_bIsTabFile == true)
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
        else
        {
            if (_LoadTableAbstract() == false)
            {
                return 0;
            }
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad
    {
        get{ return m_bRealLoad; }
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
    /// Reads one record from the stream opened by _RealLoadTableAbstract, so it needs that index
    /// and stream to exist. A key already cached returns true without reading.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, byte oKey)
    {
        if(m_oTableAbstract == null)
        {
            return false;
        }

        if(m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo offsetInfo = null;
        if(m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo) == false)
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(offsetInfo.m_dwSize);
            // The absolute position is the data start plus the record offset, and exactly m_dwSize
            // bytes must come back.
            if (offsetInfo.m_dwSize != m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset)
                , os.Data(), 0, (int)offsetInfo.m_dwSize))
            {
                CLogProcessor.Instance().LOG_CRI( "GemstoneDecomposeTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            GemstoneDecomposeCfg cfg = new GemstoneDecomposeCfg();
            // Each stored record begins with its own key, so the key is unmarshalled before the
            // record.
            os.UnMarshal(ref oKey);
            os.UnMarshal(cfg);
            m_oMapCfg.Add(oKey, cfg);
        }
        catch(Exception)
        {
            CLogProcessor.Instance().LOG_CRI( "GemstoneDecomposeTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Loads the index header at most once and needs HasTableAbstract set and a binary source. The
    /// stream it opens is kept in m_oFileStream for later per-key reads.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if(m_oTableAbstract != null)
        {
            return true;
        }
        if(GemstoneDecomposeTable.HasTableAbstract == false)
        {
            return false;
        }
        if(m_bIsTabFile == true)
        {
            //m_bIsTabFile == true 重复切换加载tab和bytes时会存在，重复索引bytes的情况的
            //tab文件返回false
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
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if(m_oFileStream == null)
            {
                return false;
            }

            uint dwStartPos = 0;
            GemstoneDecomposeTableAbstract oTableAbstract = new GemstoneDecomposeTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes hold the header length, which counts the bytes that follow them:
            // the data start offset plus the index entries.
            if(4 != m_pFileReader.ReadFile(m_oFileStream, (int)dwStartPos
                , os.Data(), 0, 4))
            {
                CLogProcessor.Instance().LOG_CRI( "GemstoneDecomposeTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwHeadLen = 0;
            os.UnMarshal(ref dwHeadLen);
            os.Clear();
            os.Resize(dwHeadLen);
            if(dwHeadLen != m_pFileReader.ReadFile(m_oFileStream, (int)dwStartPos + 4
                , os.Data(), 0, (int)dwHeadLen))
            {
                CLogProcessor.Instance().LOG_CRI( "GemstoneDecomposeTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // After the data start offset, the header holds key, offset and size triples until the
            // end of the buffer.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while(os.eos() == false)
            {
                byte kkey = 0;
                TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
                os.UnMarshal(ref kkey);
                os.UnMarshal(ref value.m_dwOffset);
                os.UnMarshal(ref value.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(kkey, value);
            }
            // Published only after the whole header parsed, so a failed parse leaves the index
            // unset and a later call tries again.
            m_oTableAbstract = oTableAbstract;
        }
        catch(Exception)
        {
            CLogProcessor.Instance().LOG_CRI( "GemstoneDecomposeTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the per-key read stream through the file reader; the cache and the index stay in
    /// place.
    /// </summary>
    public void UnInit()
    {
        if(m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public GemstoneDecomposeTableAbstract TableAbstract
    {
        get{ return m_oTableAbstract; }
    }
//</GeneratorCode>
}
