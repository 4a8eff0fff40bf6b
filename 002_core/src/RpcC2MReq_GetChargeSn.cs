/*
 * Sends protocol 427 to obtain a charge serial string and hands the reply to the core. The generic
 * overrides downcast the payloads to GetChargeSnArg and GetChargeSnRes. The typed OnReply passes
 * m_strChargeSn straight to CCore.OnGetChargeSn without checking any result code. A timeout does
 * nothing; not even the callback is cast.
 */
using GameCore;
using OBBENOR;

public class RpcC2MReq_GetChargeSn : CRpc
{
    public const uint PROTOCOL_TYPE = 427;
    /// <summary>
    /// Static, so every instance shares this value.
    /// </summary>
    public static uint sm_dwTimeout = 10000;

    public RpcC2MReq_GetChargeSn() : base(PROTOCOL_TYPE, new GetChargeSnArg(), new GetChargeSnRes())
    {
    }


    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2MReq_GetChargeSn";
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
        return new RpcC2MReq_GetChargeSn();
    }


    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetChargeSnArg);
    }


    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetChargeSnArg, roRes as GetChargeSnRes);
    }


    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetChargeSnArg, roRes as GetChargeSnRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChargeSnArg roArg, GetChargeSnRes roRes)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // The string is forwarded as received; empty or null handling is left to OnGetChargeSn.
        pCore.OnGetChargeSn(roRes.m_strChargeSn);
    }


    /// <summary>
    /// Unlike the other handlers here, this one does not cast the callback, so a non-CCore callback
    /// does not throw on timeout.
    /// </summary>
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChargeSnArg roArg)
    {
    }


    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChargeSnArg roArg, GetChargeSnRes roRes)
    {
    }
};
