/*
 * Wraps RPC protocol 682, which uses DefendKaiFengMatch argument and result types, with a 30000
 * timeout. IsCanCache reports true and the profile level is 0. The CData overrides cast with as
 * and forward to the typed handlers. Those handlers only cast the callback to CCore or do nothing
 * at all, so replies and timeouts leave local state unchanged.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_DefendKaiFengMatch : CRpc
{
    public RpcC2MReq_DefendKaiFengMatch()
        : base(PROTOCOL_TYPE, new DefendKaiFengMatchArg(), new DefendKaiFengMatchRes())
    {
    }

    /// <summary>
    /// This always returns true and does not depend on the argument or the connection.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2MReq_DefendKaiFengMatch";
    }
    //PROTOCOL_TYPE 是协议 DefendKaiFengMatch 的ID
    public const uint PROTOCOL_TYPE = 682;

    /// <summary>
    /// The value is static, so assigning it changes the timeout for all instances together.
    /// </summary>
    public static uint sm_dwTimeout = 30000U;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DefendKaiFengMatchArg roArg, DefendKaiFengMatchRes roRes)
    {
        // The cast throws InvalidCastException when the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DefendKaiFengMatchArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DefendKaiFengMatchArg roArg, DefendKaiFengMatchRes roRes)
    {
    }


    /// <summary>
    /// Create gives each request a new instance with a separate argument/result pair.
    /// </summary>
    public override CRpc Create()
    {
        RpcC2MReq_DefendKaiFengMatch rpc = new RpcC2MReq_DefendKaiFengMatch();
        return rpc;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as DefendKaiFengMatchArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as DefendKaiFengMatchArg, roRes as DefendKaiFengMatchRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as DefendKaiFengMatchArg, roRes as DefendKaiFengMatchRes);
    }

    /// <summary>
    /// Returns 0, the same level used by the other requests that override IsCanCache to true and
    /// have a 0 profile level.
    /// </summary>
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
}
