/*
 * Represents a request-reply call registered with its own protocol number, built with a new
 * argument object and a new result object. The overrides that take CData narrow both parameters
 * with as and forward them to typed overloads with the same names. In this class the typed
 * handlers only cast the callback to CCore, and the typed OnCall is empty.
 */
using OBBENOR;
using GameCore;
public class RpcC2BReq_GetGuildWarHistory : CRpc
    
{
    /// <summary>
    /// Argument and result objects are created here, once per instance.
    /// </summary>
    public RpcC2BReq_GetGuildWarHistory():
        base(PROTOCOL_TYPE,new GetGuildWarHistoryArg(),new GetGuildWarHistoryRes())
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_GetGuildWarHistory";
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
        // Gives each caller a separate instance instead of sharing this one.
        return new RpcC2BReq_GetGuildWarHistory();
    }
    public const uint PROTOCOL_TYPE = 1340;

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // On a type mismatch as returns null, and the typed overload is still called with that
        // null.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarHistoryArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarHistoryArg, roRes as GetGuildWarHistoryRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarHistoryArg, roRes as GetGuildWarHistoryRes);
    }
    /// <summary>
    /// Static and writable; updating it changes the timeout that GetTimeOut reports for every
    /// instance.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarHistoryArg roArg, GetGuildWarHistoryRes roRes)
    {
        // Throws InvalidCastException if the callback object is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarHistoryArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarHistoryArg roArg, GetGuildWarHistoryRes roRes)
    {        
    }
    
}
