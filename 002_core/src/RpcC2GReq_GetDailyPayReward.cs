/*
 * Handles the reply to protocol 1465 by passing the whole GetDailyPayRewardRes to UpdateRewardInfo
 * on the daily pay reward processor. The RPC is cacheable through IsCanCache and times out after
 * 30000.
 */
using OBBENOR;
using GameCore;

public class RpcC2GReq_GetDailyPayReward : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 1465;
    public static uint sm_dwTimeout = 30000;

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_GetDailyPayReward";
    }
    public override ushort GetProfileLevel() { return 0; }
    public override uint GetTimeOut() { return sm_dwTimeout; }
    public override CRpc Create() { return new RpcC2GReq_GetDailyPayReward(); }
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetDailyPayRewardArg); }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetDailyPayRewardArg, roRes as GetDailyPayRewardRes); }
    /// <summary>
    /// The as casts pick the typed overload; a result object of another type reaches it as null and
    /// is passed on unchanged.
    /// </summary>
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetDailyPayRewardArg, roRes as GetDailyPayRewardRes); }
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDailyPayRewardArg roArg, GetDailyPayRewardRes roRes)
    {
    }
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDailyPayRewardArg roArg, GetDailyPayRewardRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;

        // Called with no result-code check, unlike the GetDailyPayRewardInfo reply, so the
        // processor receives failed replies as well as successful ones.
        core.GetDailyPayRewardProcessor().UpdateRewardInfo(roRes);

    }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDailyPayRewardArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    /// <summary>
    /// The literal 1465 matches PROTOCOL_TYPE and sits next to 1464, which GetDailyPayRewardInfo
    /// uses; a mix-up would route replies to the wrong handler.
    /// </summary>
    public RpcC2GReq_GetDailyPayReward() : base(1465, new GetDailyPayRewardArg(), new GetDailyPayRewardRes()) { }
}
