/*
 * Holds sign-in configuration records, keyed by a ushort month value, and fills them from either a
 * tab-separated text file or a binary octets file. Load only stores the manager, reader, file name
 * and format, and calls RealLoad at once when asked; otherwise the getters load on first use. In
 * the binary format with a header (HasTableAbstract), GetSignConf reads only the header and then
 * the single record it needs, while RealLoad reads every record. All loaders reuse the manager's
 * shared stream m_oTableMgr.os and clear it first, and the binary file stays open in m_oFileStream
 * between reads until UnInit.
 */
using System;
using System.IO;
using System.Collections.Generic;
using OBBENOR;
using System.Text;

//启动时调用每类表的一次Load函数，这时候可以决定是否调用RealLoad读取完整表文件
//启动后首次被调用该表格的Get函数，而未被RealLoad，则该表会被自动RealLoad

/// <summary>
/// 签到表
/// </summary>
public class SignTable
{		//初始化时为NULL的一些成员
		private CTableMgr			m_oTableMgr						= null;
		private string				m_strFileName					= null;
		/// <summary>
		/// The name that actually loaded, either m_strFileName or its suffixed variant;
		/// CreateOctetsFile writes its output beside it.
		/// </summary>
		private string				m_strRealFileName				= null;
		/// <summary>
		/// Set once every record is in m_oMapCfg, or once the text table proves empty; after that
		/// _RealLoad returns at once.
		/// </summary>
		private bool				m_bRealLoad						= false;
		private bool				m_bIsTabFile					= true;
		private OBBENOR.IFileReader	m_pFileReader						= null;
		
		/// <summary>
		/// Opened by _RealLoadTableAbstract and read again by _ReadLoadByKey for each lazily loaded
		/// key; released in UnInit.
		/// </summary>
		private FileStream m_oFileStream = null;
		
		//只读加载时的内容
		public class  SignTableAbstract
		{
			//数据部分开始偏移
			public uint m_dwBeginDataOffset = 0;
			//每一个Key对应的长度和数值
			public SortedDictionary<ushort,TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
		}
		
		private SignTableAbstract m_oTableAbstract = null;				//如果是只加载后的表格，那么这个是全部Key的信息


		
		//存储信息的结构,实际上是对应某类表格
		private SortedDictionary< ushort, SignConf >	m_oMapCfg								= new SortedDictionary< ushort, SignConf >();
		/// <summary>
		/// Static, so it selects the binary layout for every SignTable at once: false means a bare
		/// marshalled map, true means a header of per-key offsets followed by the records.
		/// </summary>
		public  static bool HasTableAbstract				= false;
		
		//这个是加载后的文件头，存储只加载版本必须的数据：Key和原始Value的偏移和长度。
		//读取其中一个项就会立即立即加载这个项到m_oMapCfg，
		//只加载版本加载部分时内存中会保留会m_oTableAbstract这个成员
		private bool _LoadTableAbstract()
		{
			// The name is tried as given first; the suffixed name below is built only when that
			// fails.
			if(_RealLoadTableAbstract(m_strFileName) == true) {
				m_strRealFileName = m_strFileName;
				return true;
			}
			string tt = "";
			int ee = m_strFileName.LastIndexOf('.');
			if(ee >= 0) {
				// For a name ending in .bytes the suffix also goes before the previous extension.
				// With suffix S, 'sign.txt.bytes' becomes 'sign_S.txt.bytes', 'sign.txt' becomes
				// 'sign_S.txt' and 'sign' becomes 'sign_S'.
				if(m_strFileName.Substring(ee + 1) == "bytes") {
					int dd = m_strFileName.Substring(0, ee).LastIndexOf('.');
					if(dd >= 0) {
						ee = dd;
					}
				}
				tt = m_strFileName.Substring(0, ee) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(ee);
			} else {
				tt = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}
			if (_RealLoadTableAbstract (tt) == true) {
				m_strRealFileName = tt;
				return true;
			}
			return false;
		}
		
