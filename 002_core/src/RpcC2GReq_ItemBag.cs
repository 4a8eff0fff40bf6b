/*
 * RPC requesting the item bag contents for one item type. On a successful reply, the requested
 * type from the arguments and the whole response go to CCore.UpdateItemBag. A failed reply, a
 * timeout or a local error changes nothing here. The generic CData callbacks downcast and forward
 * to the typed handlers.
 */
using OBBENOR;

using core;
using GameCore;

public class RpcC2GReq_ItemBag : CRpc
{
    public const uint PROTOCOL_TYPE = 204;

    public static uint sm_dwTimeout = 5000;

    // \brief 创建一个本类型的实例
    public override CRpc Create()
    {
        return new RpcC2GReq_ItemBag();
    }

    // \brief 成功回调
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        ItemReqArg roArg, ItemReqRes roRes)
    {
        // The result code is checked before the callback is cast, so a failure returns without
        // touching CCore.
        if (ECliRetCode.ECRC_SUCCESS != roRes.m_eErrCode)
        {
            return;
        }

        CCore oCore = (CCore)pNetworkCallBack;
        // The item type is taken from the original arguments and passed along with the response.
        oCore.UpdateItemBag(roArg.m_eItemType, roRes);
    }

    // \brief 超时回调
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        ItemReqArg roArg)
    {
    }

    // \brief 本地异常回调
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        ItemReqArg roArg, ItemReqRes roRes)
    {
    }

    public RpcC2GReq_ItemBag()
        : base(PROTOCOL_TYPE, new ItemReqArg(), new ItemReqRes())
    {
    }

    public override string GetName()
    {
        return "RpcC2GReq_ItemBag";
    }

    public override ushort GetProfileLevel()
    {
        return 3;
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ItemReqArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ItemReqArg, roRes as ItemReqRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ItemReqArg, roRes as ItemReqRes);
    }

}
