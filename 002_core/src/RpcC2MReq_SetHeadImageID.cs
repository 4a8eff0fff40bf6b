/*
 * Client request that changes the player's head image, then updates the local account and notifies
 * listeners when the reply arrives. The CData overrides cast to SetHeadImageIDArg and
 * SetHeadImageIDRes and pass them to typed overloads. Only OnReply acts: on success it writes the
 * requested ID into Account. It then posts a SetHeadImageMessage with that ID and the result code,
 * whatever the outcome. A timeout posts nothing.
 */
using OBBENOR;
using GameCore;

/// <summary>
/// C-&gt;M 玩家修改头像
/// </summary>
public class RpcC2MReq_SetHeadImageID : CRpc
{
	/// <summary>
	/// 协议类型码
	/// </summary>
	public const uint PROTOCOL_TYPE = 221;
	/// <summary>
	/// Static and shared by every instance; 5000 ms here, shorter than the 30000 ms used by the
	/// open-box requests.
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
		return new RpcC2MReq_SetHeadImageID(); 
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
		// Argument cast with as; the typed OnTimeOut ignores it, so a null from a type mismatch
		// has no effect.
		OnTimeOut(pNetworkCallBack,dwTcpLinkID,roArg as SetHeadImageIDArg);
	}
	/// <summary>
	/// 得到请求RPC
	/// </summary>
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack,dwTcpLinkID,roArg as SetHeadImageIDArg,roRes as SetHeadImageIDRes);
	}
	/// <summary>
	/// 得到返回RPC
	/// </summary>
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
	    OnReply(pNetworkCallBack,dwTcpLinkID,roArg as SetHeadImageIDArg,roRes as SetHeadImageIDRes);
	}
	/// <summary>
	/// 超时RPC的处理
	/// </summary>
	public void OnTimeOut(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,SetHeadImageIDArg roArg)
	{
	}
	
	/// <summary>
	/// 得到请求RPC
	/// </summary>
	public void OnCall(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,SetHeadImageIDArg roArg,SetHeadImageIDRes roRes)
	{

	}
	/// <summary>
	/// 得到返回RPC
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack,uint dwTcpLinkID,SetHeadImageIDArg roArg,SetHeadImageIDRes roRes)
	{
	    // The ID is taken from the request argument, not from the reply, so Account only changes
	    // when the server reports success; any other result code leaves the old image in place.
	    if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
	    {
	        (pNetworkCallBack as CCore).Account.SetHeadImage(roArg.m_dwHeadImageID);
	    }

	    // Posted after the account update, so a listener that reads Account on success already
	    // sees the new ID; failures are posted too, so listeners also receive the error code.
	    SetHeadImageMessage msg = new SetHeadImageMessage(roArg.m_dwHeadImageID, roRes.m_eResult);
	    (pNetworkCallBack as CCore).MessageDispatcher.PostMessage(msg);
	}
	
    /// <summary>
    /// 构造函数
    /// </summary>
	public RpcC2MReq_SetHeadImageID() :
	    base(PROTOCOL_TYPE,new SetHeadImageIDArg(),new SetHeadImageIDRes())
	{
	}
	/// <summary>
	/// 取得rpc名
	/// </summary>
	public override string GetName()
	{
		return "RpcC2MReq_SetHeadImageID";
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
