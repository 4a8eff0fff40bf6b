/*
 * Manages the optional key index for binary table files, which lets single records be read without
 * loading the whole file. The static HasTableAbstract switches every instance between the indexed
 * layout and the plain whole-map layout, so it must match how the files were written and must be
 * set before loading. _LoadTableAbstract tries the configured name and then the suffixed name.
 * _RealLoadTableAbstract parses the index and leaves the file stream open for keyed reads, and
 * UnInit closes that stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

public partial class EliteMatchDamageReward
{
    public class EliteMatchDamageRewardAbstract
    {
        /// <summary>
        /// Absolute file position where the record data starts; the record offsets in the map are
        /// measured from it.
        /// </summary>
        public UInt32 m_dwBeginDataOffset;
        public SortedDictionary<EEliteMatchType, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<EEliteMatchType, TableAbstractOffsetInfo>();
    }

    
	public static bool HasTableAbstract = false;

    /// <summary>
    /// Null until an index has been parsed completely; a failed parse leaves it null, so the next
    /// call tries again.
    /// </summary>
    private EliteMatchDamageRewardAbstract m_oTableAbstract = null;

    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        // Builds the same suffixed fallback name that RealLoad uses.
        Int32 i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                Int32 j = m_strFileName.Substring(0, i).LastIndexOf('.');
                if (j >= 0)
                {
                    i = j;
                }
            }
            strFileName = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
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

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The index is parsed only once per instance.
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (!HasTableAbstract)
        {
            return false;
        }

        // Text sources never have an index.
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
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            UInt32 dwOffset = 0;
            EliteMatchDamageRewardAbstract oTableAbstract = new EliteMatchDamageRewardAbstract();

            // ×î×îÍ·µÄ4×Ö½ÚÊÇ±íµÄÌØÕ÷Âë
            //¿ÉÒÔÔÚÕâÀïÌí¼Ó¼òµ¥µÄ±í½á¹¹¼æÈÝÐÔÅÐ¶Ï
            os.Clear();
            os.Resize(4);
            // The first four bytes give the length of the index block that follows them.
            if (m_pFileReader.ReadFile(m_oFileStream, (Int32)dwOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchDamageReward::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            //¼ÓÔØ¡¾¼òµ¥½¨±íÌù¡¿Ç©Ãû
            UInt32 dwTableFeatureValue = 0;
            os.UnMarshal(ref dwTableFeatureValue);
            //¼ÓÔØitem½á¹¹·ÇÕý³£type sizeÐÅÏ¢¡¾¼òµ¥½¨±íÌù¡¿
            os.Clear();
            os.Resize(dwTableFeatureValue);
            if (m_pFileReader.ReadFile(m_oFileStream, (Int32)dwOffset + 4, os.Data(), 0, (Int32)dwTableFeatureValue) != dwTableFeatureValue)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchDamageReward::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The block starts with the data begin offset and then holds key, offset and size
            // triples until it is used up; a repeated key makes Add throw, which fails the load.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                {
                    EEliteMatchType Key = EEliteMatchType.Group1;
                    TableAbstractOffsetInfo Value = new TableAbstractOffsetInfo();
                    os.UnMarshal(ref Key);
                    os.UnMarshal(ref Value.m_dwOffset);
                    os.UnMarshal(ref Value.m_dwSize);
                    oTableAbstract.m_oMapKey2OffsetInfo.Add(Key, Value);
                }
            }
            // Assigned only after the whole block has parsed.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchDamageReward::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// ·´³õÊ¼»¯
    /// </summary>
    public void UnInit()
    {
        // Closes the stream kept for keyed reads and clears the reference, so a second call does
        // nothing.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public void ProfileLoaded(StringBuilder sb)
    {
        // Nothing is reported unless an index has been loaded.
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            // Total counts the indexed keys, and Loaded counts the records held in memory.
            sb.Append("FileName=" + this.m_strFileName + " Total=" + this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + this.m_strFileName + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        }
    }
}
