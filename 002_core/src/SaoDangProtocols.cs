/*
 * Defines two client-to-server RPCs and a message used to pass one of their results on. A
 * scene-finish reply is wrapped together with its argument in a FinishSceneMessage of type
 * SaoDangResult and posted to the core's message dispatcher. The posted message is handled by
 * whatever receives that message type, not inside the reply callback. A SaoDang reply goes
 * directly to the campaign processor instead, with only its result. Both RPCs ignore timeouts and
 * incoming calls.
 */
using OBBENOR;
using core.message;
using GameCore;

#region FinishSceneMessage
/// <summary>
/// Pairs a request argument with its result so a receiver sees what was asked next to what came
/// back. Both references are stored as given.
/// </summary>
public class FinishSceneMessage : Message
{
    public FinishSceneRes m_oFinishSceneRes;

    public FinishSceneArg m_oFinishSceneArg;

    public FinishSceneMessage(FinishSceneArg oFinishSceneArg, FinishSceneRes oFinishSceneRes)
        : base(MessageType.SaoDangResult)
    {
        m_oFinishSceneArg = oFinishSceneArg;
        m_oFinishSceneRes = oFinishSceneRes;
    }
}
#endregion
#region RpcC2GReq_FinishScene
public class RpcC2GReq_FinishScene : CRpc
{
    public const uint PROTOCOL_TYPE = 134;

    /// <summary>
    /// Half the SaoDang value of 10000. It is static, so a change applies to every instance.
    /// </summary>
    public static uint sm_dwTimeout = 5000;

	public RpcC2GReq_FinishScene():
	base(PROTOCOL_TYPE, new FinishSceneArg(), new FinishSceneRes())
	{
	}

    /// <summary>
    /// Scene-finish calls are marked cacheable, while the SaoDang RPC below does not override
    /// IsCanCache.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }
	
	public override string GetName()
	{
		return "RpcC2GReq_FinishScene";
	}
	
	public override ushort GetProfileLevel()
	{
		// Profile level 3, while every other message in these files returns 0.
		return 3;
	}
	
	public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
	
	public override CRpc Create()
	{
		return new RpcC2GReq_FinishScene();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// The CData overrides cast with as and forward to the typed handlers below; a mismatched
		// type arrives there as null.
		this.OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as FinishSceneArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		this.OnCall(pNetworkCallBack, dwTcpLinkID, roArg as FinishSceneArg, roRes as FinishSceneRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		this.OnReply(pNetworkCallBack, dwTcpLinkID, roArg as FinishSceneArg, roRes as FinishSceneRes);
	}

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, FinishSceneArg roArg, FinishSceneRes roRes)
    {
        CCore ccore = (CCore)pNetworkCallBack;
        // The argument travels with the result so handlers can match the outcome to the request.
        FinishSceneMessage msg = new FinishSceneMessage(roArg, roRes);
        ccore.MessageDispatcher.PostMessage(msg);
    }

    /// <summary>
    /// Timeouts and incoming calls are ignored for scene finishing.
    /// </summary>
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, FinishSceneArg roArg)
    { }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, FinishSceneArg roArg, FinishSceneRes roRes)
    { }
}
#endregion
#region RpcC2GReq_SaoDang
public class RpcC2GReq_SaoDang : CRpc
{
    public const uint PROTOCOL_TYPE = 405;

    /// <summary>
    /// Static and writable, so a change affects every instance's GetTimeOut.
    /// </summary>
    public static uint sm_dwTimeout = 10000;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SaoDangArg roArg, SaoDangRes roRes)
    {
        CCore ccore = (CCore)pNetworkCallBack;
        // Only the result is forwarded; the sent argument is not passed on.
        ccore.GetCampaign().OnSaoDangResult(roRes);
    }

    /// <summary>
    /// SaoDang timeouts and incoming calls are ignored.
    /// </summary>
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SaoDangArg roArg)
    { }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SaoDangArg roArg, SaoDangRes roRes)
    { }

	public RpcC2GReq_SaoDang():
	base(PROTOCOL_TYPE, new SaoDangArg(), new SaoDangRes())
	{
	}
	
	public override string GetName()
	{
		return "RpcC2GReq_SaoDang";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
	
	public override CRpc Create()
	{
		return new RpcC2GReq_SaoDang();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// The as cast passes null to the typed handler if the argument is of another type.
		this.OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SaoDangArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		this.OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SaoDangArg, roRes as SaoDangRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		this.OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SaoDangArg, roRes as SaoDangRes);
	}
}
#endregion
