/*
 * Loads the enemy head table into the byte-keyed map from one of three sources. These are a
 * tab-separated text file parsed row by row, a binary file holding the whole marshalled map, or a
 * binary file with a key, offset and size header followed by separately marshalled records.
 * RealLoad chooses the file name: it tries the configured name, then a suffixed variant. _RealLoad
 * picks the format from m_bIsTabFile and the static HasTableAbstract flag. The header reader is
 * also used by lazy single-key lookups and leaves its file stream open for them.
 */
using OBBENOR;

public partial class EnemyHeadTable
{
    /// <summary>
    /// If the configured name fails, the table manager's suffix is inserted before the extension.
    /// With suffix "en", "enemy.txt" becomes "enemy_en.txt" and "enemy" becomes "enemy_en".
    /// "enemy.txt.bytes" becomes "enemy_en.txt.bytes", because a trailing bytes extension is
    /// stepped over.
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
            string strConvertFileName = "";
            int p = m_strFileName.LastIndexOf('.');
            if (p >= 0)
            {
                if (m_strFileName.Substring(p + 1) == "bytes")
                {
                    int l = m_strFileName.Substring(0, p).LastIndexOf('.');
                    if (l >= 0)
                    {
                        p = l;
                    }
                }
                strConvertFileName = m_strFileName.Substring(0, p) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(p);
            }
            else
            {
                strConvertFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoad(strConvertFileName))
            {
                m_strRealFileName = strConvertFileName;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns true at once if a header is already parsed. Refuses when the header flag is off, the
    /// source is a tab file, or the path is empty.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
	    if (m_oTableAbstract != null)
		    return true;
	    if (!HasTableAbstract)
		    return false;
	    if (m_bIsTabFile)
		    return false;
	    if (strFilePath == "")
		    return false;
	    try
	    {
		    COctetsStream os=m_oTableMgr.os;
		    os.Clear();
		    m_oFileStream = m_pFileReader.OpenFile(strFilePath);
		    if (m_oFileStream == null)
			    return false;

		    uint offset=0;
		    //先读4字节的表头数据长度
		    EnemyHeadTableAbstract pTableAbstract=new EnemyHeadTableAbstract();
		    os.Clear();
		    os.Resize(4);
		    // The first 4 bytes give the byte length of the header body that follows, which
		    // nTableCnt then holds.
		    if(m_pFileReader.ReadFile(m_oFileStream, (int)offset, os.Data(), 0, 4)
			    !=4)
		    {
			    CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::_LoadTableAbstract4, Load file '{0}' fail",strFilePath);
			    return false;
		    }
		    uint nTableCnt=0;
		    os.UnMarshal(ref nTableCnt);

		    //再读表头
		    os.Clear();
		    os.Resize(nTableCnt);
		    if(m_pFileReader.ReadFile(m_oFileStream, (int)offset+4, os.Data(), 0, (int)nTableCnt)
			    !=nTableCnt)
		    {
			    CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::_LoadTableAbstract5, Load file '{0}' fail",strFilePath);
			    return false;
		    }
		    //开始表头数据段偏移
		    os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
		    //加载表项头数据
		    byte key;
		    TableAbstractOffsetInfo offsetInfo;
		    // Entries run to the end of the header body. A duplicate key makes Add throw, and the
		    // catch turns that into a false result.
		    while(!os.eos())
		    {        
			    key=0;
			    offsetInfo=new TableAbstractOffsetInfo();
			    os.UnMarshal(ref key);
			    os.UnMarshal(ref (offsetInfo.m_dwOffset));
			    os.UnMarshal(ref (offsetInfo.m_dwSize));
			    pTableAbstract.m_oMapKey2OffsetInfo.Add(key,offsetInfo);
		    }
		    // Assigned only after the whole header parses, so a failed parse leaves
		    // m_oTableAbstract null and a later call retries.
		    m_oTableAbstract = pTableAbstract;
	    }
	    catch (System.Exception)
	    {
		    CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error",strFilePath);
		    return false;
	    }
        return true;
    }
    public bool _RealLoad(string strFileName)
    {
        // Once the table is fully loaded, later calls return at once.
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
		        catch (System.Exception)
		        {
			        CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::Load, Load file '{0}' fail, UnMarshal Error",strFileName);
			        return false;
		        }
	        }
	        else
	        {
		        try
		        {
			        if(!_RealLoadTableAbstract(strFileName))
				        return false;
			        COctetsStream os = m_oTableMgr.os;
			        os.Clear();
			        // The data block is everything after the header, so its length is the file
			        // length minus m_dwBeginDataOffset.
			        uint datalen = (uint)m_oFileStream.Length-m_oTableAbstract.m_dwBeginDataOffset;
			        os.Clear();
			        os.Resize(datalen);
			        if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)datalen)
				        !=datalen)
			        {
				        CLogProcessor.Instance().LOG_CRI("EnemyHeadTableRoleTable::_RealLoad, Load file '{0}' fail",strFileName);
				        return false;
			        }
			        while(!os.eos())
			        {
				        byte key=0;
				        EnemyHeadConfig pEnemyHeadConfig = new EnemyHeadConfig();
				        os.UnMarshal(ref key);
				        os.UnMarshal(pEnemyHeadConfig);
				        // Keeps records already read lazily by key, so instances returned earlier
				        // stay the ones in the map.
				        if(!m_oMapCfg.ContainsKey(key))
				        {
					        m_oMapCfg.Add(key,pEnemyHeadConfig);
				        }
			        }
		        }
		        catch (System.Exception)
		        {
			        CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::_RealLoad, Load file '{0}' fail, UnMarshal Error",strFileName);
			        return false;
		        }

	        }
			if(m_oFileStream!=null)
				m_oFileStream.Close();
            // Marks the table fully loaded so that lookups stop going to the file.
            m_bRealLoad = true;
            return true;
        }

        string strBuf = m_pFileReader.ReadFile(strFileName);
        // On the tab path, an empty or unreadable file counts as failure.
        if (strBuf == null || strBuf.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile varTable = new TxtTabFile(false);
        if (!varTable.LoadContent(strBuf))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail",strFileName);
            return false;
        }

        byte oldKey = 0;

        for (int i = 0; i < (int)varTable.GetRowCount(); ++i)
        {
            string strTemp;
            varTable.GetUtf16StringWithoutEmpty(i, "EnemyHeadLevel", "", out strTemp);
            byte key = 0;
            varTable.Getbyte(i, "EnemyHeadLevel", 0, out key);
            // An empty level in the first row means the table has no data rows, and it counts as a
            // successful empty load.
            if (strTemp == "" && 0 == i)
            {
                m_bRealLoad = true;
                return true;
            }

            EnemyHeadConfig pEnemyHeadConfig = null;
            if (strTemp != "" && oldKey != key || 0 == i)
            {
                if (_GetEnemyHeadConfig(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                pEnemyHeadConfig = new EnemyHeadConfig();
                pEnemyHeadConfig.m_btEnemyHeadLevel = key;

                varTable.GetUInt16(i, "EnemyHeadCount", 0, out pEnemyHeadConfig.m_wEnemyHeadCount);
                varTable.GetUInt16(i, "MapID", 0, out pEnemyHeadConfig.m_wMapID);
                varTable.GetUInt32(i, "BossID", 0, out pEnemyHeadConfig.m_dwBossID);
                varTable.GetUInt32(i, "GuildContribution", 0, out pEnemyHeadConfig.m_dwGuildContribution);
                varTable.GetUInt32(i, "GuildExp", 0, out pEnemyHeadConfig.m_dwGuildExp);
                varTable.GetUInt32(i, "DefendBossDropID", 0, out pEnemyHeadConfig.m_dwDefendBossDropID);

                m_oMapCfg[pEnemyHeadConfig.m_btEnemyHeadLevel] = pEnemyHeadConfig;
            }
            else
            {
                key = oldKey;
            }

            // Looks the current record up again so oldKey tracks the last key, including on
            // continuation rows.
            pEnemyHeadConfig = _GetEnemyHeadConfig(key);
            oldKey = pEnemyHeadConfig.m_btEnemyHeadLevel;
        }

        m_bRealLoad = true;
        return true;
    }
}
