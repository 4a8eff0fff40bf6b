/*
 * Fetches recommended friends and, on reply, passes the reply's m_oRecommandFriendsList to
 * FriendProcessor.LoadRecommandedFriends. It uses protocol type 311 and the shared static timeout.
 * OnTimeOut and OnCall do nothing.
 */
using OBBENOR;

public class RpcC2MReq_GetRecommandFriends : CRpc
{
	public const uint PROTOCOL_TYPE = 311u;

	public static uint sm_dwTimeout = 5000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetRecommandFriendsArg roArg, GetRecommandFriendsRes roRes)
	{
		// cCore is null if the callback is not a GameCore.CCore, and the next line would then
		// throw; the callback must be the core.
		GameCore.CCore cCore = pNetworkCallBack as GameCore.CCore;
		cCore.FriendProcessor.LoadRecommandedFriends(roRes.m_oRecommandFriendsList);
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetRecommandFriendsArg roArg)
	{
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetRecommandFriendsArg roArg, GetRecommandFriendsRes roRes)
	{
	}

	/// <summary>
	/// The base receives the protocol type together with new, empty argument and result objects for
	/// this call.
	/// </summary>
	public RpcC2MReq_GetRecommandFriends()
		: base(311u, new GetRecommandFriendsArg(), new GetRecommandFriendsRes())
	{
	}

	public override string GetName()
	{
		return "RpcC2MReq_GetRecommandFriends";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_GetRecommandFriends();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetRecommandFriendsArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetRecommandFriendsArg, roRes as GetRecommandFriendsRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetRecommandFriendsArg, roRes as GetRecommandFriendsRes);
	}
}