		//完整读取整个表的功能
		public bool RealLoad()
		{
			// Uses the same name fallback as _LoadTableAbstract but loads the full table; on
			// success m_strRealFileName records which name worked.
			if(_RealLoad(m_strFileName) == true) {
				m_strRealFileName = m_strFileName;
				return true;
			}
			string tt = "";
			int ee = m_strFileName.LastIndexOf('.');
			if(ee >= 0) {
				if(m_strFileName.Substring(ee + 1) == "bytes") {
					int dd = m_strFileName.Substring(0, ee).LastIndexOf('.');
					if(dd >= 0) {
						ee = dd;
					}
				}
				tt = m_strFileName.Substring(0, ee) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(ee);
			} else {
				tt = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}
			if (_RealLoad (tt) == true) {
				m_strRealFileName = tt;
				return true;
			}
			return false;
		}
		
		public void ProfileLoaded(StringBuilder sb)
		{
			// Writes nothing unless a binary header was read, so text tables and old-format
			// binaries are never reported.
			if(m_oTableAbstract == null) {
				return;
			}
			if(HasTableAbstract) {
				sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() +
				          " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
			} else {
				sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
			}
		}
		
		//根据具体表格格式实现的加载方法
		public bool _RealLoad(string strFileName)
		{
			if (m_bRealLoad == true)
				return true;   
			
			if(strFileName == "") {
				return false;
			}
			
			if(m_bIsTabFile == false) {
				//全部加载的时候使用这种方式
				if(HasTableAbstract == false) {
					//旧格式，一次性全部载入内存
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// Old format: the whole file is one marshalled map, unmarshalled straight into
					// m_oMapCfg.
					if (false == m_pFileReader.ReadOctetsFile (strFileName, os))
						return false;
					try
					{
						os.UnMarshal (m_oMapCfg);
					}
					catch (System.Exception)
					{
						CLogProcessor.Instance ().LOG_CRI ("SignTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
						return false;
					}
				} else {
					//新格式，读取描述后载入全部数据
					try {
						if(_RealLoadTableAbstract(strFileName) == false) {
							return false;
						}
						COctetsStream os = m_oTableMgr.os;
						os.Clear();
						// The body runs from the header's data offset to the end of the file, so
						// every record is read in one call.
						uint readlen = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
						os.Clear();
						os.Resize(readlen);
						if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)readlen) != readlen) {
							CLogProcessor.Instance().LOG_CRI("SignTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
							return false;
						}
						while(os.eos()==false)
						{
							ushort k = 0;
							SignConf cfg = new SignConf();
							os.UnMarshal(ref k);
							os.UnMarshal(cfg);
							// Keys already loaded lazily by GetSignConf are kept; they are neither
							// replaced nor treated as an error.
							if(m_oMapCfg.ContainsKey(k) == false) {
								m_oMapCfg.Add(k, cfg);
							}
						}
					} catch (System.Exception) {
						CLogProcessor.Instance().LOG_CRI("SignTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
						return false;
					}
				}
				// After a full load no record needs the file again, so the stream opened for the
				// header is closed.
				if(m_oFileStream != null) {
					m_oFileStream.Close();
				}
				m_bRealLoad = true;
				return true;
			}
			// ---------- 文本文件 ----------
			// 获得文件
			string oFileContent = m_pFileReader.ReadFile (strFileName);
			// An empty or unreadable text file counts as a failure, not as an empty table.
			if (oFileContent == null || oFileContent.Equals(string.Empty))
				return false;

			TxtTabFile ttf = new TxtTabFile(false);

			if (ttf.LoadContent (oFileContent) == false)
			{
				CLogProcessor.Instance().LOG_CRI ("Load file '{0}' fail", strFileName);
				return false;
			}

			ushort oLastKey = 0;
			for (int row = 0; row < ttf.GetRowCount (); row++)
			{
				string sTemp;
				ttf.GetUtf16StringWithoutEmpty(row, "Month", "", out sTemp);
				ushort oKey = 0;
				ttf.GetUInt16 (row, "Month", 0, out oKey);   //截取月份
				// An empty Month in the first row means the table holds no data; it is marked
				// loaded and left empty.
				if(sTemp == "" && row == 0) {
					m_bRealLoad = true;
					return true;
				}
				SignConf oRowCfg = null;
				// A new month starts at row 0, or when Month is filled in and differs from the
				// previous row. A blank Month, or the same month repeated, continues the previous
				// month. For example, Month values 1, '', 1, 2 (each with a Day) give month 1 with
				// three day entries and month 2 with one.
				if ((sTemp != "" && oLastKey != oKey) || row == 0)
				{
					// A month that reappears after another month has started is a duplicate and
					// aborts the load; the logged line number is row + 3.
					if (null != _GetSignConf (oKey))
					{
						CLogProcessor.Instance ().LOG_CRI ("SignTable::Load, Error in line {0}, Key '{1}' already exists!",row + 3,oKey);
						return false;
					}
					oRowCfg = new SignConf ();
                    oRowCfg.m_wMonth = oKey;
					m_oMapCfg [oRowCfg.m_wMonth] = oRowCfg;
				}
				else {
				 	oKey = oLastKey;
				}
				oRowCfg = _GetSignConf (oKey);
				
				bool bAddSignData = false;
				MonthSignData oSignData = new MonthSignData();
				string before;
				ttf.GetUtf16StringWithoutEmpty(row, "Day", "", out before);
				// A row with an empty Day adds no day entry but still keeps its month open for the
				// following rows.
				bAddSignData = (before != "");
				if(bAddSignData){
					ttf.GetUInt16 (row, "Day", (ushort)0,out oSignData.m_wDay);
					ttf.GetUInt32 (row, "ItemID", 0,out oSignData.m_dwItemID);
					ttf.GetUInt16 (row, "ItemCount", (ushort)0,out oSignData.m_wItemCount);
					ttf.GetInt32 (row, "Gold", 0,out oSignData.m_nGold);
					ttf.GetUInt32 (row, "YuanBao", 0,out oSignData.m_dwYuanBao);
					ttf.GetUInt16 (row, "DoubleVip", (ushort)0,out oSignData.m_wDoubleVip);
                     ttf.GetUInt32(row, "ThemeHeroItemID", 0, out oSignData.m_dwThemeHeroItemID);
                    ttf.GetUtf16String(row, "ThemeHeroPicture", "", out oSignData.m_strThemeHeroPicture);
					oRowCfg.m_oSignData.Add(oSignData);
				}
				oLastKey = oRowCfg.m_wMonth;
			}
			m_bRealLoad = true;
			return true;
		}
		
