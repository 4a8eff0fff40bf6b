using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

public class GodcastAttrTable
{
    //内部数据
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    private bool m_bRealLoad;
    private bool m_bIsTabFile;//是否是配置文件
    private IFileReader m_pFileReader;//文件读取器
    private FileStream m_oFileStream;//当前的文件流
    private GodcastAttrTableAbstract m_oTableAbstract;//当前的文件摘要
    public static bool HasTableAbstract = false;//是否是大数据文件模式(只使用最简单的2进制序列化媒介实现该模式)
    private SortedDictionary<uint,GodcastAttrCfg> m_oMapCfg=new SortedDictionary<uint,GodcastAttrCfg>();
	
    #if true
    //读取文件后是否有摘要内容
    public class  GodcastAttrTableAbstract
    {
        public uint m_dwBeginDataOffset;                                             //内容的偏移位置
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();//摘要信息
    };
    private bool _LoadTableAbstract()
    {
        //优先读取正式的文件
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
		
        //读取数据文件
		string strDataFileName = "";
		int DataIndex = m_strFileName.LastIndexOf('.');
		if(DataIndex >=0)
		{
			if(m_strFileName.Substring(DataIndex+1) =="bytes")
			{	
				int PreIndex = m_strFileName.Substring(0,DataIndex).LastIndexOf('.');
				if(PreIndex >=0 )
				{
					DataIndex = PreIndex;
				}
			}
			strDataFileName = m_strFileName.Substring(0,DataIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(DataIndex);
		}
		else
		{
			strDataFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
        if (_RealLoadTableAbstract(strDataFileName))
        {
            m_strRealFileName = strDataFileName;
            return true;
        }
		
        return false;
    }
	public bool RealLoad()
	{
		//优先读取正式的文件
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
		
		string strDataFileName = "";
		int DataIndex = m_strFileName.LastIndexOf('.');
		if(DataIndex >=0)
		{
			if(m_strFileName.Substring(DataIndex+1) =="bytes")
			{	
				int PreIndex = m_strFileName.Substring(0,DataIndex).LastIndexOf('.');
				if(PreIndex >=0 )
				{
					DataIndex = PreIndex;
				}
			}
			strDataFileName = m_strFileName.Substring(0,DataIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(DataIndex);
		}
		else
		{
			strDataFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		//如果读取失败，则尝试读取数据文件
		if (_RealLoad(strDataFileName))
		{
			m_strRealFileName = strDataFileName;
            return true;			
		}
		
		return false;
	}
    public void ProfileLoaded(StringBuilder sb)
    {
        if (null == m_oTableAbstract)
        {
            return ;
        }
		
        if (HasTableAbstract)
        {
            sb.Append("FileName=" +m_strFileName+ " Total="+m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()+" Loaded="+m_oMapCfg.Count.ToString()+"\n");
        }
        else
        {
            sb.Append("FileName=" +m_strFileName+ " Loaded="+m_oMapCfg.Count.ToString()+"\n");
        }
    }
	
	//重新装载内容
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad)
        {
            return true;
        }
		
		if (strFileName=="")
		{
			return false;
		}
		
        //根据文件类型进行不同的加载
        if (m_bIsTabFile == false)
        {
            //序列化的文件
            if (HasTableAbstract == false)
            {
                //没有索引表的小文件
                COctetsStream os=m_oTableMgr.os;
                os.Clear();     //清空以前的数据
                if (m_pFileReader.ReadOctetsFile(strFileName, os) == false)
                {
                    return false;                    
                }

                //读取内容
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch
                {
                    CLogProcessor.Instance().LOG_CRI("GodcastAttrTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }				
            }
            else
            {
                //有索引表的大文件
                try
                {
                    if (_RealLoadTableAbstract(strFileName) == false)
                    {
                        return false;
                    }

                    //根据摘要信息来读取文件
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();     //清空以前的数据
                    uint oBufferSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();     //清空以前的数据
                    os.Resize(oBufferSize);     //设置大小
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)oBufferSize) != oBufferSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("GodcastAttrTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    //读取配置内容
                    uint oKey = 0;
                    GodcastAttrCfg oCfg = new GodcastAttrCfg();
                    while (!os.eos())
                    {
                        oKey = 0;
                        oCfg = new GodcastAttrCfg();
                        os.UnMarshal(ref oKey);
                        os.UnMarshal(oCfg);
                        if (false == m_oMapCfg.ContainsKey(oKey))
                        {
                            m_oMapCfg.Add(oKey, oCfg);
                        }
                    }
                }
                catch
                {
                    CLogProcessor.Instance().LOG_CRI("GodcastAttrTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
			
            //关闭文件
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }
		
		//tab格式的文件
		string strFileContent = m_pFileReader.ReadFile(strFileName);
		if ((strFileContent == null) || (strFileContent.Equals(String.Empty)))
		{
			return false;
		}

		TxtTabFile oTabFile = new TxtTabFile(false);		
		if (!oTabFile.LoadContent(strFileContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false; 
		}
		uint dwPreWeaponID = 0; 

        int i;
		for (i=0; i<oTabFile.GetRowCount(); i++)  		
		{ 
			string strTempWeaponID;
			oTabFile.GetUtf16StringWithoutEmpty(i, @"WeaponID", "", out strTempWeaponID);
 
			uint dwCurrWeaponID=0;
			oTabFile.GetUInt32(i, @"WeaponID", 0, out dwCurrWeaponID);
			//如果已经读取到文件尾，则直接跳过
			if ((strTempWeaponID == "") && (i == 0))
			{
				m_bRealLoad = true;
				return true;
			}

			//创建或者获取有效的对象
			GodcastAttrCfg o=null;
			if (((strTempWeaponID != "") && (dwPreWeaponID != dwCurrWeaponID)) || (i == 0))
			{
				//创建新对象
				if (_GetGodcastAttrCfg(dwCurrWeaponID) != null)
				{
					CLogProcessor.Instance().LOG_CRI("GodcastAttrTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwCurrWeaponID); 
					return false;
				}
			
				o = new GodcastAttrCfg();
				o.m_dwWeaponID = dwCurrWeaponID;
				m_oMapCfg[o.m_dwWeaponID] = o;
                
			}
			else
			{
				// 和上行属于同一个id
                dwCurrWeaponID = dwPreWeaponID;
			}
						
			//开始读取内容			
			o = _GetGodcastAttrCfg(dwCurrWeaponID);
            
            bool bReadAttrLine = false;
            GodcastAttrLine kAttrLine = new GodcastAttrLine();
            string strHeroType;
            oTabFile.GetUtf16StringWithoutEmpty(i, "AttrLines.HeroType", "", out strHeroType);
            bReadAttrLine = strHeroType != "";
            if (bReadAttrLine)
            {
                if (strHeroType == "")
                {
                    strHeroType = "EHeroType.EHERO_TYPE_INVALIDE";
                }

                try
                {
                    kAttrLine.m_eHeroType = ((EHeroType)Enum.Parse(typeof(EHeroType), strHeroType));
                }
                catch (Exception)
                { }
                oTabFile.GetUInt32(i, "AttrLines.BaseHP", 0, out kAttrLine.m_dwBaseHP);
                oTabFile.GetUInt32(i, "AttrLines.BasePhysicalAttack", 0, out kAttrLine.m_dwBasePhysicalAttack);
                oTabFile.GetUInt32(i, "AttrLines.BasePhysicalDefence", 0, out kAttrLine.m_dwBasePhysicalDefence);
                oTabFile.GetUInt32(i, "AttrLines.BaseMagicalAttack", 0, out kAttrLine.m_dwBaseMagicalAttack);
                oTabFile.GetUInt32(i, "AttrLines.BaseMagicalDefence", 0, out kAttrLine.m_dwBaseMagicalDefence);
                oTabFile.GetUInt32(i, "AttrLines.GrowHP", 0, out kAttrLine.m_dwGrowHP);
                oTabFile.GetUInt32(i, "AttrLines.GrowPhysicalAttack", 0, out kAttrLine.m_dwGrowPhysicalAttack);
                oTabFile.GetUInt32(i, "AttrLines.GrowPhysicalDefence", 0, out kAttrLine.m_dwGrowPhysicalDefence);
                oTabFile.GetUInt32(i, "AttrLines.GrowMagicalAttack", 0, out kAttrLine.m_dwGrowMagicalAttack);
                oTabFile.GetUInt32(i, "AttrLines.GrowMagicalDefence", 0, out kAttrLine.m_dwGrowMagicalDefence);

                o.m_oAttrLines.Add(kAttrLine);
            }
			
			dwPreWeaponID = o.m_dwWeaponID;
		}
		
		m_bRealLoad = true;
		return true;
		
	}
    #endif
		
    //根据文件载入全部内容
    public bool Load(CTableMgr oTableMgr,IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile=bIsTabFile;
		
        //重新载入装载对应的内容
        if (bRealLoad == true)
        {
            return RealLoad();
        }
        else
        {
			return true;
        }
    }

    //根据本表的所有配置,生成该表对应的basic文件
    public bool CreateOctetsFile()
    {
        if(m_bIsTabFile == false )
        {
            return false;           //如果本身就不是配置文件，那么就没有对应的序列化文件，所以直接返回
        }

        if ((m_bRealLoad==false) && (RealLoad() == false))
        {
            return false;
        }

        if (HasTableAbstract == false)
        {
            //创建正常的文件
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            //写入到文件
            FileStream oFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFile.Write(os.Data(), 0, (int)os.Size());
            oFile.Flush();
            oFile.Close();
        }
        else
        {
            //创建加入前摘要信息的文件
            GodcastAttrTableAbstract oAbstract = new GodcastAttrTableAbstract();
            COctetsStream osTmp = m_oTableMgr.os;
            osTmp.Clear();
            FileStream oFile = null;
            {
                //创建对应的配置内容
                TableAbstractOffsetInfo oInfo;
                foreach (KeyValuePair<uint, GodcastAttrCfg> kvpair in m_oMapCfg)
                {
                    oInfo = new TableAbstractOffsetInfo();
                    oInfo.m_dwOffset = osTmp.Size();
                    osTmp.Marshal(kvpair.Key);
                    osTmp.Marshal(kvpair.Value);
                    oInfo.m_dwSize = osTmp.Size() - oInfo.m_dwOffset;
                    oAbstract.m_oMapKey2OffsetInfo[kvpair.Key] = oInfo;
                }
            }
			
            //创建带摘要信息的文件
            {
                COctetsStream osOffsetInfo = new COctetsStream();
                {
                    uint preSize = 0;
                    //填充摘要头信息
                    osOffsetInfo.Marshal((preSize));
                    {
                        //计算数据部分的起始位置
                        uint oBeginDataOffsetIndex = osOffsetInfo.Size();
                        osOffsetInfo.Marshal((preSize));
                        //填充元素
                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> kvpair in oAbstract.m_oMapKey2OffsetInfo)
                        {
                            osOffsetInfo.Marshal(kvpair.Key);
                            osOffsetInfo.Marshal(kvpair.Value.m_dwOffset);
                            osOffsetInfo.Marshal(kvpair.Value.m_dwSize);
                        }

                        //填充数据段偏移
                        osOffsetInfo.Set( oBeginDataOffsetIndex-4, osOffsetInfo.Size()-oBeginDataOffsetIndex);
                        osOffsetInfo.Set(oBeginDataOffsetIndex, osOffsetInfo.Size());
                        osOffsetInfo.PushBack(osTmp.Data(), osTmp.Size());
                        //写入文件
                        oFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);       //文件的后缀名无所谓，因为用不到
                        oFile.Write(osOffsetInfo.Data(), 0, (int)osOffsetInfo.Size());
                        oFile.Flush();
                        oFile.Close();
                    }
                }
            }
        }
        return true;
    }
	
    //根据key获取一个配置
    public GodcastAttrCfg GetGodcastAttrCfg(uint key)
    {
        GodcastAttrCfg pCfg=null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (pCfg != null)
            {
                //找到直接返回
                return pCfg;
            }
        }

        if ((HasTableAbstract == false) || (m_bIsTabFile == true))
        {
            //正常文件，只要文件读取过就肯定有该数据
            if (m_bRealLoad == false)
            {
                //读取该文件
                if (this.RealLoad() == false)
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
			
            //如果文件中该对象不存在，则直接返回
            TableAbstractOffsetInfo oInfo = null;
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo) == false)
            {
                return null;
            }

            //从文件中直接读取该数据
            _ReadLoadByKey(m_strRealFileName, key);
        }

        m_oMapCfg.TryGetValue(key, out pCfg);    
        return pCfg;
    }

    //尝试根据key获取一个配置,主要用于防止重复添加
    private GodcastAttrCfg _GetGodcastAttrCfg(uint key)
    {
        GodcastAttrCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) == false)
        {
            return null;
        }

        return pCfg;
    }

    //获取所有的配置
    public SortedDictionary<uint, GodcastAttrCfg> GetAllGodcastAttrCfg()
    {
        if (m_bRealLoad == false)
        {
            //读取该文件
            if (RealLoad() == false)
            {
                return null;
            }
        }

        //直接返回该数据
        return m_oMapCfg;
    }

    //获取总共的数量
    public uint GetCount()
    {
        if ((HasTableAbstract == false) || (m_bIsTabFile == true))
        {
            if (m_bRealLoad == false)
            {
                //读取该文件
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
    
    //根据key读取文件中的内容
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

        TableAbstractOffsetInfo oInfo = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo) == false)
        {
            return false;
        }

        try
        {
            //根据摘要信息来读取文件
            COctetsStream os = m_oTableMgr.os;
            os.Clear();     //清空以前的数据
            os.Resize(oInfo.m_dwSize);     //设置大小
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GodcastAttrTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            //读取配置内容
            GodcastAttrCfg oCfg = new GodcastAttrCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(oCfg);
            m_oMapCfg.Add(oKey, oCfg);
        }
        catch
        {
            CLogProcessor.Instance().LOG_CRI("GodcastAttrTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// //读取摘要信息
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            //空值直接返回
            return true;
        }

        if (HasTableAbstract == false)
        {
            //没有模式，直接返回
            return false;
        }

        if (m_bIsTabFile == true)
        {
            //如果发现是tab文件类型，则直接返回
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

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            //读取摘要头信息
            uint oBeginIndex = 0;
            GodcastAttrTableAbstract oAbstract = new GodcastAttrTableAbstract();
            os.Clear();
            os.Resize(4);     //设置大小
            if (m_pFileReader.ReadFile(m_oFileStream, (int)oBeginIndex, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("GodcastAttrTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint oDataSize = 0;
            os.UnMarshal(ref oDataSize);     //预读出数据部分的大小
            os.Clear();
            os.Resize(oDataSize);     //设置大小
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(oBeginIndex + 4), os.Data(), 0, (int)oDataSize) != oDataSize)
            {
                CLogProcessor.Instance().LOG_CRI("GodcastAttrTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref oAbstract.m_dwBeginDataOffset);
            uint oKey;
            TableAbstractOffsetInfo oInfo;
            while (!os.eos())
            {
                oKey = 0;
                oInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref oKey);
                os.UnMarshal(ref oInfo.m_dwOffset);
                os.UnMarshal(ref oInfo.m_dwSize);
                oAbstract.m_oMapKey2OffsetInfo.Add(oKey, oInfo);
            }

            //读取成功则赋值新的摘要内容
            m_oTableAbstract = oAbstract;
        }
        catch
        {
            CLogProcessor.Instance().LOG_CRI("GodcastAttrTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }


	public void UnInit()
	{
		//关闭文件
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
	}

    public GodcastAttrTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
