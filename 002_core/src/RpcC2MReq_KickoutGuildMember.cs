/*
 * Declares the KickoutGuildMember request (protocol 381) and turns its reply into a
 * CKickoutGuildMemberReturnMessage posted on the core's MessageDispatcher. The framework calls the
 * CData overrides, which downcast and forward to the typed handlers. The timeout handler does
 * nothing, so only a reply produces a message.
 */
using OBBENOR;

using core.guild;

public class RpcC2MReq_KickoutGuildMember: OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 381;

	/// <summary>
	/// 3600000 is 120 times the 30000 used by the join requests; GetTimeOut returns this static
	/// field.
	/// </summary>
	public static uint sm_dwTimeout = 3600000;

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, KickoutGuildMemberArg roArg, KickoutGuildMemberRes roRes)
	{
		GameCore.CCore pCore = pNetworkCallBack as GameCore.CCore;

		// Only the result code from roRes goes into the message, so listeners learn the outcome
		// but nothing from the request arguments.
		CKickoutGuildMemberReturnMessage _Message = new CKickoutGuildMemberReturnMessage(roRes.m_eResult);
		pCore.MessageDispatcher.PostMessage(_Message);
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, KickoutGuildMemberArg roArg)
	{
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, KickoutGuildMemberArg roArg, KickoutGuildMemberRes roRes)
	{
	}

	public RpcC2MReq_KickoutGuildMember() : base(381, new KickoutGuildMemberArg(), new KickoutGuildMemberRes())
    {
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName() 
	{ 
		return "RpcC2MReq_KickoutGuildMember"; 
	}

	public override ushort GetProfileLevel() 
	{ 
		return (ushort)0; 
	}

	public override uint GetTimeOut() 
	{ 
		return RpcC2MReq_KickoutGuildMember.sm_dwTimeout; 
	}

	public override OBBENOR.CRpc Create() 
	{ 
		return (OBBENOR.CRpc) new RpcC2MReq_KickoutGuildMember(); 
	}
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) 
	{ 
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as KickoutGuildMemberArg); 
	}
	
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as KickoutGuildMemberArg, roRes as KickoutGuildMemberRes); 
	}
	
	/// <summary>
	/// A reply whose payload is not a KickoutGuildMemberRes reaches the typed OnReply as null.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as KickoutGuildMemberArg, roRes as KickoutGuildMemberRes); 
	}
}
