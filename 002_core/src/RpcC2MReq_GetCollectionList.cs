/*
 * Wraps RPC protocol 681 for fetching a collection list, with a 30000 timeout and profile level 3.
 * There is no IsCanCache override, so the base behaviour applies. The CData overrides downcast
 * with as and forward to the typed handlers. The reply and timeout handlers do nothing beyond a
 * CCore cast and the call handler is empty, so no local state changes.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_GetCollectionList : CRpc
{
    public RpcC2MReq_GetCollectionList()
        : base(PROTOCOL_TYPE, new GetCollectionListArg(), new GetCollectionListRes())
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetCollectionList";
    }
    //PROTOCOL_TYPE 是协议 GetCollectionList 的ID
    public const uint PROTOCOL_TYPE = 681;

    /// <summary>
    /// This value is static, so assigning it affects all instances at once.
    /// </summary>
    public static uint sm_dwTimeout = 30000U;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCollectionListArg roArg, GetCollectionListRes roRes)
    {
        // A direct cast is used here, which throws if the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCollectionListArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCollectionListArg roArg, GetCollectionListRes roRes)
    {
    }


    /// <summary>
    /// Create returns a separate instance for each request, each with its own argument/result pair.
    /// </summary>
    public override CRpc Create()
    {
        RpcC2MReq_GetCollectionList rpc = new RpcC2MReq_GetCollectionList();
        return rpc;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // The as cast passes null to the typed handler when roArg has a different type.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetCollectionListArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetCollectionListArg, roRes as GetCollectionListRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetCollectionListArg, roRes as GetCollectionListRes);
    }

    public override ushort GetProfileLevel()
    {
        return 3;
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
}
