/*
 * Declares the request for champion candidates as a CRpc using GetChampionCandidateArg and
 * GetChampionCandidateRes, with protocol number 1405 and a 30-second timeout. The CData overrides
 * convert their arguments with 'as' and pass them to the typed overloads of the same name. In this
 * type those overloads only cast the callback to CCore or are empty, so a reply changes no shared
 * state.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2BReq_GetChampionCandidate : CRpc
{
    // Fields
    public const UInt32 PROTOCOL_TYPE = 1405;	// 协议类型

    /// <summary>
    /// Shared by all instances; 30000 ms is 30 seconds.
    /// </summary>
    public static UInt32 sm_dwTimeout = 30000;	// 超时时间，单位：毫秒

    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetChampionCandidateArg roArg, GetChampionCandidateRes roRes)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetChampionCandidateArg roArg)
    {
    	CCore ThisCore = (CCore)pNetworkCallBack;
    }
    
    public RpcC2BReq_GetChampionCandidate()
        : base(1405, new GetChampionCandidateArg(), new GetChampionCandidateRes())
    {
    }

    public override String GetName()
    {
        return "RpcC2BReq_GetChampionCandidate";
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
        return new RpcC2BReq_GetChampionCandidate();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetChampionCandidateArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        // The casts produce the specific types, so overload resolution picks the typed OnCall
        // rather than calling this override again.
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetChampionCandidateArg, roRes as GetChampionCandidateRes);
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetChampionCandidateArg roArg, GetChampionCandidateRes roRes)
    {
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetChampionCandidateArg, roRes as GetChampionCandidateRes);
    }
}   
