/*
 * Client request that uses the same argument type as the global-info request but expects an
 * account-level result. Its typed OnReply passes that result to UpdateAccountInfo on the core's
 * open-box component. The CData overrides cast the argument and result with as and pass them to
 * the typed overloads. The timeout and call handlers do nothing.
 */
using OBBENOR;
using GameCore;

/// <summary>
/// 获取账号信息
/// </summary>
public class RpcC2GReq_GetCrazyOpenBoxInfo : CRpc
{
	/// <summary>
	/// 协议类型码
	/// </summary>
	public const uint PROTOCOL_TYPE = 1458;
	/// <summary>
	/// Public and static, so changing it alters the timeout of every later request of this type;
	/// set to 30000 ms.
	/// </summary>
	public static uint sm_dwTimeout = 30000;
	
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
		// Factory used in place of the constructor; each instance gets its own empty argument and
		// account result.
		return new RpcC2GReq_GetCrazyOpenBoxInfo(); 
	}

	/// <summary>
	/// 超时RPC的处理
	/// </summary>
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,CData roArg)
	{
		OnTimeOut(pNetworkCallBack,dwTcpLinkID,roArg as GetCrazyOpenBoxInfoArg);
	}
	/// <summary>
	/// 得到请求RPC
	/// </summary>
	public override void OnCall(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,CData roArg,CData roRes)
	{
		// A result of another type reaches the typed OnCall as null; that overload ignores both
		// objects anyway.
		OnCall(pNetworkCallBack,dwTcpLinkID,roArg as GetCrazyOpenBoxInfoArg,roRes as GetCrazyOpenBoxAccountInfoRes);
	}
	/// <summary>
	/// 得到返回RPC
	/// </summary>
	public override void OnReply(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,CData roArg,CData roRes)
	{
	    OnReply(pNetworkCallBack,dwTcpLinkID,roArg as GetCrazyOpenBoxInfoArg,roRes as GetCrazyOpenBoxAccountInfoRes);
	}
	/// <summary>
	/// 超时RPC的处理
	/// </summary>
	public void OnTimeOut(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,GetCrazyOpenBoxInfoArg roArg)
	{
	    // No handling on timeout, so the account info held by the open-box component is left
	    // unchanged.
	    CCore oCore = pNetworkCallBack as CCore;
	}
	
	/// <summary>
	/// 得到请求RPC
	/// </summary>
	public void OnCall(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,GetCrazyOpenBoxInfoArg roArg,GetCrazyOpenBoxAccountInfoRes roRes)
	{

	}
	/// <summary>
	/// 得到返回RPC
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,GetCrazyOpenBoxInfoArg roArg,GetCrazyOpenBoxAccountInfoRes roRes)
	{
	    CCore oCore = pNetworkCallBack as CCore;
	    // The callback must be a CCore; any other implementation gives a null oCore and this line
	    // throws.
	    oCore.GetCrazyOpenBox().UpdateAccountInfo(roRes);
	}
	
    /// <summary>
    /// 构造函数
    /// </summary>
	public RpcC2GReq_GetCrazyOpenBoxInfo() :
	    base(PROTOCOL_TYPE,new GetCrazyOpenBoxInfoArg(),new GetCrazyOpenBoxAccountInfoRes())
	{
	}
	/// <summary>
	/// 取得rpc名
	/// </summary>
	public override string GetName()
	{
		return "RpcC2GReq_GetCrazyOpenBoxInfo";
	}
	/// <summary>
	/// profile显示级别
	/// </summary>
    /// <returns></returns>
	public override ushort GetProfileLevel()
	{
		return 0;
	}
}
