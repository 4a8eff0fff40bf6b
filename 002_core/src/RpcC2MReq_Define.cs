/*
 * Sends protocol 725 with a DefineArg and expects a DefineRes. The generic overrides downcast the
 * payloads and forward them to typed handlers that only cast the callback to CCore. As a result,
 * replies and timeouts change no client state in this class.
 */
using GameCore;
using OBBENOR;

public class RpcC2MReq_Define : CRpc
{
    public const uint PROTOCOL_TYPE = 725;
    /// <summary>
    /// Static, so the 10000 value is shared by every instance and can be changed for all of them at
    /// once.
    /// </summary>
    public static uint sm_dwTimeout = 10000;

    public RpcC2MReq_Define() : base(PROTOCOL_TYPE, new DefineArg(), new DefineRes())
    {
    }


    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2MReq_Define";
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
        return new RpcC2MReq_Define();
    }


    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as DefineArg);
    }


    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as DefineArg, roRes as DefineRes);
    }


    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        // Forwards even when a cast yields null; the typed OnReply does not read either payload.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as DefineArg, roRes as DefineRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DefineArg roArg, DefineRes roRes)
    {
        // The cast throws InvalidCastException if the callback is not a CCore.
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DefineArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DefineArg roArg, DefineRes roRes)
    {
    }
};
