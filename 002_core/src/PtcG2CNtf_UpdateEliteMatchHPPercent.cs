/*
 * Carries elite match hero HP information as a single nested EliteMatchHeroInfo object. Marshal
 * and UnMarshal pass that object to the stream as OBBENOR.CData, and Clone copies through a fresh
 * stream into a CreateData instance. Process stores the received object on the account's main
 * data, replacing what was there. IsCanCache is not overridden.
 */
using System.IO;
using OBBENOR;

/// <summary>
/// 通知C淘汰赛玩家英雄信息
///  Path: $P2P/G2CNtf/PtcG2CNtf_UpdateEliteMatchHPPercent.cs
/// </summary>
public class PtcG2CNtf_UpdateEliteMatchHPPercent : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 1272;  //协议编号

    /// <summary>
    /// Created in the constructor and filled in place by UnMarshal, so it must not be null when a
    /// message is read.
    /// </summary>
    public EliteMatchHeroInfo m_oHeroInfo;    // 战斗玩家英雄HP信息

    /// <summary>
    /// 处理协议
    /// </summary>
    /// <param name="pNetworkCallBack"></param>
    /// <param name="dwTcpLinkID"></param>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;

        // This stores the message's own object by reference, not a copy. Any later change to
        // m_oHeroInfo, such as a Clear on this message, would also change what the account holds.
        // A null Account or AccountInfo on the core throws NullReferenceException.
        core.Account.AccountInfo.m_oAccountMainData.m_oEliteMatchHeroList = m_oHeroInfo;
    }
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public PtcG2CNtf_UpdateEliteMatchHPPercent()
        : base(PROTOCOL_TYPE)
    {
		m_oHeroInfo = new EliteMatchHeroInfo();
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateEliteMatchHPPercent";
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
		// Clears the nested object in place rather than allocating a new one.
		m_oHeroInfo.Clear();
    }

    /// <summary>
    /// 创建一个同类型的对象
    /// </summary>
    /// <returns>创建的对象</returns>
    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CNtf_UpdateEliteMatchHPPercent();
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
		// The cast selects the CData overload of the stream's Marshal.
		stream.Marshal((OBBENOR.CData)m_oHeroInfo);
        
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
		// Reads into the existing object, which is passed without ref, so no new instance is
		// assigned.
		stream.UnMarshal((OBBENOR.CData)m_oHeroInfo);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder stream = (CStringBuilder)sb;
        stream.Marshal("PtcG2CNtf_UpdateEliteMatchHPPercent{");
        stream.Marshal("m_oHeroInfo = ");
        stream.Marshal((OBBENOR.CData)m_oHeroInfo);
        stream.Marshal("}");

        return sb;
    }
}
