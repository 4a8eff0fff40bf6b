/*
 * Client request that opens a box draw; its reply goes to the core's open-box component. The CData
 * overrides cast the argument and result with as and pass them to typed overloads. The typed
 * OnReply hands the whole result to UpdateOpenBoxInfo, while the typed OnTimeOut and OnCall do
 * nothing. Unlike the global-info request, it does not override IsCanCache.
 */
using OBBENOR;
using GameCore;

/// <summary>
/// C-&gt;G 打开转盘抽奖
/// </summary>
public class RpcC2GReq_CrazyOpenBoxOpenBox : CRpc
{
	/// <summary>
	/// 协议类型码
	/// </summary>
	public const uint PROTOCOL_TYPE = 1459;
	/// <summary>
	/// Static, so a new value applies to every later request of this type; 30000 ms as set here.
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
		return new RpcC2GReq_CrazyOpenBoxOpenBox(); 
	}

	/// <summary>
	/// 超时RPC的处理
	/// </summary>
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,CData roArg)
	{
		// Passes the argument, cast with as, to the typed overload; an argument of the wrong type
		// arrives there as null.
		OnTimeOut(pNetworkCallBack,dwTcpLinkID,roArg as CrazyOpenBoxOpenBoxArg);
	}
	/// <summary>
	/// 得到请求RPC
	/// </summary>
	public override void OnCall(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,CData roArg,CData roRes)
	{
		OnCall(pNetworkCallBack,dwTcpLinkID,roArg as CrazyOpenBoxOpenBoxArg,roRes as CrazyOpenBoxOpenBoxRes);
	}
	/// <summary>
	/// 得到返回RPC
	/// </summary>
	public override void OnReply(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,CData roArg,CData roRes)
	{
	    OnReply(pNetworkCallBack,dwTcpLinkID,roArg as CrazyOpenBoxOpenBoxArg,roRes as CrazyOpenBoxOpenBoxRes);
	}
	/// <summary>
	/// 超时RPC的处理
	/// </summary>
	public void OnTimeOut(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,CrazyOpenBoxOpenBoxArg roArg)
	{
	    // Nothing is updated on timeout, so no result for this draw reaches the open-box
	    // component.
	    CCore oCore = pNetworkCallBack as CCore;
	}
	
	/// <summary>
	/// 得到请求RPC
	/// </summary>
	public void OnCall(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,CrazyOpenBoxOpenBoxArg roArg,CrazyOpenBoxOpenBoxRes roRes)
	{

	}
	/// <summary>
	/// 得到返回RPC
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,CrazyOpenBoxOpenBoxArg roArg,CrazyOpenBoxOpenBoxRes roRes)
	{
	    CCore oCore = pNetworkCallBack as CCore;

	    // The result object is passed whole, with no result-code check in this method.
	    oCore.GetCrazyOpenBox().UpdateOpenBoxInfo(roRes);
	}
	
    /// <summary>
    /// 构造函数
    /// </summary>
	public RpcC2GReq_CrazyOpenBoxOpenBox() :
	    base(PROTOCOL_TYPE,new CrazyOpenBoxOpenBoxArg(),new CrazyOpenBoxOpenBoxRes())
	{
	}
	/// <summary>
	/// 取得rpc名
	/// </summary>
	public override string GetName()
	{
		return "RpcC2GReq_CrazyOpenBoxOpenBox";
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
