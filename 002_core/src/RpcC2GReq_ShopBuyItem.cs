/*
 * Handles the reply to the client's request to buy goods from a shop slot. On success the bag
 * entry at the requested shop type and position is updated with the requested count. On every
 * reply a ShopBuyItemMsg with the shop type, goods ID, position and the reply's error code is
 * posted through the singleton core. Unlike the open and refresh calls, this RPC is marked
 * cacheable.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// m_wShopTypeID														
/// m_btPosition															
/// m_wGoodsID															
///m_wShopTypeID	
/// m_btPosition													
///m_eErrCode	
///
///</summary>
public class RpcC2GReq_ShopBuyItem : CRpc
{
	// RPC类型
	public const uint PROTOCOL_TYPE = 206;
	// RPC超时时间
	public static uint sm_dwTimeout = 5000;

	// 自动生成
	// 回复Client RPC
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ShopBuyItemReqArg roArg, ShopBuyItemReqRes roRes)
	{
        if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            CCore core = (CCore)pNetworkCallBack;
            // Every value passed comes from the request argument, so the local update reflects
            // what was asked for and relies on the success code to confirm it.
            core.Account.ShopBag.UpdateShopBagItem(roArg.m_wShopTypeID, roArg.m_btPosition, roArg.m_wCount);
        }

        // Posted even on failure; it carries m_eErrCode so listeners can tell the outcomes apart.
        ShopBuyItemMsg msg = new ShopBuyItemMsg(roArg.m_wShopTypeID, roArg.m_wGoodsID, roArg.m_btPosition, roRes.m_eErrCode);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);
	}
	// 超时的回调
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ShopBuyItemReqArg roArg)
	{
	
	}
	// 客户端响应请求
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ShopBuyItemReqArg roArg, ShopBuyItemReqRes roRes)
	{

	}

	//支持重用的构造函数
	public RpcC2GReq_ShopBuyItem()
		: base(206, new ShopBuyItemReqArg(), new ShopBuyItemReqRes())
	{
	}
	//协议是否能cache, 可以cache的协议发送时，不会发送给GS，而直接缓存在网关上，
	//等待游戏服务器需要时，直接从网关上取回
	public override bool IsCanCache()
	{
		return true;
	}
	// RPC的名字
	public override string GetName()
	{
		return "RpcC2GReq_ShopBuyItem";
	}
	//获取调试级别
	public override ushort GetProfileLevel()
	{
		return ProfileLevel.Level_0;
	}
	// 超时时间
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	// 创建一个默认参数的RPC对象
	public override CRpc Create()
	{
		return new RpcC2GReq_ShopBuyItem();
	}
	// 自动生成
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// The typed timeout handler is empty, so a timed-out purchase neither updates the bag nor
		// posts a message.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ShopBuyItemReqArg);
	}
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ShopBuyItemReqArg, roRes as ShopBuyItemReqRes);
	}
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ShopBuyItemReqArg, roRes as ShopBuyItemReqRes);
	}

}
