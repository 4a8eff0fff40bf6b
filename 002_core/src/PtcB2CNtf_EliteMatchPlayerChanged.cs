/*
 * Carries a notice of changed players in an elite match group: a division ID, a group type, a
 * one-based game index and a list of player entries. Marshal and UnMarshal write and read these
 * four fields in the same order. Clone round-trips the object through a fresh stream into a
 * CreateData instance, and MarshalString renders the same fields as text. Process only casts the
 * callback to GameCore.CCore. IsCanCache is not overridden here, so the base class decides
 * caching.
 */
using System.IO;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// B通知C，淘汰赛对局中玩家信息变更
///  Path: $P2P/B2CNtf/PtcB2CNtf_EliteMatchPlayerChanged.cs
/// </summary>
public class PtcB2CNtf_EliteMatchPlayerChanged : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 1320;  //协议编号

    public ushort m_wDivisionID;    //淘汰赛区域ID
    public EEliteMatchType m_eMatchType;   //淘汰赛小组分组类型
    public byte m_btGameIndex;      //当前小组轮转次数(从1计数)
    /// <summary>
    /// Created in the constructor and kept for the object's whole life. Clear and UnMarshal both
    /// work on this same instance, so it must never be set to null.
    /// </summary>
    public List<EliteMatchPlayerInfo> m_oPlayers;   //关联玩家信息

    /// <summary>
    /// 处理协议
    /// </summary>
    /// <param name="pNetworkCallBack"></param>
    /// <param name="dwTcpLinkID"></param>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The cast throws InvalidCastException if the callback is not a GameCore.CCore.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public PtcB2CNtf_EliteMatchPlayerChanged()
        : base(PROTOCOL_TYPE)
    {
		m_wDivisionID = 0;
		m_eMatchType = EEliteMatchType.Group1;
		m_btGameIndex = 0;
		m_oPlayers = new List<EliteMatchPlayerInfo>();
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return "PtcB2CNtf_EliteMatchPlayerChanged";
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
		m_wDivisionID = 0;
		m_eMatchType = EEliteMatchType.Group1;
		m_btGameIndex = 0;
		// The list is emptied in place rather than replaced, which keeps the instance that
		// UnMarshal later fills.
		m_oPlayers.Clear();
    }

    /// <summary>
    /// 创建一个同类型的对象
    /// </summary>
    /// <returns>创建的对象</returns>
    public override OBBENOR.CData CreateData()
    {
        return new PtcB2CNtf_EliteMatchPlayerChanged();
    }
    
    /// <summary>
    /// 拷贝(深拷贝)
    /// </summary>
    /// <returns>拷贝后的对象</returns>
    public override OBBENOR.CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        // The copy is a separate object built by CreateData, so after the round trip it shares no
        // player list with this one.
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
		// This order is the wire order. UnMarshal must read the same four fields in the same
		// order, or every later value lands in the wrong field.
		stream.Marshal(this.m_wDivisionID);
		stream.Marshal(this.m_eMatchType);
		stream.Marshal(this.m_btGameIndex);
		stream.Marshal(m_oPlayers);
        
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
		stream.UnMarshal(ref this.m_wDivisionID);
		stream.UnMarshal(ref this.m_eMatchType);
		stream.UnMarshal(ref this.m_btGameIndex);
		stream.UnMarshal(m_oPlayers);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder stream = (CStringBuilder)sb;
        stream.Marshal("PtcB2CNtf_EliteMatchPlayerChanged{");
        stream.Marshal("m_wDivisionID = ");
        stream.Marshal(this.m_wDivisionID);
        stream.Marshal(", m_eMatchType = ");
        stream.Marshal(((EEliteMatchType)this.m_eMatchType).ToString());
        stream.Marshal(", m_btGameIndex = ");
        // Cast to int so the byte prints as a number; an index of 1 appears as "m_btGameIndex =
        // 1".
        stream.Marshal((int)this.m_btGameIndex);
        stream.Marshal(", m_oPlayers = ");
        stream.Marshal(m_oPlayers);
        stream.Marshal("}");

        return sb;
    }
}
