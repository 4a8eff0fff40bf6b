/*
 * RPC 380 acknowledges a guild application and turns the result into a client message. The typed
 * OnReply wraps roRes.m_eResult in a CProcessApplicationForGuildReturnMessage and posts it to the
 * core's MessageDispatcher. OnTimeOut and OnCall are empty, so a timeout posts nothing. The
 * timeout is 3600000, which is 120 times the 30000 used by the defend-KaiFeng requests. The CData
 * overrides downcast with as and forward to the typed handlers.
 */
using OBBENOR;
using GameCore;
using core.guild;

public class RpcC2MAck_ApplyForguild : CRpc
{
	public RpcC2MAck_ApplyForguild() : base(PROTOCOL_TYPE, new AckApplyForGuildArg(), new AckApplyForGuildRes())
	{
	}
	
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AckApplyForGuildArg roArg, AckApplyForGuildRes roRes)
	{
		// The as cast gives null when the callback is not a CCore, and PostMessage would then
		// throw.
		CCore roCore =  pNetworkCallBack as CCore;
        // Only the result code from the reply is carried forward; nothing from roArg is used.
        CProcessApplicationForGuildReturnMessage message = new CProcessApplicationForGuildReturnMessage(roRes.m_eResult);
        roCore.MessageDispatcher.PostMessage(message);
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AckApplyForGuildArg roArg)
	{
	}
	
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AckApplyForGuildArg roArg, AckApplyForGuildRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MAck_ApplyForguild";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	/// <summary>
	/// Static and shared by every instance; GetTimeOut returns it unchanged.
	/// </summary>
	public static uint sm_dwTimeout = 3600000;
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	
	public override CRpc Create()
	{
		return new RpcC2MAck_ApplyForguild();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as AckApplyForGuildArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as AckApplyForGuildArg, roRes as AckApplyForGuildRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as AckApplyForGuildArg, roRes as AckApplyForGuildRes);
	}

    #region auto-generated code by protocolmaker

	/// <summary>
	/// The constructor passes this value to base.
	/// </summary>
	public const uint PROTOCOL_TYPE = 380;
    #endregion
}
