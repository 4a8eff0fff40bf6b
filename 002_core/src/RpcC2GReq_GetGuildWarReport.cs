/*
 * Declares a request-reply call under a fixed protocol number and builds a new argument object and
 * a new result object in its constructor. The base-typed OnCall, OnReply and OnTimeOut convert
 * their CData parameters with as and forward them to typed overloads. Those overloads do nothing
 * beyond casting the callback to CCore, and the typed OnCall is empty.
 */
using OBBENOR;
using GameCore;
public class RpcC2GReq_GetGuildWarReport : CRpc
    
{
    /// <summary>
    /// Argument and result objects are allocated once per instance and are not shared.
    /// </summary>
    public RpcC2GReq_GetGuildWarReport():
        base(PROTOCOL_TYPE,new GetGuildWarReportArg(),new GetGuildWarReportRes())
    {
    }
    public override string GetName()
    {
        return "RpcC2GReq_GetGuildWarReport";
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
        // Hands out a new instance on each call rather than reusing this one.
        return new RpcC2GReq_GetGuildWarReport();
    }
    public const uint PROTOCOL_TYPE = 998;

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // On a type mismatch as gives null rather than throwing, and the null is passed on.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarReportArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarReportArg, roRes as GetGuildWarReportRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarReportArg, roRes as GetGuildWarReportRes);
    }
    /// <summary>
    /// Static and writable, so a single assignment changes the timeout for all instances.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarReportArg roArg, GetGuildWarReportRes roRes)
    {
        // Throws InvalidCastException if the callback object is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarReportArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarReportArg roArg, GetGuildWarReportRes roRes)
    {        
    }
    
}
