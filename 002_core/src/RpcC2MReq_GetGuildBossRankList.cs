/*
 * Client request for the guild boss rank list, built on CRpc. The constructor hands the base a
 * fresh argument object and result object. The base-typed OnCall, OnReply and OnTimeOut overrides
 * narrow those CData values with as and forward them to the typed overloads. GetTimeOut returns
 * the static sm_dwTimeout, and Create returns a new instance of this class.
 */
using OBBENOR;
using System;
using GameCore;
public class RpcC2MReq_GetGuildBossRankList : CRpc
{
	/*
	 * 获取工会BOSS排名列表
	 */
	public const uint PROTOCOL_TYPE = 741;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossRankListArg roArg, GetGuildBossRankListRes roRes)
	{
        //Add your reply logic here.
	    CCore core = (CCore) pNetworkCallBack;
	}
        
	/// <summary>
	/// Called through the base-typed OnTimeOut below, which receives only the argument because no
	/// result exists.
	/// </summary>
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossRankListArg roArg)
	{
		//Add your timeout logic here.
	    CCore core = (CCore)pNetworkCallBack;
	}
        
	public RpcC2MReq_GetGuildBossRankList() : base(PROTOCOL_TYPE, new GetGuildBossRankListArg(), new GetGuildBossRankListRes())
	{
	}

	/// <summary>
	/// Static, so every instance reports this same value from GetTimeOut.
	/// </summary>
	public static uint sm_dwTimeout = 30000;


	public override String GetName()
	{
		return "RpcC2MReq_GetGuildBossRankList";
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
		return new RpcC2MReq_GetGuildBossRankList();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossRankListArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossRankListArg, roRes  as GetGuildBossRankListRes);
	}

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		// as turns a mismatched type into null, so the typed OnReply can be given null arguments.
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossRankListArg, roRes  as GetGuildBossRankListRes);
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossRankListArg roArg, GetGuildBossRankListRes roRes)
	{
	    //Add your logic here to process request and fill result into roRes.
	}
}
