/********************************************************************
purpose:  宝石锁定/解锁
*********************************************************************/
using OBBENOR;

using core;
using GameCore;

/// <summary>
/// RPC asking the server to lock a gemstone. On success the local copy is flagged as locked.
/// </summary>
public class RpcC2GReq_LockGemstone : CRpc
{
    public const uint PROTOCOL_TYPE = 1309;

    /// <summary>
    /// Static, shared by every instance, and returned by GetTimeOut.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    // \brief 创建一个本类型的实例
    public override CRpc Create()
    {
        return new RpcC2GReq_LockGemstone();
    }

    // \brief 成功回调
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        LockGemstoneArg roArg, ECliRetCodeRes roRes)
    {
        CCore oCore = (CCore)pNetworkCallBack;
        // Only a success code sets the flag; other codes leave it as it was.
        if (ECliRetCode.ECRC_SUCCESS == roRes.m_eResult)
        {
            // Looks up the gemstone by the GUID from the request; a gemstone missing locally is
            // skipped without error.
            GemstoneData oGemstoneData = core.item.Gemstone.GetGemstone(roArg.m_dwGUID);
            if (null != oGemstoneData)
            {
                // Set to true unconditionally, so locking an already locked gemstone leaves it
                // locked. The unlock RPC sets false the same way.
                oGemstoneData.m_bLocked = true;
            }
        }

    }

    // \brief 超时回调
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        LockGemstoneArg roArg)
    {
        CCore oCore = (CCore)pNetworkCallBack;


    }

    // \brief 本地异常回调
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        LockGemstoneArg roArg, ECliRetCodeRes roRes)
    {

    }

    public RpcC2GReq_LockGemstone() : base(PROTOCOL_TYPE, new LockGemstoneArg(), new ECliRetCodeRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2GReq_LockGemstone";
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
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as LockGemstoneArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as LockGemstoneArg, roRes as ECliRetCodeRes);
    }

    /// <summary>
    /// Downcasts the generic arguments with as and forwards them to the typed success handler.
    /// </summary>
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as LockGemstoneArg, roRes as ECliRetCodeRes);
    }
}
