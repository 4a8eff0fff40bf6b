/*
 * Defines a request-reply call under its own protocol number, whose constructor hands the base a
 * new argument object and a new result object. The base-typed OnCall, OnReply and OnTimeOut
 * overrides narrow their CData parameters with as and forward to typed overloads. Those overloads
 * here do nothing beyond casting the callback to CCore.
 */
using OBBENOR;
using GameCore;
public class RpcC2BReq_GetChallengeGuild : CRpc
    
{
    /// <summary>
    /// Each construction allocates its own argument and result objects, which is why Create builds
    /// a new instance instead of returning this one.
    /// </summary>
    public RpcC2BReq_GetChallengeGuild():
        base(PROTOCOL_TYPE,new GetChallengeGuildArg(),new GetChallengeGuildRes())
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_GetChallengeGuild";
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
        return new RpcC2BReq_GetChallengeGuild();
    }
    public const uint PROTOCOL_TYPE = 1065;

    /// <summary>
    /// If roArg is not a GetChallengeGuildArg, as yields null and the typed overload still runs,
    /// receiving null.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetChallengeGuildArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetChallengeGuildArg, roRes as GetChallengeGuildRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetChallengeGuildArg, roRes as GetChallengeGuildRes);
    }
    /// <summary>
    /// Static and writable, so a new value applies to every instance the next time GetTimeOut is
    /// called.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChallengeGuildArg roArg, GetChallengeGuildRes roRes)
    {
        // The cast throws InvalidCastException when the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChallengeGuildArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChallengeGuildArg roArg, GetChallengeGuildRes roRes)
    {        
    }
    
}
