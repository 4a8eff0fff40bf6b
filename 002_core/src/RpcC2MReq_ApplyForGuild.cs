/*
 * RPC 379 submits a guild application and reports its result. The typed OnReply wraps
 * roRes.m_eResult in a CApplyForGuildReturnMessage and posts it through the core's
 * MessageDispatcher, so listeners for that message react to the outcome. The timeout and call
 * handlers are empty, so nothing is posted when no reply arrives. GetTimeOut returns a shared
 * static 3600000. The CData overrides downcast with as and forward to the typed handlers.
 */
using OBBENOR;
using GameCore;
using core.guild;

public class RpcC2MReq_ApplyForGuild : CRpc
{
	public RpcC2MReq_ApplyForGuild() : base(PROTOCOL_TYPE, new ApplyForGuildArg(), new ApplyForGuildRes())
	{
	}
	
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ApplyForGuildArg roArg, ApplyForGuildRes roRes)
	{
		// A non-CCore callback makes roCore null, and the PostMessage line would then throw.
		CCore roCore =  pNetworkCallBack as CCore;
        CApplyForGuildReturnMessage message = new CApplyForGuildReturnMessage(roRes.m_eResult);
        roCore.MessageDispatcher.PostMessage(message);
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ApplyForGuildArg roArg)
	{
	}
	
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ApplyForGuildArg roArg, ApplyForGuildRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_ApplyForGuild";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	/// <summary>
	/// Static, so a change applies to all instances; it matches the timeout of the acknowledgement
	/// RPC 380.
	/// </summary>
	public static uint sm_dwTimeout = 3600000;
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	
	public override CRpc Create()
	{
		return new RpcC2MReq_ApplyForGuild();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ApplyForGuildArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ApplyForGuildArg, roRes as ApplyForGuildRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ApplyForGuildArg, roRes as ApplyForGuildRes);
	}

    #region auto-generated code by protocolmaker

	/// <summary>
	/// This constant is what the constructor passes to base.
	/// </summary>
	public const uint PROTOCOL_TYPE = 379;
    #endregion
}
