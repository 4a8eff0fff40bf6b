/*
 * Sends a Neidan hole change (protocol 1134) and mirrors it locally once the server accepts it.
 * Replies use the shared CommonRes type. On ECRC_SUCCESS, the typed OnReply hands the neidan,
 * vein, hole index and save flag from the original request to the Neidan model's OnHoleChange. On
 * any other code, it posts a PrintErrCodeMessage carrying that code. The local model therefore
 * changes only after confirmation, and a timeout changes nothing.
 */
using GameCore;
using OBBENOR;

public class RpcC2GReq_NeidanHoleChange : CRpc
{
    public const uint PROTOCOL_TYPE = 1134;
    public static uint sm_dwTimeout = 30000;

    public RpcC2GReq_NeidanHoleChange() : base(PROTOCOL_TYPE, new NeidanHoleChangeArg(), new CommonRes())
    {
    }


    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2GReq_NeidanHoleChange";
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
        return new RpcC2GReq_NeidanHoleChange();
    }


    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as NeidanHoleChangeArg);
    }


    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as NeidanHoleChangeArg, roRes as CommonRes);
    }


    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as NeidanHoleChangeArg, roRes as CommonRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, NeidanHoleChangeArg roArg, CommonRes roRes)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // do/while(false) lets the success branch leave with break, so the error report after the
        // if runs only on failure.
        do
        {
            if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                // All four values come from roArg. Nothing but m_eResult is read from the
                // response.
                pCore.Account.HeroDevelop.Neidan.OnHoleChange(roArg.m_dwNeidanID, roArg.m_dwVeinID, roArg.m_dwHoleIndex, roArg.m_bSave);
                break;
            }
            // The empty string adds no extra text, so the message carries only the result code.
            PrintErrCodeMessage msg = new PrintErrCodeMessage(roRes.m_eResult, "");
            pCore.MessageDispatcher.PostMessage(msg);
        } while (false);
    }


    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, NeidanHoleChangeArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, NeidanHoleChangeArg roArg, CommonRes roRes)
    {
    }
};