		//初始化时这个函数被调用
		public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
		{
			m_oTableMgr				= oTableMgr;
			m_strFileName			= strFileName;
			m_pFileReader			= pFileReader;   
			m_bIsTabFile			= bIsTabFile;
			// With bRealLoad false the call always succeeds, and loading waits until a getter
			// needs data.
			return !bRealLoad || RealLoad ();
		}
		
		//有的表需要把内置的表导出，游戏运行时不需要调用这个函数，只是在生成版本的时候调用
		public bool CreateOctetsFile()
		{
			// Only text-loaded tables can be exported; a binary source returns false.
			if(m_bIsTabFile == false) {
				return false;
			}
			if (m_bRealLoad == false && !RealLoad ())
				return false;
			//旧格式这样写文件
			if(HasTableAbstract == false) {
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				os.Marshal(m_oMapCfg);
				
				// .bytes is appended to the name that loaded, so 'sign.txt' produces
				// 'sign.txt.bytes'.
				FileStream fs = new FileStream(m_strRealFileName+".bytes", FileMode.Create, FileAccess.Write);
				fs.Write(os.Data() , 0 , (int)os.Size());
				fs.Flush();
				fs.Close();
			}
			//新格式这样写文件
			else {
			SignTable.SignTableAbstract oTableAbstract = new SignTable.SignTableAbstract();
				COctetsStream osBody = m_oTableMgr.os;
				osBody.Clear();
				FileStream fs = null;
				//写主体，按照全部数据格式写文件
				foreach(KeyValuePair<ushort,SignConf> kv in m_oMapCfg) {
					TableAbstractOffsetInfo ee = new TableAbstractOffsetInfo();
					// Each record's offset is its position in the body alone, before the header is
					// prepended; the reader adds m_dwBeginDataOffset to it.
					ee.m_dwOffset = osBody.Size();
					osBody.Marshal(kv.Key);
					osBody.Marshal(kv.Value);
					ee.m_dwSize = osBody.Size() - ee.m_dwOffset;
					oTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = ee;
				}
				
				//写主体完整的文件
				//先写描述部分的长度
				//再写数据部分的起始偏移
				//再写每个Key的偏移和其Value长度
				{
					COctetsStream osAbsOct = new COctetsStream();
					{
						{
							uint dddd = 0;
              
							// Placeholder for the descriptor length, filled in by the first Set
							// below.
							osAbsOct.Marshal(dddd);
						}
						uint coffset = osAbsOct.Size();
						((IOctetsStream)osAbsOct).Marshal((uint)0);
						foreach(KeyValuePair<ushort, TableAbstractOffsetInfo> jj in oTableAbstract.m_oMapKey2OffsetInfo) {
							osAbsOct.Marshal(jj.Key);
							osAbsOct.Marshal(jj.Value.m_dwOffset);
							osAbsOct.Marshal(jj.Value.m_dwSize);
						}
						// The first Set stores the number of header bytes after the length field,
						// which _RealLoadTableAbstract reads starting at offset 4. The second
						// stores the total header size, which is the file position where the body
						// starts. Both rely on the length field being 4 bytes, as the reader does.
						osAbsOct.Set(coffset - 4, osAbsOct.Size() - coffset);
						osAbsOct.Set(coffset, osAbsOct.Size());
						osAbsOct.PushBack(osBody.Data() , osBody.Size());
						
						fs = new FileStream(m_strRealFileName+".bytes", FileMode.Create, FileAccess.Write);

						fs.Write(osAbsOct.Data() , 0 , (int)osAbsOct.Size());
						fs.Flush();
						fs.Close();
					}
				}
			}
			return true;
		}

