/*
 * Client request for the guild boss top rank, built on CRpc. The constructor supplies the base
 * with a new argument object and a new result object. The base-typed OnCall, OnReply and OnTimeOut
 * overrides cast those CData values with as and call the typed overloads of the same name.
 * GetTimeOut returns the static sm_dwTimeout, and Create constructs a new instance of this class.
 */
using OBBENOR;
using System;
using GameCore;
public class RpcC2MReq_GetGuildBossTopRank : CRpc
{
	/*
	 * 获取工会BOSS最高排名
	 */
	public const uint PROTOCOL_TYPE = 740;

	/// <summary>
	/// Reached from the base-typed OnReply override with both objects cast to their typed forms.
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossTopRankArg roArg, GetGuildBossTopRankRes roRes)
	{
        //Add your reply logic here.
	    CCore core = (CCore) pNetworkCallBack;
	}
        
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossTopRankArg roArg)
	{
		//Add your timeout logic here.
	    CCore core = (CCore)pNetworkCallBack;
	}
        
	public RpcC2MReq_GetGuildBossTopRank() : base(PROTOCOL_TYPE, new GetGuildBossTopRankArg(), new GetGuildBossTopRankRes())
	{
	}

	/// <summary>
	/// Static and shared by all instances, and reported through GetTimeOut.
	/// </summary>
	public static uint sm_dwTimeout = 30000;


	public override String GetName()
	{
		return "RpcC2MReq_GetGuildBossTopRank";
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
		return new RpcC2MReq_GetGuildBossTopRank();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossTopRankArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossTopRankArg, roRes  as GetGuildBossTopRankRes);
	}

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		// A mismatched type becomes null through as, so the typed overload may receive null
		// objects.
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossTopRankArg, roRes  as GetGuildBossTopRankRes);
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossTopRankArg roArg, GetGuildBossTopRankRes roRes)
	{
	    //Add your logic here to process request and fill result into roRes.
	}
}
