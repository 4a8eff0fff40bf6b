/*
 * Sets up a request-reply call keyed by its protocol number, with a newly created argument object
 * and result object. The three overrides taking CData narrow their parameters with as and pass
 * them to typed overloads. In this class those overloads only cast the callback to CCore, or, in
 * the case of OnCall, do nothing at all.
 */
using OBBENOR;
using GameCore;
public class RpcC2BReq_GetGuildWarResult : CRpc
    
{
    /// <summary>
    /// The argument and result objects created here belong to this instance only.
    /// </summary>
    public RpcC2BReq_GetGuildWarResult():
        base(PROTOCOL_TYPE,new GetGuildWarResultArg(),new GetGuildWarResultRes())
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_GetGuildWarResult";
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
        // Works as a factory: every call builds an independent instance.
        return new RpcC2BReq_GetGuildWarResult();
    }
    public const uint PROTOCOL_TYPE = 985;

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarResultArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        // Each parameter is narrowed on its own, so one can be null while the other is not.
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarResultArg, roRes as GetGuildWarResultRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarResultArg, roRes as GetGuildWarResultRes);
    }
    /// <summary>
    /// A static field, so its value is common to all instances, and GetTimeOut reads it on each
    /// call.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarResultArg roArg, GetGuildWarResultRes roRes)
    {
        // The cast throws InvalidCastException when the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarResultArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarResultArg roArg, GetGuildWarResultRes roRes)
    {        
    }
    
}
