/*
 * Holds a table of NeidanRefineCostCfgs records keyed by a uint cost ID, filled from either a
 * tab-separated text file or a binary octets file, and can write the text form out as a binary
 * file. Load stores the file name, reader and format, then either loads at once or leaves loading
 * to the first lookup. RealLoad and _LoadTableAbstract try the given name first, then a name with
 * the table manager's suffix spliced in. When the static HasTableAbstract is set, binary files
 * carry a key-to-offset index header, so single records can be read on demand through a file
 * stream opened with the header. Reads and writes go through the table manager's shared octets
 * stream, cleared before each use.
 */
using System.Text;
using System.Collections.Generic;
using OBBENOR;
using System;
using System.IO;

public class NeidanRefineCostTable
{
    /// <summary>
    /// Index header of a binary file: the absolute start of the record data and, per key, the
    /// offset of its record relative to that start plus its byte length.
    /// </summary>
    public class NeidanRefineCostTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Loaded records by cost ID; in index mode it is filled one key at a time, so it may hold only
    /// part of the table.
    /// </summary>
    private SortedDictionary<uint, NeidanRefineCostCfgs> m_oMapCfg = new SortedDictionary<uint, NeidanRefineCostCfgs>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load has succeeded; later full-load calls then return at once.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;

    IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and used for every later indexed read; closed by a full
    /// binary load or by UnInit.
    /// </summary>
    FileStream m_oFileStream;
    NeidanRefineCostTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so it switches the binary layout for every instance of this table at once; it must
    /// match how the .bytes file was written.
    /// </summary>
    public static bool HasTableAbstract = false;
 

