/*
 * Declares the queue-cancel RPC of type 289 with QueueCancelArg and QueueCancelRes, cacheable and
 * timing out after sm_dwTimeout, which starts at 10000. Each untyped override casts its CData
 * arguments with as and calls the matching typed overload; those overloads are empty, so calls,
 * replies and timeouts have no effect here.
 */
using OBBENOR;



public class RpcC2MReq_QueueCancel : CRpc
{
	public static uint sm_dwTimeout = 10000;
	public const uint PROTOCOL_TYPE = 289;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueueCancelArg roArg, QueueCancelRes roRes) {
	}
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueueCancelArg roArg) {
	}
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueueCancelArg roArg, QueueCancelRes roRes) {
	}

	/// <summary>
	/// The base constructor receives the type number along with fresh argument and result objects;
	/// the number repeats PROTOCOL_TYPE as a literal, so changing one means changing the other.
	/// </summary>
	public RpcC2MReq_QueueCancel():base(289, new QueueCancelArg(), new QueueCancelRes())
	{
	}

	public override bool IsCanCache() { return true; }
	public override string GetName() { return "RpcC2MReq_QueueCancel"; }
	public override ushort GetProfileLevel() { return 0; }
	public override uint GetTimeOut() { return sm_dwTimeout; }

	public override CRpc Create() { return new RpcC2MReq_QueueCancel(); }
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as QueueCancelArg); }
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as QueueCancelArg, roRes as QueueCancelRes); }
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as QueueCancelArg, roRes as QueueCancelRes); }
};
