/*
 * Sends protocol 1445 to level up one Neidan, identified by m_dwNeidanID. The generic overrides
 * downcast the payloads to NeidanLevelUpArg and CommonRes. On ECRC_SUCCESS, the typed OnReply
 * calls OnLevelUp on the account's Neidan model. Otherwise, it posts a PrintErrCodeMessage with
 * the returned code. The client's model changes only after the server confirms, and a timeout
 * leaves it untouched.
 */
using GameCore;
using OBBENOR;

public class RpcC2GReq_NeidanLevelUp : CRpc
{
    public const uint PROTOCOL_TYPE = 1445;
    /// <summary>
    /// 30000 versus 10000 for several other requests. The field is static, so all instances share
    /// it.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public RpcC2GReq_NeidanLevelUp() : base(PROTOCOL_TYPE, new NeidanLevelUpArg(), new CommonRes())
    {
    }


    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2GReq_NeidanLevelUp";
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
        return new RpcC2GReq_NeidanLevelUp();
    }


    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as NeidanLevelUpArg);
    }


    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as NeidanLevelUpArg, roRes as CommonRes);
    }


    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as NeidanLevelUpArg, roRes as CommonRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, NeidanLevelUpArg roArg, CommonRes roRes)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        do
        {
            if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                // Only the id is passed, so the new level is not taken from the reply; the Neidan
                // model works out the change itself.
                pCore.Account.HeroDevelop.Neidan.OnLevelUp(roArg.m_dwNeidanID);
                break;
            }
            // Skipped on success by the break above. The empty text means only the code is shown.
            PrintErrCodeMessage msg = new PrintErrCodeMessage(roRes.m_eResult, "");
            pCore.MessageDispatcher.PostMessage(msg);
        } while (false);
    }


    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, NeidanLevelUpArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, NeidanLevelUpArg roArg, CommonRes roRes)
    {
    }
};
