/*
 * Sends protocol 1451 for the Tili week card and applies the server's answer to the cached account
 * data. The generic overrides cast the payloads to GetTiliWeekCardTiliArg and
 * GetTiliWeekCardTiliRes. On ECRC_SUCCESS, the typed OnReply copies the returned end time into the
 * account's charge info. It then asks the notice processor to refresh its week-card state, whether
 * or not the call succeeded. A timeout does nothing beyond the cast.
 */
using GameCore;
using OBBENOR;

public class RpcC2GReq_GetTiliWeekCardTili : CRpc
{
    public const uint PROTOCOL_TYPE = 1451;
    /// <summary>
    /// 30000 here is three times the 10000 used by several other requests in this set. The field is
    /// static, so the value is shared across instances.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public RpcC2GReq_GetTiliWeekCardTili() : base(PROTOCOL_TYPE, new GetTiliWeekCardTiliArg(), new GetTiliWeekCardTiliRes())
    {
    }


    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2GReq_GetTiliWeekCardTili";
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
        return new RpcC2GReq_GetTiliWeekCardTili();
    }


    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetTiliWeekCardTiliArg);
    }


    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetTiliWeekCardTiliArg, roRes as GetTiliWeekCardTiliRes);
    }


    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetTiliWeekCardTiliArg, roRes as GetTiliWeekCardTiliRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetTiliWeekCardTiliArg roArg, GetTiliWeekCardTiliRes roRes)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // do/while(false) gives a single exit: on a failed result, the break skips the account
        // update but still reaches the notice refresh below.
        do
        {
            if (roRes.m_eResult != ECliRetCode.ECRC_SUCCESS)
            {
                break;
            }

            // The response's end time is what gets stored in m_dwLastTiliWeekCardGetTime. For
            // example, an m_dwTiliWeekCardEndTime of 5000 leaves that field at 5000.
            pCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_dwLastTiliWeekCardGetTime = roRes.m_dwTiliWeekCardEndTime;

        } while (false);

        // Runs on both the success and the failure path, so notices are refreshed even when the
        // account data was left unchanged.
        pCore.NoticeProcessor.UpdateTiliWeekCard();
    }


    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetTiliWeekCardTiliArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetTiliWeekCardTiliArg roArg, GetTiliWeekCardTiliRes roRes)
    {
    }
};
