/*
 * Sends protocol 1446 to raise one vein of a Neidan. When the server returns ECRC_SUCCESS, the
 * typed OnReply calls OnVeinUp with the neidan and vein ids from the original request. For any
 * other code, it posts a PrintErrCodeMessage, so the local model follows only confirmed changes.
 * OnCall does nothing, and OnTimeOut only casts the callback, so a timeout leaves state unchanged.
 */
using GameCore;
using OBBENOR;

public class RpcC2GReq_NeidanVeinUp : CRpc
{
    public const uint PROTOCOL_TYPE = 1446;
    public static uint sm_dwTimeout = 30000;

    public RpcC2GReq_NeidanVeinUp() : base(PROTOCOL_TYPE, new NeidanVeinUpArg(), new CommonRes())
    {
    }


    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2GReq_NeidanVeinUp";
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
        return new RpcC2GReq_NeidanVeinUp();
    }


    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as NeidanVeinUpArg);
    }


    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as NeidanVeinUpArg, roRes as CommonRes);
    }


    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as NeidanVeinUpArg, roRes as CommonRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, NeidanVeinUpArg roArg, CommonRes roRes)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // do/while(false) gives one exit point: break on success skips the error report that
        // follows the if.
        do
        {
            if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                // Both ids come from roArg; the response contributes only its result code.
                pCore.Account.HeroDevelop.Neidan.OnVeinUp(roArg.m_dwNeidanID, roArg.m_dwVeinID);
                break;
            }
            // Built with an empty string, so the message carries only the failing code.
            PrintErrCodeMessage msg = new PrintErrCodeMessage(roRes.m_eResult, "");
            pCore.MessageDispatcher.PostMessage(msg);
        } while (false);
    }


    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, NeidanVeinUpArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, NeidanVeinUpArg roArg, CommonRes roRes)
    {
    }
};
