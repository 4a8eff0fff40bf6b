/*
 * Declares the get-queue-list RPC of type 297, pairing GetQueueListArg with GetQueueListRes; the
 * untyped callbacks cast with as and pass on to typed handlers that do nothing. It reports profile
 * level 3 where the other messages here report 0, and unlike the other two RPCs it does not
 * override IsCanCache.
 */
using OBBENOR;



public class RpcC2MReq_GetQueueList : CRpc
{
	public static uint sm_dwTimeout = 10000;
	public const uint PROTOCOL_TYPE = 297;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetQueueListArg roArg, GetQueueListRes roRes) {
	}
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetQueueListArg roArg) {
	}
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetQueueListArg roArg, GetQueueListRes roRes) {
	}

	public RpcC2MReq_GetQueueList():base(297, new GetQueueListArg(), new GetQueueListRes())
	{
	}

	public override string GetName() { return "RpcC2MReq_GetQueueList"; }
	public override ushort GetProfileLevel() { return 3; }
	public override uint GetTimeOut() { return sm_dwTimeout; }

	public override CRpc Create() { return new RpcC2MReq_GetQueueList(); }
	/// <summary>
	/// A CData of the wrong type becomes null after as, so the typed handler then receives null
	/// rather than an exception being thrown.
	/// </summary>
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetQueueListArg); }
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetQueueListArg, roRes as GetQueueListRes); }
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetQueueListArg, roRes as GetQueueListRes); }
};