	/// <summary>
	/// Loads the index header, trying the plain name first and then the suffixed name built the
	/// same way as in RealLoad; on success it remembers which name worked.
	/// </summary>
	bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //如果不存在,则读对应平台目录文件
        string strFilePath = "";
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0) 
        {

            if (m_strFileName.Substring(pos + 1) == "bytes") 
            {

                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');

                if (pos2 >= 0)
                    pos = pos2;
            }
			strFilePath = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
			strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load with a name fallback: "cost.txt.bytes" keeps its double extension whole and
    /// becomes "cost_" + suffix + ".txt.bytes"; "cost.txt" becomes "cost_" + suffix + ".txt"; a
    /// name with no dot just gets "_" + suffix appended.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //如果不存在,则读对应平台目录文件
        string strFilePath = "";
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0) 
        {

            // A trailing "bytes" extension moves the splice point back to the previous dot, if
            // there is one, so the suffix lands before the source extension.
            if (m_strFileName.Substring(pos + 1) == "bytes") 
            {

                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');

                if (pos2 >= 0)
                    pos = pos2;
            }

			strFilePath = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
			strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }

        return false;
    }


    /// <summary>
    /// Appends one line of load statistics; in index mode Total is the number of keys in the index
    /// and Loaded the number read so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
		if (m_oTableAbstract == null)
			return;

		if (HasTableAbstract) {
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		} else {
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
    }

    /************* Load ******************/

    public bool _RealLoad(string strFileName)
    {
        // Returns early once loaded, so calling this again never reloads or duplicates rows.
        if (m_bRealLoad) { return true; }

        if (strFileName == "") { return false; }

        if (!m_bIsTabFile)
        {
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
                    // Without an index the file is one marshaled map, decoded in a single step.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("NeidanRefineCostTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Opens the file stream and reads the header, which gives where record data
                    // begins.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything from the data start to the end of the file is record data, read
                    // in one go.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("NeidanRefineCostTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are back-to-back key/value pairs; keys already fetched by
                    // _ReadLoadByKey are kept and the file's copy is skipped.
                    while (!os.eos())
                    {
                        uint dwKey = 0;
                        NeidanRefineCostCfgs oValue = new NeidanRefineCostCfgs();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(oValue);

                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey, oValue);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("NeidanRefineCostTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // After a full load no record needs the stream any more.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;

            return true;
        }
        else
        {
            string strText = m_pFileReader.ReadFile(strFileName);
            if (strText == null || (strText.Equals(string.Empty) == true))
            {
                return false;
            }

            TxtTabFile pFile = new TxtTabFile(false);

            if (!pFile.LoadContent(strText))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);

                return false;
            }

            uint dwLastKey = 0;
			for (int i = 0; i < pFile.GetRowCount(); i++) {
				string tmpStr;
				pFile.GetUtf16StringWithoutEmpty(i,"CostID", "", out tmpStr);
				uint tempKey = 0;
				pFile.GetUInt32(i,"CostID", 0, out tempKey);
			
				// An empty CostID on the first row means the table has no rows, which counts as a
				// successful, finished load.
				if (tmpStr == "" && i == 0) {
					m_bRealLoad = true;
					return true;
				}

				NeidanRefineCostCfgs pCfgs = null;

				// A row starts a new record when it has a CostID different from the previous
				// row's, or when it is the first row; a row with an empty CostID, or one repeating
				// the previous key, continues the previous record. For keys 5, empty, 5, 7 the
				// first three rows all feed record 5 and the fourth starts record 7.
				if ((tmpStr != "" && dwLastKey != tempKey) || i == 0) 
				{
					// A key that reappears after another key came in between fails the whole load;
					// the logged line is the row index plus three.
					if (_GetNeidanRefineCostCfgs(tempKey) != null)
					{
						CLogProcessor.Instance().LOG_CRI("NeidanRefineCostTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, tempKey);

						return false;
					}

					pCfgs = new NeidanRefineCostCfgs();
					pCfgs.m_dwCostID = tempKey;

					m_oMapCfg[pCfgs.m_dwCostID] = pCfgs;

				}
				else {
					// Continuation row: its cost entry goes into the record started earlier.
					tempKey = dwLastKey;
				}

				pCfgs = _GetNeidanRefineCostCfgs(tempKey);

				bool temp_AttrCost_first_exist = false;
				int m_nTemp_AttrCost_first = 0;

				string m_strTemp_AttrCost_first;
				pFile.GetUtf16StringWithoutEmpty(i, "AttrCost.first", "", out m_strTemp_AttrCost_first);
				temp_AttrCost_first_exist = (m_strTemp_AttrCost_first != "");
				// Rows without AttrCost.first add nothing beyond the record start; otherwise one
				// cost entry is stored under that integer, and a later row with the same integer
				// replaces it.
				if(temp_AttrCost_first_exist)
				{
					pFile.GetInt32(i,"AttrCost.first", 0,out m_nTemp_AttrCost_first);

					NeidanRefineCostCfg pCostCfg = new NeidanRefineCostCfg();
					
					pFile.GetUInt32(i,"AttrCost.second.RefineLevel",0,out pCostCfg.m_dwRefineLevel);
					pFile.GetUInt32(i,"AttrCost.second.Item.ItemID",0,out pCostCfg.m_oItem.m_dwItemID);
					pFile.GetUInt16(i,"AttrCost.second.Item.ItemDelta",0,out pCostCfg.m_oItem.m_wItemDelta);
					pFile.GetInt32(i,"AttrCost.second.Gold",0,out pCostCfg.m_nGold);
					pFile.GetUInt32(i,"AttrCost.second.Yuanbao",0,out pCostCfg.m_dwYuanbao);

					pCfgs.m_oAttrCost[m_nTemp_AttrCost_first] = pCostCfg;
				}
				// Remembered so the next row can tell whether it continues this record.
				dwLastKey = pCfgs.m_dwCostID;
			}
        }

        m_bRealLoad = true;

        return true;
    }

    /// <summary>
    /// Only stores the inputs unless bRealLoad is true; deferred tables load on first access.
    /// bIsTabFile defaults to the text format.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
            return RealLoad();
        else
            return true;
    }

    /// <summary>
    /// Converts a text table into a binary file named after the file actually loaded plus ".bytes";
    /// with a binary source it returns false at once.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile) { return false; }

        if (!m_bRealLoad) { if (!RealLoad()) { return false; } }

        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;

            os.Clear();
            // Plain layout: the whole map marshaled as one value, matching the single UnMarshal in
            // _RealLoad.
            os.Marshal(m_oMapCfg);

            FileStream oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFileStream.Write(os.Data(), 0, (int)os.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            NeidanRefineCostTableAbstract oTableAbstract = new NeidanRefineCostTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream oFileStream = null;

            // Marshals every record into the data block, noting each record's offset from the
            // block start and its length for the index.
            foreach(var p in m_oMapCfg)
            {
                TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
                value.m_dwOffset = os.Size();
                os.Marshal(p.Key);
                os.Marshal(p.Value);
                value.m_dwSize = os.Size() - value.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[p.Key] = value;
            }

            COctetsStream os1 = new COctetsStream();

            // Two uint placeholders: the header's own length after its first field, then the
            // absolute data start; dwSize is the position just past the first one.
            uint dwTemp = 0;
            os1.Marshal(dwTemp);
            uint dwSize = os1.Size();
            os1.Marshal(dwTemp);

            foreach(var p in oTableAbstract.m_oMapKey2OffsetInfo)
            {
                os1.Marshal(p.Key);
                os1.Marshal(p.Value.m_dwOffset);
                os1.Marshal(p.Value.m_dwSize);
            }

            // Fills the placeholders. Assuming each uint takes four bytes, as the four-byte read
            // in _RealLoadTableAbstract does, two records give a header of 4 + 4 + 2 × 12 = 32
            // bytes, so the first field becomes 28 and the data start 32.
            os1.Set(dwSize - 4, os1.Size() - dwSize);
            os1.Set(dwSize, os1.Size());
            // The data block follows the header directly, which is why record offsets are relative
            // to it.
            os1.PushBack(os.Data(), os.Size());

            oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFileStream.Write(os1.Data(), 0, (int)os1.Size());
            oFileStream.Flush();
            oFileStream.Close();

        }

        return true;
    }

    /// <summary>
    /// Returns the record for key, or null. A cached hit is returned first; otherwise text or
    /// non-index tables load fully, while index tables load only the header and then just this
    /// key's record. A key missing from the index returns null without reading.
    /// </summary>
    public NeidanRefineCostCfgs GetNeidanRefineCostCfgs(uint key)
    {
        NeidanRefineCostCfgs item = null;
        if (m_oMapCfg.TryGetValue(key, out item) && item != null) {
            return item;
        }
        if(!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad) { if (!RealLoad()) { return null; } }
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;

            TableAbstractOffsetInfo value = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out value))
                return null;
            _ReadLoadByKey(m_strRealFileName, key);
        }

        item = null;
        m_oMapCfg.TryGetValue(key, out item);

        return item;

    }

    /// <summary>
    /// Looks only in what is already loaded, with no load attempt; used while parsing to spot
    /// duplicate keys.
    /// </summary>
    private NeidanRefineCostCfgs _GetNeidanRefineCostCfgs(uint key)
    {
		NeidanRefineCostCfgs item = null;
        if (!m_oMapCfg.TryGetValue(key, out item))
        {
            return null;
        }

        return item;
    }

    /// <summary>
    /// Forces a full load, even in index mode, and returns the live map itself rather than a copy.
    /// </summary>
    public SortedDictionary<uint, NeidanRefineCostCfgs> GetAllNeidanRefineCostCfgs()
    {
        if (!m_bRealLoad) { if (!RealLoad()) { return null; } }

        return m_oMapCfg;
    }

    /// <summary>
    /// In index mode the count comes from the header, so no records need to be read.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad) { if (!RealLoad()) { return 0; } }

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
    /// Reads one record: the bytes at the data start plus the record's offset, of the length stored
    /// in the index, holding its key followed by its value.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo value = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out value))
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(value.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + value.m_dwOffset), os.Data(), 0, (int)value.m_dwSize) != value.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("NeidanRefineCostTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            NeidanRefineCostCfgs oNeidanRefineCostCfgs = new NeidanRefineCostCfgs();
            // Reads the stored key back over oKey before the value.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oNeidanRefineCostCfgs);
            m_oMapCfg.Add(oKey, oNeidanRefineCostCfgs);
        }
        catch (Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("NeidanRefineCostTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Loads the index header once; afterwards any call returns true whatever path is passed. Fails
    /// at once when index mode is off or the source is text.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {

        if (m_oTableAbstract != null)
            return true;

        if (!HasTableAbstract)
            return false;
        if (m_bIsTabFile)
        {
            return false;
        }

		if (strFilePath == "") { return false; }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;

            uint dwBeginOffset = 0;
            NeidanRefineCostTableAbstract oNeidanRefineCostCfgsTableAbstract = new NeidanRefineCostTableAbstract();

            os.Clear();
            os.Resize(4);
            // The first four bytes give the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("NeidanRefineCostTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwSize = 0;

            os.UnMarshal(ref dwSize);

            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset + 4, os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("NeidanRefineCostTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // Header body: the absolute data start, then key, offset and size triples until the
            // header ends.
            os.UnMarshal(ref oNeidanRefineCostCfgsTableAbstract.m_dwBeginDataOffset);

            while (!os.eos())
            {
                uint dwKey = 0;
                TableAbstractOffsetInfo dwOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref dwOffsetInfo.m_dwOffset);
                os.UnMarshal(ref dwOffsetInfo.m_dwSize);
                oNeidanRefineCostCfgsTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, dwOffsetInfo);
            }

            // Stored only after the whole header has parsed, so a failure leaves the table without
            // an index and a later call retries.
            m_oTableAbstract = oNeidanRefineCostCfgsTableAbstract;
        }
        catch (Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("NeidanRefineCostTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases, through the reader, the stream kept open for indexed reads.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public NeidanRefineCostTableAbstract TableAbstract { get { return m_oTableAbstract; } }


}
