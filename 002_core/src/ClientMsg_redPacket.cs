/*
 * Declares four request/reply calls built on CRpc. Each one passes a constant type id and newly
 * created argument and result objects to the base constructor. The CData overloads of OnCall,
 * OnReply and OnTimeOut downcast their arguments with as and forward to a typed overload of the
 * same name. GetTimeOut reads a static, writable field, so all instances of a class share one
 * timeout. Create returns a new instance of its own class.
 */
using GameCore;
using OBBENOR;

public class RpcC2MReq_GetRedPacketRank : CRpc
{
	/// <summary>
	/// Public, static and not readonly, so assigning it changes GetTimeOut for every instance of
	/// this class from then on. Each class below has its own copy, also starting at 30000.
	/// </summary>
	public static uint sm_dwTimeout = 30000;
	public const uint PROTOCOL_TYPE = 911u;
	/// <summary>
	/// Typed reply handler, reached from the CData OnReply override below; here it stops after the
	/// cast.
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetRedPacketRankArg roArg, GetRedPacketRankRes roRes)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetRedPacketRankArg roArg)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	/// <summary>
	/// Target of the CData OnCall override; its body is empty.
	/// </summary>
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetRedPacketRankArg roArg, GetRedPacketRankRes roRes)
	{
	}

	/// <summary>
	/// Each instance gets its own fresh GetRedPacketRankArg and GetRedPacketRankRes objects.
	/// </summary>
	public RpcC2MReq_GetRedPacketRank()
		: base(911u, (CData)new GetRedPacketRankArg(), (CData)new GetRedPacketRankRes())
	{
	}

	public override string GetName()
	{
		return "RpcC2MReq_GetRedPacketRank";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override uint GetTimeOut()
	{
		return RpcC2MReq_GetRedPacketRank.sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_GetRedPacketRank();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// The as cast yields null instead of throwing when roArg is some other CData type, so the
		// typed overload can receive null.
		GetRedPacketRankArg roArg2 = roArg as GetRedPacketRankArg;
		// roArg2 is statically typed GetRedPacketRankArg, so overload resolution picks the typed
		// OnTimeOut rather than this override. Declaring it as CData would make the call recurse
		// into itself.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg2);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		GetRedPacketRankArg roArg2 = roArg as GetRedPacketRankArg;
		// Either cast may independently produce null if the object has another type.
		GetRedPacketRankRes roRes2 = roRes as GetRedPacketRankRes;
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg2, roRes2);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		GetRedPacketRankArg roArg2 = roArg as GetRedPacketRankArg;
		GetRedPacketRankRes roRes2 = roRes as GetRedPacketRankRes;
		// Binds to the typed OnReply for the same reason as OnTimeOut above: the arguments have
		// the specific static types.
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg2, roRes2);
	}
}

/// <summary>
/// Same layout as RpcC2MReq_GetRedPacketRank, with type id 848 and Give payload types. It also
/// overrides IsCanCache to return true.
/// </summary>
public class RpcC2MReq_GiveRedPacket : CRpc
{
	public static uint sm_dwTimeout = 30000;
	public const uint PROTOCOL_TYPE = 848u;
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GiveRedPacketArg roArg, GiveRedPacketRes roRes)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GiveRedPacketArg roArg)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GiveRedPacketArg roArg, GiveRedPacketRes roRes)
	{
	}

	/// <summary>
	/// The base receives the type id 848 and new payload objects; PROTOCOL_TYPE must match this id.
	/// </summary>
	public RpcC2MReq_GiveRedPacket()
		: base(848u, (CData)new GiveRedPacketArg(), (CData)new GiveRedPacketRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_GiveRedPacket";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override uint GetTimeOut()
	{
		return RpcC2MReq_GiveRedPacket.sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_GiveRedPacket();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		GiveRedPacketArg roArg2 = roArg as GiveRedPacketArg;
		// Resolves to the typed overload because roArg2 has type GiveRedPacketArg; the cast yields
		// null on a mismatched type.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg2);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		GiveRedPacketArg roArg2 = roArg as GiveRedPacketArg;
		GiveRedPacketRes roRes2 = roRes as GiveRedPacketRes;
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg2, roRes2);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		GiveRedPacketArg roArg2 = roArg as GiveRedPacketArg;
		GiveRedPacketRes roRes2 = roRes as GiveRedPacketRes;
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg2, roRes2);
	}
}

/// <summary>
/// Type id 849 with Grab payload types, following the same forwarding pattern and also returning
/// true from IsCanCache.
/// </summary>
public class RpcC2MReq_GrabRedPacket : CRpc
{
	public static uint sm_dwTimeout = 30000;
	public const uint PROTOCOL_TYPE = 849u;
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GrabRedPacketArg roArg, GrabRedPacketRes roRes)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GrabRedPacketArg roArg)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GrabRedPacketArg roArg, GrabRedPacketRes roRes)
	{
	}

	public RpcC2MReq_GrabRedPacket()
		: base(849u, (CData)new GrabRedPacketArg(), (CData)new GrabRedPacketRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_GrabRedPacket";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override uint GetTimeOut()
	{
		return RpcC2MReq_GrabRedPacket.sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_GrabRedPacket();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		GrabRedPacketArg roArg2 = roArg as GrabRedPacketArg;
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg2);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		// Both casts use as, so a mismatched argument reaches the typed OnCall as null rather than
		// failing here.
		GrabRedPacketArg roArg2 = roArg as GrabRedPacketArg;
		GrabRedPacketRes roRes2 = roRes as GrabRedPacketRes;
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg2, roRes2);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		GrabRedPacketArg roArg2 = roArg as GrabRedPacketArg;
		GrabRedPacketRes roRes2 = roRes as GrabRedPacketRes;
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg2, roRes2);
	}
}
/// <summary>
/// Type id 860 with Withdraw payload types. Its timeout field is separate from the other three
/// classes even though it starts at the same value.
/// </summary>
public class RpcC2MReq_WithdrawRedPacket : CRpc
{
	public static uint sm_dwTimeout = 30000;
	public const uint PROTOCOL_TYPE = 860u;
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, WithdrawRedPacketArg roArg, WithdrawRedPacketRes roRes)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, WithdrawRedPacketArg roArg)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, WithdrawRedPacketArg roArg, WithdrawRedPacketRes roRes)
	{
	}

	public RpcC2MReq_WithdrawRedPacket()
		: base(860u, (CData)new WithdrawRedPacketArg(), (CData)new WithdrawRedPacketRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_WithdrawRedPacket";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override uint GetTimeOut()
	{
		// Returns the shared static value, so a change made through any instance path applies to
		// all Withdraw calls.
		return RpcC2MReq_WithdrawRedPacket.sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_WithdrawRedPacket();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		WithdrawRedPacketArg roArg2 = roArg as WithdrawRedPacketArg;
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg2);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		WithdrawRedPacketArg roArg2 = roArg as WithdrawRedPacketArg;
		WithdrawRedPacketRes roRes2 = roRes as WithdrawRedPacketRes;
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg2, roRes2);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		WithdrawRedPacketArg roArg2 = roArg as WithdrawRedPacketArg;
		WithdrawRedPacketRes roRes2 = roRes as WithdrawRedPacketRes;
		// Forwards to the typed OnReply, which stops after casting the callback to CCore.
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg2, roRes2);
	}
}
