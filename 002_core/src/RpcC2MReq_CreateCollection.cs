/*
 * Wraps RPC protocol 688 with a create-collection argument and result pair, and reports a 30000
 * timeout. The framework calls the CData overrides, which downcast with as and forward to the
 * typed handlers. The reply and timeout handlers only cast the callback to CCore and the call
 * handler is empty, so no local state changes when a reply or timeout arrives.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_CreateCollection : CRpc
{
    public RpcC2MReq_CreateCollection()
        : base(PROTOCOL_TYPE, new CreateCollectionArg(), new CreateCollectionRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2MReq_CreateCollection";
    }
    //PROTOCOL_TYPE 是协议 CreateCollection 的ID
    public const uint PROTOCOL_TYPE = 688;

    /// <summary>
    /// This value is static and writable, and GetTimeOut reads it on every call, so a change
    /// applies to all instances.
    /// </summary>
    public static uint sm_dwTimeout = 30000U;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateCollectionArg roArg, CreateCollectionRes roRes)
    {
        // A direct cast throws InvalidCastException if the callback is not a CCore, whereas the as
        // used in the overrides below yields null instead.
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateCollectionArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateCollectionArg roArg, CreateCollectionRes roRes)
    {
    }


    /// <summary>
    /// Create builds a new instance with its own argument and result objects instead of reusing
    /// this one's.
    /// </summary>
    public override CRpc Create()
    {
        RpcC2MReq_CreateCollection rpc = new RpcC2MReq_CreateCollection();
        return rpc;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // If roArg is not a CreateCollectionArg, as passes null on to the typed handler.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as CreateCollectionArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as CreateCollectionArg, roRes as CreateCollectionRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as CreateCollectionArg, roRes as CreateCollectionRes);
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
}
