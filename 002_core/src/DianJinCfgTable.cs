/*
 * Holds one DianJin config table's state: the source file and how to read it, whether it has been
 * read, the records read so far keyed by logic level, and an optional offset index for binary
 * files.
 */
using System.Collections.Generic;
using OBBENOR;

public partial class DianJinCfgTable {
    private CTableMgr m_oTableMgr;              // 表管理器
    private string m_strFileName;               // 表文件路径
    private string m_strRealFileName;           // 实际读取表路径(带Language，带平台)
    private bool m_bRealLoad = false;           // 已经load
    private bool m_bIsTabFile;                  // 是否是Tab文件(主要给游戏外用)
    private IFileReader m_pFileReader = null;   // 文件读取器 
    /// <summary>
    /// Opened by the index load and kept open for per-key reads; closed after a full load or by
    /// UnInit.
    /// </summary>
    private System.IO.FileStream m_oFileStream = null;  // 文件流

    private SortedDictionary<uint/* DianJinLogicLevel */, DianJinCfg> m_oMapCfg = new SortedDictionary<uint/* DianJinLogicLevel */, DianJinCfg>(); // 记录表配置信息
    DianJinCfgTableAbstract m_oTableAbstract = null; // 表摘要（可以为null）

    public DianJinCfgTable() {
    }
}
