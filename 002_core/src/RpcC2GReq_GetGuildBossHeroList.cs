/*
 * Client request for the guild boss hero list, built on CRpc. The constructor gives the base a
 * fresh argument object and a fresh result object. The base-typed OnCall, OnReply and OnTimeOut
 * overrides cast those CData values with as and forward them to the typed overloads of the same
 * name. GetTimeOut reports the static sm_dwTimeout, and Create returns a new instance of this
 * class.
 */
using OBBENOR;
using System;
using GameCore;
public class RpcC2GReq_GetGuildBossHeroList : CRpc
{
	/*
	 * 获取工会BOSS英雄列表
	 */
	public const uint PROTOCOL_TYPE = 748;

	/// <summary>
	/// Reached through the base-typed OnReply override, which passes the argument and result after
	/// casting them.
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossHeroListArg roArg, GetGuildBossHeroListRes roRes)
	{
        //Add your reply logic here.
	    CCore core = (CCore) pNetworkCallBack;
	}
        
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossHeroListArg roArg)
	{
		//Add your timeout logic here.
	    CCore core = (CCore)pNetworkCallBack;
	}
        
	public RpcC2GReq_GetGuildBossHeroList() : base(PROTOCOL_TYPE, new GetGuildBossHeroListArg(), new GetGuildBossHeroListRes())
	{
	}

	/// <summary>
	/// Static, so changing it changes the timeout reported by every instance of this request.
	/// </summary>
	public static uint sm_dwTimeout = 30000;


	public override String GetName()
	{
		return "RpcC2GReq_GetGuildBossHeroList";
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
		return new RpcC2GReq_GetGuildBossHeroList();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// as yields null for an argument of another type, so in that case the typed handler
		// receives null instead of this line throwing.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossHeroListArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossHeroListArg, roRes  as GetGuildBossHeroListRes);
	}

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossHeroListArg, roRes  as GetGuildBossHeroListRes);
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossHeroListArg roArg, GetGuildBossHeroListRes roRes)
	{
	    //Add your logic here to process request and fill result into roRes.
	}
}
