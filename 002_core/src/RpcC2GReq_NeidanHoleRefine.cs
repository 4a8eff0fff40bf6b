/*
 * Sends a refine request for a Neidan hole (protocol 1447). On ECRC_SUCCESS, the typed OnReply
 * passes the neidan, vein and hole index from the request, together with the response's
 * m_oAttrChange, to OnHoleRefine. This way the client applies the attribute change the server
 * returned. Any other code posts a PrintErrCodeMessage. The class does not override IsCanCache, so
 * the base-class answer applies.
 */
using GameCore;
using OBBENOR;

public class RpcC2GReq_NeidanHoleRefine : CRpc
{
    public const uint PROTOCOL_TYPE = 1447;
    public static uint sm_dwTimeout = 30000;

    public RpcC2GReq_NeidanHoleRefine() : base(PROTOCOL_TYPE, new NeidanHoleRefineArg(), new NeidanHoleRefineRes())
    {
    }


    public override string GetName()
    {
        return "RpcC2GReq_NeidanHoleRefine";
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
        return new RpcC2GReq_NeidanHoleRefine();
    }


    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as NeidanHoleRefineArg);
    }


    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as NeidanHoleRefineArg, roRes as NeidanHoleRefineRes);
    }


    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as NeidanHoleRefineArg, roRes as NeidanHoleRefineRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, NeidanHoleRefineArg roArg, NeidanHoleRefineRes roRes)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // Same single-exit pattern as the other Neidan replies: break on success, fall through to
        // the error report otherwise.
        do
        {
            if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                // The location comes from the request, and the attribute change comes from the
                // response. This is the only Neidan reply here that reads a payload field beyond
                // the result code.
                pCore.Account.HeroDevelop.Neidan.OnHoleRefine(roArg.m_dwNeidanID, roArg.m_dwVeinID, roArg.m_dwHoleIndex, roRes.m_oAttrChange);
                break;
            }
            // Reached only when m_eResult is not ECRC_SUCCESS. The empty string means the posted
            // message shows just the code.
            PrintErrCodeMessage msg = new PrintErrCodeMessage(roRes.m_eResult, "");
            pCore.MessageDispatcher.PostMessage(msg);
        } while (false);
    }


    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, NeidanHoleRefineArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, NeidanHoleRefineArg roArg, NeidanHoleRefineRes roRes)
    {
    }
};