		public SignConf GetSignConf(ushort key)
		{
			SignConf oRowCfg = null;
			// Records already in memory are returned without touching the file, however they were
			// loaded.
			if(true == m_oMapCfg.TryGetValue (key, out oRowCfg) && null != oRowCfg)
				return oRowCfg;
			
			// Text tables and old-format binaries can only be loaded whole.
			if(HasTableAbstract == false || m_bIsTabFile == true) {
				if (m_bRealLoad == false && !RealLoad ())
					return null;
			} else {
				if(_LoadTableAbstract() == false ) {
					return null;
				}
				TableAbstractOffsetInfo kk = null;
				// A key that is absent from the header returns null without reading the body.
				if(m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out kk) == false) {
					return null;
				}
				// The result is ignored: if the read fails, the lookup below finds nothing and
				// null is returned.
				_ReadLoadByKey(m_strRealFileName, key);
			}
			oRowCfg = null;
			m_oMapCfg.TryGetValue (key, out oRowCfg);
			return oRowCfg;
		}
		
		//只读byID的代码
		private SignConf _GetSignConf(ushort key)
		{
			SignConf oRowCfg = null;
			if(m_oMapCfg.TryGetValue (key, out oRowCfg) == false)
				return null;
			return oRowCfg;
		}

		// 得到整个配置信息(有开销)
		public SortedDictionary< ushort, SignConf > GetAllSignConf()
		{
			// Loads every record first, so in header mode this reads the whole body even when only
			// some keys were needed.
			if (m_bRealLoad == false && !RealLoad ())
				return null;
			return m_oMapCfg;
		}
		
		public uint GetCount()
		{
			// In header mode the count comes from the header entries, so no record is loaded to
			// answer it.
			if(HasTableAbstract == false || m_bIsTabFile == true) {
				if (m_bRealLoad == false && !RealLoad ())
					return 0;
				return (uint)m_oMapCfg.Count;
			}
			if(_LoadTableAbstract() == false ) {
				return 0;
			}
			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
		
		private bool _ReadLoadByKey (string strFilePath, ushort oKey)
		{
			if(m_oTableAbstract == null) {
				return false;
			}
			if(m_oMapCfg.ContainsKey(oKey)) {
				return true;
			}
			TableAbstractOffsetInfo kk = null;
			if(m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out kk) == false) {
				return false;
			}
			
			try
			{
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				os.Resize(kk.m_dwSize);
				// The record starts at the header's data offset plus its own body offset. Exactly
				// m_dwSize bytes are read, holding the marshalled key followed by the value.
				if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + kk.m_dwOffset), os.Data(), 0, (int)(kk.m_dwSize)) != kk.m_dwSize) {
					CLogProcessor.Instance ().LOG_CRI ("SignTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
					return false;
				}
				SignConf cfg = new SignConf();
				// The key stored in the record replaces the requested one, so Add below uses the
				// key as written in the file.
				os.UnMarshal(ref oKey);
				os.UnMarshal(cfg);
				m_oMapCfg.Add(oKey, cfg);
			} catch (System.Exception) {
				CLogProcessor.Instance ().LOG_CRI ("SignTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
				return false;
			}
			return true;

		}
		
		//这里实现了加载只读部分表的功能
		private bool _RealLoadTableAbstract(string strFilePath)
		{
			// The header is read at most once; later calls reuse it even if a different file name
			// is passed.
			if(m_oTableAbstract != null) {
				return true;
			}
			if(HasTableAbstract==false) {
				return false;
			}
			
			if(m_bIsTabFile == true) {
				return false;
			}
			
			if(strFilePath == "") {
				return false;
			}
			
			try {
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				m_oFileStream = m_pFileReader.OpenFile(strFilePath);
				if(m_oFileStream == null) {
					return false;
				}
				uint BegOffset = 0;
				SignTable.SignTableAbstract oAbs = new SignTable.SignTableAbstract();
				os.Clear();
				os.Resize(4);
				// The first 4 bytes give the length of the rest of the header, which is then read
				// starting right after them.
				if(m_pFileReader.ReadFile(m_oFileStream, (int)BegOffset, os.Data(), 0, 4) != 4) {
					CLogProcessor.Instance().LOG_CRI("SignTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
					return false;
				}
				uint dd = 0;
				os.UnMarshal(ref dd);
				os.Clear();
				os.Resize(dd);
				if(m_pFileReader.ReadFile(m_oFileStream, (int)BegOffset + 4, os.Data(), 0, (int)dd) != dd) {
					CLogProcessor.Instance().LOG_CRI("SignTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
					return false;
				}
				// The header begins with the body's start offset, followed by key, offset and size
				// entries until the buffer ends.
				os.UnMarshal(ref oAbs.m_dwBeginDataOffset);
				while(os.eos()==false) {
					ushort oKey = 0;
					TableAbstractOffsetInfo oAbso = new TableAbstractOffsetInfo();
					os.UnMarshal(ref oKey);
					os.UnMarshal(ref oAbso.m_dwOffset);
					os.UnMarshal(ref oAbso.m_dwSize);
					oAbs.m_oMapKey2OffsetInfo.Add(oKey, oAbso);
				}
				// Assigned only after the whole header has been parsed, so a failure partway
				// leaves m_oTableAbstract null and a later call retries.
				m_oTableAbstract = oAbs;
			} catch (System.Exception) {
				CLogProcessor.Instance().LOG_CRI("SignTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
				return false;
			}
			//到此就已经完成了部分读入表格元数据的过程
			//读入并创建出了里面所有Key的Offset和Value.Size，
			return true;
		}
		public void UnInit()
		{
			if(m_oFileStream != null) {
				m_pFileReader.CloseFile(m_oFileStream);
				m_oFileStream = null;
			}
		}
		public SignTable.SignTableAbstract TableAbstract{
			get {
				return m_oTableAbstract;
			}
		}
}
