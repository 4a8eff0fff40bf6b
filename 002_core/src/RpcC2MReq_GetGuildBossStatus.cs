/*
 * Client request for guild boss status, built on CRpc. The constructor gives the base a fresh
 * argument object and result object. The base-typed overrides cast those CData values with as and
 * forward them to the typed overloads. On reply, the result object is passed to
 * GuildProcessor.UpdateMyInfo. GetTimeOut returns the static sm_dwTimeout, and Create returns a
 * new instance.
 */
using OBBENOR;
using System;
using GameCore;
public class RpcC2MReq_GetGuildBossStatus : CRpc
{
	/*
	 * 获取工会BOSS状态
	 */
	public const uint PROTOCOL_TYPE = 742;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossStatusArg roArg, GetGuildBossStatusRes roRes)
	{
        //Add your reply logic here.
	    CCore core = (CCore) pNetworkCallBack;
	    // Passes the whole result object to the guild processor. If the as cast in the base-typed
	    // OnReply failed, roRes is null at this point.
	    core.GuildProcessor.UpdateMyInfo(roRes);
	}
        
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossStatusArg roArg)
	{
		//Add your timeout logic here.
	    CCore core = (CCore)pNetworkCallBack;
	}
        
	public RpcC2MReq_GetGuildBossStatus() : base(PROTOCOL_TYPE, new GetGuildBossStatusArg(), new GetGuildBossStatusRes())
	{
	}

	/// <summary>
	/// Static, so changing it changes the timeout of every status request.
	/// </summary>
	public static uint sm_dwTimeout = 30000;


	public override String GetName()
	{
		return "RpcC2MReq_GetGuildBossStatus";
	}

    public override ushort GetProfileLevel()
    {
        return 3;
    }
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_GetGuildBossStatus();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// Only the argument is forwarded, because a timeout has no result to pass.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossStatusArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossStatusArg, roRes  as GetGuildBossStatusRes);
	}

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossStatusArg, roRes  as GetGuildBossStatusRes);
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossStatusArg roArg, GetGuildBossStatusRes roRes)
	{
	    //Add your logic here to process request and fill result into roRes.
	}
}
