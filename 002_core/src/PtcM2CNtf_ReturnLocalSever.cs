using OBBENOR;
using GameCore;

/// <summary>
/// M-&gt;C 返回本服
/// </summary>
public class PtcM2CNtf_ReturnLocalSever : CProtocol
{
	/// <summary>
	/// 协议类型码
	/// </summary>
	public const uint PROTOCOL_TYPE = 273;
		
	/// <summary>
	/// 协议处理过程
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) 
	{
	    CCore oCore = pNetworkCallBack as CCore;
	    // The notification has no payload; receiving it is enough to switch the client back to the
	    // local server.
	    oCore.ReturnLocalServer();
	}


    /// <summary>
    /// 构造
    /// </summary>
	public PtcM2CNtf_ReturnLocalSever() : 
	    base(PROTOCOL_TYPE)
	{
    }
	/// <summary>
	/// 取得协议名
	/// </summary>
    /// <returns></returns>
	public override string GetName()
	{
		return "PtcM2CNtf_ReturnLocalSever";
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
	}

    /// <summary>
    /// 目前有逻辑，对现有连接可缓存的RPC,对新连接自动发送。
    /// 用户代码需要根据此值业务特性实现
    /// </summary>
    /// <returns></returns>
	public override bool IsCanCache()
	{
		// Cacheable, so a return notice is kept and delivered on a new connection too.
		return true;
	}

    /// <summary>
    /// CreateData
    /// </summary>
    /// <returns></returns>
	public override CData CreateData()
	{
		// Empty body, so a clone holds no data and is just a new instance.
		return new PtcM2CNtf_ReturnLocalSever();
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
		// Writes nothing: the protocol type is the whole message.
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
		// Reads nothing; adding a field requires matching changes in both Marshal and UnMarshal.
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
	    roSb.Marshal("PtcM2CNtf_ReturnLocalSever{");
	    roSb.Marshal("}");
        return sb;
	}
}
