using System.IO;
using OBBENOR;

/// <summary>
/// M通知C淘汰赛面板 选称号
///  Path: $P2P/M2CNtf/PtcM2CNtf_ChooseEliteTitle.cs
/// </summary>
public class PtcM2CNtf_ChooseEliteTitle : OBBENOR.CProtocol
{
    /// <summary>
    /// Protocol number for the title-choice notification.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1303;  //协议编号

    public ulong m_qwAccountID;    //AccountID
    public string m_strAccountName;    //玩家名字
    public ushort m_wTitleID;  //titleID

    /// <summary>
    /// 处理协议
    /// </summary>
    /// <param name="pNetworkCallBack"></param>
    /// <param name="dwTcpLinkID"></param>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Only the cast runs here, so receiving this notification changes no client state.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public PtcM2CNtf_ChooseEliteTitle()
        : base(PROTOCOL_TYPE)
    {
		m_qwAccountID = 0;
		// The name starts as an empty string, never null, and Clear resets it the same way.
		m_strAccountName = "";
		m_wTitleID = 0;
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return "PtcM2CNtf_ChooseEliteTitle";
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
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_wTitleID = 0;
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
        return new PtcM2CNtf_ChooseEliteTitle();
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
		// The wire order is account ID, name, then title ID. Because the string sits in the
		// middle, a mismatch in field order would misread everything after it.
		stream.Marshal(this.m_qwAccountID);
		stream.Marshal(this.m_strAccountName);
		stream.Marshal(this.m_wTitleID);
        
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
		stream.UnMarshal(ref this.m_qwAccountID);
		// The name is read by ref, which replaces the previous string.
		stream.UnMarshal(ref this.m_strAccountName);
		stream.UnMarshal(ref this.m_wTitleID);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder stream = (CStringBuilder)sb;
        stream.Marshal("PtcM2CNtf_ChooseEliteTitle{");
        stream.Marshal("m_qwAccountID = ");
        stream.Marshal(this.m_qwAccountID);
        stream.Marshal(", m_strAccountName = ");
        stream.Marshal(this.m_strAccountName);
        stream.Marshal(", m_wTitleID = ");
        stream.Marshal(this.m_wTitleID);
        stream.Marshal("}");

        return sb;
    }
}
