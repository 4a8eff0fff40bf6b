/*
 * Defines the client-side RPC for protocol 629, pairing a TianTiTopAccountArg request with a
 * TianTiTopAccountRes result, with profile level 3 and a 10000 timeout. The overrides downcast
 * CData and forward it to the typed handlers.
 */
using OBBENOR;

public class RpcC2BReq_GetAllServerTianTiTopAccount : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 629;
    /// <summary>
    /// Static, so an assignment here changes the timeout that every instance reports through
    /// GetTimeOut.
    /// </summary>
    public static uint sm_dwTimeout = 10000;

    public override string GetName()
    {
        return "RpcC2BReq_GetAllServerTianTiTopAccount";
    }
    public override ushort GetProfileLevel() { return 3; }
    public override uint GetTimeOut() { return sm_dwTimeout; }
    /// <summary>
    /// Each call returns a fresh instance, and the constructor gives it its own new argument and
    /// result objects.
    /// </summary>
    public override CRpc Create() { return new RpcC2BReq_GetAllServerTianTiTopAccount(); }
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as TianTiTopAccountArg); }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as TianTiTopAccountArg, roRes as TianTiTopAccountRes); }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as TianTiTopAccountArg, roRes as TianTiTopAccountRes); }
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TianTiTopAccountArg roArg, TianTiTopAccountRes roRes)
    {
    }
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TianTiTopAccountArg roArg, TianTiTopAccountRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
    public RpcC2BReq_GetAllServerTianTiTopAccount() : base(629, new TianTiTopAccountArg(), new TianTiTopAccountRes()) { }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TianTiTopAccountArg roArg)
    {
        // The explicit cast throws InvalidCastException if the callback object is not a
        // GameCore.CCore.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
}
