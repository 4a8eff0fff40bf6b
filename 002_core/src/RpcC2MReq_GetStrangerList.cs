/*
 * Declares a stranger-list request whose handlers take no action: OnReply and OnTimeOut only cast
 * the callback to GameCore.CCore, and OnCall is empty, so the reply's contents are not read here.
 * Its timeout value of 30000 is six times the 5000 used by the friend-list requests.
 */
using OBBENOR;

public class RpcC2MReq_GetStrangerList : CRpc
{
	public const uint PROTOCOL_TYPE = 875u;

	public static uint sm_dwTimeout = 30000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetStrangerListArg roArg, GetStrangerListRes roRes)
	{
		// The hard cast is the only effect; it throws InvalidCastException if the callback is some
		// other INetworkCallBack.
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetStrangerListArg roArg)
	{
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetStrangerListArg roArg, GetStrangerListRes roRes)
	{
	}

	public RpcC2MReq_GetStrangerList()
		: base(875u, new GetStrangerListArg(), new GetStrangerListRes())
	{
	}

	public override string GetName()
	{
		return "RpcC2MReq_GetStrangerList";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override uint GetTimeOut()
	{
		// The static is read on each call, so a change to sm_dwTimeout shows up in any later
		// GetTimeOut result.
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_GetStrangerList();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetStrangerListArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetStrangerListArg, roRes as GetStrangerListRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetStrangerListArg, roRes as GetStrangerListRes);
	}
}
