/*
 * Loads a table of BattleFieldHeroReviveCfg records keyed by a UInt16 from a tab-separated text
 * file or from an exported binary ".bytes" file, and can write such a binary file from a loaded
 * tab table. When the static HasTableAbstract is set and the source is binary, only a header of
 * key-to-offset entries is read first, the file stream stays open, and each record is read on
 * first lookup by GetBattleFieldHeroReviveCfg. Otherwise the whole file is read into m_oMapCfg on
 * RealLoad. Load must run first, because it supplies the table manager, whose shared stream buffer
 * every read and write reuses, and the file reader.
 */
using System;
using OBBENOR;

public class BattleFieldHeroReviveTable
{
	/// <summary>
	/// Header of an abstract-mode file: where the record data block begins in the file, and for
	/// each key the offset and size of its record, relative to that start.
	/// </summary>
	public class BattleFieldHeroReviveTableAbstract
	{
		public uint	m_dwBeginDataOffset	=0;
		public System.Collections.Generic.SortedDictionary<System.UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo	= new System.Collections.Generic.SortedDictionary<System.UInt16, TableAbstractOffsetInfo>();
	};
	private CTableMgr	m_oTableMgr;
	private string		m_strFileName;
	private string		m_strRealFileName;		//在编辑模式下，用于存储读取哪一个文件

	/// <summary>
	/// Record cache. A full load fills it at once; abstract mode adds one record per first lookup.
	/// In tab files the key comes from the "ReviveCount" column.
	/// </summary>
	private System.Collections.Generic.SortedDictionary<System.UInt16, BattleFieldHeroReviveCfg>	m_oMapCfg	= new System.Collections.Generic.SortedDictionary<System.UInt16, BattleFieldHeroReviveCfg>();
	private bool		m_bRealLoad	= false;
	private	bool		m_bIsTabFile =false;

	private	IFileReader	m_pFileReader;

	//由于一次读取表即会打开多个文件，因此使用多个U3D的TextAsset的来存储文件内容（16进制的字节流）的方式不太可行，最好是每次读取时都打开文件
	private System.IO.FileStream	m_oFileStream	= null;					//这个表的文件流对象
	/// <summary>
	/// Stays null until a header read succeeds. After that, _RealLoadTableAbstract returns at once,
	/// so the header is read at most once per instance.
	/// </summary>
	private BattleFieldHeroReviveTableAbstract	m_oTableAbstract	= null;
	/// <summary>
	/// Static, so it switches the load mode for every table instance at once.
	/// </summary>
	public static		bool	HasTableAbstract	= false;				//设置配置表数据读取方式

	/// <summary>
	/// 加载配置表的摘要文件
	/// 如果在该配置表所关联的一本策划表的目录中，
	/// 有一个同名的配置表数据文件，则会尝试读取这个文件; 否则会尝试读取后缀名为"_" + m_strTableFileNameSuffix + ".bytes"的文件.
	/// 注意，只有当通过 ChangeTableLoadType 函数设置了HasTableAbstract为true的时候才有效.
	/// </summary>
	/// <returns></returns>
	private bool _LoadTableAbstract()
	{
		if(_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName	=m_strFileName;
			return true;
		}

		//捕获一些异常."Shop.bytes" => "Shop_MaxStar.bytes"
		string strFileNameFormat	="";
		// Splices the manager's suffix in before the extension. With suffix S, "Hero.bytes"
		// becomes "Hero_S.bytes" and "Hero.txt.bytes" becomes "Hero_S.txt.bytes", because a
		// ".bytes" ending moves the split to the dot before it. "Hero" becomes "Hero_S".
		int nCharIndex	=m_strFileName.LastIndexOf('.');
		if(nCharIndex>=0)
		{
			if(m_strFileName.Substring(nCharIndex+1)=="bytes")
			{
				int nCharIndex2	=m_strFileName.Substring(0,nCharIndex).LastIndexOf('.');
				if(nCharIndex2>=0)
				{
					nCharIndex	=nCharIndex2;
				}
			}
			
			strFileNameFormat	=m_strFileName.Substring(0,nCharIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nCharIndex);
		}
		else
		{
			strFileNameFormat	=m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoadTableAbstract(strFileNameFormat))
		{
			m_strRealFileName	=strFileNameFormat;
			return true;
		}

		return false;
	}

