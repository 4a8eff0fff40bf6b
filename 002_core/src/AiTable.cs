/*
 * Loads AI configuration records keyed by a uint ID, either from a tab-separated text table or
 * from a binary octets file, and can write a table loaded from text back out as a binary file.
 * When the static HasTableAbstract flag is set, the binary file begins with an index of key to
 * offset and size, so the index is read first and single records are then read on demand from the
 * file stream it left open. In every other case the whole file is parsed into the sorted map in
 * one pass. Load must run first to set the manager, reader, file name and format. Later accessors
 * start the real load on demand, and every read shares the manager's os buffer, which each step
 * clears before use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

public class AiTable
{
  /// <summary>
  /// In-memory index of an indexed binary file: m_dwBeginDataOffset is the file position where
  /// record data starts, and each map entry gives a key's byte offset from that start and the size
  /// of its key-plus-record bytes.
  /// </summary>
  public class AiTableAbstract
  {
    public uint m_dwBeginDataOffset;
    public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
  };

  /// <summary>
  /// Tries the configured name first, then a suffixed variant, and records the name that worked in
  /// m_strRealFileName. With suffix "en", "Ai.txt.bytes" becomes "Ai_en.txt.bytes", "Ai.bytes"
  /// becomes "Ai_en.bytes", "Ai.txt" becomes "Ai_en.txt" and "Ai" becomes "Ai_en".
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
      string strFilePath = "";

      int iIndexOfDot = m_strFileName.LastIndexOf('.');
      if (iIndexOfDot >= 0)
      {
        // For a trailing "bytes" extension the suffix goes before the previous dot, so it lands
        // before the inner extension as well.
        if (m_strFileName.Substring(iIndexOfDot + 1) == "bytes")
        {
          int iIndexOfDot2 = m_strFileName.Substring(0, iIndexOfDot).LastIndexOf('.');
          if (iIndexOfDot2 >= 0)
          {
            iIndexOfDot = iIndexOfDot2;
          }
        }

        strFilePath = m_strFileName.Substring(0, iIndexOfDot) + "_" +  m_oTableMgr.m_strTableFileNameSuffix +  m_strFileName.Substring(iIndexOfDot);// 带文件名后缀的路径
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
    }

    return false;
  }

  /// <summary>
  /// Same name fallback as _LoadTableAbstract, but it performs the full load of every record.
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
      string strFilePath = "";

      int iIndexOfDot = m_strFileName.LastIndexOf('.');
      if (iIndexOfDot >= 0)
      {
        if (m_strFileName.Substring(iIndexOfDot + 1) == "bytes")
        {
          int iIndexOfDot2 = m_strFileName.Substring(0, iIndexOfDot).LastIndexOf('.');
          if (iIndexOfDot2 >= 0)
          {
            iIndexOfDot = iIndexOfDot2;
          }
        }

        strFilePath = m_strFileName.Substring(0, iIndexOfDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndexOfDot); // 带文件名后缀的路径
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
    }

    return false;
  }

  /// <summary>
  /// Appends one line per table and appends nothing while no index has been loaded. Total shows how
  /// many keys the index holds, and Loaded shows how many records are in memory.
  /// </summary>
  public void ProfileLoaded(StringBuilder sb)
  {
    if (m_oTableAbstract == null)
    {
      return;
    }

    if (HasTableAbstract)
    {
      sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
    }
    else
    {
      sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
    }
  }

  /// <summary>
  /// Returns true at once after a successful load. Binary input without an index is unmarshalled as
  /// one whole map. Indexed binary input loads the index, reads everything after the data start and
  /// parses key/record pairs until the buffer ends. Text input is parsed row by row.
  /// </summary>
  public bool _RealLoad(string strFileName)
  {
    if (m_bRealLoad) { return true; }

    if (strFileName == "") { return false; }

    if (!m_bIsTabFile)
    {
      if (!HasTableAbstract)
      {
        COctetsStream oCOctetsStream = m_oTableMgr.os;

        oCOctetsStream.Clear();
        if (!m_pFileReader.ReadOctetsFile(strFileName, oCOctetsStream))
        {
          return false;
        }

        try
        {
          oCOctetsStream.UnMarshal(m_oMapCfg);
        }
        catch (Exception)
        {
          CLogProcessor.Instance().LOG_CRI("AiTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
          return false;
        }
      }
      else
      {
        try
        {
          if (!_RealLoadTableAbstract(strFileName))
          {
            return false;
          }

          COctetsStream oCOctetsStream = m_oTableMgr.os;

          uint dwOffset = m_oTableAbstract.m_dwBeginDataOffset;
          // Example: a 100-byte file whose data starts at byte 32 reads 68 bytes.
          uint dwRestSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
          oCOctetsStream.Clear();
          oCOctetsStream.Resize(dwRestSize);
          if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, oCOctetsStream.Data(), 0, (int)dwRestSize) != dwRestSize)
          {
            CLogProcessor.Instance().LOG_CRI("AiTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);

            return false;
          }

          while (!oCOctetsStream.eos())
          {
            uint oKey = 0;
            AiCfg r = new AiCfg();

            oCOctetsStream.UnMarshal(ref oKey);
            oCOctetsStream.UnMarshal(r);

            // Keys already read singly by _ReadLoadByKey keep their existing object.
            if (!m_oMapCfg.ContainsKey(oKey))
            {
              m_oMapCfg.Add(oKey, r);
            }
          }
        }
        catch (Exception)
        {
          CLogProcessor.Instance().LOG_CRI("AiTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
          return false;
        }
      }

      // Closes the stream opened when the index was loaded, because no per-key reads are needed
      // once every record is in memory.
      if (m_oFileStream != null)
      {
        m_oFileStream.Close();
      }

      m_bRealLoad = true;

      return true;
    }

    string contents = m_pFileReader.ReadFile(strFileName);

    if (contents == null || contents.Equals(string.Empty))
    {
      return false;
    }

    TxtTabFile pTabFile = new TxtTabFile(false);

    if (!pTabFile.LoadContent(contents))
    {
      CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
      return false;
    }

    // Holds the ID of the previous row's record. A row with an empty ID cell continues that record
    // and adds skills and timed effects to it.
    uint dwCurID = 0;

    for (int iRow = 0; iRow < pTabFile.GetRowCount(); ++iRow)
    {
      string strValue;

      pTabFile.GetUtf16StringWithoutEmpty(iRow, "ID", "", out strValue);

      uint dwID = 0;

      pTabFile.GetUInt32(iRow, "ID", 0, out dwID);

      // An empty ID on the first row means an empty table, and the load succeeds with no records.
      if (strValue == "" && iRow == 0) { m_bRealLoad = true; return true; }

      {
        AiCfg p = null;

        // A new record starts on the first row or when the ID cell is non-empty and differs from
        // the previous ID. Example: IDs 5, "", 5, 7 build record 5 from the first three rows and
        // record 7 from the last. An ID 5 that appears again after another ID has started fails as
        // a duplicate. The reported line is the row index plus 3.
        if ((strValue != "" && dwCurID != dwID) || iRow == 0)
        {
          if (_GetAiCfg(dwID) != null)
          {
            CLogProcessor.Instance().LOG_CRI("AiTable::Load, Error in line {0}, Key '{1}' already exists!", iRow + 3, dwID);
            return false;
          }

          p = new AiCfg();
          p.m_dwID = dwID;
          pTabFile.GetFloat(iRow, "HuntRange", 0, out p.m_fHuntRange);
          pTabFile.GetFloat(iRow, "WanderRange", 0, out p.m_fWanderRange);
          pTabFile.GetUInt32(iRow, "MoveNappRate", 0, out p.m_dwMoveNappRate);
          pTabFile.GetUInt32(iRow, "CheckMoveNappIntervalTime", 0, out p.m_dwCheckMoveNappIntervalTime);
          pTabFile.GetUInt32(iRow, "MoveNappTime", 0, out p.m_dwMoveNappTime);
          pTabFile.GetUInt32(iRow, "SkillNappRate", 0, out p.m_dwSkillNappRate);
          pTabFile.GetUInt32(iRow, "SkillNappTime", 0, out p.m_dwSkillNappTime);

          // Store the configuration
          m_oMapCfg[p.m_dwID] = p;
        }
        else
        {
          // A continuation row takes the previous record's ID, so the lookup below finds that
          // record.
          dwID = dwCurID;
        }

        p = _GetAiCfg(dwID);

        {
          // Each row with a non-empty SkillList adds its '|'-separated values as one inner list. A
          // record therefore gets one skill list per such row.
          List<uint> v = new List<uint>();
          
          pTabFile.GetUtf16StringWithoutEmpty(iRow, "SkillList", "", out strValue);
          bool bParsed = (strValue != "");
          if (bParsed)
          {
            if (!StringUtility.ToArray(strValue, '|', v))
            {
              CLogProcessor.Instance().LOG_CRI("AiTable::Load, Column name 'SkillList' is error in Row {0}!", iRow + 3);
              return false;
            }

            p.m_oSkillList.Add(v);
          }

          {
            AiTimeInfo r = new AiTimeInfo();

            // A timed entry is added only when CheckConditionIntervalTime is non-empty, and
            // Condition, Effect and EffectCount are read only in that case.
            pTabFile.GetUtf16StringWithoutEmpty(iRow, "CheckConditionIntervalTime", "", out strValue);
            bParsed = (strValue != "");
            if (bParsed)
            {
              pTabFile.GetUInt32(iRow, "CheckConditionIntervalTime", 0, out r.m_dwCheckConditionIntervalTime);
              pTabFile.GetUtf16String(iRow, "Condition", "", out r.m_strCondition);
              pTabFile.GetUtf16String(iRow, "Effect", "", out r.m_strEffect);
              pTabFile.GetUInt32(iRow, "EffectCount", 0, out r.m_dwEffectCount);

              p.m_oVecAiTimeInfo.Add(r);
            }
          }
        }

        dwCurID = p.m_dwID;
      }
    }

    m_bRealLoad = true;

    return true;
  }

  /// <summary>
  /// Saves the settings used by every later load. With bRealLoad false nothing is read yet and the
  /// call returns true, leaving loading to the first accessor.
  /// </summary>
  public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
  {
    m_oTableMgr = oTableMgr;
    m_strFileName = strFileName;
    m_pFileReader = pFileReader;
    m_bIsTabFile = bIsTabFile;

    if (!bRealLoad || RealLoad())
    {
      return true;
    }

    return false;
  }

  /// <summary>
  /// Works only for a text source. It forces a full load and writes m_strRealFileName plus ".bytes"
  /// in the format chosen by HasTableAbstract, either the whole map or the indexed layout that
  /// _RealLoadTableAbstract reads.
  /// </summary>
  public bool CreateOctetsFile()
  {
    if (!m_bIsTabFile)
    {
      return false;
    }

    if (!m_bRealLoad)
    {
      if (!RealLoad())
      {
        return false;
      }
    }

    if (!HasTableAbstract)
    {
      // 导出.bytes文件
      {
        COctetsStream os = m_oTableMgr.os;

        os.Clear();

        // Serialize the configurations
        os.Marshal(m_oMapCfg);

        FileStream outFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
        outFile.Write(os.Data(), 0, (int)os.Size());
        outFile.Flush();
        outFile.Close();
      }
    }
    else
    {
      AiTableAbstract oAiTableAbstract = new AiTableAbstract();

      COctetsStream os = m_oTableMgr.os;
      os.Clear();
      FileStream outFile = null;
      // 先保存[key, value]到os中 
      {
        foreach (var kv in m_oMapCfg)
        {
          TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
          // Offsets are counted from the start of the record data, because os starts empty.
          oOffsetInfo.m_dwOffset = os.Size();
          os.Marshal(kv.Key);
          os.Marshal(kv.Value);
          oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
          oAiTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = oOffsetInfo;
        }
      }

      {
        COctetsStream VirtualOctetsStream = new COctetsStream();

        // 保存m_oMapKey2OffsetInfo
        {
          uint dwFileFormatVersion = 0;// 文件格式版本号

          VirtualOctetsStream.Marshal(dwFileFormatVersion);// 文件格式版本号

          {
            // Byte 4 is a placeholder for the data start; the key/offset/size triples follow it.
            uint dwBeginDataOffset = VirtualOctetsStream.Size();

            VirtualOctetsStream.Marshal(dwFileFormatVersion);// 总大小

            foreach (var kv in oAiTableAbstract.m_oMapKey2OffsetInfo)
            {
              VirtualOctetsStream.Marshal(kv.Key);
              VirtualOctetsStream.Marshal(kv.Value.m_dwOffset);
              VirtualOctetsStream.Marshal(kv.Value.m_dwSize);
            }

            // The first Set overwrites the leading uint with the length of everything after it,
            // and the second fills the placeholder with the data start. With 2 records the triples
            // take 24 bytes, the stream is 32 bytes long, position 0 gets 28 and position 4 gets
            // 32.
            VirtualOctetsStream.Set(dwBeginDataOffset - 4, VirtualOctetsStream.Size() - dwBeginDataOffset);// 真正的大小
            VirtualOctetsStream.Set(dwBeginDataOffset, VirtualOctetsStream.Size());// 数据开始位置

            // Record bytes follow the index directly, so the data start equals the index size.
            VirtualOctetsStream.PushBack(os.Data(), os.Size());

            outFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            outFile.Write(VirtualOctetsStream.Data(), 0, (int)VirtualOctetsStream.Size());
            outFile.Flush();
            outFile.Close();
          }
        }

      }
    }

    return true;
  }

  /// <summary>
  /// Returns a cached record if there is one. Otherwise it either loads the whole table or loads
  /// the index and reads just this key. It returns null for unknown keys or failed loads, and a
  /// null entry in the map counts as missing.
  /// </summary>
  public AiCfg GetAiCfg(uint key)
  {
    AiCfg p = null;

    if (m_oMapCfg.TryGetValue(key, out p))
    {
      if (p != null)
      {
        return p;
      }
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

      TableAbstractOffsetInfo info = null;
      if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))
      {
        return null;
      }

      // The result here is not checked; the lookup below decides what is returned.
      _ReadLoadByKey(m_strRealFileName, key);
    }

    {
      p = null;

      m_oMapCfg.TryGetValue(key, out p);

      return p;
    }
  }

  /// <summary>
  /// Plain map lookup with no loading, used while text rows are being parsed.
  /// </summary>
  private AiCfg _GetAiCfg(uint key)
  {
    AiCfg p = null;

    if (!m_oMapCfg.TryGetValue(key, out p))
    {
      return null;
    }
    else
    {
      return p;
    }
  }

  /// <summary>
  /// Forces a full load and returns the internal map itself, so changes made by the caller affect
  /// this table.
  /// </summary>
  public SortedDictionary<uint, AiCfg> GetAllAiCfg()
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
  /// With an index, counts the index entries without reading any records.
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
  /// Reads one record of info.m_dwSize bytes at the data start plus its offset, so a data start of
  /// 32 and an offset of 12 read from byte 44. The file stream must already have been opened by the
  /// index load.
  /// </summary>
  private bool _ReadLoadByKey(string strFilePath, uint oKey)
  {
    if (m_oTableAbstract == null)
    {
      return false;
    }

    if (m_oMapCfg.ContainsKey(oKey))
    {
      return true;
    }

    TableAbstractOffsetInfo info = null;
    if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out info))
    {
      return false;
    }

    try
    {
      COctetsStream os = m_oTableMgr.os;
      os.Clear();
      os.Resize(info.m_dwSize);
      if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), os.Data(), 0, (int)info.m_dwSize) != info.m_dwSize)
      {
        CLogProcessor.Instance().LOG_CRI("AiTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);

        return false;
      }

      {
        AiCfg r = new AiCfg();

        // The stored bytes begin with the key, as CreateOctetsFile wrote them, so the key is read
        // back before the record.
        os.UnMarshal(ref oKey);
        os.UnMarshal(r);

        m_oMapCfg.Add(oKey, r);
      }
    }
    catch (Exception)
    {
      CLogProcessor.Instance().LOG_CRI("AiTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
      return false;
    }

    return true;
  }

  /// <summary>
  /// Loads the index once; later calls return true straight away. It refuses when HasTableAbstract
  /// is false or the source is a text file. The file stream it opens stays open for per-key reads
  /// until UnInit or a full load closes it.
  /// </summary>
  private bool _RealLoadTableAbstract(string strFilePath)
  {
    if (m_oTableAbstract != null)
    {
      return true;
    }

    if (!HasTableAbstract) { return false; }

    if (m_bIsTabFile) { return false; }

    if (strFilePath == "") { return false; }

    try
    {
      COctetsStream os = m_oTableMgr.os;

      os.Clear();
      m_oFileStream = m_pFileReader.OpenFile(strFilePath);
      if (m_oFileStream == null)
      {
        return false;
      }

      uint dwOffset = 0;

      AiTableAbstract oAiTableAbstract = new AiTableAbstract();

      os.Clear();
      // The first 4 bytes hold the length of the index block that follows. The value is read into
      // dwFileFormatVersion.
      os.Resize(4);
      if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
      {
        CLogProcessor.Instance().LOG_CRI("AiTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);

        return false;
      }

      uint dwFileFormatVersion = 0;

      os.UnMarshal(ref dwFileFormatVersion);

      os.Clear();
      // Reads the index block from offset 4. It starts with the data start offset and then holds
      // 12-byte key/offset/size triples until the buffer ends.
      os.Resize(dwFileFormatVersion);
      if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, os.Data(), 0, (int)dwFileFormatVersion) != dwFileFormatVersion)
      {
        CLogProcessor.Instance().LOG_CRI("AiTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);

        return false;
      }

      os.UnMarshal(ref oAiTableAbstract.m_dwBeginDataOffset);

      while (!os.eos())
      {
        uint oKey = 0;
        TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();

        os.UnMarshal(ref oKey);
        os.UnMarshal(ref oOffsetInfo.m_dwOffset);
        os.UnMarshal(ref oOffsetInfo.m_dwSize);

        oAiTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oOffsetInfo);
      }

      m_oTableAbstract = oAiTableAbstract;
    }
    catch (Exception)
    {
      CLogProcessor.Instance().LOG_CRI("AiTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
      return false;
    }

    return true;
  }

  /// <summary>
  /// Releases the file stream left open by the index load through the same reader that opened it.
  /// </summary>
  public void UnInit()
  {
    if (m_oFileStream != null)
    {
      m_pFileReader.CloseFile(m_oFileStream);
      m_oFileStream = null;
    }
  }

  public AiTableAbstract TableAbstract
  {
    get
    {
      return m_oTableAbstract;
    }
  }
  
  private CTableMgr m_oTableMgr;
  private string m_strFileName;
  private string m_strRealFileName;
  private bool m_bRealLoad = false;
  private bool m_bIsTabFile;
  private IFileReader m_pFileReader;
  private SortedDictionary<uint, AiCfg> m_oMapCfg = new SortedDictionary<uint, AiCfg>();

  /// <summary>
  /// Static and shared by every instance: it selects the indexed binary layout for both reading and
  /// writing.
  /// </summary>
  public static bool HasTableAbstract = true;

  /// <summary>
  /// Opened by _RealLoadTableAbstract and reused by every _ReadLoadByKey call.
  /// </summary>
  private FileStream m_oFileStream;
  private AiTableAbstract m_oTableAbstract;
};
