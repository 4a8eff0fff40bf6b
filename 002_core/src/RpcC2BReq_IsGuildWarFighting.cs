/*
 * Defines a request-reply call identified by its protocol number, created with a new argument
 * object and a new result object. It also answers true to the cache query. The CData-typed
 * handlers narrow their parameters with as and delegate to typed overloads. In this class those
 * overloads only cast the callback to CCore or leave the body empty.
 */
using OBBENOR;
using GameCore;
public class RpcC2BReq_IsGuildWarFighting : CRpc
    
{
    public RpcC2BReq_IsGuildWarFighting():
        base(PROTOCOL_TYPE,new IsGuildWarFightingArg(),new IsGuildWarFightingRes())
    {
    }
    /// <summary>
    /// Among the calls in this group, only this one and the reward-amount call override this method
    /// to return true.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }
    public override string GetName()
    {
        return "RpcC2BReq_IsGuildWarFighting";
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
        // Every call gives an independent instance with its own argument and result objects.
        return new RpcC2BReq_IsGuildWarFighting();
    }
    public const uint PROTOCOL_TYPE = 975;

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // Narrowing with as gives the argument its typed static type, so the call resolves to the
        // typed overload instead of recursing here.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as IsGuildWarFightingArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as IsGuildWarFightingArg, roRes as IsGuildWarFightingRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as IsGuildWarFightingArg, roRes as IsGuildWarFightingRes);
    }
    /// <summary>
    /// GetTimeOut reads this shared static field each time it is called.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, IsGuildWarFightingArg roArg, IsGuildWarFightingRes roRes)
    {
        // The cast throws InvalidCastException if the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, IsGuildWarFightingArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, IsGuildWarFightingArg roArg, IsGuildWarFightingRes roRes)
    {        
    }
    
}