	public bool	RealLoad()
	{
		// Tries the configured name first, then the suffixed name. Whichever succeeds is
		// remembered in m_strRealFileName, which later record reads and CreateOctetsFile use.
		if(_RealLoad(m_strFileName))
		{
			m_strRealFileName	=m_strFileName;
			return true;
		}

		//捕获一些异常."Shop.bytes" => "Shop_MaxStar.bytes"
		string strFileNameFormat	="";
		int nCharIndex	=m_strFileName.LastIndexOf('.');
		if( nCharIndex>=0 )
		{
			if(m_strFileName.Substring(nCharIndex+1)=="bytes")
			{
				int nCharIndex2	=m_strFileName.Substring(0,nCharIndex).LastIndexOf('.');
				if(nCharIndex2>=0)
				{
					nCharIndex	=nCharIndex2;
				}
			}

			strFileNameFormat	=m_strFileName.Substring(0,nCharIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nCharIndex);
		}
		else
		{
			strFileNameFormat	=m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoad(strFileNameFormat))
		{
			m_strRealFileName	=strFileNameFormat;
			return true;
		}

		return false;
	}

	public void ProfileLoaded(System.Text.StringBuilder sb )
	{
		// Writes nothing until a header has been loaded, so a table in full-load mode adds no
		// line.
		if(m_oTableAbstract==null)
		{
			return ;
		}

		if( HasTableAbstract )
		{
			sb.Append("FileName="+m_strFileName+" Total="+m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()+" Loaded="+m_oMapCfg.Count.ToString()+"\n");
		}
		else
		{
			sb.Append("FileName="+m_strFileName+" Loaded="+m_oMapCfg.Count.ToString()+"\n");
		}
	}
	
