/*
 * Declares the StartGroupInvite request with protocol 558, a
 * StartGroupInviteArg/StartGroupInviteRes pair, a 30000 timeout and caching on. The OBBENOR
 * framework calls the CData overrides, which downcast their payloads with as and forward to the
 * typed handlers.
 */
using OBBENOR;

public class RpcC2MReq_StartGroupInvite: OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 558;

	/// <summary>
	/// GetTimeOut returns this static value on each call, so a change applies to all instances.
	/// </summary>
	public static uint sm_dwTimeout = 30000;

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartGroupInviteArg roArg, StartGroupInviteRes roRes)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartGroupInviteArg roArg)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartGroupInviteArg roArg, StartGroupInviteRes roRes)
	{
	}

	public RpcC2MReq_StartGroupInvite() : base(558, new StartGroupInviteArg(), new StartGroupInviteRes())
    {
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName() 
	{ 
		return "RpcC2MReq_StartGroupInvite"; 
	}

	public override ushort GetProfileLevel() 
	{ 
		return (ushort)0; 
	}

	public override uint GetTimeOut() 
	{ 
		return RpcC2MReq_StartGroupInvite.sm_dwTimeout; 
	}

	/// <summary>
	/// Returns a new instance with its own payloads, so state written into one request's arguments
	/// does not carry into another.
	/// </summary>
	public override OBBENOR.CRpc Create() 
	{ 
		return (OBBENOR.CRpc) new RpcC2MReq_StartGroupInvite(); 
	}
	/// <summary>
	/// A roArg that is not a StartGroupInviteArg becomes null before reaching the typed OnTimeOut.
	/// </summary>
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) 
	{ 
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as StartGroupInviteArg); 
	}
	
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as StartGroupInviteArg, roRes as StartGroupInviteRes); 
	}
	
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as StartGroupInviteArg, roRes as StartGroupInviteRes); 
	}
}
