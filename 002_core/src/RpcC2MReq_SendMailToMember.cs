/*
 * Declares the SendMailToMember request: protocol 702, a SendMailToMemberArg/SendMailToMemberRes
 * pair created once per instance, a 30000 timeout and a cacheable flag. Framework calls land on
 * the CData overrides and are forwarded, after an as downcast, to the typed handlers.
 */
using OBBENOR;

public class RpcC2MReq_SendMailToMember: OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 702;

	/// <summary>
	/// GetTimeOut reads this on each call, and because it is static, assigning it changes the
	/// timeout for every SendMailToMember instance.
	/// </summary>
	public static uint sm_dwTimeout = 30000;

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SendMailToMemberArg roArg, SendMailToMemberRes roRes)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SendMailToMemberArg roArg)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SendMailToMemberArg roArg, SendMailToMemberRes roRes)
	{
	}

	public RpcC2MReq_SendMailToMember() : base(702, new SendMailToMemberArg(), new SendMailToMemberRes())
    {
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName() 
	{ 
		return "RpcC2MReq_SendMailToMember"; 
	}

	public override ushort GetProfileLevel() 
	{ 
		return (ushort)0; 
	}

	public override uint GetTimeOut() 
	{ 
		return RpcC2MReq_SendMailToMember.sm_dwTimeout; 
	}

	/// <summary>
	/// Builds a fresh instance so the new RPC has its own argument and result objects instead of
	/// sharing this one's.
	/// </summary>
	public override OBBENOR.CRpc Create() 
	{ 
		return (OBBENOR.CRpc) new RpcC2MReq_SendMailToMember(); 
	}
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) 
	{ 
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SendMailToMemberArg); 
	}
	
	/// <summary>
	/// Overload resolution picks the typed OnCall because both casts produce the specific types, so
	/// this override does not call itself.
	/// </summary>
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SendMailToMemberArg, roRes as SendMailToMemberRes); 
	}
	
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SendMailToMemberArg, roRes as SendMailToMemberRes); 
	}
}
