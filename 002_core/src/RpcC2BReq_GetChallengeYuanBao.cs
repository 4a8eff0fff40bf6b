/*
 * Declares a request-reply call identified by its protocol number and built around a fresh
 * argument object and a fresh result object. Each base-typed handler converts its CData parameters
 * with as and passes them to a typed overload of the same name. In this class the typed OnReply
 * and OnTimeOut only cast the callback to CCore, and the typed OnCall is empty.
 */
using OBBENOR;
using GameCore;
public class RpcC2BReq_GetChallengeYuanBao : CRpc
    
{
    /// <summary>
    /// The new argument and result objects belong to this instance alone.
    /// </summary>
    public RpcC2BReq_GetChallengeYuanBao():
        base(PROTOCOL_TYPE,new GetChallengeYuanBaoArg(),new GetChallengeYuanBaoRes())
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_GetChallengeYuanBao";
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
        // Acts as a factory; every call yields a separate instance with its own argument and
        // result objects.
        return new RpcC2BReq_GetChallengeYuanBao();
    }
    public const uint PROTOCOL_TYPE = 958;

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // After as, the argument's static type is the typed one, so overload resolution picks the
        // typed method instead of calling this override again.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetChallengeYuanBaoArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetChallengeYuanBaoArg, roRes as GetChallengeYuanBaoRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetChallengeYuanBaoArg, roRes as GetChallengeYuanBaoRes);
    }
    /// <summary>
    /// GetTimeOut reads this shared static field each time, so changing it affects all instances
    /// from then on.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChallengeYuanBaoArg roArg, GetChallengeYuanBaoRes roRes)
    {
        // Throws InvalidCastException if the callback is some other implementation of
        // INetworkCallBack.
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChallengeYuanBaoArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChallengeYuanBaoArg roArg, GetChallengeYuanBaoRes roRes)
    {        
    }
    
}
