/*
 * Declares the LeaveGuild request (protocol 382, timeout 3600000, cacheable). When a reply
 * arrives, it relays the result code to the game by posting a CLeaveGuildReturnMessage. The CData
 * overrides from OBBENOR.CRpc downcast with as and dispatch to the typed handlers.
 */
using OBBENOR;

using core.guild;

public class RpcC2MReq_LeaveGuild: OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 382;

	public static uint sm_dwTimeout = 3600000;

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, LeaveGuildArg roArg, LeaveGuildRes roRes)
	{
		GameCore.CCore pCore = pNetworkCallBack as GameCore.CCore;

		// The message carries only roRes.m_eResult; PostMessage hands it to the core's dispatcher
		// for listeners to handle.
		CLeaveGuildReturnMessage _Message = new CLeaveGuildReturnMessage(roRes.m_eResult);
		pCore.MessageDispatcher.PostMessage(_Message);
	}

	/// <summary>
	/// No message is posted here, so a timeout produces no CLeaveGuildReturnMessage.
	/// </summary>
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, LeaveGuildArg roArg)
	{
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, LeaveGuildArg roArg, LeaveGuildRes roRes)
	{
	}

	/// <summary>
	/// The literal 382 matches PROTOCOL_TYPE and must be kept in step with it.
	/// </summary>
	public RpcC2MReq_LeaveGuild() : base(382, new LeaveGuildArg(), new LeaveGuildRes())
    {
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName() 
	{ 
		return "RpcC2MReq_LeaveGuild"; 
	}

	public override ushort GetProfileLevel() 
	{ 
		return (ushort)0; 
	}

	public override uint GetTimeOut() 
	{ 
		return RpcC2MReq_LeaveGuild.sm_dwTimeout; 
	}

	public override OBBENOR.CRpc Create() 
	{ 
		return (OBBENOR.CRpc) new RpcC2MReq_LeaveGuild(); 
	}
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) 
	{ 
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as LeaveGuildArg); 
	}
	
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as LeaveGuildArg, roRes as LeaveGuildRes); 
	}
	
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as LeaveGuildArg, roRes as LeaveGuildRes); 
	}
}
