/*
 * Declares the SetDefendHero request (protocol 598) on OBBENOR.CRpc, with
 * SetDefendHeroArg/SetDefendHeroRes payloads, a 30000 timeout and caching enabled. The framework
 * sees only the CData overrides, which downcast and pass control to the typed handlers.
 */
using OBBENOR;

public class RpcC2MReq_SetDefendHero: OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 598;

	/// <summary>
	/// Shared by all instances, since GetTimeOut returns this static value rather than a
	/// per-instance one.
	/// </summary>
	public static uint sm_dwTimeout = 30000;

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SetDefendHeroArg roArg, SetDefendHeroRes roRes)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SetDefendHeroArg roArg)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SetDefendHeroArg roArg, SetDefendHeroRes roRes)
	{
	}

	/// <summary>
	/// Uses the literal 598, matching PROTOCOL_TYPE; the new payload objects belong to this
	/// instance alone.
	/// </summary>
	public RpcC2MReq_SetDefendHero() : base(598, new SetDefendHeroArg(), new SetDefendHeroRes())
    {
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName() 
	{ 
		return "RpcC2MReq_SetDefendHero"; 
	}

	public override ushort GetProfileLevel() 
	{ 
		return (ushort)0; 
	}

	public override uint GetTimeOut() 
	{ 
		return RpcC2MReq_SetDefendHero.sm_dwTimeout; 
	}

	public override OBBENOR.CRpc Create() 
	{ 
		return (OBBENOR.CRpc) new RpcC2MReq_SetDefendHero(); 
	}
	/// <summary>
	/// A roArg of some other CData type becomes null after the as cast, and the typed OnTimeOut
	/// then receives null.
	/// </summary>
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) 
	{ 
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SetDefendHeroArg); 
	}
	
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SetDefendHeroArg, roRes as SetDefendHeroRes); 
	}
	
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SetDefendHeroArg, roRes as SetDefendHeroRes); 
	}
}
