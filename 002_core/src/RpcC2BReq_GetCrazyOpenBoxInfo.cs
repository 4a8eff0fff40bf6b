/*
 * Client request for the open-box global info; its reply goes to the core's open-box component.
 * The base class calls the CData overrides, which cast the argument and result with as and pass
 * them to typed overloads of the same name. Only the typed OnReply does any work: it hands the
 * whole result to UpdateGlobalInfo. Timeouts and incoming calls do nothing beyond the cast.
 */
using OBBENOR;
using GameCore;

/// <summary>
/// 获取转转榜全局信息
/// </summary>
public class RpcC2BReq_GetCrazyOpenBoxInfo : CRpc
{
	/// <summary>
	/// 协议类型码
	/// </summary>
	public const uint PROTOCOL_TYPE = 1457;
	/// <summary>
	/// Static, so every instance shares it; assigning it changes the timeout GetTimeOut reports for
	/// all later requests of this type, 30000 ms as set here.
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
		// Returns a fresh instance whose constructor builds new, empty argument and result
		// objects.
		return new RpcC2BReq_GetCrazyOpenBoxInfo(); 
	}

	/// <summary>
	/// 目前有逻辑，对现有连接可缓存的RPC,对新连接自动发送。
    /// 用户代码需要根据此值业务特性实现
    /// </summary>
    /// <returns></returns>
	public override bool IsCanCache()
	{
		return true;
	}

	/// <summary>
	/// 超时RPC的处理
	/// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// If the argument is of another type, as gives null here instead of throwing.
		OnTimeOut(pNetworkCallBack,dwTcpLinkID,roArg as GetCrazyOpenBoxInfoArg);
	}
	/// <summary>
	/// 得到请求RPC
	/// </summary>
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack,dwTcpLinkID,roArg as GetCrazyOpenBoxInfoArg,roRes as GetCrazyOpenBoxGlobalInfoRes);
	}
	/// <summary>
	/// 得到返回RPC
	/// </summary>
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
	    OnReply(pNetworkCallBack,dwTcpLinkID,roArg as GetCrazyOpenBoxInfoArg,roRes as GetCrazyOpenBoxGlobalInfoRes);
	}
	/// <summary>
	/// 超时RPC的处理
	/// </summary>
	public void OnTimeOut(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,GetCrazyOpenBoxInfoArg roArg)
	{
	    // No state is touched on timeout, so the open-box component keeps whatever global info it
	    // already had.
	    CCore oCore = pNetworkCallBack as CCore;
	}
	
	/// <summary>
	/// 得到请求RPC
	/// </summary>
	public void OnCall(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,GetCrazyOpenBoxInfoArg roArg,GetCrazyOpenBoxGlobalInfoRes roRes)
	{

	}
	/// <summary>
	/// 得到返回RPC
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,GetCrazyOpenBoxInfoArg roArg,GetCrazyOpenBoxGlobalInfoRes roRes)
	{
	    CCore oCore = pNetworkCallBack as CCore;
	    // The callback must be a CCore; any other implementation gives a null oCore and this call
	    // throws.
	    oCore.GetCrazyOpenBox().UpdateGlobalInfo(roRes);
	}
	
    /// <summary>
    /// 构造函数
    /// </summary>
	public RpcC2BReq_GetCrazyOpenBoxInfo() :
	    base(PROTOCOL_TYPE,new GetCrazyOpenBoxInfoArg(),new GetCrazyOpenBoxGlobalInfoRes())
	{
	}
	/// <summary>
	/// 取得rpc名
	/// </summary>
	public override string GetName()
	{
		return "RpcC2BReq_GetCrazyOpenBoxInfo";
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
