using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

/// <summary>
/// Holds TowersStarsPrizeCfg entries keyed by a ushort box level. They load from a tab-separated
/// text file or from a binary ".bytes" file. In the indexed binary mode, records can be read one
/// key at a time, and m_oMapCfg doubles as the cache of what has been read so far.
/// </summary>
public class TowersStarsPrizeTable
{
  private CTableMgr m_oTableMgr;
  private string m_strFileName;
  private string m_strRealFileName;
  private bool m_bRealLoad;
  private bool m_bIsTabFile;
  /// <summary>
  /// Sorted by key, so CreateOctetsFile writes records in ascending key order. In indexed mode it
  /// holds only the records fetched so far.
  /// </summary>
  private SortedDictionary<ushort, TowersStarsPrizeCfg> m_oMapCfg = new SortedDictionary<ushort, TowersStarsPrizeCfg>();

  private IFileReader m_pFileReader;

  /// <summary>
  /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it later;
  /// UnInit releases it.
  /// </summary>
  private FileStream m_oFileStream;
  private TowersStarsPrizeTableAbstract m_oTableAbstract;

  /// <summary>
  /// m_dwBeginDataOffset is the absolute file position where the record block starts. Each index
  /// entry gives a record's offset relative to that block and its byte size.
  /// </summary>
  public class TowersStarsPrizeTableAbstract
  {
    public UInt32 m_dwBeginDataOffset;
#region   Key to Abstract
    public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
#endregion
  }

  /// <summary>
  /// Static, so it applies to every table instance. It selects between the plain serialized map and
  /// the indexed layout, and must match the setting used when the file was written.
  /// </summary>
  public static bool HasTableAbstract = false;

  /// <summary>
  /// Loads only the index, first under m_strFileName and then under a suffixed name. For example,
  /// with suffix "en", "a/b.txt.bytes" gives "a/b_en.txt.bytes": the "bytes" extension makes the
  /// code step back to the previous dot. A name with no dot, "tbl", gives "tbl_en".
  /// </summary>
  private bool _LoadTableAbstract()
  {
    if (_RealLoadTableAbstract(m_strFileName)) {
      m_strRealFileName = m_strFileName;
      return true;
    }
    string strFileNameEval = "";
    int dotIndex = m_strFileName.LastIndexOf('.');
    if (dotIndex >= 0) {

      if (m_strFileName.Substring(dotIndex + 1) == "bytes") {
        int dotIndex2 = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
        if (dotIndex2 >= 0) {
          dotIndex = dotIndex2;
        }
      }

      strFileNameEval = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
    }
    else {
      strFileNameEval = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
    }

    if (_RealLoadTableAbstract(strFileNameEval)) {
      m_strRealFileName = strFileNameEval;
      return true;
    }
    return false;
  }

  /// <summary>
  /// Uses the same name fallback as _LoadTableAbstract but performs a full load. m_strRealFileName
  /// records the name that succeeded, which CreateOctetsFile and the per-key reads then use.
  /// </summary>
  public bool RealLoad()
  {
    if (_RealLoad(m_strFileName)) {
      m_strRealFileName = m_strFileName;
      return true;
    }
    string strFileNameEval = "";
    int dotIndex = m_strFileName.LastIndexOf('.');
    if (dotIndex >= 0) {

      if (m_strFileName.Substring(dotIndex + 1) == "bytes") {
        int dotIndex2 = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
        if (dotIndex2 >= 0) {
          dotIndex = dotIndex2;
        }
      }

      strFileNameEval = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
    }
    else {
      strFileNameEval = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
    }

    if (_RealLoad(strFileNameEval)) {
      m_strRealFileName = strFileNameEval;
      return true;
    }
    return false;
  }

  /// <summary>
  /// Writes nothing until an index has been loaded. Total is the number of indexed keys and Loaded
  /// is the number cached so far.
  /// </summary>
  public void ProfileLoaded(System.Text.StringBuilder sb)
  {
    if (m_oTableAbstract != null)
    {
      if (HasTableAbstract)
      {
        sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
      }
      else
      {
        sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
      }
    }
  }

