/*
 * Declares the StartDefendInvite request on OBBENOR.CRpc: protocol 569, StartDefendInviteArg and
 * StartDefendInviteRes payloads, a 30000 timeout and a cacheable flag. Its CData overrides
 * downcast with as and forward to the typed OnCall, OnReply and OnTimeOut.
 */
using OBBENOR;

public class RpcC2MReq_StartDefendInvite: OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 569;

	public static uint sm_dwTimeout = 30000;

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartDefendInviteArg roArg, StartDefendInviteRes roRes)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartDefendInviteArg roArg)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartDefendInviteArg roArg, StartDefendInviteRes roRes)
	{
	}

	/// <summary>
	/// The literal 569 repeats PROTOCOL_TYPE. Every instance, including those made by Create, gets
	/// new payload objects here.
	/// </summary>
	public RpcC2MReq_StartDefendInvite() : base(569, new StartDefendInviteArg(), new StartDefendInviteRes())
    {
	}

	public override bool IsCanCache()
	{
		return true;
	}

	/// <summary>
	/// Returns the class name as a literal, which has to be edited by hand if the class is renamed.
	/// </summary>
	public override string GetName() 
	{ 
		return "RpcC2MReq_StartDefendInvite"; 
	}

	public override ushort GetProfileLevel() 
	{ 
		return (ushort)0; 
	}

	public override uint GetTimeOut() 
	{ 
		return RpcC2MReq_StartDefendInvite.sm_dwTimeout; 
	}

	public override OBBENOR.CRpc Create() 
	{ 
		return (OBBENOR.CRpc) new RpcC2MReq_StartDefendInvite(); 
	}
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) 
	{ 
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as StartDefendInviteArg); 
	}
	
	/// <summary>
	/// The casts give the typed OnCall a better-matching signature, so the call binds to it rather
	/// than back to this override.
	/// </summary>
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as StartDefendInviteArg, roRes as StartDefendInviteRes); 
	}
	
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as StartDefendInviteArg, roRes as StartDefendInviteRes); 
	}
}
