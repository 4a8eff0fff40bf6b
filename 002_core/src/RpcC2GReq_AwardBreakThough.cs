/*
 * Handles the reply to protocol 1228, a GetAwardArg naming a hero and a layer. When the result
 * code is zero, it records that layer in the award set of the hero's break-through info in the
 * local account. IsCanCache returns true for this RPC.
 */
using OBBENOR;
using GameCore;

public class RpcC2GReq_AwardBreakThough : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 1228;
    public static uint sm_dwTimeout = 30000;

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_AwardBreakThough";
    }
    public override ushort GetProfileLevel() { return 0; }
    public override uint GetTimeOut() { return sm_dwTimeout; }
    public override CRpc Create() { return new RpcC2GReq_AwardBreakThough(); }
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetAwardArg); }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetAwardArg, roRes as GetAwardRes); }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetAwardArg, roRes as GetAwardRes); }
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetAwardArg roArg, GetAwardRes roRes)
    {
    }
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetAwardArg roArg, GetAwardRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;
        // Any non-zero result returns here, so a failed claim never marks the layer as awarded.
        if (roRes.m_eResult != 0)
        {
            return;
        }
        // A hero ID that is not found in the account gives null, and the reply is then dropped.
        HeroInfo heroInfo = core.Account.GetSingleHero(roArg.m_dwHeroID);
        if (heroInfo == null)
        {
            return;
        }
        // This set lives inside m_oBreakThoughInfo, which a BreakThough reply replaces whole, so
        // layers added here last only until the next such reply.
        heroInfo.m_oBreakThoughInfo.m_oAwardStat.Add(roArg.m_btLayer);
    }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetAwardArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    public RpcC2GReq_AwardBreakThough() : base(1228, new GetAwardArg(), new GetAwardRes()) { }
}
