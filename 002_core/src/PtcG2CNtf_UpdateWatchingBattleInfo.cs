/*
 * Carries an update of the battle being watched as one nested EliteWatchingBattleInfo object; the
 * class comment says it is sent once per round. Marshal and UnMarshal hand that object to the
 * stream as OBBENOR.CData, and Clone copies through a fresh stream into a CreateData instance.
 * Process stores the object on the scene's elite watching manager. IsCanCache is not overridden.
 */
using System.IO;
using OBBENOR;

/// <summary>
/// G通知C正在观战战报信息，可变信息，每回合发的一次
///  Path: $P2P/G2CNtf/PtcG2CNtf_UpdateWatchingBattleInfo.cs
/// </summary>
public class PtcG2CNtf_UpdateWatchingBattleInfo : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 1214;  //协议编号

    /// <summary>
    /// Allocated once in the constructor. UnMarshal fills it in place, and Clear empties it in
    /// place.
    /// </summary>
    public EliteWatchingBattleInfo m_oInfo;    // 更新的战报信息

    /// <summary>
    /// 处理协议
    /// </summary>
    /// <param name="pNetworkCallBack"></param>
    /// <param name="dwTcpLinkID"></param>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;

        // The object is assigned by reference, so afterwards the manager and this message share
        // one instance. The previous m_pInfo is replaced, not merged. A null m_poScene or
        // m_EliteWatchingMgr throws NullReferenceException here.
        core.m_poScene.m_EliteWatchingMgr.m_pInfo = m_oInfo;
    }
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public PtcG2CNtf_UpdateWatchingBattleInfo()
        : base(PROTOCOL_TYPE)
    {
		m_oInfo = new EliteWatchingBattleInfo();
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateWatchingBattleInfo";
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
		m_oInfo.Clear();
    }

    /// <summary>
    /// 创建一个同类型的对象
    /// </summary>
    /// <returns>创建的对象</returns>
    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CNtf_UpdateWatchingBattleInfo();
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
        // The copy owns its own EliteWatchingBattleInfo, created by CreateData and filled by
        // UnMarshal, so it does not share the nested object with this message.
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
		stream.Marshal((OBBENOR.CData)m_oInfo);
        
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
		stream.UnMarshal((OBBENOR.CData)m_oInfo);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder stream = (CStringBuilder)sb;
        stream.Marshal("PtcG2CNtf_UpdateWatchingBattleInfo{");
        stream.Marshal("m_oInfo = ");
        // The nested object prints through the CData overload, inside the braces after "m_oInfo =
        // ".
        stream.Marshal((OBBENOR.CData)m_oInfo);
        stream.Marshal("}");

        return sb;
    }
}
