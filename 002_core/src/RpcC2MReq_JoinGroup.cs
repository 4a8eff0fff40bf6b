/*
 * Declares the JoinGroup request on OBBENOR.CRpc with protocol 597, JoinGroupArg and JoinGroupRes
 * payloads, a 30000 timeout and caching enabled. The framework reaches the typed handlers only
 * through the CData overrides at the bottom.
 */
using OBBENOR;

public class RpcC2MReq_JoinGroup: OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 597;

	public static uint sm_dwTimeout = 30000;

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, JoinGroupArg roArg, JoinGroupRes roRes)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, JoinGroupArg roArg)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, JoinGroupArg roArg, JoinGroupRes roRes)
	{
	}

	/// <summary>
	/// The base constructor receives the protocol number as the literal 597, which has to stay
	/// equal to PROTOCOL_TYPE. It also receives fresh payload objects owned by this instance.
	/// </summary>
	public RpcC2MReq_JoinGroup() : base(597, new JoinGroupArg(), new JoinGroupRes())
    {
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName() 
	{ 
		return "RpcC2MReq_JoinGroup"; 
	}

	public override ushort GetProfileLevel() 
	{ 
		return (ushort)0; 
	}

	public override uint GetTimeOut() 
	{ 
		return RpcC2MReq_JoinGroup.sm_dwTimeout; 
	}

	/// <summary>
	/// Returns a new instance rather than this one, so each created RPC gets its own JoinGroupArg
	/// and JoinGroupRes from the constructor.
	/// </summary>
	public override OBBENOR.CRpc Create() 
	{ 
		return (OBBENOR.CRpc) new RpcC2MReq_JoinGroup(); 
	}
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) 
	{ 
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as JoinGroupArg); 
	}
	
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as JoinGroupArg, roRes as JoinGroupRes); 
	}
	
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as JoinGroupArg, roRes as JoinGroupRes); 
	}
}
