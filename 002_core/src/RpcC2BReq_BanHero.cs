/*
 * Declares the client's ban-hero request as a CRpc with BanHeroArg and BanHeroRes and a 30-second
 * timeout, and reports IsCanCache as true. The CData overrides cast their arguments with 'as' and
 * pass them to the typed OnCall, OnReply and OnTimeOut overloads. Those typed handlers only cast
 * the callback to CCore or have empty bodies.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2BReq_BanHero : CRpc
{
    // Fields
    public const UInt32 PROTOCOL_TYPE = 1358;	// 协议类型

    /// <summary>
    /// Because this field is static, changing it alters the timeout of every instance, and
    /// GetTimeOut reads it on each call. 30000 ms is 30 seconds.
    /// </summary>
    public static UInt32 sm_dwTimeout = 30000;	// 超时时间，单位：毫秒

    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, BanHeroArg roArg, BanHeroRes roRes)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, BanHeroArg roArg)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
    }
    
    public RpcC2BReq_BanHero()
        : base(1358, new BanHeroArg(), new BanHeroRes())
    {
    }

    public override Boolean IsCanCache()
    {
    	return true;
    }

    public override String GetName()
    {
        return "RpcC2BReq_BanHero";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2BReq_BanHero();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        // An argument of another type becomes null through 'as' rather than throwing.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BanHeroArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BanHeroArg, roRes as BanHeroRes);
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, BanHeroArg roArg, BanHeroRes roRes)
    {
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BanHeroArg, roRes as BanHeroRes);
    }
}   
