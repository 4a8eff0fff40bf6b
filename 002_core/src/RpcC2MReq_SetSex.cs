/*
 * Client request that changes the player's sex and follows the head-image request step for step.
 * The typed OnReply stores the requested value in Account only when the result is ECRC_SUCCESS. It
 * then always posts a SetSexMessage carrying the requested value and the result code. Timeouts and
 * incoming calls do nothing.
 */
using OBBENOR;
using GameCore;

/// <summary>
/// Uses SetSexArg as its request and SetSexRes as its reply; the constructor creates both empty.
/// </summary>
public class RpcC2MReq_SetSex : CRpc
{
	/// <summary>
	/// 协议类型码
	/// </summary>
	public const uint PROTOCOL_TYPE = 222;
	/// <summary>
	/// Static timeout in milliseconds for every request of this type; 5000 here.
	/// </summary>
	public static uint sm_dwTimeout = 5000;
	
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
		return new RpcC2MReq_SetSex(); 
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
		// The typed OnTimeOut is empty, so a timed-out change neither updates Account nor posts a
		// message.
		OnTimeOut(pNetworkCallBack,dwTcpLinkID,roArg as SetSexArg);
	}
	/// <summary>
	/// 得到请求RPC
	/// </summary>
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack,dwTcpLinkID,roArg as SetSexArg,roRes as SetSexRes);
	}
	/// <summary>
	/// 得到返回RPC
	/// </summary>
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
	    OnReply(pNetworkCallBack,dwTcpLinkID,roArg as SetSexArg,roRes as SetSexRes);
	}
	/// <summary>
	/// 超时RPC的处理
	/// </summary>
	public void OnTimeOut(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,SetSexArg roArg)
	{
	}
	
	/// <summary>
	/// 得到请求RPC
	/// </summary>
	public void OnCall(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,SetSexArg roArg,SetSexRes roRes)
	{

	}
	/// <summary>
	/// 得到返回RPC
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,SetSexArg roArg,SetSexRes roRes)
	{
	    // The value written is roArg.m_eSex, the one that was sent; on any other result Account
	    // keeps its previous value.
	    if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
	    {
	        (pNetworkCallBack as CCore).Account.SetSex(roArg.m_eSex);
	    }

	    // Posted for success and failure alike, after the account update, so listeners receive
	    // both the value that was requested and the outcome.
	    SetSexMessage msg = new SetSexMessage(roArg.m_eSex, roRes.m_eResult);
	    (pNetworkCallBack as CCore).MessageDispatcher.PostMessage(msg);
	}
	
    /// <summary>
    /// 构造函数
    /// </summary>
	public RpcC2MReq_SetSex() :
	    base(PROTOCOL_TYPE,new SetSexArg(),new SetSexRes())
	{
	}
	/// <summary>
	/// 取得rpc名
	/// </summary>
	public override string GetName()
	{
		return "RpcC2MReq_SetSex";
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
