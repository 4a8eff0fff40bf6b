/*
 * Sets up a request-reply call under a fixed protocol number, pairing a newly created argument
 * object with a newly created result object. The three base-typed handlers cast their CData
 * parameters with as and hand them to matching typed overloads. Those overloads perform no work
 * beyond casting the callback to CCore, and the typed OnCall has an empty body.
 */
using OBBENOR;
using GameCore;
public class RpcC2BReq_GetGuildWarAccountList : CRpc
    
{
    /// <summary>
    /// The constructor allocates both objects, so each instance owns its own argument and result.
    /// </summary>
    public RpcC2BReq_GetGuildWarAccountList():
        base(PROTOCOL_TYPE,new GetGuildWarAccountListArg(),new GetGuildWarAccountListRes())
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_GetGuildWarAccountList";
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
        // Returning a new instance keeps any state from one call from reaching the next.
        return new RpcC2BReq_GetGuildWarAccountList();
    }
    public const uint PROTOCOL_TYPE = 1056;

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // Because as produces the typed static type, the call resolves to the typed overload and
        // does not loop back into this override.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarAccountListArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarAccountListArg, roRes as GetGuildWarAccountListRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarAccountListArg, roRes as GetGuildWarAccountListRes);
    }
    /// <summary>
    /// A single static value covers all instances, and GetTimeOut re-reads it on every call.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarAccountListArg roArg, GetGuildWarAccountListRes roRes)
    {
        // The explicit cast throws InvalidCastException if the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarAccountListArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarAccountListArg roArg, GetGuildWarAccountListRes roRes)
    {        
    }
    
}
