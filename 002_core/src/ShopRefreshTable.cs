/*
 * Loads the shop refresh configuration, a map from a ushort shop type ID to an SShopRefreshConf
 * record, from either a tab-separated text file or a binary file, and can convert the text form
 * into the binary form. Load records the source and either parses at once or waits until a getter
 * first needs data. RealLoad tries the given name and then a suffixed variant, and _RealLoad
 * parses the file into m_oMapCfg. When the static HasTableAbstract flag is set, binary files carry
 * a key-to-offset index read by _RealLoadTableAbstract, so GetSShopRefreshConf can read a single
 * record through the stream kept in m_oFileStream, which UnInit closes. Every parse and write
 * reuses the table manager's shared os stream and clears it first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using OBBENOR;

//商店自动刷新配置表
public class ShopRefreshTable
{
	/// <summary>
	/// Loads only the binary index, trying m_strFileName first and then the same suffixed name that
	/// RealLoad builds; m_strRealFileName records whichever one opened. Because
	/// _RealLoadTableAbstract returns true once an index is cached, later calls succeed without
	/// touching the file.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
		
			return true;
		}
		
		string strFile1 = "";
		int nDotPos = m_strFileName.LastIndexOf('.');
		if(nDotPos >= 0)
		{
			if(m_strFileName.Substring(nDotPos+1) == "bytes")
			{
				int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
				if(nDotPos2 >= 0)
				{
					nDotPos = nDotPos2;
				}
			}
			
			strFile1 = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix 
								+ m_strFileName.Substring(nDotPos);
		}
		else
		{
			strFile1 = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		if (_RealLoadTableAbstract(strFile1))
		{
			m_strRealFileName = strFile1;
		
			return true;
		}

		return false;
	}

	/// <summary>
	/// Full load: tries the exact name first, then the suffixed name, and stores the one that
	/// loaded in m_strRealFileName, which CreateOctetsFile later uses as the output base name.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
		
			return true;
		}
		
		
		string strFile1 = "";
		if(true)
		{
			// 得到带有文件名的完整路径
			int nDotPos = m_strFileName.LastIndexOf('.');
			if(nDotPos >= 0)
			{
				// 对生成客户端用到的文件做特殊处理
				if(m_strFileName.Substring(nDotPos+1) == "bytes")
				{
					// 如果是生成客户端，则把 xxx.tab.unicode.bytes文件变成 xxx_customer.tab.unicode.bytes
					int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
					if(nDotPos2 >= 0)
					{
						nDotPos = nDotPos2;
					}
				}
				
				// With suffix S, "shop.tab.bytes" becomes "shop_S.tab.bytes" because the
				// second-to-last dot is used for .bytes names, "shop.tab" becomes "shop_S.tab",
				// and a name with no dot gets "_S" appended in the else branch.
				strFile1 = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix 
									+ m_strFileName.Substring(nDotPos);
			}
			else
			{
				strFile1 = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}
		}
		
		
		
		if (_RealLoad(strFile1))
		{
			m_strRealFileName = strFile1;
		
			return true;
		}

		return false;

	}
	
	/// <summary>
	/// Appends one line, and only once an index has been loaded; Total counts index entries and
	/// Loaded counts records read so far, so three per-key lookups in a 50-entry table print
	/// Total=50 Loaded=3.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if(null == m_oTableAbstract)
			return;
		
		if(HasTableAbstract)
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
		else
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
	}

	/// <summary>
	/// Parses one named file into m_oMapCfg and sets m_bRealLoad on success, using one of three
	/// paths: whole binary dictionary, indexed binary, or tab-separated text.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		// Once loaded, any name returns true without reading, so only the first successful file
		// ever fills the map.
		if (m_bRealLoad)
		{
			return true;
		}
		
		if(strFileName == "")
			return false;

		if (!m_bIsTabFile)
		{
			if(!HasTableAbstract)
			{
				COctetsStream os = m_oTableMgr.os;
		
				os.Clear();
		
				if (!m_pFileReader.ReadOctetsFile(strFileName, os))
				{
					return false;
				}
		
				try
				{
					// In the plain binary format the whole file is one marshaled dictionary,
					// unmarshaled straight into m_oMapCfg.
					os.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					// Opens m_oFileStream and reads the index, which supplies m_dwBeginDataOffset,
					// where the records start.
					if(!_RealLoadTableAbstract(strFileName))
						return false;
					
					COctetsStream os = m_oTableMgr.os;
					
					os.Clear();
					
					// Everything from the data start to the end of the file is read in one go; a
					// 1000-byte file whose data starts at 28 gives 972 bytes.
					uint nLength = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(nLength);
					if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nLength) != nLength)
					{
						CLogProcessor.Instance().LOG_CRI("ShopRefreshTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					
					// Entries are key/record pairs back to back, as CreateOctetsFile writes them,
					// so the index is not consulted here. A key already present, from a repeat or
					// from an earlier _ReadLoadByKey, keeps its first value.
					while(!os.eos())
					{
						ushort key = 0;
						SShopRefreshConf value = new SShopRefreshConf();
						os.UnMarshal(ref key);
						os.UnMarshal(value);
						if(!m_oMapCfg.ContainsKey(key))
							m_oMapCfg.Add(key, value);
					}
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
				
			// After a full load every record is in memory, so the stream is closed.
			if(null != m_oFileStream)
				m_oFileStream.Close();
			
			m_bRealLoad = true;
			
			return true;
		}

		// 读文件
		string strAllFile = m_pFileReader.ReadFile(strFileName);
		// Unreadable or empty text is a failure, unlike a blank first ID, which counts as an empty
		// table.
		if (strAllFile == null || strAllFile.Equals(string.Empty))
		{
			return false;
		}
		
		//制表符分隔文件解析对象
		TxtTabFile oTabFile = new TxtTabFile(false);
		if(!oTabFile.LoadContent(strAllFile))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Holds the ID of the record being built, so rows with a blank ShopTypeID cell, or the
		// same ID again, are treated as continuation rows of that record.
		ushort wLastShopTypeID = 0;

		for(int row = 0; row < oTabFile.GetRowCount(); row++)
		{
			//定义关键字字符串检查变量
			string strKeyCheck;

			//检查关键字字符串是否相同，为空时表示和上一行内容相同
			oTabFile.GetUtf16StringWithoutEmpty(row, "ShopTypeID", "", out strKeyCheck);

			//根据“商店类型编号”字符串在表格文件中取出对应的商店类型编号
			ushort wShopTypeID = 0;

			// strKeyCheck keeps the raw cell so that blank can be told apart from 0; wShopTypeID
			// is the parsed value, defaulting to 0.
			oTabFile.GetUInt16(row, "ShopTypeID", 0, out wShopTypeID);


			// A blank ID in the first data row ends loading with an empty map and reports success.
			if (strKeyCheck == "" && row == 0)
			{
				//如果第一行关键字为空则读完退出
				m_bRealLoad = true;
				return true;
			}
			
			// A row starts a new record when it has an ID different from the previous record's, or
			// when it is row 0. The row-0 test matters because wLastShopTypeID starts at 0, so a
			// first row with ID 0 would otherwise count as a continuation. IDs 5, blank, 5, 7 give
			// records 5 and 7, and rows two and three add nothing.
			SShopRefreshConf oRecord = null;
			//如果 商店类型编号 字符串检查不为空且Key值相同，那么就新创建一条记录，否则还是把数据更新到上一条记录
			if ((strKeyCheck != "" && wLastShopTypeID != wShopTypeID) || row == 0)
			{
				// An ID that reappears after a different one fails the whole load. The logged row
				// is row + 3, so data row 0 is reported as 3.
				if (null != _GetSShopRefreshConf(wShopTypeID))
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, wShopTypeID);
					return false;
				}
				
				
				oRecord = new SShopRefreshConf();
				oRecord.m_wShopTypeID = wShopTypeID;
				{	//从表格文件中取得“刷新所需货币类型”字符串
					string strRefreshCurrencyType;
					// A missing currency cell defaults to the name CURRENCYTYPE_NONE; a name
					// Enum.Parse rejects is swallowed, and the field keeps the value the record
					// was created with.
					oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCurrencyType", "CURRENCYTYPE_NONE", out strRefreshCurrencyType);
					try
					{
						oRecord.m_eRefreshCurrencyType = (EShopCurrencyType)Enum.Parse(typeof(EShopCurrencyType), strRefreshCurrencyType);
					}
					catch(Exception )
					{
					}
				}
				string strRefreshCost1;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost1", "", out strRefreshCost1);
				// Each RefreshCostN cell is split on '|' into the record's matching list. All
				// twenty columns follow this pattern, and any ToArray failure aborts the whole
				// load.
				if (!StringUtility.ToArray(strRefreshCost1, '|', oRecord.m_oRefreshCost1)) //从表格文件中取得“每次刷新所需的刷新货币数量1”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost1' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost2;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost2", "", out strRefreshCost2);
				if (!StringUtility.ToArray(strRefreshCost2, '|', oRecord.m_oRefreshCost2)) //从表格文件中取得“每次刷新所需的刷新货币数量2”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost2' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost3;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost3", "", out strRefreshCost3);
				if (!StringUtility.ToArray(strRefreshCost3, '|', oRecord.m_oRefreshCost3)) //从表格文件中取得“每次刷新所需的刷新货币数量3”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost3' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost4;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost4", "", out strRefreshCost4);
				if (!StringUtility.ToArray(strRefreshCost4, '|', oRecord.m_oRefreshCost4)) //从表格文件中取得“每次刷新所需的刷新货币数量4”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost4' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost5;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost5", "", out strRefreshCost5);
				if (!StringUtility.ToArray(strRefreshCost5, '|', oRecord.m_oRefreshCost5)) //从表格文件中取得“每次刷新所需的刷新货币数量5”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost5' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost6;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost6", "", out strRefreshCost6);
				if (!StringUtility.ToArray(strRefreshCost6, '|', oRecord.m_oRefreshCost6)) //从表格文件中取得“每次刷新所需的刷新货币数量6”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost6' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost7;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost7", "", out strRefreshCost7);
				if (!StringUtility.ToArray(strRefreshCost7, '|', oRecord.m_oRefreshCost7)) //从表格文件中取得“每次刷新所需的刷新货币数量7”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost7' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost8;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost8", "", out strRefreshCost8);
				if (!StringUtility.ToArray(strRefreshCost8, '|', oRecord.m_oRefreshCost8)) //从表格文件中取得“每次刷新所需的刷新货币数量8”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost8' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost9;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost9", "", out strRefreshCost9);
				if (!StringUtility.ToArray(strRefreshCost9, '|', oRecord.m_oRefreshCost9)) //从表格文件中取得“每次刷新所需的刷新货币数量9”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost9' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost10;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost10", "", out strRefreshCost10);
				if (!StringUtility.ToArray(strRefreshCost10, '|', oRecord.m_oRefreshCost10)) //从表格文件中取得“每次刷新所需的刷新货币数量10”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost10' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost11;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost11", "", out strRefreshCost11);
				if (!StringUtility.ToArray(strRefreshCost11, '|', oRecord.m_oRefreshCost11)) //从表格文件中取得“每次刷新所需的刷新货币数量11”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost11' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost12;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost12", "", out strRefreshCost12);
				if (!StringUtility.ToArray(strRefreshCost12, '|', oRecord.m_oRefreshCost12)) //从表格文件中取得“每次刷新所需的刷新货币数量12”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost12' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost13;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost13", "", out strRefreshCost13);
				if (!StringUtility.ToArray(strRefreshCost13, '|', oRecord.m_oRefreshCost13)) //从表格文件中取得“每次刷新所需的刷新货币数量13”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost13' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost14;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost14", "", out strRefreshCost14);
				if (!StringUtility.ToArray(strRefreshCost14, '|', oRecord.m_oRefreshCost14)) //从表格文件中取得“每次刷新所需的刷新货币数量14”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost14' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost15;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost15", "", out strRefreshCost15);
				if (!StringUtility.ToArray(strRefreshCost15, '|', oRecord.m_oRefreshCost15)) //从表格文件中取得“每次刷新所需的刷新货币数量15”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost15' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost16;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost16", "", out strRefreshCost16);
				if (!StringUtility.ToArray(strRefreshCost16, '|', oRecord.m_oRefreshCost16)) //从表格文件中取得“每次刷新所需的刷新货币数量16”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost16' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost17;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost17", "", out strRefreshCost17);
				if (!StringUtility.ToArray(strRefreshCost17, '|', oRecord.m_oRefreshCost17)) //从表格文件中取得“每次刷新所需的刷新货币数量17”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost17' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost18;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost18", "", out strRefreshCost18);
				if (!StringUtility.ToArray(strRefreshCost18, '|', oRecord.m_oRefreshCost18)) //从表格文件中取得“每次刷新所需的刷新货币数量18”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost18' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost19;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost19", "", out strRefreshCost19);
				if (!StringUtility.ToArray(strRefreshCost19, '|', oRecord.m_oRefreshCost19)) //从表格文件中取得“每次刷新所需的刷新货币数量19”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost19' is error in Row {0}!", row + 3);
					return false;
				}
				string strRefreshCost20;
				oTabFile.GetUtf16StringWithoutEmpty(row, "RefreshCost20", "", out strRefreshCost20);
				if (!StringUtility.ToArray(strRefreshCost20, '|', oRecord.m_oRefreshCost20)) //从表格文件中取得“每次刷新所需的刷新货币数量20”数组
				{
					CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost20' is error in Row {0}!", row + 3);
					return false;
				}


				//加入到配置表之中
				m_oMapCfg[oRecord.m_wShopTypeID] = oRecord;
			}
			else
			{
				//否则当前记录就为上一条记录
				wShopTypeID=wLastShopTypeID;
			}

			// For a new record this re-reads what was just stored; for a continuation row it
			// fetches the previous record, so wLastShopTypeID keeps pointing at the current
			// record.
			oRecord = _GetSShopRefreshConf(wShopTypeID);


			//上个Key值等于当前的Key值
			wLastShopTypeID = oRecord.m_wShopTypeID;
		}

		// Set only after every row has parsed, so any failure above leaves the table marked
		// unloaded.
		m_bRealLoad = true;

		return true;
	}

	/// <summary>
	/// Stores the source settings. With bRealLoad false, parsing is deferred and the method returns
	/// true; the first getter that needs data calls RealLoad. bIsTabFile defaults to the text
	/// format.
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
	/// Converts a loaded text table to binary at m_strRealFileName + ".bytes", overwriting any
	/// existing file, and returns false for binary sources. The layout follows HasTableAbstract at
	/// write time, and the loader must see the same flag value.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if(!m_bIsTabFile)
			return false;
			
		if (!m_bRealLoad)
		{
			if(!RealLoad())
			{
				return false;
			}
		}

		if(!HasTableAbstract)
		{
			// Plain layout: the dictionary is marshaled whole, matching os.UnMarshal(m_oMapCfg) in
			// _RealLoad.
			COctetsStream os = m_oTableMgr.os;
		
			os.Clear();
			os.Marshal(m_oMapCfg);
			
			FileStream stream = new FileStream(m_strRealFileName+ ".bytes", FileMode.Create, FileAccess.Write);
			stream.Write(os.Data(), 0, (int)os.Size());
			stream.Flush();
			stream.Close();		
		}
		else
		{
			ShopRefreshTableAbstract oTableAbstract = new ShopRefreshTableAbstract();
			
			// The data area is built first in the shared stream, in the key order SortedDictionary
			// enumerates. Offsets are relative to the start of the data area; readers add
			// m_dwBeginDataOffset.
			COctetsStream oTempStream = m_oTableMgr.os;
			oTempStream.Clear();
	
			//生成数据区数据
			foreach(KeyValuePair<ushort, SShopRefreshConf> pair in m_oMapCfg)
			{
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				
				oInfo.m_dwOffset = oTempStream.Size(); // 数据偏移
				oTempStream.Marshal(pair.Key);
				oTempStream.Marshal(pair.Value);
				oInfo.m_dwSize = oTempStream.Size() - oInfo.m_dwOffset;
					
				oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oInfo;
			}
			
			FileStream stream = null;
			// The header goes in a separate new stream because the shared one still holds the data
			// area until it is copied in.
			COctetsStream os = new COctetsStream();
		
			// 数据偏移表数据模式标志
			uint nDataOffsetMode = 0;
			// Two 4-byte placeholders: the first is later set to the length of everything after it
			// up to the data area, and the second to the absolute data start; nDataOffsetOffset is
			// the position of the second, 4. With an index of E bytes they become 4 + E and 8 + E,
			// as _RealLoadTableAbstract expects.
			os.Marshal(nDataOffsetMode);
			// 记录数据偏移表大小
			uint nDataOffsetOffset = os.Size();
			os.Marshal(nDataOffsetMode);
			
			//生成数据偏移表数据
			foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> pair in oTableAbstract.m_oMapKey2OffsetInfo)
			{
				os.Marshal(pair.Key);
				os.Marshal(pair.Value.m_dwOffset);
				os.Marshal(pair.Value.m_dwSize);
			}
			
			// 设置数据偏移表大小
			os.Set(nDataOffsetOffset - 4, os.Size() - nDataOffsetOffset);
			
			// 设置数据区开始的位置
			os.Set(nDataOffsetOffset, os.Size());
			
			// 拷贝数据
			os.PushBack(oTempStream.Data(), oTempStream.Size());
			
			stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			stream.Write(os.Data(), 0, (int)os.Size());
			stream.Flush();
			stream.Close();
		}

		return true;
	}


	/// <summary>
	/// Returns a cached record first; a cached null counts as a miss. Text sources, or any source
	/// without an index, get a full load. In index mode, a key absent from the index returns null
	/// without reading records; otherwise only that one record is read.
	/// </summary>
	public SShopRefreshConf GetSShopRefreshConf(ushort key)
	{
		SShopRefreshConf cfg = null;
		if(m_oMapCfg.TryGetValue(key, out cfg) && null != cfg)
			return cfg;
			
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if(!RealLoad())
				{
					return null;
				}
			}
		}
		else
		{
			if(!_LoadTableAbstract())
				return null;
			
			TableAbstractOffsetInfo oInfo = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
				return null;
			
			_ReadLoadByKey(m_strRealFileName, key);
		}

		cfg = null;
		m_oMapCfg.TryGetValue(key, out cfg);

		return cfg;
	}
	/// <summary>
	/// Plain lookup that never triggers loading; the text parser uses it to detect repeated IDs
	/// while the map is still being filled.
	/// </summary>
	private SShopRefreshConf _GetSShopRefreshConf(ushort key)
	{
		SShopRefreshConf cfg = null;

		if (!m_oMapCfg.TryGetValue(key, out cfg))
		{
			return null;
		}

		return cfg;
	}

	/// <summary>
	/// Forces a full load, even in index mode, and returns the internal map itself, so changes made
	/// by the caller alter the table. Returns null if loading fails.
	/// </summary>
	public SortedDictionary<ushort, SShopRefreshConf> GetAllSShopRefreshConf()
	{
		if (!m_bRealLoad)
		{
			if(!RealLoad())
			{
				return null;
			}
		}
		
		return m_oMapCfg;
	}

	/// <summary>
	/// In index mode, counts index entries without reading records; otherwise it loads everything
	/// and counts the map. A failure returns 0, the same as an empty table.
	/// </summary>
	public uint GetCount()
	{
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if(!RealLoad())
				{
					return 0;
				}
			}
		
			return (uint)m_oMapCfg.Count;
		}
		else
		{
			if(!_LoadTableAbstract())
				return 0;
		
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
	/// Reads one record from the stream left open by _RealLoadTableAbstract, at m_dwBeginDataOffset
	/// + m_dwOffset; a data start of 28 and an offset of 40 read m_dwSize bytes from position 68.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
	{
		if(null == m_oTableAbstract)
			return false;
			
		if(m_oMapCfg.ContainsKey(oKey))
			return true;
			
		TableAbstractOffsetInfo oInfo = null;
		if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
			return false;
		
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			
			os.Resize(oInfo.m_dwSize);
			
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
		
			SShopRefreshConf value = new SShopRefreshConf();
			// Each stored entry begins with its key, so the key is read into oKey before the
			// record. Add throws if that key is already present, and the catch below reports this
			// as failure.
			os.UnMarshal(ref oKey);
			os.UnMarshal(value);
			m_oMapCfg.Add(oKey, value);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Reads the index once and caches it in m_oTableAbstract, only for binary sources with
	/// HasTableAbstract set, and leaves m_oFileStream open for per-key reads. Layout: a 4-byte
	/// length L at offset 0, then L bytes holding the data start offset followed by key, offset and
	/// size triples.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if(null != m_oTableAbstract)
			return true;

		if(!HasTableAbstract)
			return false;
			
		if(m_bIsTabFile)
			return false;
		
		if(strFilePath == "")
			return false;
		
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if(null == m_oFileStream)
				return false;
			
			uint nBeginOffset = 0;
			
			ShopRefreshTableAbstract oTableAbstract = new ShopRefreshTableAbstract();
			os.Clear();
			os.Resize(4);
			// 读数据偏移模式
			if (m_pFileReader.ReadFile(m_oFileStream, (int)nBeginOffset, os.Data(), 0, (int)4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			uint nMode = 0;
			os.UnMarshal(ref nMode);
			// 读数据偏移表
			os.Clear();
			// The length read at offset 0 sizes the second read; L = 24 reads bytes 4 through 27.
			os.Resize(nMode);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)nBeginOffset + 4, os.Data(), 0, (int)nMode) != nMode)
			{
				CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			// 读数据区开始offset
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
		
			// 开始读数据偏移表
			while(!os.eos())
			{
				ushort key = 0;
				TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref (value.m_dwOffset));
				os.UnMarshal(ref (value.m_dwSize));
					
				// A repeated key in the index makes Add throw, and the catch fails the whole index
				// load.
				oTableAbstract.m_oMapKey2OffsetInfo.Add(key, value);
			}
			
			// Assigned only after the whole index parses, so a failed read leaves no partial index
			// cached.
			m_oTableAbstract = oTableAbstract;	
			
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
	
		return true;
	}
	
	/// <summary>
	/// Closes through the reader and clears the field, so a second call does nothing.
	/// </summary>
	public void UnInit()
	{
		if(null != m_oFileStream)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}	
	}
	
	/// <summary>
	/// In-memory index: the absolute start of the data area, plus each key's offset relative to
	/// that start and its byte size.
	/// </summary>
	public class ShopRefreshTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
	}
	public ShopRefreshTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}
	

	/// <summary>
	/// Supplies the shared scratch stream os and the file-name suffix for the fallback name.
	/// </summary>
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	/// <summary>
	/// The name that actually loaded, either m_strFileName or its suffixed variant.
	/// </summary>
	private string m_strRealFileName;
	/// <summary>
	/// True once a full parse succeeded; it stops any later parse from running.
	/// </summary>
	private bool m_bRealLoad = false;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;

	/// <summary>
	/// Records keyed by shop type ID, filled fully by _RealLoad or one key at a time by
	/// _ReadLoadByKey.
	/// </summary>
	private SortedDictionary<ushort, SShopRefreshConf> m_oMapCfg = new SortedDictionary<ushort, SShopRefreshConf>();
	/// <summary>
	/// Open in index mode from the index load until a full load or UnInit.
	/// </summary>
	FileStream m_oFileStream;
	
	private ShopRefreshTableAbstract m_oTableAbstract;
	/// <summary>
	/// Static, so it applies to every instance; CreateOctetsFile and the loaders must run with the
	/// same value.
	/// </summary>
	public static bool HasTableAbstract = false;
}
