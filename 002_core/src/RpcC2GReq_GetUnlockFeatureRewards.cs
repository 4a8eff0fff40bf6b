/*
 * Sends protocol 820 and, on reply, marks a feature's unlock reward as given in the local account
 * data. The generic overrides downcast the payloads to GetUnlockFeatureRewardsArg and
 * GetUnlockFeatureRewardsRes. The typed OnReply adds the requested feature id to m_oGivenIDs,
 * while OnTimeOut only casts the callback. This class does not override IsCanCache, so it keeps
 * whatever the base class returns.
 */
using GameCore;
using OBBENOR;

public class RpcC2GReq_GetUnlockFeatureRewards : CRpc
{
    public const uint PROTOCOL_TYPE = 820;
    /// <summary>
    /// Static, so every instance reports the same timeout; 10000 unless changed at runtime.
    /// </summary>
    public static uint sm_dwTimeout = 10000;

    public RpcC2GReq_GetUnlockFeatureRewards() : base(PROTOCOL_TYPE, new GetUnlockFeatureRewardsArg(), new GetUnlockFeatureRewardsRes())
    {
    }


    public override string GetName()
    {
        return "RpcC2GReq_GetUnlockFeatureRewards";
    }


    public override ushort GetProfileLevel()
    {
        return 3;
    }


    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }


    public override CRpc Create()
    {
        return new RpcC2GReq_GetUnlockFeatureRewards();
    }


    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetUnlockFeatureRewardsArg);
    }


    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetUnlockFeatureRewardsArg, roRes as GetUnlockFeatureRewardsRes);
    }


    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetUnlockFeatureRewardsArg, roRes as GetUnlockFeatureRewardsRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetUnlockFeatureRewardsArg roArg, GetUnlockFeatureRewardsRes roRes)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        CAccount pAccount = pCore.Account;

        // No field of roRes is read, so the id is recorded for any reply that arrives. The id
        // comes from the original request argument, not from the response.
        do
        {
            // 记录领取这个功能的奖励
            pAccount.AccountInfo.m_oAccountMainData.m_oUnlockFeature.m_oGivenIDs.Add(roArg.m_dwID);
        } while (false);
    }


    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetUnlockFeatureRewardsArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetUnlockFeatureRewardsArg roArg, GetUnlockFeatureRewardsRes roRes)
    {
    }
};
