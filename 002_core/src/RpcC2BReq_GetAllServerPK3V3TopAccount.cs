/*
 * Defines the client-side RPC for protocol 893, pairing a PK3V3TopAccountArg request with a
 * PK3V3TopAccountRes result. The CData overrides downcast their arguments and forward them to the
 * typed handlers below.
 */
using OBBENOR;

public class RpcC2BReq_GetAllServerPK3V3TopAccount : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 893;
    public static uint sm_dwTimeout = 10000;

    public override string GetName()
    {
        return "RpcC2BReq_GetAllServerPK3V3TopAccount";
    }
    /// <summary>
    /// Returns 3, where the charge-rank, break-through and purchase RPCs in this set return 0.
    /// </summary>
    public override ushort GetProfileLevel() { return 3; }
    public override uint GetTimeOut() { return sm_dwTimeout; }
    public override CRpc Create() { return new RpcC2BReq_GetAllServerPK3V3TopAccount(); }
    /// <summary>
    /// A null or differently typed argument reaches the typed overload as null, because as yields
    /// null instead of throwing.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as PK3V3TopAccountArg); }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as PK3V3TopAccountArg, roRes as PK3V3TopAccountRes); }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as PK3V3TopAccountArg, roRes as PK3V3TopAccountRes); }
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PK3V3TopAccountArg roArg, PK3V3TopAccountRes roRes)
    {
    }
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PK3V3TopAccountArg roArg, PK3V3TopAccountRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
    /// <summary>
    /// The literal 893 matches PROTOCOL_TYPE, but the two are written separately, so changing one
    /// does not update the other.
    /// </summary>
    public RpcC2BReq_GetAllServerPK3V3TopAccount() : base(893, new PK3V3TopAccountArg(), new PK3V3TopAccountRes()) { }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PK3V3TopAccountArg roArg)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
}
