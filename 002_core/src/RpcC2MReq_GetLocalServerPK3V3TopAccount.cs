/*
 * Sends protocol 892 for the local server's PK3V3 top account with a PK3V3TopAccountArg, and
 * expects a PK3V3TopAccountRes. The generic overrides downcast the payloads and forward them to
 * typed handlers that only cast the callback. The class does not override IsCanCache, so the base
 * class decides that.
 */
using GameCore;
using OBBENOR;

public class RpcC2MReq_GetLocalServerPK3V3TopAccount : CRpc
{
    public const uint PROTOCOL_TYPE = 892;
    /// <summary>
    /// Static and writable; one value, 10000 by default, serves every instance.
    /// </summary>
    public static uint sm_dwTimeout = 10000;

    public RpcC2MReq_GetLocalServerPK3V3TopAccount() : base(PROTOCOL_TYPE, new PK3V3TopAccountArg(), new PK3V3TopAccountRes())
    {
    }


    public override string GetName()
    {
        return "RpcC2MReq_GetLocalServerPK3V3TopAccount";
    }


    public override ushort GetProfileLevel()
    {
        // Returns 3, the same profile level as GetOnlineRewards and Ping.
        return 3;
    }


    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }


    public override CRpc Create()
    {
        return new RpcC2MReq_GetLocalServerPK3V3TopAccount();
    }


    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as PK3V3TopAccountArg);
    }


    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as PK3V3TopAccountArg, roRes as PK3V3TopAccountRes);
    }


    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        // A mismatched payload reaches the typed handler as null, which it never reads.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as PK3V3TopAccountArg, roRes as PK3V3TopAccountRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PK3V3TopAccountArg roArg, PK3V3TopAccountRes roRes)
    {
        // The reply is not stored anywhere, so the returned top-account data is discarded here.
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PK3V3TopAccountArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PK3V3TopAccountArg roArg, PK3V3TopAccountRes roRes)
    {
    }
};
