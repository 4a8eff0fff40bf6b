/*
 * Sends protocol 1026 for PlayDropZhuanPan through the CRpc framework. The generic overrides
 * downcast the payloads to PlayDropZhuanPanArg and PlayDropZhuanPanRes and forward them to typed
 * handlers. Those handlers only cast the callback to CCore, so neither a reply nor a timeout
 * updates any client state here.
 */
using GameCore;
using OBBENOR;

public class RpcC2GReq_PlayDropZhuanPan : CRpc
{
    public const uint PROTOCOL_TYPE = 1026;
    /// <summary>
    /// Static and writable: all instances read the same value, 10000 unless changed.
    /// </summary>
    public static uint sm_dwTimeout = 10000;

    public RpcC2GReq_PlayDropZhuanPan() : base(PROTOCOL_TYPE, new PlayDropZhuanPanArg(), new PlayDropZhuanPanRes())
    {
    }


    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2GReq_PlayDropZhuanPan";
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
        return new RpcC2GReq_PlayDropZhuanPan();
    }


    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as PlayDropZhuanPanArg);
    }


    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as PlayDropZhuanPanArg, roRes as PlayDropZhuanPanRes);
    }


    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        // `as` gives null for a mismatched payload type rather than throwing, so the typed handler
        // may see nulls.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as PlayDropZhuanPanArg, roRes as PlayDropZhuanPanRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PlayDropZhuanPanArg roArg, PlayDropZhuanPanRes roRes)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PlayDropZhuanPanArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PlayDropZhuanPanArg roArg, PlayDropZhuanPanRes roRes)
    {
    }
};
