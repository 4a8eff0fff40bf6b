/*
 * Loads item configuration records keyed by a UInt32 ID into a sorted map. The source is chosen at
 * Load: either a tab-separated text table parsed column by column, or a binary .bytes file that
 * CreateOctetsFile writes from a loaded text table. When the static HasTableAbstract switch is on,
 * the binary file starts with an index of key, offset and size triples. GetItemConf and GetCount
 * can then read just that index and single records on demand, while RealLoad and GetAllItemConf
 * read the whole data segment. Load must run first because it stores the table manager, reader and
 * file name that every later call uses. Reads and writes go through the manager's shared octets
 * buffer, which each step clears before use; each loading path retries a suffixed file name when
 * the given name fails.
 */
using System;                                   // for Nullable<>
using System.Collections.Generic;               // for Dictionary<>
using System.Text;
using System.Globalization;                     // for CultureInfo
using System.IO;								//for FileStream
using OBBENOR;


public class BaseItemTable
{
    public static bool HasTableAbstract = true;          //是否采用表加载功能，因为一般在启动的时候，需要加载所有表用于逻辑判断，这样是很耗时间，故采用B+树，先加载树，在需要的时候从文件加载，构造Bytes的时候默认可以设置
    public BaseItemTableAbstract TableAbstract         //表的摘要，可以参看HasTableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Index read from the head of a binary file: m_dwBeginDataOffset is the file position where
    /// records start, and each map entry gives a record's offset relative to that position plus its
    /// byte length.
    /// </summary>
    public class BaseItemTableAbstract
    {
        public UInt32 m_dwBeginDataOffset;                                                              //数据段的开始偏移量，因为文件中包含属性，纯粹只用来构造逻辑数据是空的
        public SortedDictionary<UInt32, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt32, TableAbstractOffsetInfo>();	        //主键与偏移量，大小的映射
    }

    private CTableMgr m_oTableMgr;                                  //表管理器
    private string m_strFileName;                                   //文件名
    private string m_strRealFileName;                               //实际加载的文件名

    private bool m_bRealLoad;                                       // 数据是否已经真正加载
    private bool m_bIsTabFile;                                       // 是否是Java生成的Tab文件，Bytes和Java因为生成机制不同，用这个来区分
    private IFileReader m_pFileReader;                              //文件读取，方便Unity调用
    private FileStream m_oFileStream = null;                        //文件流

    /// <summary>
    /// Records loaded so far; in on-demand mode it holds only the keys already requested, so its
    /// Count can be below the index count, as ProfileLoaded reports.
    /// </summary>
    SortedDictionary<UInt32, ItemConf> m_oMapCfg = new SortedDictionary<UInt32, ItemConf>();	  			// 内容

    /// <summary>
    /// Stays null until _RealLoadTableAbstract succeeds; once set it is reused by every later call
    /// and never reread.
    /// </summary>
    private BaseItemTableAbstract m_oTableAbstract = null;

