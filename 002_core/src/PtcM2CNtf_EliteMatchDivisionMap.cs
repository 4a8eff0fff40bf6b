/*
 * Carries the elite match division map: for each division ID, the list of division IDs it is
 * paired against. Marshal and UnMarshal pass the whole sorted dictionary to the stream, and Clone
 * copies through a fresh stream into a CreateData instance. Process publishes the received map on
 * GameCore.EliteProcessor.DivisionMap. IsCanCache is not overridden.
 */
using System.IO;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// M通知C：淘汰赛赛区黑白名单
///  Path: $P2P/M2CNtf/PtcM2CNtf_EliteMatchDivisionMap.cs
/// </summary>
public class PtcM2CNtf_EliteMatchDivisionMap : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 1329;  //协议编号

    /// <summary>
    /// SortedDictionary keeps its keys in ascending order, so enumeration runs from the lowest
    /// division ID up; keys 5 and 2 come out as 2 then 5.
    /// </summary>
    public SortedDictionary<ushort, List<ushort>> m_oDivisionMap;  //赛区-对战赛区列表 key=赛区ID

    /// <summary>
    /// 处理协议
    /// </summary>
    /// <param name="pNetworkCallBack"></param>
    /// <param name="dwTcpLinkID"></param>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;

        // Hands the map over by reference, so EliteProcessor and this message then share the same
        // dictionary and its lists. A later Clear on this message would also empty the published
        // map.
        GameCore.EliteProcessor.DivisionMap = m_oDivisionMap;
    }
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public PtcM2CNtf_EliteMatchDivisionMap()
        : base(PROTOCOL_TYPE)
    {
		m_oDivisionMap = new SortedDictionary<ushort, List<ushort>>();
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return "PtcM2CNtf_EliteMatchDivisionMap";
    }

    /// 获取性能统计级别
    /// <summary>
    /// 简单获取级别
    /// 单个线程内存在重入性能统计栈顶的可能。
    /// </summary>
    /// <returns></returns>
	public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    public override void Clear()
    {
		// Empties the dictionary in place; the instance itself is kept for UnMarshal to fill.
		m_oDivisionMap.Clear();
    }

    /// <summary>
    /// 创建一个同类型的对象
    /// </summary>
    /// <returns>创建的对象</returns>
    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CNtf_EliteMatchDivisionMap();
    }
    
    /// <summary>
    /// 拷贝(深拷贝)
    /// </summary>
    /// <returns>拷贝后的对象</returns>
    public override OBBENOR.CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        OBBENOR.CData data = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(data);

        return data;
    }

    /// <summary>
    /// 序列化
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_oDivisionMap);
        
        return os;
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
		// Passed without ref, so the stream fills the existing dictionary instead of assigning a
		// new one.
		stream.UnMarshal(m_oDivisionMap);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder stream = (CStringBuilder)sb;
        stream.Marshal("PtcM2CNtf_EliteMatchDivisionMap{");
        stream.Marshal("m_oDivisionMap = ");
        // The whole map is written as text through the stream's overload for the dictionary type.
        stream.Marshal(m_oDivisionMap);
        stream.Marshal("}");

        return sb;
    }
}
