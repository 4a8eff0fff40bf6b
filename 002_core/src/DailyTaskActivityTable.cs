/*
 * Loads a table of daily-task activity box configurations, keyed by a ushort BoxID, from either a
 * tab-separated text file or a binary .bytes file, and can write the binary form back out. Load
 * records the manager, reader and file name, then loads everything at once or defers loading until
 * the first query. A binary file is read either as one marshalled map or, when the static
 * HasTableAbstract is set, through an abstract of key-to-offset entries so that single records can
 * be read on demand from an open file stream. Every load and write path reuses the manager's
 * shared os buffer and clears it first, so its contents never survive from one call to the next.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;
using System.IO;
using System.Runtime.InteropServices;

//Table 相关


//文件参考结构
//.bytes 全部缓存表
//	uint			--数据长度
//	byte[]			--数据
//
//带摘要表的文件
//	uint				--摘要表长度 b
//	byte[b]				--摘要表内容
//		uint			--数据开始位置
//		{
//			key
//			uint		--数据偏移
//			uint		--数据长度
//		}*n
//	byte[]				--数据区

public class DailyTaskActivityTable
{

	//摘要表结构
	public class DailyTaskActivityTableAbstract
	{
		/// <summary>
		/// Absolute file position where the data area starts; offsets in the abstract entries are
		/// relative to it.
		/// </summary>
		public uint m_dwBeginDataOffset = 0;                                         //开始数据位置
		/// <summary>
		/// Maps each key to the offset and size of its marshalled key-plus-value block inside the
		/// data area.
		/// </summary>
		public SortedDictionary< ushort , TableAbstractOffsetInfo > m_oMapKey2OffsetInfo = new SortedDictionary< ushort , TableAbstractOffsetInfo >();   //摘要表内容
	};

	//是否采用摘要表方式
	public static bool HasTableAbstract;

	/// <summary>
	/// Supplies the shared os buffer and the file-name suffix used for the fallback name.
	/// </summary>
	private CTableMgr m_oTableMgr = null;  //存数据
	private string m_strFileName = "";  //文件名
	private string m_strRealFileName="";	//实际文件名
	/// <summary>
	/// Set once a full load succeeds, and also when a tab file turns out to be empty; later full
	/// loads then return immediately.
	/// </summary>
	private bool m_bRealLoad = false;   //是否已经加载
	private bool m_bIsTabFile = true;   //是否为tab文件，不是则为bytes
	/// <summary>
	/// Reads whole files for full loads and keeps a stream open for on-demand reads.
	/// </summary>
	private IFileReader m_pFileReader = null;	//文件读取

    //摘要表文件
	private FileStream m_oFileStream = null;
    // 摘要表内容
	private DailyTaskActivityTableAbstract m_oTableAbstract = null;

	//存数据
    private SortedDictionary< ushort , DailyTaskActivityConf > m_oMapCfg = new SortedDictionary< ushort , DailyTaskActivityConf >();

	#region 带摘要表相关函数
    // 摘要表  读取摘要表的内容, strFileName是摘要表文件名需要包含Bytes扩展名,比如sill_abstract.bytes
    private bool _LoadTableAbstract()
    {
        // Returns true at once if an abstract is already cached, whatever the name.
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strResourceName = "";
        // Builds the suffixed fallback name in the same way as RealLoad.
        int i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            //文件名包含扩展名
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                // Looks for a second dot so the suffix is inserted before a double extension; for
                // "Foo.bytes" there is none, so the name becomes "Foo_S.bytes" for suffix S.
                int j = m_strFileName.Substring(0, i).LastIndexOf('.');
                if (j >= 0)
                {
                    //文件名包含扩展名
                    i = j;
                }
            }

            //如SkillTable.sill.bytes变为SkillTable_game_abstract.sill.bytes
            strResourceName = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
        }
        else
        {
            //文件名不包含扩展名如SkillTable变为SkillTable_game_abstract
            strResourceName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        // The name that succeeds is recorded so later on-demand reads and the written file use it.
        if (_RealLoadTableAbstract(strResourceName))
        {
            m_strRealFileName = strResourceName;
            return true;
        }

        return false;
    }
	#endregion

    //加载全部数据,先按原文件名,失败再按带后缀的文件名
    public bool RealLoad()
    {
        // Tries the plain name first; a suffixed name is only tried if this fails.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strResourceName = "";
        // For "Box.cfg.bytes" with suffix S, i moves to the first dot and the result is
        // "Box_S.cfg.bytes"; a name with no dot just gets "_S" appended.
        int i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            //文件名包含扩展名
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                // Only a ".bytes" name has its earlier dot considered; any other extension keeps
                // its last dot.
                int j = m_strFileName.Substring(0, i).LastIndexOf('.');
                if (j >= 0)
                {
                    //文件名包含扩展名
                    i = j;
                }
            }

            //如SkillTable.sill.bytes变为SkillTable_game_abstract.sill.bytes
            strResourceName = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
        }
        else
        {
            //文件名不包含扩展名如SkillTable变为SkillTable_game_abstract
            strResourceName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strResourceName))
        {
            m_strRealFileName = strResourceName;
            return true;
        }

        return false;
    }

    //输出加载情况
	public void ProfileLoaded(StringBuilder sb)
	{
		// Prints nothing unless an abstract has been loaded, so a tab-file or fully loaded binary
		// table gives no output.
		if(m_oTableAbstract == null) return;
		//有摘要的会有两个ID，一个摘要的，一个是内容的，偏移找到后才对内容的ID赋值，所以计数要选择摘要的

		if(DailyTaskActivityTable.HasTableAbstract)
				sb.Append("FileName="+m_strFileName+" Total="+m_oTableAbstract.m_oMapKey2OffsetInfo.Count+" Loaded="+m_oMapCfg.Count+"\n");
		else
				sb.Append("FileName="+m_strFileName+" Loaded="+m_oMapCfg.Count+"\n");
	}

	//加载文件内容
	public bool _RealLoad( string strFileName )
	{
		//如果已经加载
		if(m_bRealLoad) return true;

		// An empty name fails, which lets callers try names without checking them first.
		if(strFileName == "") return false;

		//如果是二进制内容
		if(!m_bIsTabFile)
		{
			//无摘要表,直接加载缓存
			if(!DailyTaskActivityTable.HasTableAbstract)
			{
				//读取文件
				COctetsStream os = m_oTableMgr.os;
				// The manager's buffer is shared, so it must be cleared before the file is read
				// into it.
				os.Clear();

				if(!m_pFileReader.ReadOctetsFile(strFileName,os))
				{
					return false;
				}

				try{
					// Fills m_oMapCfg straight from the whole-file marshalled map; any decoding
					// exception turns into a false return.
					os.UnMarshal(m_oMapCfg);
				}catch(Exception)
				{
					//出错了
					CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::Load, Load file '{0}' fail, UnMarshal Error",(object)strFileName );
					return false;
				}

			}else{
				try{
					//重新加载摘要表
					if(!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}

					//清空所有信息
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					//读实际数据
					uint dwBlockLen = (uint)m_oFileStream.Length-m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwBlockLen);
					// A short read counts as failure; the loop below only runs over a complete
					// block.
					if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0 , (int)dwBlockLen) != dwBlockLen)
					{
						CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTableRoleTable::_RealLoad, Load file '{0}' fail",(object)strFileName );
						return false;
					}

					ushort wKey = 0;
					DailyTaskActivityConf oDailyTaskActivityConf = new DailyTaskActivityConf();
					//解包
					while(!os.eos())
					{
						wKey = 0;
						oDailyTaskActivityConf = new DailyTaskActivityConf();
						os.UnMarshal(ref wKey);
						os.UnMarshal(oDailyTaskActivityConf);
						//这里不能用[]=，SortedDictionary中实现是是存在该值就返回
						if( !m_oMapCfg.ContainsKey(wKey))
						{
							m_oMapCfg.Add(wKey,oDailyTaskActivityConf);
						}
					}
				}catch(Exception)
				{
					//出错了
					CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::_RealLoad, Load file '{0}' fail, UnMarshal Error",(object)strFileName ); 
					return false;
				}
			}

			//关闭文件
			if(m_oFileStream != null)
			{
				// Closes the stream after the whole data area is in memory, since on-demand reads
				// are no longer needed.
				m_oFileStream.Close();
			}

			// Reached by both binary paths; the tab path returns its own result below.
			m_bRealLoad = true;
			return true;
		}

		//如果是tab文件

		//读取文件
		string strContent = m_pFileReader.ReadFile(strFileName);
		// A missing or empty file fails, so RealLoad can fall back to the suffixed name.
		if(strContent == null || strContent.Equals(string.Empty))
		{
			return false;
		}

		TxtTabFile oTabFile = new TxtTabFile(false);	//解析tab内容

		if(!oTabFile.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail",(object)strFileName );
			return false;
		}

		ushort wCurKey = 0;//从0开始

		//加载内容
		for(int l = 0; l < oTabFile.GetRowCount(); ++l)
		{
			#region _RealLoad_Field
	        string _strBoxID;
	        // The raw text of BoxID tells an empty cell apart from a real value of 0, which
	        // GetUInt16 cannot do.
	        oTabFile.GetUtf16StringWithoutEmpty(l, "BoxID", "", out _strBoxID);

			ushort _oBoxID = 0; oTabFile.GetUInt16(l, "BoxID",(ushort) 0, out _oBoxID);

			// An empty BoxID in the first row means an empty table, which still counts as a
			// successful load.
			if(_strBoxID == "" && 0 == l)
			{
			m_bRealLoad = true;
			return true;
			}

			DailyTaskActivityConf oDailyTaskActivityConf = null;

			// Starts a new record when the row has a BoxID that differs from the previous row's
			// key, or when it is the first row; for BoxIDs 5, empty, 7 the first row creates 5,
			// the second adds items to 5 and the third creates 7.
			if (_strBoxID != "" && wCurKey != _oBoxID || 0 == l)
			{
				oDailyTaskActivityConf = _GetDailyTaskActivityConf(_oBoxID); 
				if( oDailyTaskActivityConf != null )
				{
					CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::Load, Error in line {0}, Key '{1}' already exists!", (object)(l+3), (object)_oBoxID);
					return false;
				}
				oDailyTaskActivityConf = new DailyTaskActivityConf(); 
			
				//读BoxID
				oDailyTaskActivityConf.m_wBoxID = _oBoxID;
			
				//读NeedActivity
				oTabFile.GetUInt16(l, "NeedActivity",(ushort) 0, out oDailyTaskActivityConf.m_wNeedActivity);

				//读Exp
				oTabFile.GetUInt32(l, "Exp",(uint) 0, out oDailyTaskActivityConf.m_dwExp);

				//读Gold
				oTabFile.GetInt32(l, "Gold",(int) 0, out oDailyTaskActivityConf.m_nGold);

				//读YuanBao
				oTabFile.GetUInt32(l, "YuanBao",(uint) 0, out oDailyTaskActivityConf.m_dwYuanBao);

				m_oMapCfg[ oDailyTaskActivityConf.m_wBoxID ] = oDailyTaskActivityConf;
			}else{
				// A continuation row reuses the previous key so its item columns attach to that
				// record.
				_oBoxID = wCurKey;
			}
			#endregion //_RealLoad_Field

			// Gets either the record just created or the one being continued; it is always present
			// here.
			DailyTaskActivityConf oTargetDailyTaskActivityConf = _GetDailyTaskActivityConf(_oBoxID);

			//Level ItemID ItemCount PlayerLevel
			//玩家需要的道具

			LevelItems cLevelItems = new LevelItems(); //插入到vector中

			string strIsLevelItemsOut;//看该值是否为Empty
			// A row adds a LevelItems entry only when its ItemID cell is non-empty, so records
			// without items keep an empty list.
			oTabFile.GetUtf16StringWithoutEmpty(l, "ItemID", "", out strIsLevelItemsOut);
			bool bIsLevelItemsExist = strIsLevelItemsOut != ""; //该LevelItems是否有值，有则插入vector
			if( bIsLevelItemsExist )
			{
			//ItemID
			oTabFile.GetUInt32(l, "ItemID",(uint) 0, out cLevelItems.m_oItems.m_dwItemID);
			//ItemCount
			oTabFile.GetUInt16(l, "ItemCount",(ushort) 0, out cLevelItems.m_oItems.m_wItemDelta);	
			//PlayerLevel
			oTabFile.GetUInt16(l, "PlayerLevel",(ushort) 0, out cLevelItems.m_wPlayerLevel);	

			// One record can gather several item rows, one per row in the file.
			oTargetDailyTaskActivityConf.m_oLevelItems.Add(cLevelItems);
			}

			// Remembers this record's key so the next row can tell whether it continues it.
			wCurKey = oTargetDailyTaskActivityConf.m_wBoxID;
		}
		//修改载入成功标记
		m_bRealLoad = true;
		return true;

	}

	//初始化参数,需要时立即加载
	public bool Load( CTableMgr oTableMgr , IFileReader pFileReader , string strFileName , bool bRealLoad, bool bIsTabFile = true)
	{
		// Only stores parameters; nothing is read unless bRealLoad asks for an immediate load.
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;

		m_pFileReader = pFileReader;

		m_bIsTabFile = bIsTabFile;

		if(bRealLoad)
		{
			return RealLoad();
		}

		return true;
	}

	///根据TAB文件生成二进制表
	public bool CreateOctetsFile()
	{

		// Only a table read from tab text can be converted to binary.
		if(!m_bIsTabFile) return false;
		
			//如果没有RealLoad
		if(!m_bRealLoad)
		{
		 if(!RealLoad()) return false;
		}

		//未开启按需加载
		if(!DailyTaskActivityTable.HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			//压包
			os.Marshal(m_oMapCfg);
			// The output name is the name that actually loaded, plus ".bytes".
			FileStream oFile = new FileStream(m_strRealFileName+".bytes" ,FileMode.Create ,FileAccess.Write);
			oFile.Write(os.Data(),0,(int)os.Size());
			oFile.Flush();
			oFile.Close();
			oFile = null;
		}else{

			DailyTaskActivityTableAbstract oDailyTaskActivityTableAbstract = new DailyTaskActivityTableAbstract();
			//压包
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			//先压数据
			FileStream oFile = null;
			// Each key and value is marshalled into os in sorted key order, recording where its
			// block starts and how many bytes it takes.
			foreach(KeyValuePair< ushort , DailyTaskActivityConf > kvPair in m_oMapCfg)
			{
				TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				// The offset is relative to the data area, which is later placed after the
				// abstract.
				oTableAbstractOffsetInfo.m_dwOffset = os.Size();
				os.Marshal(kvPair.Key);//压缩key
				os.Marshal(kvPair.Value);//压缩value
				// The size covers both key and value, because _ReadLoadByKey decodes both.
				oTableAbstractOffsetInfo.m_dwSize = os.Size() - oTableAbstractOffsetInfo.m_dwOffset;
				oDailyTaskActivityTableAbstract.m_oMapKey2OffsetInfo[ kvPair.Key ] = oTableAbstractOffsetInfo;
			}

			//单独压摘要
			COctetsStream osAbstract = new COctetsStream();

			// This first uint reserves room for the abstract length, which is patched later.
			uint dwDataSize = 0;
			//占住摘要表长度
			osAbstract.Marshal(dwDataSize );
			//记录压缩前摘要表长度
			uint dwPreSize = osAbstract.Size();
			// Reserves the slot for the data begin offset, which the reader decodes first after
			// the length.
			osAbstract.Marshal(dwDataSize);

			//压数据开始位置
			foreach(KeyValuePair< ushort , TableAbstractOffsetInfo > kvPair in oDailyTaskActivityTableAbstract.m_oMapKey2OffsetInfo)
			{
				osAbstract.Marshal(kvPair.Key);
				osAbstract.Marshal(kvPair.Value.m_dwOffset);
				osAbstract.Marshal(kvPair.Value.m_dwSize);

			}
			//修改记录的摘要表长度
			osAbstract.Set(dwPreSize-4,osAbstract.Size()-dwPreSize);
			// Stores the total abstract size as the data begin offset, so in the same example the
			// data area starts at byte 30.
			osAbstract.Set(dwPreSize,osAbstract.Size());

			//追加数据
			osAbstract.PushBack(os.Data(),os.Size());
			//写文件
			#region _写文件
			oFile = new FileStream(m_strRealFileName+".bytes" ,FileMode.Create ,FileAccess.Write);
			oFile.Write(osAbstract.Data(),0,(int)osAbstract.Size());
			oFile.Flush();
			oFile.Close();
			oFile = null;
			#endregion
		}
		return true;
	}

	///查询配置文件
	///配置文件未加载,则先加载游戏整个cfg,再再加载摘要信息
	public DailyTaskActivityConf GetDailyTaskActivityConf(ushort key)
	{
		// A cached value is returned without further work; otherwise tab files and non-abstract
		// binaries are loaded in full, while abstract binaries read only this key's block.
		DailyTaskActivityConf value = null;
		//先查找缓存的数据
		if(m_oMapCfg.TryGetValue(key,out value) && value!=null) return value;

		//如果是tab文件
		if(!DailyTaskActivityTable.HasTableAbstract || m_bIsTabFile)
		{
			//如果没有RealLoad
			if(!m_bRealLoad)
			{
				if(!RealLoad()) return null;
			}
			
		}else{
			// 如果是二进制表,先检索摘要，找到有这样的数据才去加载
			//摘要加载失败
			if(!_LoadTableAbstract()) return null;
			
			//查找摘要
			TableAbstractOffsetInfo value1 = null;
			// A key absent from the abstract returns null without touching the file.
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key,out value1)) return null;
			

			//从摘要表中加载数据
			_ReadLoadByKey(m_strRealFileName, key);

		}

		//加载后开始重新查找
		value = null;
		// After an on-demand read the value is looked up again; if that read failed, this returns
		// null.
		m_oMapCfg.TryGetValue(key,out value);
		return value;
	}

	//根据key查询
	private DailyTaskActivityConf _GetDailyTaskActivityConf(ushort key)
	{
		DailyTaskActivityConf value = null;
		if(!m_oMapCfg.TryGetValue(key, out value))
		{
			return null;
		}

		return value;
	}

	/// <summary>
	/// Forces a full load and returns the live map, not a copy.
	/// </summary>
	public SortedDictionary< ushort , DailyTaskActivityConf > GetAllDailyTaskActivityConf()
	{
		//如果没有RealLoad
		if(!m_bRealLoad)
		{
			if(!RealLoad()) return null;
		}

		return m_oMapCfg;
	}

	//获取数据条数
	public uint GetCount()
	{
		//如果是非按需加载模式
		if(!DailyTaskActivityTable.HasTableAbstract || m_bIsTabFile)
		{
			//如果没有RealLoad
			if(!m_bRealLoad)
			{
				if(!RealLoad()) return 0;
			}
			// In full-load modes the count is the number of loaded records.
			return (uint)m_oMapCfg.Count;
		}

		//加载摘要表
		if(!_LoadTableAbstract()) return 0;

		//摘要表存储了条数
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

	//根据摘要从数据区加载某条数据
	private bool _ReadLoadByKey(string strFilePath, ushort oKey)
	{
		// Needs the abstract and the open m_oFileStream from _RealLoadTableAbstract.
		if(m_oTableAbstract==null) return false;

		if(m_oMapCfg.ContainsKey(oKey)) return true;
		
		//查找摘要
		TableAbstractOffsetInfo value = null;
		if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey,out value)) return false;
		
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			// Sizes the buffer to exactly this record's block before reading into it.
			os.Resize(value.m_dwSize);
			// The absolute file position is the data begin offset plus the entry's relative
			// offset.
			if(m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset+value.m_dwOffset), os.Data(), 0 , (int)value.m_dwSize) != value.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::_ReadLoadByKey, Load file '{0}' fail",(object)strFilePath );
				return false;
			}

			DailyTaskActivityConf conf = new DailyTaskActivityConf();
			// The stored key is decoded first because each block starts with it, and it overwrites
			// oKey.
			os.UnMarshal(ref oKey);
			os.UnMarshal(conf);
			m_oMapCfg.Add(oKey,conf);
		}
		catch(Exception)
		{
			//出错了
			CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error",(object)strFilePath , (object)oKey ); 
			return false;
		}

		return true;
	}
	//加载摘要表文件
	private bool _RealLoadTableAbstract(string strFilePath)
	{

		// The abstract is loaded at most once per instance.
		if(m_oTableAbstract!=null) return true;

		// Fails unless abstract mode is on and the table is binary.
		if(!DailyTaskActivityTable.HasTableAbstract) return false;
		if(m_bIsTabFile) return false;
		if(strFilePath == "") return false;
		//尝试加载摘要表
		try
		{
			//读取文件
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			// The stream stays open after success so _ReadLoadByKey can keep seeking into it.
			m_oFileStream =	m_pFileReader.OpenFile(strFilePath);

			if(m_oFileStream == null)
			{
				return false;
			}

			uint dwOffset = 0;
			DailyTaskActivityTableAbstract oTableAbstract = new DailyTaskActivityTableAbstract();

			//读实际摘要表长度
			os.Clear();
			// The first 4 bytes hold the abstract length, which is read before the abstract
			// itself.
			os.Resize(4);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0 , 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::_LoadTableAbstract4, Load file '{0}' fail",(object)strFilePath );
				return false;
			}

			//摘要表长度
			uint dwDataSize = 0;
			os.UnMarshal(ref dwDataSize);

			//读摘要表
			os.Clear();
			// The abstract body, begin offset included, starts right after that 4-byte length.
			os.Resize(dwDataSize);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset+4 , os.Data(), 0 , (int)dwDataSize) != dwDataSize)
			{
				CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::_LoadTableAbstract5, Load file '{0}' fail",(object)strFilePath );
				return false;
			}

			//读开始数据位置
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

			//解包
			while(!os.eos())
			{
				//key
				ushort wTableKey = 0;
				// Each entry is a key, then an offset, then a size, in the order CreateOctetsFile
				// writes them.
				TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref wTableKey);
				os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwOffset);
				os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwSize);

				// Add throws on a duplicate key, and the catch below turns that into a failed
				// load.
				oTableAbstract.m_oMapKey2OffsetInfo.Add(wTableKey,oTableAbstractOffsetInfo);
			}

			// Assigned only after the whole abstract has been decoded, so a failure leaves no
			// partial abstract cached.
			m_oTableAbstract = oTableAbstract;

		}catch(Exception)
		{
			//出错了
			CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error",(object)strFilePath); 
			return false;
		}

		return true;
	}
	
	///关闭打开的摘要表文件
	public void UnInit()
	{
		//关闭摘要表文件
		if(m_oFileStream != null)
		{
			// Lets on-demand reads stop; later reads through _ReadLoadByKey will not find an open
			// stream.
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
	
	//获取摘要表
	public DailyTaskActivityTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
}
