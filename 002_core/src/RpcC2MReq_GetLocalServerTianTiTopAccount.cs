using OBBENOR;
using GameCore;

/// <summary>
/// C-&gt;Mapserver 获得本服服务器段位
/// </summary>
public class RpcC2MReq_GetLocalServerTianTiTopAccount : CRpc
{
	/// <summary>
	/// 协议类型码
	/// </summary>
	public const uint PROTOCOL_TYPE = 459;
	/// <summary>
	/// Timeout in milliseconds, so this request waits ten seconds; it is static, so changing it
	/// affects every instance of this RPC.
	/// </summary>
	public static uint sm_dwTimeout = 10000;
	
	/// <summary>
	/// 得到参数类型为0的RPC的超时时间(单位毫秒)
	/// </summary>
    /// <returns></returns>
	public override uint GetTimeOut(){ return sm_dwTimeout; }

	/// <summary>
	/// Temp
	/// </summary>
    /// <returns></returns>
	public override CRpc Create()
	{ 
		return new RpcC2MReq_GetLocalServerTianTiTopAccount(); 
	}

	/// <summary>
	/// 超时RPC的处理
	/// </summary>
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,CData roArg)
	{
		// The cast yields null if the argument is not a TianTiTopAccountArg, and the typed handler
		// receives that null.
		OnTimeOut(pNetworkCallBack,dwTcpLinkID,roArg as TianTiTopAccountArg);
	}
	/// <summary>
	/// 得到请求RPC
	/// </summary>
	public override void OnCall(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,CData roArg,CData roRes)
	{
		OnCall(pNetworkCallBack,dwTcpLinkID,roArg as TianTiTopAccountArg,roRes as TianTiTopAccountRes);
	}
	/// <summary>
	/// 得到返回RPC
	/// </summary>
	public override void OnReply(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,CData roArg,CData roRes)
	{
	    OnReply(pNetworkCallBack,dwTcpLinkID,roArg as TianTiTopAccountArg,roRes as TianTiTopAccountRes);
	}
	/// <summary>
	/// 超时RPC的处理
	/// </summary>
	public void OnTimeOut(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,TianTiTopAccountArg roArg)
	{
	    // A timeout only takes the core and changes no game state, so an expired query leaves
	    // earlier data untouched.
	    CCore oCore = pNetworkCallBack as CCore;
	}
	
	/// <summary>
	/// 得到请求RPC
	/// </summary>
	public void OnCall(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,TianTiTopAccountArg roArg,TianTiTopAccountRes roRes)
	{

	}
	/// <summary>
	/// 得到返回RPC
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,TianTiTopAccountArg roArg,TianTiTopAccountRes roRes)
	{
	    // The reply is received but not applied here; nothing in the client state is updated from
	    // the result.
	    CCore oCore = pNetworkCallBack as CCore;
	}
	
    /// <summary>
    /// 构造函数
    /// </summary>
	public RpcC2MReq_GetLocalServerTianTiTopAccount() :
	    base(PROTOCOL_TYPE,new TianTiTopAccountArg(),new TianTiTopAccountRes())
	{
	}
	/// <summary>
	/// 取得rpc名
	/// </summary>
	public override string GetName()
	{
		return "RpcC2MReq_GetLocalServerTianTiTopAccount";
	}
	/// <summary>
	/// profile显示级别
	/// </summary>
    /// <returns></returns>
	public override ushort GetProfileLevel()
	{
		// Profile level 3 is the highest used in these files; every other handler here returns 0.
		return 3;
	}
}
