/*
 * Declares the SingleChallenge request for the OBBENOR RPC layer with protocol 599,
 * SingleChallengeArg and SingleChallengeRes payloads, a 30000 timeout and caching on. Incoming
 * framework calls go through the CData overrides, which narrow the payloads and call the typed
 * overloads.
 */
using OBBENOR;

public class RpcC2MReq_SingleChallenge: OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 599;

	/// <summary>
	/// Static and public, so any code may reassign it; GetTimeOut picks up the new value on its
	/// next call.
	/// </summary>
	public static uint sm_dwTimeout = 30000;

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SingleChallengeArg roArg, SingleChallengeRes roRes)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SingleChallengeArg roArg)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SingleChallengeArg roArg, SingleChallengeRes roRes)
	{
	}

	/// <summary>
	/// 599 here duplicates PROTOCOL_TYPE and must stay identical to it.
	/// </summary>
	public RpcC2MReq_SingleChallenge() : base(599, new SingleChallengeArg(), new SingleChallengeRes())
    {
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName() 
	{ 
		return "RpcC2MReq_SingleChallenge"; 
	}

	public override ushort GetProfileLevel() 
	{ 
		return (ushort)0; 
	}

	public override uint GetTimeOut() 
	{ 
		return RpcC2MReq_SingleChallenge.sm_dwTimeout; 
	}

	public override OBBENOR.CRpc Create() 
	{ 
		return (OBBENOR.CRpc) new RpcC2MReq_SingleChallenge(); 
	}
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) 
	{ 
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SingleChallengeArg); 
	}
	
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SingleChallengeArg, roRes as SingleChallengeRes); 
	}
	
	/// <summary>
	/// Both payloads are narrowed with as, and either one that is not the expected type arrives in
	/// the typed OnReply as null.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SingleChallengeArg, roRes as SingleChallengeRes); 
	}
}
