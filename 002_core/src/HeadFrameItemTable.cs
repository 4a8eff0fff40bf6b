using OBBENOR;
using System;
using System.Collections.Generic;
using System.IO;

//头像框配置数据表
public class HeadFrameItemTable
{
	private SortedDictionary<uint, HeadFrameCfg> m_oMapCfg = new SortedDictionary<uint, HeadFrameCfg>();

	private CTableMgr							m_oTableMgr;
	private String m_strFileName;
	private String m_strRealFileName;
	private Boolean m_bRealLoad;
	private Boolean m_bIsTabFile;

	private IFileReader m_pFileReader;

	private FileStream m_oFileStream;

	public static Boolean HasTableAbstract;


	public class HeadFrameItemTableAbstract
	{
		public SortedDictionary<UInt32, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt32, TableAbstractOffsetInfo>();
		public UInt32 m_dwBeginDataOffset;
	}
	private HeadFrameItemTableAbstract m_oTableAbstract = null;


	private Boolean _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		String strFileName = "";
		var index = m_strFileName.LastIndexOf('.');
		if (index >= 0)
		{
			if (m_strFileName.Substring(index + 1) == "bytes")
			{
				var tmpIndex = m_strFileName.Substring(0, index).LastIndexOf('.');
				if (tmpIndex >= 0)
				{
					index = tmpIndex;
				}
			}

			strFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}

