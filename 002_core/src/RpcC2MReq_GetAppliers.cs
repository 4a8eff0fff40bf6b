/*
 * Requests the applier list and, on reply, passes the reply's m_oApplierList straight to
 * FriendProcessor.LoadApplier. Timeouts and incoming calls are ignored, so a timed-out request
 * leaves the friend processor untouched. The typed overloads do the work; the CData overrides only
 * cast and forward.
 */
using OBBENOR;

public class RpcC2MReq_GetAppliers : CRpc
{
	public const uint PROTOCOL_TYPE = 309u;

	public static uint sm_dwTimeout = 5000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetAppliersArg roArg, GetAppliersRes roRes)
	{
		GameCore.CCore cCore = pNetworkCallBack as GameCore.CCore;
		cCore.FriendProcessor.LoadApplier(roRes.m_oApplierList);
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetAppliersArg roArg)
	{
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetAppliersArg roArg, GetAppliersRes roRes)
	{
	}

	public RpcC2MReq_GetAppliers()
		: base(309u, new GetAppliersArg(), new GetAppliersRes())
	{
	}

	public override string GetName()
	{
		return "RpcC2MReq_GetAppliers";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override uint GetTimeOut()
	{
		// Returns the shared static sm_dwTimeout, so assigning that static changes the timeout
		// reported by every instance of this request.
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_GetAppliers();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetAppliersArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetAppliersArg, roRes as GetAppliersRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetAppliersArg, roRes as GetAppliersRes);
	}
}
