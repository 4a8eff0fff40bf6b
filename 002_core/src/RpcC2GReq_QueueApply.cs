/*
 * Defines the queue-apply RPC of type 290, with a QueueApplyArg argument and a QueueApplyRes
 * result, timing out after sm_dwTimeout, which starts at 10000. The untyped OnCall, OnReply and
 * OnTimeOut overrides cast their CData arguments with as and forward to the typed overloads, which
 * are empty here. Create returns a fresh instance.
 */
using OBBENOR;



public class RpcC2GReq_QueueApply : CRpc
{
	/// <summary>
	/// Static, so changing it alters the timeout that GetTimeOut reports for every instance of this
	/// RPC.
	/// </summary>
	public static uint sm_dwTimeout = 10000;
	public const uint PROTOCOL_TYPE = 290;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueueApplyArg roArg, QueueApplyRes roRes) {
	}
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueueApplyArg roArg) {
	}
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueueApplyArg roArg, QueueApplyRes roRes) {
	}

	public RpcC2GReq_QueueApply():base(290, new QueueApplyArg(), new QueueApplyRes())
	{
	}

	public override bool IsCanCache() { return true; }
	public override string GetName() { return "RpcC2GReq_QueueApply"; }
	public override ushort GetProfileLevel() { return 0; }
	public override uint GetTimeOut() { return sm_dwTimeout; }

	public override CRpc Create() { return new RpcC2GReq_QueueApply(); }
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as QueueApplyArg); }
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as QueueApplyArg, roRes as QueueApplyRes); }
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as QueueApplyArg, roRes as QueueApplyRes); }
};