	public bool	_RealLoad(string strFileName)
	{
		// Once a load has succeeded, later calls return true without reading, whatever file name
		// is passed.
		if( m_bRealLoad )
		{
			return true;
		}

		if( strFileName == "" )
		{
			return false;
		}
		
		if( !m_bIsTabFile )
		{
			//非tab文件，说明是导出文件"m_strFileName.bytes"
			if(!HasTableAbstract)
			{
				//传统模式
				COctetsStream	os = m_oTableMgr.os;
				// The buffer belongs to the table manager and is shared, so every user clears it
				// before filling it.
				os.Clear();
				if( !m_pFileReader.ReadOctetsFile(strFileName, (IOctetsStream)os) )
				{	
					return false;
				}
				
				try
				{
					os.UnMarshal(m_oMapCfg);
				}catch(Exception)
				{
					CLogProcessor.Instance().LOG_CRI("BattleFieldHeroReviveTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					if(!_RealLoadTableAbstract(strFileName) )
					{
						return false;
					}

					{
						COctetsStream	os=m_oTableMgr.os;
						os.Clear();

						// Everything after the header is record data, so its length is the file
						// length minus the data start offset.
						uint dwSize=(uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
						os.Clear();
						os.Resize(dwSize);
						if( m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize)!=dwSize)
						{
							CLogProcessor.Instance().LOG_CRI("BattleFieldHeroReviveTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
							return false;
						}

						// Each record in the data block is stored as its key followed by the
						// record, matching what CreateOctetsFile writes.
						while (!os.eos())
						{
							UInt16 oKey=new UInt16();
							BattleFieldHeroReviveCfg oCfg=new BattleFieldHeroReviveCfg();

							os.UnMarshal(ref oKey);
							os.UnMarshal(oCfg);
								
							// If a key appears twice, the first record is kept and later ones are
							// dropped without an error.
							if( !m_oMapCfg.ContainsKey(oKey) )
							{
								m_oMapCfg.Add(oKey, oCfg);
							}
						}
					}
				}catch(Exception)
				{
					CLogProcessor.Instance().LOG_CRI("BattleFieldHeroReviveTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}

			//关闭文件流
			if( m_oFileStream!=null )
			{
				// The stream opened by the header read is closed here because the whole table is
				// now cached.
				m_oFileStream.Close();
			}

			m_bRealLoad	=true;
		}
		else
		{
			//tab文件
			string str	=m_pFileReader.ReadFile(strFileName);
			// A null or empty text counts as a failed load, and m_bRealLoad stays false.
			if (str==null || str.Equals(string.Empty))
			{
				return false;
			}

			TxtTabFile	oTableFile	=new TxtTabFile(false);
			if( !oTableFile.LoadContent(str) )
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}

			UInt16 wParentKey	=0;
			// A row whose key cell is empty continues the record above it. wParentKey carries the
			// key of the most recent record from row to row.
			for( int i=0; i!=oTableFile.GetRowCount(); i++ )
			{
				//若首行主键为空，则结束读取
				string strTmpStr;
				oTableFile.GetUtf16StringWithoutEmpty(i, "ReviveCount", "", out strTmpStr);
				
				UInt16 key	=0;
				oTableFile.GetUInt16(i, "ReviveCount", 0, out key);

				// An empty key in the very first row means the table has no records. It is marked
				// loaded and left empty.
				if( strTmpStr=="" && i==0 )
				{
					m_bRealLoad	=true;
					return true;
				}
				

				BattleFieldHeroReviveCfg pCfg = null;
				// A row starts a new record when it is the first row or when its key is non-empty
				// and differs from the row above. For keys 1, empty, 2, 2, row 0 creates 1, row 1
				// joins 1, row 2 creates 2, and row 3 joins 2 because its key matches the parent.
				if((strTmpStr!="" && wParentKey!=key) || i==0  )
				{
					//1.凡是导出模式（即不允许主键字段为空）
					//2.新增行
					if( _GetBattleFieldHeroReviveCfg(key)!=null )
					{
						CLogProcessor.Instance().LOG_CRI("BattleFieldHeroReviveTable::Load, Error in line {0}, Key '{1}' already exists!", i+3, key);
						return false;
					}

					pCfg	=new BattleFieldHeroReviveCfg();
					pCfg.m_wReviveCount	=key;
					// ReviveSeconds is read only on rows that start a record. Continuation rows
					// add no fields here.
					oTableFile.GetUInt32(i, "ReviveSeconds",0 ,out pCfg.m_dwReviveSeconds); 
					m_oMapCfg[pCfg.m_wReviveCount]	=pCfg;
				}
				else
				{
					//主键为空，表示这是新增的一个属性
					key	=wParentKey;
				}

				// Looking the record up again gives a valid parent for both branches, the new
				// record or the earlier one.
				pCfg	=_GetBattleFieldHeroReviveCfg(key);
				wParentKey	=pCfg.m_wReviveCount;
			}
		}

		m_bRealLoad	=true;
		return true;
	}
	
	/// <summary>
	/// Only stores the collaborators and mode. The file is read now only if bRealLoad is true;
	/// otherwise it is read on first access. bIsTabFile defaults to true.
	/// </summary>
	public bool	Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile=true )
	{
		m_oTableMgr	= oTableMgr;
		m_strFileName	= strFileName;
		m_pFileReader	=pFileReader;
		m_bIsTabFile =bIsTabFile;

		if(bRealLoad)
		{
			if(!RealLoad())
			{
				return false;
			}
		}
		return true;
	}

	public bool CreateOctetsFile()
	{
		// Binary files can only be produced from a tab source. The output is written to
		// m_strRealFileName with ".bytes" appended.
		if( !m_bIsTabFile )
		{
			return false;
		}

		if( !m_bRealLoad )
		{
			if(!RealLoad())
			{
				return false;
			}
		}

		if(!HasTableAbstract)
		{
			//传统模式
			COctetsStream	os =m_oTableMgr.os;
			os.Clear();

			os.Marshal(m_oMapCfg);

			System.IO.FileStream oOctetStream	=new System.IO.FileStream(m_strRealFileName+".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			oOctetStream.Write(os.Data(), 0, (int)os.Size());
			oOctetStream.Flush();
			oOctetStream.Close();
		}
		else
		{
			//使用摘要模式
			BattleFieldHeroReviveTableAbstract oTabAbstract	=new BattleFieldHeroReviveTableAbstract();

			COctetsStream	os =m_oTableMgr.os;
			os.Clear();

			System.IO.FileStream	oOctetStream	=null;
			// Each record's offset is the buffer size before its key and record are marshalled,
			// and its size is the growth after. These sizes let _ReadLoadByKey read exactly one
			// record later.
			foreach (System.Collections.Generic.KeyValuePair<System.UInt16, BattleFieldHeroReviveCfg> it in m_oMapCfg)
			{
				TableAbstractOffsetInfo	oInfo	=new TableAbstractOffsetInfo();
				oInfo.m_dwOffset		=os.Size();
	
				os.Marshal(it.Key);
				os.Marshal(it.Value);

				oInfo.m_dwSize			=os.Size() - oInfo.m_dwOffset;
				oTabAbstract.m_oMapKey2OffsetInfo[it.Key]	=oInfo;
			}

			{
				// The header layout is the block size, then the data start offset, then key,
				// offset and size for each key. Both uints are first written as placeholders and
				// patched once the entries are known.
				COctetsStream	os1	=new COctetsStream();
				
				//记录摘要信息的块的长度
				uint	dwAbstractBlockSize	=0;
				os1.Marshal(dwAbstractBlockSize);

				//记录数据块的起始偏移
				uint	dwDataBeginOffset	=os1.Size();
				os1.Marshal(dwAbstractBlockSize);

				foreach (System.Collections.Generic.KeyValuePair<System.UInt16, TableAbstractOffsetInfo> it2 in oTabAbstract.m_oMapKey2OffsetInfo)
				{
					os1.Marshal(it2.Key);
					os1.Marshal(it2.Value.m_dwOffset);		//本条数据在总数据块的偏移
					os1.Marshal(it2.Value.m_dwSize);		//本条数据的占据的内存空间大小
				}

				//修改数据块的起始偏移，摘要块的大小
				os1.Set(dwDataBeginOffset - 4, os1.Size() - dwDataBeginOffset);		//摘要块的大小
				os1.Set(dwDataBeginOffset, os1.Size());								//数据块起始偏移

				//将数据块members追加到abstractStream的末尾
				os1.PushBack(os.Data(), os.Size());

				oOctetStream	=new System.IO.FileStream(m_strRealFileName+".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				oOctetStream.Write(os1.Data(), 0, (int)os1.Size());
				oOctetStream.Flush();
				oOctetStream.Close();
			}
		}

		return true;
	}


	/// <summary>
	/// 根据key获取对应的value
	/// 若当前HasTableAbstract为true（且非tab文件），则获取的方式是"从摘要文件读取摘要加载模式"
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public BattleFieldHeroReviveCfg GetBattleFieldHeroReviveCfg(System.UInt16 key)
	{
		// The cache is checked first. A reload happens only when the key is missing or maps to
		// null.
		BattleFieldHeroReviveCfg oCfg	=null;
		if( m_oMapCfg.TryGetValue(key, out oCfg) )
		{
			if(oCfg!=null)
			{
				return oCfg;
			}
		}

		/// 开始重加载
		if( HasTableAbstract && !m_bIsTabFile )
		{
			// The header is loaded lazily. Keys that are absent from the header return null
			// without touching the data block.
			if(!_LoadTableAbstract())
			{
				return null;
			}

			TableAbstractOffsetInfo	oInfo	=null;
			if( m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo) )
			{
				//读取key对应的元素至m_oMapCfg
				_ReadLoadByKey(m_strRealFileName, key);
			}
			else
			{
				return null;
			}
		}
		else
		{
			/// 没有开启加载摘要|tab格式强制不使用摘要模式
			if(!m_bRealLoad)
			{
				// Non-abstract mode or tab source: the whole table is loaded once, and a key
				// missing after that gives null.
				if(!RealLoad())
				{
					return null;
				}
			}
		}
		
		//重加载之后m_oMapCfg中的内容可能已变化
		//因此需要重新读取这个value
		oCfg	=null;
		// The lookup is repeated because the reload may have added the record.
		m_oMapCfg.TryGetValue(key, out oCfg);
		return oCfg;
	}
	//只是缓存，不会重加载
	private BattleFieldHeroReviveCfg _GetBattleFieldHeroReviveCfg(System.UInt16 key)
	{ 
		BattleFieldHeroReviveCfg pCfg = null; 
		if( !m_oMapCfg.TryGetValue( key, out pCfg ) )
		{ 
			return null; 
		}
		return pCfg; 
	}
	/// <summary>
	/// 获取该表中所有的value的集合
	/// </summary>
	/// <returns></returns>
	public System.Collections.Generic.SortedDictionary<System.UInt16, BattleFieldHeroReviveCfg> GetAllBattleFieldHeroReviveCfg()
	{
		if(!m_bRealLoad)
		{
			if(!RealLoad())
			{
				return null;
			}
		}

		return m_oMapCfg;
	}

	/// <summary>
	/// 获取该表全部记录的个数，若是大文件模式
	/// 则如果表摘要读取失败，会返回0，其他情况会返回实际的个数
	/// </summary>
	/// <returns></returns>
	public uint GetCount()
	{
		// In abstract mode the count comes from the header entries, so no record needs to be read.
		if(HasTableAbstract && !m_bIsTabFile)
		{
			if(!_LoadTableAbstract())
			{
				return 0;
			}

			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
		else
		{
			if(!m_bRealLoad)
			{
				if(!RealLoad())
				{
					return 0;
				}
			}
		}

		return (uint)m_oMapCfg.Count;
	}

	public bool	HasRealLoad{
		get{
			return m_bRealLoad;
		}
	}
	
	/// <summary>
	/// 获取该表原始文件的相对目录
	/// </summary>
	/// <returns></returns>
	public string GetFileName() 
	{
		return m_strFileName; 
	}

	/// <summary>
	/// 获取该表原始文件加载后的文件目录
	/// </summary>
	/// <returns></returns>
	public string GetRealFileName() 
	{
		return m_strRealFileName; 
	}
	
	/// <summary>
	/// 根据 oKey从配置表中读取相应记录的缓冲，并转换为Cfg类后加载至 m_oMapCfg中
	/// </summary>
	/// <param name="strFilePath"></param>
	/// <param name="oKey"></param>
	/// <returns></returns>
	private bool _ReadLoadByKey(string strFilePath, System.UInt16 oKey)
	{
		// Needs a loaded header and the stream it left open.
		if(m_oTableAbstract == null )
		{
			return false;
		}

		//已经存在相应的记录
		if( m_oMapCfg.ContainsKey( oKey ) == true )
		{
			return true;
		}

		TableAbstractOffsetInfo	oInfo	=null;
		if( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo) )
		{
			return false;
		}

		try
		{
			COctetsStream	os =m_oTableMgr.os;
			os.Clear();
			os.Resize(oInfo.m_dwSize);
			// Seeks to the data start plus the record offset and reads exactly the recorded size.
			// A short read fails the lookup.
			if( m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset + (int)oInfo.m_dwOffset, os.Data(), 0, (int)oInfo.m_dwSize)!=oInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("BattleFieldHeroReviveTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}

			//分析
			BattleFieldHeroReviveCfg	oCfg	=new BattleFieldHeroReviveCfg();

			// The stored bytes begin with the key, so it is read back before the record.
			os.UnMarshal(ref oKey);
			os.UnMarshal(oCfg);
			m_oMapCfg.Add(oKey, oCfg);
		}catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("BattleFieldHeroReviveTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

		return true;
	}

	/// <summary>
	/// 加载摘要信息，并重新赋值m_oFileStream
	/// 注意，若加载过程中出现错误，则m_oFileStream会保持在本次调用的状态
	/// </summary>
	/// <param name="strFilePath"></param>
	/// <returns></returns>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// Header reading applies only to binary files in abstract mode, and a cached header
		// short-circuits it.
		if(m_oTableAbstract!=null)
		{
			return true;
		}

		if(!HasTableAbstract)
		{
			return false;
		}

		//tab文件也无摘要
		if( m_bIsTabFile )
		{
			return false;
		}

		if( strFilePath == "" )
		{
			return false;
		}
		
		try
		{
			COctetsStream	os =m_oTableMgr.os;
			os.Clear();

			//打开文件流
			m_oFileStream			=m_pFileReader.OpenFile(strFilePath);
			// The opened stream is kept in m_oFileStream for later record reads and stays assigned
			// even if a later step fails.
			if( m_oFileStream==null )
			{
				return false;
			}
			//以下开始摘要读取
			uint	dwBeginOffsetInOctetsFile	=0;			//摘要信息在整个文件中的起始偏移

			BattleFieldHeroReviveTableAbstract	oTabAbstract	=new BattleFieldHeroReviveTableAbstract();

			os.Clear();
			// The first 4 bytes of the file hold the size of the header block that follows.
			os.Resize(4);
			if( m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffsetInOctetsFile, os.Data(), 0, 4)!=4)
			{
				CLogProcessor.Instance().LOG_CRI("BattleFieldHeroReviveTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}

			uint dwAbstractBlockSize	=0;
			os.UnMarshal(ref dwAbstractBlockSize);

			os.Clear();
			// The header block starts at byte 4 and holds the data start offset and then the key
			// entries until the stream ends.
			os.Resize(dwAbstractBlockSize);
			if( m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffsetInOctetsFile + 4, os.Data(), 0, (int)(dwAbstractBlockSize))!=dwAbstractBlockSize)
			{
				CLogProcessor.Instance().LOG_CRI("BattleFieldHeroReviveTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}

			os.UnMarshal(ref oTabAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				UInt16	wKey	=0;
				TableAbstractOffsetInfo	oInfo	=new TableAbstractOffsetInfo();

				os.UnMarshal(ref wKey);
				os.UnMarshal(ref oInfo.m_dwOffset);
				os.UnMarshal(ref oInfo.m_dwSize);

				oTabAbstract.m_oMapKey2OffsetInfo.Add(wKey, oInfo);
			}

			m_oTableAbstract	=oTabAbstract;
		}catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("BattleFieldHeroReviveTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		return true;
	}

	public void	UnInit()
	{
		// Releases the stream kept open for record reads. Clearing it to null keeps a second call
		// harmless.
		if(m_oFileStream!=null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream=null;
		}
	}

	public BattleFieldHeroReviveTableAbstract	TableAbstract{
		get{
			return m_oTableAbstract;
		}
	}
}
