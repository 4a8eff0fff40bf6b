/*
 * Declares the TakeGuildConstructReward request: protocol 449, TakeGuildConstructRewardArg and
 * TakeGuildConstructRewardRes payloads, and a 3600000 timeout. Unlike the other requests here it
 * does not override IsCanCache, so its caching follows the OBBENOR.CRpc default. The CData
 * overrides downcast with as and forward to the typed handlers.
 */
using OBBENOR;

public class RpcC2MReq_TakeGuildConstructReward: OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 449;

	/// <summary>
	/// This is 120 times the 30000 timeout of the join and invite requests.
	/// </summary>
	public static uint sm_dwTimeout = 3600000;

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeGuildConstructRewardArg roArg, TakeGuildConstructRewardRes roRes)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeGuildConstructRewardArg roArg)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeGuildConstructRewardArg roArg, TakeGuildConstructRewardRes roRes)
	{
	}

	/// <summary>
	/// Passes 449 as a literal, which must match PROTOCOL_TYPE.
	/// </summary>
	public RpcC2MReq_TakeGuildConstructReward() : base(449, new TakeGuildConstructRewardArg(), new TakeGuildConstructRewardRes())
    {
	}

	public override string GetName() 
	{ 
		return "RpcC2MReq_TakeGuildConstructReward"; 
	}

	public override ushort GetProfileLevel() 
	{ 
		return (ushort)0; 
	}

	public override uint GetTimeOut() 
	{ 
		return RpcC2MReq_TakeGuildConstructReward.sm_dwTimeout; 
	}

	public override OBBENOR.CRpc Create() 
	{ 
		return (OBBENOR.CRpc) new RpcC2MReq_TakeGuildConstructReward(); 
	}
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) 
	{ 
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as TakeGuildConstructRewardArg); 
	}
	
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as TakeGuildConstructRewardArg, roRes as TakeGuildConstructRewardRes); 
	}
	
	/// <summary>
	/// Both casts yield null for unexpected payload types, and the typed OnReply receives those
	/// nulls as they are.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as TakeGuildConstructRewardArg, roRes as TakeGuildConstructRewardRes); 
	}
}
