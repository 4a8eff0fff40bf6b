using System.IO;
using OBBENOR;

/// <summary>
/// 通知C淘汰赛赛季
///  Path: $P2P/M2CNtf/PtcM2CNtf_EliteMatchSeason.cs
/// </summary>
public class PtcM2CNtf_EliteMatchSeason : OBBENOR.CProtocol
{
    /// <summary>
    /// Protocol number for the season notification.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1323;  //协议编号

    public uint m_dwSeason;    // 赛季

    /// <summary>
    /// 处理协议
    /// </summary>
    /// <param name="pNetworkCallBack"></param>
    /// <param name="dwTcpLinkID"></param>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;

        // The received season is stored on the processor as a plain value.
        GameCore.EliteProcessor.Season = m_dwSeason;
    }
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public PtcM2CNtf_EliteMatchSeason()
        : base(PROTOCOL_TYPE)
    {
		// The season defaults to 0, and Clear resets it to 0 as well.
		m_dwSeason = 0;
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return "PtcM2CNtf_EliteMatchSeason";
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
		m_dwSeason = 0;
    }

    /// <summary>
    /// 判断协议是否能够缓存
    /// </summary>
    /// <returns>true表示能，false表示不能</returns>
    public override bool IsCanCache()
    {
        // Returning true marks this message type as cacheable.
        return true;
    }

    /// <summary>
    /// 创建一个同类型的对象
    /// </summary>
    /// <returns>创建的对象</returns>
    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CNtf_EliteMatchSeason();
    }
    
    /// <summary>
    /// 拷贝(深拷贝)
    /// </summary>
    /// <returns>拷贝后的对象</returns>
    public override OBBENOR.CData Clone()
    {
        // The copy goes through a serialization round trip.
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
		// The season is the only field on the wire, and UnMarshal reads back just that field.
		stream.Marshal(this.m_dwSeason);
        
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
		stream.UnMarshal(ref this.m_dwSeason);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder stream = (CStringBuilder)sb;
        stream.Marshal("PtcM2CNtf_EliteMatchSeason{");
        stream.Marshal("m_dwSeason = ");
        stream.Marshal(this.m_dwSeason);
        stream.Marshal("}");

        return sb;
    }
}
