/*
 * RPC asking the server to unlock a gemstone. On a successful reply, the gemstone with the
 * requested GUID has m_bLocked cleared. Other results, an unknown GUID, a timeout or a local error
 * leave it unchanged. It mirrors the lock RPC, with the flag set the opposite way.
 */
using OBBENOR;

using core;
using GameCore;

public class RpcC2GReq_UnlockGemstone : CRpc
{
    public const uint PROTOCOL_TYPE = 1330;

    public static uint sm_dwTimeout = 30000;

    // \brief 创建一个本类型的实例
    public override CRpc Create()
    {
        return new RpcC2GReq_UnlockGemstone();
    }

    // \brief 成功回调
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        UnlockGemstoneArg roArg, ECliRetCodeRes roRes)
    {
        CCore oCore = (CCore)pNetworkCallBack;
        // Only a success code clears the flag.
        if (ECliRetCode.ECRC_SUCCESS == roRes.m_eResult)
        {
            // Looks up the gemstone by the GUID from the request; a gemstone missing locally is
            // skipped.
            GemstoneData oGemstoneData = core.item.Gemstone.GetGemstone(roArg.m_dwGUID);
            if (null != oGemstoneData)
            {
                // Set to false unconditionally, so unlocking an unlocked gemstone leaves it
                // unlocked.
                oGemstoneData.m_bLocked = false;
            }
        }

    }

    // \brief 超时回调
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        UnlockGemstoneArg roArg)
    {
        CCore oCore = (CCore)pNetworkCallBack;


    }

    // \brief 本地异常回调
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        UnlockGemstoneArg roArg, ECliRetCodeRes roRes)
    {

    }

    public RpcC2GReq_UnlockGemstone() : base(PROTOCOL_TYPE, new UnlockGemstoneArg(), new ECliRetCodeRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2GReq_UnlockGemstone";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as UnlockGemstoneArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as UnlockGemstoneArg, roRes as ECliRetCodeRes);
    }

    /// <summary>
    /// Downcasts the generic arguments with as and forwards them to the typed success handler.
    /// </summary>
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as UnlockGemstoneArg, roRes as ECliRetCodeRes);
    }

}