  /// <summary>
  /// Has three paths: a plain binary file decoded into the whole map, an indexed binary file whose
  /// whole record block is decoded, or tab text parsed row by row. Once a load has succeeded, later
  /// calls return true at once. The binary paths reuse the manager's shared stream, clearing it
  /// first.
  /// </summary>
  public bool _RealLoad(string strFileName)
  {
    if (m_bRealLoad) {
      return true;
    }

    if (strFileName == "") {
      return false;
    }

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
          os.UnMarshal(m_oMapCfg);
        }
        catch (Exception)
        {
          CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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

          COctetsStream _os = m_oTableMgr.os;
          _os.Clear();

          // The record block runs from the begin offset to the end of the file. For example, a
          // 1000-byte file with offset 120 gives 880 bytes read from position 120.
          UInt32 dwSize = (UInt32)this.m_oFileStream.Length - this.m_oTableAbstract.m_dwBeginDataOffset;
          _os.Clear();
          _os.Resize(dwSize);
          if (m_pFileReader.ReadFile(this.m_oFileStream, (int)(this.m_oTableAbstract.m_dwBeginDataOffset), _os.Data(), 0, (int)dwSize) != (long)dwSize) {
            CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
            return false;
          }

          // Each record is a key followed by its cfg, the same pairing CreateOctetsFile writes.
          while (!_os.eos()) {
            ushort _oKey = 0;
            TowersStarsPrizeCfg _oCfg = new TowersStarsPrizeCfg();

            _os.UnMarshal(ref _oKey);
            _os.UnMarshal(_oCfg);

            // Keys already cached by earlier per-key reads keep their existing objects; Add would
            // throw on a duplicate.
            if (!m_oMapCfg.ContainsKey(_oKey)) {
              m_oMapCfg.Add(_oKey, _oCfg);
            }
          }
        }
        catch (Exception)
        {
          CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
          return false;
        }
      }

      // Every record is now in memory, so the stream held for per-key reads is closed.
      if (m_oFileStream != null)
      {
        m_oFileStream.Close();
      }

      m_bRealLoad = true;
      return true;
    }

    string strFileContent = m_pFileReader.ReadFile(strFileName);
    if (strFileContent == null || strFileContent.Equals(string.Empty))
    {
      return false;
    }

    TxtTabFile file = new TxtTabFile(false);
    if (!file.LoadContent(strFileContent))
    {
      CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
      return false;
    }

    // Key of the entry most recently started, used to recognise continuation rows.
    UInt16 _oKey_0 = 0;
    for (int i = 0; i < file.GetRowCount(); i++)
    {
      string strKey;
      file.GetUtf16StringWithoutEmpty(i, "BoxLevel", "", out strKey);

      UInt16 tempKey = 0;
      file.GetUInt16(i, "BoxLevel", 0, out tempKey);

      // A blank key on the first row counts as an empty table that loaded successfully.
      if (strKey == "" && i == 0) {
        m_bRealLoad = true;
        return true;
      }

      TowersStarsPrizeCfg _oNowCfg = null;
      // A row starts a new entry only if it has a non-blank key that differs from the previous
      // row's, or if it is the first row. Otherwise it reuses the previous key and adds nothing.
      // For keys 1, blank, 1, 2, this gives entries 1 and 2. A key that reappears after another
      // key is reported as a duplicate.
      if ((strKey != "" && _oKey_0 != tempKey) || i == 0)
      {
        if (_GetTowersStarsPrizeCfg(tempKey) != null)
        {
          CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, tempKey);
          return false;
        }

        _oNowCfg = new TowersStarsPrizeCfg();
        _oNowCfg.m_wBoxLevel = tempKey;

        file.GetUInt32(i, "StarsCount", 0, out _oNowCfg.m_dwStarsCount);
        file.GetUInt16(i, "DropID", 0, out _oNowCfg.m_wDropID);

        m_oMapCfg[_oNowCfg.m_wBoxLevel] = _oNowCfg;
      }
      else
      {
        tempKey = _oKey_0;
      }

      // Keeps _oKey_0 on the entry that is current after this row, whether new or carried over.
      _oNowCfg = _GetTowersStarsPrizeCfg(tempKey);

      _oKey_0 = _oNowCfg.m_wBoxLevel;
    }

    m_bRealLoad = true;
    return true;
  }

  /// <summary>
  /// Only stores the parameters. With bRealLoad false, nothing is read until the first accessor
  /// needs data.
  /// </summary>
  public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
  {
    m_oTableMgr = oTableMgr;
    m_strFileName = strFileName;
    m_pFileReader = pFileReader;
    m_bIsTabFile = bIsTabFile;

    if (bRealLoad) {
      return RealLoad();
    }

    return true;
  }

  /// <summary>
  /// Converts a table loaded from tab text into "&lt;real file name&gt;.bytes". The indexed layout
  /// is: a length field, the begin-data offset, (key, offset, size) triples, then the records.
  /// </summary>
  public bool CreateOctetsFile()
  {
    if (!m_bIsTabFile) {
      return false;
    }

    if (!m_bRealLoad) {
      if (!RealLoad()) {
        return false;
      }
    }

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
      TowersStarsPrizeTableAbstract _oAbstract = new TowersStarsPrizeTableAbstract();

      COctetsStream os = m_oTableMgr.os;
      os.Clear();

      FileStream fs = null;
      foreach (KeyValuePair<ushort, TowersStarsPrizeCfg> oPair in m_oMapCfg) {
        TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
        // Offsets are relative to the start of the record block, and the size covers both key and
        // cfg. That is why _ReadLoadByKey unmarshals the key before the cfg.
        oInfo.m_dwOffset = os.Size();
        os.Marshal(oPair.Key);
        os.Marshal(oPair.Value);
        oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;

        _oAbstract.m_oMapKey2OffsetInfo[oPair.Key] = oInfo;
      }

      COctetsStream osAbstract = new COctetsStream();
      // Two placeholder fields are written first and patched after the index is complete.
      UInt32 bsAbstract = 0;
      osAbstract.Marshal(bsAbstract);

      UInt32 beginDataPos = osAbstract.Size();
      osAbstract.Marshal(bsAbstract);
      foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> oPair in _oAbstract.m_oMapKey2OffsetInfo) {
        osAbstract.Marshal(oPair.Key);
        osAbstract.Marshal(oPair.Value.m_dwOffset);
        osAbstract.Marshal(oPair.Value.m_dwSize);
      }
      // The first field gets the number of index bytes after itself, and the second gets the full
      // header size, which is where the data starts. For example, if the header ends at 40, the
      // fields are 36 and 40, and a record at relative offset 10 sits at file byte 50.
      osAbstract.Set(beginDataPos - 4, osAbstract.Size() - beginDataPos);
      osAbstract.Set(beginDataPos, osAbstract.Size());
      osAbstract.PushBack(os.Data(), os.Size());

      fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
      fs.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
      fs.Flush();
      fs.Close();
    }

    return true;
  }

  /// <summary>
  /// Serves the key from the cache if present and non-null. In tab or plain binary mode it loads
  /// the whole table; in indexed mode it loads only the index and the one record. It returns null
  /// for an unknown key.
  /// </summary>
  public TowersStarsPrizeCfg GetTowersStarsPrizeCfg(ushort key)
  {
    TowersStarsPrizeCfg _oCfg = null;
    if (m_oMapCfg.TryGetValue(key, out _oCfg))
    {
      if (_oCfg != null)
      {
        return _oCfg;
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

      TableAbstractOffsetInfo oInfo = null;
      if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
      {
        return null;
      }

      // The result is ignored; the lookup below decides what is returned.
      _ReadLoadByKey(m_strRealFileName, key);
    }

    _oCfg = null;
    m_oMapCfg.TryGetValue(key, out _oCfg);

    return _oCfg;
  }

  /// <summary>
  /// Cache-only lookup that never triggers a load. The parser uses it to detect duplicate keys.
  /// </summary>
  TowersStarsPrizeCfg _GetTowersStarsPrizeCfg(ushort key)
  {
    TowersStarsPrizeCfg _oCfg = null;
    if (!m_oMapCfg.TryGetValue(key, out _oCfg))
    {
      return null;
    }

    return _oCfg;
  }

  /// <summary>
  /// Returns the live internal map. In indexed mode this forces every record to be read.
  /// </summary>
  public SortedDictionary<ushort, TowersStarsPrizeCfg> GetAllTowersStarsPrizeCfg()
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
  /// In indexed mode this counts index entries without reading any records.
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

    if (!_LoadTableAbstract())
    {
      return 0;
    }

    return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
  /// Needs the loaded index and the open stream. It reads exactly the record's bytes at begin
  /// offset plus relative offset.
  /// </summary>
  private bool _ReadLoadByKey(string strFilePath, ushort oKey) {
    if (m_oTableAbstract == null) {
      return false;
    }

    if (m_oMapCfg.ContainsKey(oKey)) {
      return true;
    }

    TableAbstractOffsetInfo oInfo = null;
    if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo)) {
      return false;
    }

    try {
      COctetsStream os = m_oTableMgr.os;
      os.Clear();
      os.Resize(oInfo.m_dwSize);
      if (m_pFileReader.ReadFile(this.m_oFileStream, (int)(this.m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != (long)oInfo.m_dwSize) {
        CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
        return false;
      }

      TowersStarsPrizeCfg _oCfg = new TowersStarsPrizeCfg();

      // Replaces oKey with the key stored in the record itself.
      os.UnMarshal(ref oKey);
      os.UnMarshal(_oCfg);

      m_oMapCfg.Add(oKey, _oCfg);

      return true;
    } catch (Exception) {
      CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
      return false;
    }
  }

  /// <summary>
  /// Builds the index only once, and only for binary sources in indexed mode. It reads a 4-byte
  /// length, then that many bytes holding the begin offset followed by (key, offset, size) triples
  /// up to the end of the stream. A repeated key makes Add throw, which is caught and returned as
  /// false.
  /// </summary>
  private bool _RealLoadTableAbstract(string strFilePath)
  {
    if (m_oTableAbstract != null)
    {
      return true;
    }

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

    try
    {
      COctetsStream os = m_oTableMgr.os;
      os.Clear();

      this.m_oFileStream = m_pFileReader.OpenFile(strFilePath);
      if (this.m_oFileStream == null)
      {
        return false;
      }

      UInt32 dwOffset = 0;

      TowersStarsPrizeTableAbstract _oAbstract = new TowersStarsPrizeTableAbstract();

      os.Clear();
      os.Resize(4);
      if (m_pFileReader.ReadFile(this.m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
      {
        CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
        return false;
      }
      UInt32 dwInfoSize = 0;
      os.UnMarshal(ref dwInfoSize);

      os.Clear();
      os.Resize(dwInfoSize);
      if (m_pFileReader.ReadFile(this.m_oFileStream, (int)(dwOffset + 4), os.Data(), 0, (int)dwInfoSize) != (long)dwInfoSize)
      {
        CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
        return false;
      }

      os.UnMarshal(ref _oAbstract.m_dwBeginDataOffset);

      while (!os.eos()) {
        ushort _oKey = 0;
        TableAbstractOffsetInfo _oInfo = new TableAbstractOffsetInfo();

        os.UnMarshal(ref _oKey);
        os.UnMarshal(ref _oInfo.m_dwOffset);
        os.UnMarshal(ref _oInfo.m_dwSize);

        _oAbstract.m_oMapKey2OffsetInfo.Add(_oKey, _oInfo);
      }

      // Assigned only after the whole index has parsed, so a failure leaves no partial index
      // behind.
      m_oTableAbstract = _oAbstract;
    }
    catch (Exception)
    {
      CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
      return false;
    }

    return true;
  }

  /// <summary>
  /// Releases the stream kept open for per-key reads.
  /// </summary>
  public void UnInit()
  {
    if (this.m_oFileStream != null)
    {
      m_pFileReader.CloseFile(this.m_oFileStream);
      this.m_oFileStream = null;
    }
  }

  public TowersStarsPrizeTableAbstract TableAbstract
  {
    get
    {
      return m_oTableAbstract;
    }
  }
}