		return false;
	}

	public Boolean RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		String strFileName = "";
		var index = m_strFileName.LastIndexOf('.');
		if (index >= 0)
		{
			if (m_strFileName.Substring(index + 1) == "bytes")
			{
				var tmpIndex = m_strFileName.Substring(0, index).LastIndexOf('.');
				if (tmpIndex >= 0)
				{
					index = tmpIndex;
				}
			}

			strFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}

		return false;
	}

	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if (m_oTableAbstract == null)
		{
			return;
		}
		if (HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
	}

	public Boolean _RealLoad(String strFileName)
	{
		if (m_bRealLoad)
		{
			return true;
		}

		if (strFileName == "")
		{
			return false;
		}

		if (m_bIsTabFile == false)
		{
			if (!HasTableAbstract)
			{
				var os = m_oTableMgr.os;
				os.Clear();
				if (!m_pFileReader.ReadOctetsFile(strFileName, os))
				{
					return false;
				}
				try
				{
					os.UnMarshal(m_oMapCfg);
				}
				catch (Exception e)
				{
					CLogProcessor.Instance().LOG_CRI("HeadFrameItemTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					if (_RealLoadTableAbstract(strFileName) == false)
					{
						return false;
					}

					var os = m_oTableMgr.os;
					os.Clear();
					var count = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(count);
					if (m_pFileReader.ReadFile(m_oFileStream, (Int32)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (Int32)count) != count)
					{
						CLogProcessor.Instance().LOG_CRI("HeadFrameItemTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					while (!os.eos())
					{
						UInt32 oKey = 0;
						var cfg = new HeadFrameCfg();
						os.UnMarshal(ref oKey);
						os.UnMarshal(cfg);
						if (!m_oMapCfg.ContainsKey(oKey))
						{
							m_oMapCfg.Add(oKey, cfg);
						}
					}
				}
				catch (Exception e)
				{
					CLogProcessor.Instance().LOG_CRI("HeadFrameItemTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}
		else
		{
			var strFileContent = m_pFileReader.ReadFile(strFileName);
			if (strFileContent == null || strFileContent.Equals(string.Empty))
			{
				return false;
			}

			TxtTabFile oRoleTable = new TxtTabFile(false);
			if (!oRoleTable.LoadContent(strFileContent))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}

			UInt32 index = 0;
			for (int iRow = 0; iRow < oRoleTable.GetRowCount(); iRow++)
			{
				String m;
				oRoleTable.GetUtf16StringWithoutEmpty(iRow, "ItemID", "", out m);
				UInt32 itemid = 0;
				oRoleTable.GetUInt32(iRow, "ItemID", 0, out itemid);

				if (m == "" && iRow == 0)
				{
					m_bRealLoad = true;
					return true;
				}

				HeadFrameCfg index2 = null;
				if ((m != "" && index != itemid) || (iRow == 0))
				{
					if (_GetHeadFrameCfg(itemid) != null)
					{
						CLogProcessor.Instance().LOG_CRI("HeadFrameItemTable::Load, Error in line {0}, Key '{1}' already exists!", iRow + 3, itemid);
						return false;
					}
					index2 = new HeadFrameCfg();
					index2.m_dwItemID = itemid;
					oRoleTable.GetUInt32(iRow, "FrameID", 0, out index2.m_dwFrameID);
					oRoleTable.GetUInt32(iRow, "Duration", 0, out index2.m_dwDuration);
					oRoleTable.GetUInt32(iRow, "Extra", 0, out index2.m_dwExtra);

					m_oMapCfg[index2.m_dwItemID] = index2;
				}
				else
				{
					itemid = index;
				}
				index2 = _GetHeadFrameCfg(itemid);

				index = index2.m_dwItemID;
			}
			m_bRealLoad = true;
			return true;
		}
	}

	public Boolean Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, Boolean bRealLoad, Boolean bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;


		return !bRealLoad || RealLoad();
	}

	public Boolean CreateOctetsFile()
	{
		if (m_bIsTabFile == false)
		{
			return false;
		}
		if (m_bRealLoad == false)
		{
			if (!RealLoad())
			{
				return false;
			}
		}

		if (!HasTableAbstract)
		{
			var os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
#if UNITY_DLL
			var pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
#else
			var pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
#endif

			pFile.Write(os.Data(), 0, (Int32)os.Size());
			pFile.Flush();
			pFile.Close();
		}
		else
		{
			var oTableAbstract = new HeadFrameItemTable.HeadFrameItemTableAbstract();
			TableAbstractOffsetInfo oTableAbstractOffsetInfo;

			var os = m_oTableMgr.os;
			os.Clear();
#if UNITY_DLL
			FileStream pFile = null;
#else
			FileStream pFile = null;
#endif

			foreach (var index in m_oMapCfg)
			{
				oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();

				oTableAbstractOffsetInfo.m_dwOffset = os.Size();
				os.Marshal(index.Key);
				os.Marshal(index.Value);
				oTableAbstractOffsetInfo.m_dwSize = os.Size() - oTableAbstractOffsetInfo.m_dwOffset;

				oTableAbstract.m_oMapKey2OffsetInfo[index.Key] = oTableAbstractOffsetInfo;
			}
			COctetsStream os2 = new COctetsStream();
			UInt32 tmp2 = 0;
			os2.Marshal(tmp2);
			var dwBeginDataOffset = os2.Size();

			os2.Marshal(tmp2);
			foreach (var index in  oTableAbstract.m_oMapKey2OffsetInfo)
			{
				os2.Marshal(index.Key);
				os2.Marshal(index.Value.m_dwOffset);
				os2.Marshal(index.Value.m_dwSize);
			}

			os2.Set(dwBeginDataOffset - 4, os2.Size() - dwBeginDataOffset);
			os2.Set(dwBeginDataOffset, os2.Size());
			os2.PushBack(os.Data(), os.Size());
#if UNITY_DLL
			pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
#else
			pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
#endif

			pFile.Write(os2.Data(), 0, (Int32)os2.Size());
			pFile.Flush();
			pFile.Close();
		}
		return true;
	}

	public HeadFrameCfg GetHeadFrameCfg(UInt32 key)
	{
		HeadFrameCfg pCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pCfg))
		{
			if (pCfg != null)
			{
				return pCfg;
			}
		}

		if (HasTableAbstract == false || m_bIsTabFile == true)
		{
			if (m_bRealLoad == false && !RealLoad())
			{
				return null;
			}
		}
		else
		{
			if (!_LoadTableAbstract())
			{
				return null;
			}
			TableAbstractOffsetInfo pOffsetInfo = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffsetInfo))
			{
				return null;
			}

			_ReadLoadByKey(m_strRealFileName, key);
		}

		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);

		return pCfg;
	}
	private HeadFrameCfg _GetHeadFrameCfg(UInt32 key)
	{
		HeadFrameCfg index = null;
		if (!m_oMapCfg.TryGetValue(key, out index)) return null;
		return index;
	}

	public SortedDictionary<UInt32, HeadFrameCfg> GetAllHeadFrameCfg()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}

	public UInt32 GetCount()
	{
		if (HasTableAbstract == false || m_bIsTabFile == true)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0;
			}
			return (UInt32)m_oMapCfg.Count;
		}
		else
		{
			if (!_LoadTableAbstract())
			{
				return 0;
			}
			return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}

	}

	public Boolean HasRealLoad
	{
		get
		{
			return m_bRealLoad;
		}
	}

	public String GetFileName()
	{
		return m_strFileName;
	}

	public String GetRealFileName()
	{
		return m_strRealFileName;
	}

	private Boolean _ReadLoadByKey(String strFilePath, UInt32 oKey)
	{
		if (m_oTableAbstract == null)
		{
			return false;
		}

		if (m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}

		TableAbstractOffsetInfo pOffsetInfo = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pOffsetInfo))
		{
			return false;
		}
		try
		{
			var os = m_oTableMgr.os;
			os.Clear();
			os.Resize(pOffsetInfo.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (Int32)(m_oTableAbstract.m_dwBeginDataOffset + pOffsetInfo.m_dwOffset), os.Data(), 0, (Int32)pOffsetInfo.m_dwSize) != pOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("HeadFrameItemTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			HeadFrameCfg cfg = new HeadFrameCfg();
			os.UnMarshal(ref oKey);
			os.UnMarshal(cfg);
			m_oMapCfg.Add(oKey, cfg);
		}
		catch (Exception e)
		{
			CLogProcessor.Instance().LOG_CRI("HeadFrameItemTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error",
				strFilePath, oKey);
			return false;
		}

		return true;
	}

	private Boolean _RealLoadTableAbstract(String strFilePath)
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
			var os = m_oTableMgr.os;
			os.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
			{
				return false;
			}

			UInt32 pos = 0;
			UInt32 dwSize = 4;

			var oTableAbstract = new HeadFrameItemTable.HeadFrameItemTableAbstract();
			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (Int32)(pos), os.Data(), 0, (Int32)(dwSize)) != (dwSize))
			{
				CLogProcessor.Instance().LOG_CRI("HeadFrameItemTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			UInt32 dwTableAbstractSize = 0;
			os.UnMarshal(ref dwTableAbstractSize);
			os.Clear();
			os.Resize(dwTableAbstractSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (Int32)(pos) + 4, os.Data(), 0, (Int32)(dwTableAbstractSize)) != (dwTableAbstractSize))
			{
				CLogProcessor.Instance().LOG_CRI("HeadFrameItemTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				UInt32 oKey = 0;
				TableAbstractOffsetInfo pOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref oKey);
				os.UnMarshal(ref pOffsetInfo.m_dwOffset);
				os.UnMarshal(ref pOffsetInfo.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, pOffsetInfo);
			}
			m_oTableAbstract = oTableAbstract;
		}
		catch (Exception e)
		{
			CLogProcessor.Instance().LOG_CRI("HeadFrameItemTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public HeadFrameItemTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
	
}