    //从加载的树中加载
    private bool _LoadTableAbstract()
    {
        // Tries the name as given first; whichever name succeeds is kept in m_strRealFileName,
        // which GetItemConf passes to _ReadLoadByKey.
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        //非真正数据，则换数据
        string strRealFileName = "";
        // Builds the fallback name by inserting '_' and the manager's suffix before the extension;
        // for a name ending in .bytes the insertion point moves back one more dot, e.g. with
        // suffix S, Item.txt.bytes becomes Item_S.txt.bytes, Item.txt becomes Item_S.txt, and a
        // name with no dot just gets _S appended.
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            //如果是bytes文件，还需要多一级截取
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                {
                    nIndex = nIndex2;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 将表加载到内存里
    /// </summary>
    /// <returns>加载成功则返回true，失败返回false</returns>
    public bool RealLoad()
    {
        // Same two-name retry as _LoadTableAbstract, but loading every record; CreateOctetsFile
        // later writes its output next to the name recorded here.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        //非真正数据，则换数据
        string strRealFileName = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            //如果是bytes文件，还需要多一级截取
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                {
                    nIndex = nIndex2;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }
        return false;
    }

    //获得统计信息:已经加载的和真正加载的数量
    public void ProfileLoaded(StringBuilder sb)
    {
        // Appends nothing while no index has been read, which includes every table loaded without
        // the index.
        if(m_oTableAbstract == null)
        {
            return;
        }

        if(HasTableAbstract)
        {
            // Total is the index size and Loaded the records in memory, so Loaded below Total
            // shows records not yet read on demand.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    //通过文件名加载
    public bool _RealLoad(string strFileName)
    {
        // After any successful load this returns true without rereading, whatever file name is
        // passed.
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == "")
        {
            return false;
        }

        if(!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // Without the index the whole file is one marshalled map, unmarshalled straight
                // into m_oMapCfg.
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
                    CLogProcessor.Instance().LOG_CRI("BaseItemTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Reading the index first opens m_oFileStream and sets the data start offset
                    // used below.
                    if(!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data segment is everything after the header: e.g. a 132-byte file whose
                    // data starts at 32 gives 100 bytes to read.
                    UInt32 dwSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

                    os.Clear();
                    os.Resize(dwSize);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)(dwSize)) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("BaseItemTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are key then ItemConf, packed back to back as CreateOctetsFile wrote
                    // them, so the loop runs until the buffer is used up.
                    while (!os.eos())
                    {
                        UInt32 key = 0;
                        ItemConf itemConf = new ItemConf();
                        os.UnMarshal(ref key);
                        os.UnMarshal(itemConf);

                        //不需要用new，仅仅用来保证【注意：不能Add来覆盖，只能添加，否则Data的空间可能会被销毁】
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            // A key already read by _ReadLoadByKey keeps its existing object, so
                            // anything GetItemConf returned earlier is still the map's entry.
                            m_oMapCfg.Add(key, itemConf);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("BaseItemTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Closes the stream that _RealLoadTableAbstract opened once the data segment is in
            // memory; the index-less path never opens it.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;

            return true;
        }


        //01是从java生成的文件，和bytes生成方式不一样，是多表纯加载模式，致使结构和生成方式不同（以前早期移植的时候就是这样的），内存是一整块一起用，故新开一个测试
        { // 从文件读出内容
        	String strContent = m_pFileReader.ReadFile(strFileName);
            if (strContent == null || strContent.Equals(""))	
            {
                return false;
            }

        	TxtTabFile oTxtTabFile = new TxtTabFile(false);
        	if(!oTxtTabFile.LoadContent(strContent))
            {
         		CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
               	return false;
        	}

            // Carries the previous row's ID so that a row with an empty or repeated ItemID is
            // treated as a continuation row of that item.
            uint dwPreItemID = 0;

            int r;
            for (r = 0; r < oTxtTabFile.GetRowCount(); r++)
            {
                UInt32 dwItemID = 0;

                string strItemID = "";
                oTxtTabFile.GetUtf16StringWithoutEmpty(r, "ItemID", "", out strItemID);

                // The ID is read both as text, to detect an empty cell, and as a number.
                oTxtTabFile.GetUInt32(r, "ItemID", 0, out dwItemID);

                // An empty ID in the first row means the table has no items, which still counts as
                // a successful load.
                if (strItemID == "" && r == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                // 找到了
                ItemConf cfg = null;
                //同一个ID的装备有多条，填充表格的时候ID能省略，所以这里ID可能为空，但是不会存在前就是空，而前一个为空的情况(这里有个r==0的判断是为了兼容第一个数据ID为空时的情况）
                if (strItemID != "" && (dwPreItemID != dwItemID || r == 0))
                {
                	// A new ID already in the map fails the whole load, and the reported line is
                	// r+3. A repeated ID on adjacent rows never reaches this check, because the
                	// branch needs the ID to differ from the previous row.
                	if (_GetItemConf(dwItemID) != null)
                	{
                		CLogProcessor.Instance().LOG_CRI("BaseItemTable::Load, Error in line {0}, Key '{1}' already exists!",r+3, dwItemID);
                    	return false;
                	}

                	cfg =new ItemConf();
                	cfg.m_dwItemID = dwItemID;
               	
                    string strItemType;
                    oTxtTabFile.GetUtf16StringWithoutEmpty(r, "ItemType", "ITEMTYPE_NONE", out strItemType);
                    try
                    {
                        // Enum.Parse is case sensitive here; an unknown name throws and is
                        // ignored, leaving the field as the new ItemConf set it.
                        cfg.m_eItemType = (EItemType)System.Enum.Parse(typeof(EItemType), strItemType, false);
                    }
                    catch (System.Exception)
                    {
                    }

                    string strHeroType;
                    oTxtTabFile.GetUtf16StringWithoutEmpty(r, "HeroType", "EHERO_TYPE_INVALIDE", out strHeroType);
                    try
                    {
                        // Same handling as ItemType: an unrecognised hero type name leaves the
                        // default field value.
                        cfg.m_eHeroType = (EHeroType)System.Enum.Parse(typeof(EHeroType), strHeroType, false);
                    }
                    catch (System.Exception)
                    {
                    }

                    oTxtTabFile.GetUtf16String(r, "ItemName", "", out cfg.m_strItemName);
                    oTxtTabFile.Getbyte(r, "Quality", 0, out cfg.m_btQuality);
                    oTxtTabFile.GetUInt32(r, "QualityIconID", 0, out cfg.m_dwQualityIconID);
                    oTxtTabFile.GetUInt32(r, "SellPrice", 0, out cfg.m_dwSellPrice);
                    oTxtTabFile.GetUInt16(r, "ShowWeight", 0, out cfg.m_wShowWeight);
                    oTxtTabFile.GetUInt32(r, "LossParam", 0, out cfg.m_dwLossParam);
                    oTxtTabFile.GetUInt32(r, "IconID", 0, out cfg.m_dwIconID);
                    oTxtTabFile.GetUtf16String(r, "Tag", "", out cfg.m_strTag);
                    oTxtTabFile.GetUtf16String(r, "Description", "", out cfg.m_strDescription);

                	m_oMapCfg[cfg.m_dwItemID] = cfg;
                }
                else 				//第二条数据，主键要递增
                {
                	// Continuation rows add nothing and only carry the previous ID forward, e.g.
                	// rows with IDs 5, empty, 7 create items 5 and 7, with the middle row read as
                	// part of 5.
                	dwItemID = dwPreItemID;
                }
                // Every row reaching here has its ID in the map: an empty first row returned
                // above, and continuation rows reuse an ID already stored.
                cfg = _GetItemConf(dwItemID);

                dwPreItemID = cfg.m_dwItemID;
            }

            m_bRealLoad = true;

        }
        return true;
    }

    /// <summary>
    /// 加载
    /// </summary>
    /// <param name="oTableMgr">表管理器</param>
    /// <param name="pFileReader">文件读取实现</param>
    /// <param name="strFileName">文件名</param>
    /// <param name="bRealLoad">是否直接加载</param>
    /// <returns>加载成功则为true，加载失败为false</returns>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only records the settings; with bRealLoad false no file is touched until a getter needs
        // data, and bIsTabFile picks the text parser over the binary reader.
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
    /// 创建二进制文件
    /// </summary>
    /// <returns>创建成功则返回true，失败则返回false</returns>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)                  // 只能从Java转化的Tab表创建
        {
            return false;
        }

        // 生成表文件必须先真正加载
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }
        // Without the index the output is the whole map marshalled in one piece, which the
        // index-less path of _RealLoad reads back.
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
            BaseItemTableAbstract oTableAbstract = new BaseItemTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            FileStream fs = null;
            // Records are marshalled back to back in key order, each as key then ItemConf. A
            // record's offset is the buffer size before writing and its size is the growth, both
            // relative to the start of the data segment.
            foreach (KeyValuePair<UInt32, ItemConf> kv in m_oMapCfg)
            {
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();

                info.m_dwOffset = os.Size();
                os.Marshal(kv.Key);
                os.Marshal(kv.Value);
                info.m_dwSize = os.Size() - info.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = info;
            }

            //写摘要信息
            COctetsStream osAbstract = new COctetsStream();
            {
                // The header is two UInt32 placeholders followed by one key, offset and size
                // triple per record; the placeholders are patched once the header length is known.
                UInt32 dwTotalSize = 0;
                osAbstract.Marshal(dwTotalSize);
                {
                    // The first placeholder becomes the header length after itself, and the second
                    // becomes the file offset where data starts. With 4-byte UInt32s and two
                    // records the header is 4+4+2*12 = 32 bytes, so the fields are 28 and 32.
                    // _RealLoadTableAbstract reads these as the byte count to fetch after the
                    // first 4 bytes and as m_dwBeginDataOffset.
                    UInt32 un32_Pos2 = osAbstract.Size();

                    osAbstract.Marshal(dwTotalSize);

                    foreach (KeyValuePair<UInt32, TableAbstractOffsetInfo> kv in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        osAbstract.Marshal(kv.Key);
                        osAbstract.Marshal(kv.Value.m_dwOffset);
                        osAbstract.Marshal(kv.Value.m_dwSize);
                    }

                    //这里不仅修正了坐标，也修正了偏移量（因为这里是在数据前面插入数据，而数据段的偏移量是相对文件头和，所以要累加）
                    osAbstract.Set(un32_Pos2 - 4, osAbstract.Size() - un32_Pos2);
                    osAbstract.Set(un32_Pos2, osAbstract.Size());	//数据段的偏移量是摘要中数据段开始的地方，即包括摘要的前4个字节【只需要修改一下，其他不变】

                    //添加数据
                    osAbstract.PushBack(os.Data(), os.Size());

                    //写文件
                    fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    // The file is the header followed directly by the data segment, so every
                    // record sits at m_dwBeginDataOffset plus its stored offset.
                    fs.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
                    fs.Flush();
                    fs.Close();
                }
            }
        }
        return true;
    }


    //通过索引进行加载
    /// <summary>
    /// 获得物品配置信息
    /// </summary>
    /// <param name="key">主键</param>
    /// <returns>找到则返加指定代码的物品配置信息，no找到则返回null</returns>
    public ItemConf GetItemConf(UInt32 key)
    {
        ItemConf pResult = null;
        // Records already in memory are returned without touching the file.
        if (m_oMapCfg.TryGetValue(key, out pResult) && pResult != null)
        {
            return pResult;
        }

        //数据没加载，不想再加载一次

        if (!HasTableAbstract || m_bIsTabFile)
        {
            // Text tables and index-less binaries can only be loaded whole, so a miss triggers one
            // full load; after that a miss means the key does not exist.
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
            // 尝试读表信息
            if (!_LoadTableAbstract())
            {
                return null;
            }

            // 是否存在数据
            TableAbstractOffsetInfo info = null;
            // A key absent from the index returns null without reading the data segment; a present
            // key is read alone by _ReadLoadByKey.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))
            {
                return null;
            }

            //加载
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pResult = null;
        // Looks again because either load path may have filled the map; a failed record read
        // leaves the key missing and yields null.
        if (m_oMapCfg.TryGetValue(key, out pResult) && pResult != null)
        {
            return pResult;
        }

        // 数据没找到，直接跳出
        return null;
    }
    //直接获得数据
    private ItemConf _GetItemConf(uint key)
    {
        ItemConf pResult = null;
        // Unlike GetItemConf this never loads anything; the text parser uses it while loading to
        // detect duplicate IDs.
        if (!m_oMapCfg.TryGetValue(key, out pResult))
        {
            return null;
        }
        return pResult;
    }

    /// <summary>
    /// 获得表中全部的物品配置信息
    /// </summary>
    public SortedDictionary<UInt32, ItemConf> GetAllItemConf()
    {
        //想加载全部，必须先真正加载
        if (!m_bRealLoad)
        {
            // Returns the live map rather than a copy, so changes made by callers show in later
            // lookups.
            if (!RealLoad())            //先真正加载
            {
                return null;
            }
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// 获得表中总记录数
    /// </summary>
    public UInt32 GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())            //先真正加载
                {
                    return 0;
                }
            }
            return (UInt32)m_oMapCfg.Count;
        }
        else
        {
            // In index mode the count comes from the index alone, without reading any record.
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    /// <summary>
    /// 是否已经读取過來
    /// </summary>
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    /// <summary>
    /// 获得文件名
    /// </summary>
    /// <returns>如果是根据此文件名生成的 此值返回本文件路径 </returns>
    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        // The name that actually loaded: either the given one or its suffixed fallback, and null
        // before any load has succeeded.
        return m_strRealFileName;
    }

    //加载一个KEY
    private bool _ReadLoadByKey(string strFilePath, UInt32 oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // Keys already loaded are left as they are, so an object once returned is never replaced.
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo info = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey,out info))
        {
            return false;
        }

        try
        {
            
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Reads exactly one record's bytes, starting at the data start plus the record's
            // offset; a short read fails without changing the map.
            os.Resize(info.m_dwSize);
            //需要用new，保证真实对象的生命周期被当做实参的对象内部所引用，但是传实参用了ref，导致字典的不同KEY的CData对象都一样，引用一个最后一次读取的值
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), os.Data(), 0, (int)(info.m_dwSize)) != info.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("BaseItemTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            ItemConf itemCFGure  = new ItemConf();
            // Each stored record begins with its own key, which is unmarshalled over oKey before
            // the ItemConf that follows.
            os.UnMarshal(ref oKey);
            os.UnMarshal(itemCFGure);
            m_oMapCfg.Add(oKey, itemCFGure);

        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("BaseItemTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    // 读表摘要信息，一般这里不会出错，故不做过多枚举类型是否正确的校验
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Returns true as soon as an index is held, without comparing strFilePath with the file
        // the index came from.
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

            // The opened stream stays in m_oFileStream for later record reads and is released by
            // UnInit or by a full binary load.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            UInt32 dwPos = 0;

            BaseItemTableAbstract oTableAbstract = new BaseItemTableAbstract();

            //读取长度
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(dwPos), os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("BaseItemTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            UInt32 dwSize = 0;
            os.UnMarshal(ref dwSize);

            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(dwPos + 4), os.Data(), 0, (int)(dwSize)) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("BaseItemTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The header body is the data start offset followed by key, offset and size triples up
            // to its end.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            while (!os.eos())
            {
                UInt32 key = 0;
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwOffset);
                os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwSize);
                // Add throws on a repeated key, which the catch below turns into a failed load.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oTableAbstractOffsetInfo);
            }

            // Assigned only after the whole header has been parsed, so a failure leaves no partial
            // index behind.
            m_oTableAbstract = oTableAbstract;

        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("BaseItemTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    //退出的时候
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            // Closes through the reader and clears the field, so a second call does nothing.
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

}
