/*
 * Declares the JoinCollection request for the OBBENOR RPC layer: protocol 689, a
 * JoinCollectionArg/JoinCollectionRes payload pair, a 30000 timeout and a cacheable flag. Each
 * CData-typed override downcasts its payloads with as and forwards them to the matching typed
 * handler.
 */
using OBBENOR;

public class RpcC2MReq_JoinCollection: OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 689;

	/// <summary>
	/// Static and writable, and GetTimeOut reads it on each call, so changing it affects every
	/// instance of this RPC at once.
	/// </summary>
	public static uint sm_dwTimeout = 30000;

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, JoinCollectionArg roArg, JoinCollectionRes roRes)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, JoinCollectionArg roArg)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, JoinCollectionArg roArg, JoinCollectionRes roRes)
	{
	}

	/// <summary>
	/// Passes 689 as a literal rather than PROTOCOL_TYPE, so both must change together.
	/// </summary>
	public RpcC2MReq_JoinCollection() : base(689, new JoinCollectionArg(), new JoinCollectionRes())
    {
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName() 
	{ 
		return "RpcC2MReq_JoinCollection"; 
	}

	public override ushort GetProfileLevel() 
	{ 
		return (ushort)0; 
	}

	public override uint GetTimeOut() 
	{ 
		return RpcC2MReq_JoinCollection.sm_dwTimeout; 
	}

	public override OBBENOR.CRpc Create() 
	{ 
		return (OBBENOR.CRpc) new RpcC2MReq_JoinCollection(); 
	}
	/// <summary>
	/// The cast gives the argument the static type JoinCollectionArg, so the typed overload is
	/// chosen and this override does not recurse. A payload of another type arrives there as null.
	/// </summary>
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) 
	{ 
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as JoinCollectionArg); 
	}
	
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as JoinCollectionArg, roRes as JoinCollectionRes); 
	}
	
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as JoinCollectionArg, roRes as JoinCollectionRes); 
	}
}
