/*
 * Declares the request for champion history as a CRpc with GetChampionHistoryArg and
 * GetChampionHistoryRes, protocol number 1397 and a 30-second timeout. The CData overrides narrow
 * their arguments with 'as' and forward them to typed OnCall, OnReply and OnTimeOut overloads.
 * Those overloads only cast the callback to CCore or are empty, so this type does not store the
 * reply data anywhere.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2BReq_GetChampionHistory : CRpc
{
    // Fields
    public const UInt32 PROTOCOL_TYPE = 1397;	// 协议类型

    public static UInt32 sm_dwTimeout = 30000;	// 超时时间，单位：毫秒

    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetChampionHistoryArg roArg, GetChampionHistoryRes roRes)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetChampionHistoryArg roArg)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
    }
    
    public RpcC2BReq_GetChampionHistory()
        : base(1397, new GetChampionHistoryArg(), new GetChampionHistoryRes())
    {
    }

    public override String GetName()
    {
        return "RpcC2BReq_GetChampionHistory";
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
        return new RpcC2BReq_GetChampionHistory();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetChampionHistoryArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetChampionHistoryArg, roRes as GetChampionHistoryRes);
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetChampionHistoryArg roArg, GetChampionHistoryRes roRes)
    {
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        // A result of any other type reaches the typed OnReply as null.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetChampionHistoryArg, roRes as GetChampionHistoryRes);
    }
}   
