/*
 * Client request to take the final guild boss reward, built on CRpc. The constructor hands the
 * base a fresh argument object and result object. The base-typed OnCall, OnReply and OnTimeOut
 * overrides cast those CData values with as and forward them to the typed overloads. IsCanCache
 * returns true, GetTimeOut returns the static sm_dwTimeout, and Create returns a new instance.
 */
using OBBENOR;
using System;
using GameCore;
public class RpcC2MReq_TakeFinalBossReward : CRpc
{
	/*
	 * 领取工会终结BOSS奖励
	 */
	public const uint PROTOCOL_TYPE = 877;

	/// <summary>
	/// Reached through the base-typed OnReply override, with the argument and result already cast.
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeFinalBossRewardArg roArg, TakeFinalBossRewardRes roRes)
	{
        //Add your reply logic here.
	    CCore core = (CCore) pNetworkCallBack;
	}
        
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeFinalBossRewardArg roArg)
	{
		//Add your timeout logic here.
	    CCore core = (CCore)pNetworkCallBack;
	}
        
	public RpcC2MReq_TakeFinalBossReward() : base(PROTOCOL_TYPE, new TakeFinalBossRewardArg(), new TakeFinalBossRewardRes())
	{
	}

	/// <summary>
	/// Static, so a change here affects the timeout of every instance of this request.
	/// </summary>
	public static uint sm_dwTimeout = 30000;

    public override bool IsCanCache()
    {
        return true;
    }

	public override String GetName()
	{
		return "RpcC2MReq_TakeFinalBossReward";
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
		return new RpcC2MReq_TakeFinalBossReward();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// Only the argument is cast and forwarded here, because a timed-out call has no result.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as TakeFinalBossRewardArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as TakeFinalBossRewardArg, roRes  as TakeFinalBossRewardRes);
	}

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as TakeFinalBossRewardArg, roRes  as TakeFinalBossRewardRes);
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeFinalBossRewardArg roArg, TakeFinalBossRewardRes roRes)
	{
	    //Add your logic here to process request and fill result into roRes.
	}
}
