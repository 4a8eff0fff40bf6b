using OBBENOR;
using GameCore;

/// <summary>
/// M-&gt;C 有人匹配成功
/// </summary>
public class PtcM2CNtf_StartCrossSever : CProtocol
{
	/// <summary>
	/// 协议类型码
	/// </summary>
	public const uint PROTOCOL_TYPE = 269;
		
	/// <summary>
	/// 协议处理过程
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) 
	{
	    CCore oCore = pNetworkCallBack as CCore;
	    // The session key must be stored before StartCrossServer runs, since the cross-server
	    // start may read it.
	    oCore.CrossSessionKey = m_strSessionKey;
	    oCore.StartCrossServer(m_wZoneID);
	}

	/// <summary>
	/// Secret session key; MarshalString masks it so it never appears in logs.
	/// </summary>
	public string m_strSessionKey; // string类型 跨服通信key {type,default}
	public ushort m_wZoneID; // unsigned short类型 {type,default}

    /// <summary>
    /// 构造
    /// </summary>
	public PtcM2CNtf_StartCrossSever() : 
	    base(PROTOCOL_TYPE)
	{
        // Empty string instead of null, so Marshal and the masking check always see a valid
        // string.
        m_strSessionKey = "";
        m_wZoneID = 0;
    }
	/// <summary>
	/// 取得协议名
	/// </summary>
    /// <returns></returns>
	public override string GetName()
	{
		return "PtcM2CNtf_StartCrossSever";
	}
	/// <summary>
	/// profile显示级别
	/// </summary>
    /// <returns></returns>
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Clear.
	/// </summary>
	public override void Clear()
	{
	    m_strSessionKey = "";
	    m_wZoneID = 0;
	}

    /// <summary>
    /// 目前有逻辑，对现有连接可缓存的RPC,对新连接自动发送。
    /// 用户代码需要根据此值业务特性实现
    /// </summary>
    /// <returns></returns>
	public override bool IsCanCache()
	{
		// Cacheable, so a cross-server start is not lost if the link is replaced.
		return true;
	}

    /// <summary>
    /// CreateData
    /// </summary>
    /// <returns></returns>
	public override CData CreateData()
	{
		return new PtcM2CNtf_StartCrossSever();
	}
	
	/// <summary>
	/// Clone.This is a Deep Copy operation.
	/// </summary>
	/// <returns></returns>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData roD = CreateData();
		os.Marshal(this);
		os.UnMarshal(roD);
		return roD;
	}
	
	/// <summary>
	/// Marshal
	/// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
	    COctetsStream roOS = os as COctetsStream;
		// The key is written before the zone id; UnMarshal must read in the same order.
		roOS.Marshal(m_strSessionKey);
		roOS.Marshal(m_wZoneID);
		return os;
	}

    /// <summary>
    /// UnMarshal
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
	    COctetsStream roOS = os as COctetsStream;
		roOS.UnMarshal(ref m_strSessionKey);
		roOS.UnMarshal(ref m_wZoneID);
		return os;
	}
    
    /// <summary>
    /// MarshalString
    /// </summary>
    /// <param name="sb"></param>
    /// <returns></returns>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
	    CStringBuilder roSb = sb as CStringBuilder;
	    roSb.Marshal("PtcM2CNtf_StartCrossSever{");
		roSb.Marshal("m_strSessionKey = ");
		// Logs only whether a key is present: an empty or null key prints nothing, anything else
		// prints six asterisks.
		roSb.Marshal(string.IsNullOrEmpty(m_strSessionKey) ? "" : "******");
		roSb.Marshal(", m_wZoneID = ");
		roSb.Marshal(m_wZoneID);
	    roSb.Marshal("}");
        return sb;
	}
}
