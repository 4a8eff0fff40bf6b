/*
 * Represents a request-reply call registered under its own protocol number, built from a new
 * argument object and a new result object. The handlers that take CData narrow their parameters
 * with as and forward them to typed overloads of the same name. Those overloads perform nothing
 * beyond casting the callback to CCore, and the typed OnCall is empty.
 */
using OBBENOR;
using GameCore;
public class RpcC2BReq_GetGuildWarStatus : CRpc
    
{
    /// <summary>
    /// Each construction creates its own argument and result objects.
    /// </summary>
    public RpcC2BReq_GetGuildWarStatus():
        base(PROTOCOL_TYPE,new GetGuildWarStatusArg(),new GetGuildWarStatusRes())
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_GetGuildWarStatus";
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
        // Returns a new instance rather than this one, so calls never share argument or result
        // state.
        return new RpcC2BReq_GetGuildWarStatus();
    }
    public const uint PROTOCOL_TYPE = 986;

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // If roArg has the wrong runtime type, as gives null and the typed overload runs with
        // null.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarStatusArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarStatusArg, roRes as GetGuildWarStatusRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarStatusArg, roRes as GetGuildWarStatusRes);
    }
    /// <summary>
    /// Being static, the value is shared by every instance and can be changed at run time.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarStatusArg roArg, GetGuildWarStatusRes roRes)
    {
        // Throws InvalidCastException for any callback that is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarStatusArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarStatusArg roArg, GetGuildWarStatusRes roRes)
    {        
    }
    
}
