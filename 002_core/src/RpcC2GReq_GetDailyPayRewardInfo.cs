/*
 * Handles the reply to protocol 1464 by passing a successful GetDailyPayRewardInfoRes to
 * UpdateInfo on the daily pay reward processor. It shares that processor with the
 * GetDailyPayReward RPC and, like it, is cacheable with a 30000 timeout.
 */
using OBBENOR;
using GameCore;

public class RpcC2GReq_GetDailyPayRewardInfo : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 1464;
    public static uint sm_dwTimeout = 30000;

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_GetDailyPayRewardInfo";
    }
    public override ushort GetProfileLevel() { return 0; }
    public override uint GetTimeOut() { return sm_dwTimeout; }
    public override CRpc Create() { return new RpcC2GReq_GetDailyPayRewardInfo(); }
    /// <summary>
    /// A null or differently typed argument reaches the typed timeout handler as null, because as
    /// does not throw.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetDailyPayRewardInfoArg); }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetDailyPayRewardInfoArg, roRes as GetDailyPayRewardInfoRes); }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetDailyPayRewardInfoArg, roRes as GetDailyPayRewardInfoRes); }
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDailyPayRewardInfoArg roArg, GetDailyPayRewardInfoRes roRes)
    {
    }
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDailyPayRewardInfoArg roArg, GetDailyPayRewardInfoRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;

        // Only ECRC_SUCCESS reaches the processor, and any other code leaves its stored info as it
        // was. GetDailyPayReward differs here, since its reply is forwarded whatever its result.
        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            core.GetDailyPayRewardProcessor().UpdateInfo(roRes);
        }

    }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDailyPayRewardInfoArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    /// <summary>
    /// The literal 1464 matches PROTOCOL_TYPE but is written separately, so a change to one must be
    /// made to both.
    /// </summary>
    public RpcC2GReq_GetDailyPayRewardInfo() : base(1464, new GetDailyPayRewardInfoArg(), new GetDailyPayRewardInfoRes()) { }
}
