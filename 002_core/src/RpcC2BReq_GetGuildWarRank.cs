/*
 * Declares a request-reply call under a fixed protocol number and creates a new argument object
 * and a new result object in its constructor. Each CData-typed handler converts its parameters
 * with as and calls the typed overload of the same name. The typed OnReply and OnTimeOut only cast
 * the callback to CCore, and the typed OnCall has no body statements.
 */
using OBBENOR;
using GameCore;
public class RpcC2BReq_GetGuildWarRank : CRpc
    
{
    /// <summary>
    /// A separate argument object and result object are created for each instance.
    /// </summary>
    public RpcC2BReq_GetGuildWarRank():
        base(PROTOCOL_TYPE,new GetGuildWarRankArg(),new GetGuildWarRankRes())
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_GetGuildWarRank";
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
        // Returns a fresh instance so that each call gets its own argument and result.
        return new RpcC2BReq_GetGuildWarRank();
    }
    public const uint PROTOCOL_TYPE = 1001;

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // The narrowed argument makes overload resolution pick the typed method, which avoids
        // calling this override again.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarRankArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarRankArg, roRes as GetGuildWarRankRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarRankArg, roRes as GetGuildWarRankRes);
    }
    /// <summary>
    /// Shared by all instances through a static field, so one assignment changes every later
    /// GetTimeOut result.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarRankArg roArg, GetGuildWarRankRes roRes)
    {
        // Throws InvalidCastException if the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarRankArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarRankArg roArg, GetGuildWarRankRes roRes)
    {        
    }
    
}
