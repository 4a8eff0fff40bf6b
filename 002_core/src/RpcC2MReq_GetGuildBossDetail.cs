/*
 * Client request for guild boss details, built on CRpc. The constructor passes the base a new
 * argument object and a new result object. Each base-typed handler override casts its CData values
 * with as and calls the typed overload of the same name. GetTimeOut returns the shared static
 * sm_dwTimeout, and Create builds a fresh instance of this class.
 */
using OBBENOR;
using System;
using GameCore;
public class RpcC2MReq_GetGuildBossDetail : CRpc
{
	/*
	 * 获取工会BOSS详情
	 */
	public const uint PROTOCOL_TYPE = 738;

	/// <summary>
	/// Called from the base-typed OnReply below with the argument and result already cast.
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossDetailArg roArg, GetGuildBossDetailRes roRes)
	{
        //Add your reply logic here.
	    CCore core = (CCore) pNetworkCallBack;
	}
        
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossDetailArg roArg)
	{
		//Add your timeout logic here.
	    CCore core = (CCore)pNetworkCallBack;
	}
        
	public RpcC2MReq_GetGuildBossDetail() : base(PROTOCOL_TYPE, new GetGuildBossDetailArg(), new GetGuildBossDetailRes())
	{
	}

	/// <summary>
	/// One value shared by all instances, and returned by GetTimeOut.
	/// </summary>
	public static uint sm_dwTimeout = 30000;


	public override String GetName()
	{
		return "RpcC2MReq_GetGuildBossDetail";
	}

    public override ushort GetProfileLevel()
    {
        return 0;
    }
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_GetGuildBossDetail();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossDetailArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossDetailArg, roRes  as GetGuildBossDetailRes);
	}

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		// A reply whose objects are not of the expected types arrives in the typed overload as
		// null, because as does not throw.
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossDetailArg, roRes  as GetGuildBossDetailRes);
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossDetailArg roArg, GetGuildBossDetailRes roRes)
	{
	    //Add your logic here to process request and fill result into roRes.
	}
}
