/*
 * Client request to start a guild boss, built on CRpc. The constructor gives the base a fresh
 * argument object and result object. The base-typed overrides cast those CData values with as and
 * forward them to the typed overloads of the same name. Unlike the other requests here, it
 * overrides IsCanCache to return true. GetTimeOut reports the static sm_dwTimeout.
 */
using OBBENOR;
using System;
using GameCore;
public class RpcC2MReq_StartGuildBoss : CRpc
{
	/*
	 * 开启工会BOSS
	 */
	public const uint PROTOCOL_TYPE = 920;

	/// <summary>
	/// Called from the base-typed OnReply below, after the argument and result are cast.
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartGuildBossArg roArg, StartGuildBossRes roRes)
	{
        //Add your reply logic here.
	    CCore core = (CCore) pNetworkCallBack;
	}
        
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartGuildBossArg roArg)
	{
		//Add your timeout logic here.
	    CCore core = (CCore)pNetworkCallBack;
	}
        
	public RpcC2MReq_StartGuildBoss() : base(PROTOCOL_TYPE, new StartGuildBossArg(), new StartGuildBossRes())
	{
	}

	/// <summary>
	/// Static, so every instance reports this same timeout.
	/// </summary>
	public static uint sm_dwTimeout = 30000;

    public override bool IsCanCache()
    {
        return true;
    }

	public override String GetName()
	{
		return "RpcC2MReq_StartGuildBoss";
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
		return new RpcC2MReq_StartGuildBoss();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as StartGuildBossArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as StartGuildBossArg, roRes  as StartGuildBossRes);
	}

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		// as gives null on a type mismatch instead of throwing, so the typed handler can receive
		// null.
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as StartGuildBossArg, roRes  as StartGuildBossRes);
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartGuildBossArg roArg, StartGuildBossRes roRes)
	{
	    //Add your logic here to process request and fill result into roRes.
	}
}
