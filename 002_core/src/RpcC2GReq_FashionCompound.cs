/********************************************************************
purpose:  时装合成
*********************************************************************/
using OBBENOR;

using core;
using GameCore;

/// <summary>
/// RPC asking the server to compound a fashion item. On success the local wardrobe gains the
/// fashion or one more star.
/// </summary>
public class RpcC2GReq_FashionCompound : CRpc
{
    public const uint PROTOCOL_TYPE = 1008;

    /// <summary>
    /// Shorter than the 30000 used by the gemstone RPCs; GetTimeOut returns it.
    /// </summary>
    public static uint sm_dwTimeout = 5000;

    // \brief 创建一个本类型的实例
    public override CRpc Create()
    {
        return new RpcC2GReq_FashionCompound();
    }

    // \brief 成功回调
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        FashionIDArg roArg, FashionResultRes roRes)
    {
        CCore oCore = (CCore)pNetworkCallBack;
        if (ECliRetCode.ECRC_SUCCESS == roRes.m_eResult)
        {
            // Only m_eResult is read from the reply; the new state is derived locally from the
            // requested fashion ID.
            FashionInfo oData = core.item.Wardrobe.GetFashionInfo(roArg.m_dwFashionID);
            // Example: fashion 1001 not yet in the wardrobe is added through AddNewFashionInfo. If
            // it is already held with 2 stars, the count goes to 3.
            if (null == oData)
            {
                core.item.Wardrobe.AddNewFashionInfo(roArg.m_dwFashionID);
            }
            else
            {
                oData.m_wStarCount++;
            }
        }
    }

    // \brief 超时回调
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        FashionIDArg roArg)
    {
        CCore oCore = (CCore)pNetworkCallBack;


    }

    // \brief 本地异常回调
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        FashionIDArg roArg, FashionResultRes roRes)
    {

    }

    /// <summary>
    /// Passes the protocol type and fresh argument and result objects to the base.
    /// </summary>
    public RpcC2GReq_FashionCompound() : base(PROTOCOL_TYPE, new FashionIDArg(), new FashionResultRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2GReq_FashionCompound";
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
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as FashionIDArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as FashionIDArg, roRes as FashionResultRes);
    }

    /// <summary>
    /// Downcasts the generic arguments with as before forwarding to the typed OnReply, which reads
    /// m_eResult from the result.
    /// </summary>
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as FashionIDArg, roRes as FashionResultRes);
    }
}
