/*
 * Handles the reply to protocol 723. When m_bSucceed is set, it adds the requested level to the
 * account's collection of bought levels and then asks the notice processor to refresh level
 * rewards. A failed reply changes nothing, and IsCanCache returns true.
 */
using OBBENOR;
using GameCore;

public class RpcC2GReq_BuyLevelReward : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 723;
    /// <summary>
    /// The 10000 timeout is a third of the 30000 used by the break-through and charge-rank RPCs.
    /// </summary>
    public static uint sm_dwTimeout = 10000;

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_BuyLevelReward";
    }
    public override ushort GetProfileLevel() { return 0; }
    public override uint GetTimeOut() { return sm_dwTimeout; }
    public override CRpc Create() { return new RpcC2GReq_BuyLevelReward(); }
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BuyLevelRewardArg); }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BuyLevelRewardArg, roRes as BuyLevelRewardRes); }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BuyLevelRewardArg, roRes as BuyLevelRewardRes); }
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuyLevelRewardArg roArg, BuyLevelRewardRes roRes)
    {
    }
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuyLevelRewardArg roArg, BuyLevelRewardRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;
        if (roRes.m_bSucceed)
        {
            // Added before the notice update below, so UpdateLevelReward already sees the new
            // level; swapping the two calls would make it work from the old set.
            core.Account.AccountInfo.m_oAccountMainData.m_oLevelRewards.m_oBoughtLevels.Add(roArg.m_wLevel);
            core.NoticeProcessor.UpdateLevelReward();
        }
    }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuyLevelRewardArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    public RpcC2GReq_BuyLevelReward() : base(723, new BuyLevelRewardArg(), new BuyLevelRewardRes()) { }
}
