/*
 * Holds a notice about support bought in an elite match, with its own protocol number. It carries
 * the supporter's ID, the supported player's ID and a result code. Marshal and UnMarshal handle
 * the two IDs and then the result in the same order. Clone copies through a fresh stream into a
 * CreateData instance, and MarshalString prints the fields. Process only casts the callback to
 * GameCore.CCore, and IsCanCache returns true.
 */
using System.IO;
using OBBENOR;

/// <summary>
/// 通知C：淘汰赛购买助威
///  Path: $P2P/G2CNtf/PtcG2CNtf_EliteBuyFlight.cs
/// </summary>
public class PtcG2CNtf_EliteBuyFlight : OBBENOR.CProtocol
{
    /// <summary>
    /// Given to the base constructor, so every instance carries this protocol number.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1248;  //协议编号

    public ulong m_qwSupporter;     // 助威玩家ID
    public ulong m_qwBeSupporter;   // 被助威玩家ID
    /// <summary>
    /// Starts as ECRC_SUCCESS in both the constructor and Clear.
    /// </summary>
    public ECliRetCode m_eResult;    // 返回结果

    /// <summary>
    /// 处理协议
    /// </summary>
    /// <param name="pNetworkCallBack"></param>
    /// <param name="dwTcpLinkID"></param>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Throws InvalidCastException if the callback is not a GameCore.CCore; the local is not
        // used after that.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public PtcG2CNtf_EliteBuyFlight()
        : base(PROTOCOL_TYPE)
    {
		m_qwSupporter = 0;
		m_qwBeSupporter = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return "PtcG2CNtf_EliteBuyFlight";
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
		m_qwSupporter = 0;
		m_qwBeSupporter = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    /// <summary>
    /// 判断协议是否能够缓存
    /// </summary>
    /// <returns>true表示能，false表示不能</returns>
    public override bool IsCanCache()
    {
        return true;
    }

    /// <summary>
    /// 创建一个同类型的对象
    /// </summary>
    /// <returns>创建的对象</returns>
    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CNtf_EliteBuyFlight();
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
        // UnMarshal fills the CreateData instance from the bytes just written, which gives an
        // independent copy.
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
		stream.Marshal(this.m_qwSupporter);
		stream.Marshal(this.m_qwBeSupporter);
		// Written last. Any new field must take the same position in both Marshal and UnMarshal.
		stream.Marshal(this.m_eResult);
        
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
		stream.UnMarshal(ref this.m_qwSupporter);
		stream.UnMarshal(ref this.m_qwBeSupporter);
		stream.UnMarshal(ref this.m_eResult);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder stream = (CStringBuilder)sb;
        stream.Marshal("PtcG2CNtf_EliteBuyFlight{");
        stream.Marshal("m_qwSupporter = ");
        stream.Marshal(this.m_qwSupporter);
        stream.Marshal(", m_qwBeSupporter = ");
        stream.Marshal(this.m_qwBeSupporter);
        stream.Marshal(", m_eResult = ");
        // The enum is shown by member name, for example "m_eResult = ECRC_SUCCESS".
        stream.Marshal(((ECliRetCode)this.m_eResult).ToString());
        stream.Marshal("}");

        return sb;
    }
}
