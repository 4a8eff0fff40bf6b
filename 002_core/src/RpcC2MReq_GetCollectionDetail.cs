/*
 * Wraps RPC protocol 691 for fetching collection details, with a 30000 timeout and profile level
 * 3. This class does not override IsCanCache, so it uses the base behaviour. The CData overrides
 * cast the argument and result with as and forward them to the typed handlers. Those handlers only
 * cast the callback to CCore or are empty, so no local state changes here.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_GetCollectionDetail : CRpc
{
    /// <summary>
    /// The base stores the protocol id along with new argument and result objects that this
    /// instance owns.
    /// </summary>
    public RpcC2MReq_GetCollectionDetail()
        : base(PROTOCOL_TYPE, new GetCollectionDetailArg(), new GetCollectionDetailRes())
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetCollectionDetail";
    }
    //PROTOCOL_TYPE 是协议 GetCollectionDetail 的ID
    public const uint PROTOCOL_TYPE = 691;

    /// <summary>
    /// This field is static and writable, so changing it changes GetTimeOut for every instance.
    /// </summary>
    public static uint sm_dwTimeout = 30000U;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCollectionDetailArg roArg, GetCollectionDetailRes roRes)
    {
        // This cast throws if the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCollectionDetailArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCollectionDetailArg roArg, GetCollectionDetailRes roRes)
    {
    }


    public override CRpc Create()
    {
        RpcC2MReq_GetCollectionDetail rpc = new RpcC2MReq_GetCollectionDetail();
        return rpc;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetCollectionDetailArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetCollectionDetailArg, roRes as GetCollectionDetailRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetCollectionDetailArg, roRes as GetCollectionDetailRes);
    }

    /// <summary>
    /// Returns 3, while the guild-changing requests that override IsCanCache return 0.
    /// </summary>
    public override ushort GetProfileLevel()
    {
        return 3;
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
}
