/*
 * Declares the request for the current ban/pick status; on reply, it replaces
 * GameCore.online1v1Processor.CurStatus.status with a copy of the response. The ban, pick and
 * hero-status notices later update that stored object field by field, so this reply resets the
 * whole state they build on. The CData overrides reach the typed overloads through 'as' casts.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2BReq_GetBanPickStatus : CRpc
{
    // Fields
    public const UInt32 PROTOCOL_TYPE = 1360;	// 协议类型

    public static UInt32 sm_dwTimeout = 30000;	// 超时时间，单位：毫秒

    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetBanPickStatusArg roArg, GetBanPickStatusRes roRes)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
        // Clone produces a separate object, so the stored status does not share the response
        // object held by this RPC. If the response is of the wrong type, roRes is null and this
        // line throws.
        GameCore.online1v1Processor.CurStatus.status = (GetBanPickStatusRes)roRes.Clone();
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetBanPickStatusArg roArg)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
    }
    
    public RpcC2BReq_GetBanPickStatus()
        : base(1360, new GetBanPickStatusArg(), new GetBanPickStatusRes())
    {
    }

    public override String GetName()
    {
        return "RpcC2BReq_GetBanPickStatus";
    }

    public override UInt16 GetProfileLevel()
    {
        return 3;
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2BReq_GetBanPickStatus();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetBanPickStatusArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetBanPickStatusArg, roRes as GetBanPickStatusRes);
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetBanPickStatusArg roArg, GetBanPickStatusRes roRes)
    {
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetBanPickStatusArg, roRes as GetBanPickStatusRes);
    }
}   
