/*
 * Applies a server push of a shop type's refreshed goods. Process stores the goods in the
 * account's ShopBag and refreshes the shop notice. Then, for ordinary shops only, it posts a
 * ShopGoodsRefreshMsg with a success code, the same message type the manual refresh reply posts.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// 推送商品刷新结果
/// m_wShopTypeID
/// m_oGoodsToSell
///
///</summary>
public class PtcG2CNtf_UpdateShopAutoRefresh : CProtocol
{
	// PROTOCOL_TYPE
	public const uint PROTOCOL_TYPE = 636;

	// 自动生成
	public ushort m_wShopTypeID;  // 商店类型
	public ShopTypeDBData m_oGoodsToSell;  // 数据

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;
		core.Account.ShopBag.UpdateShopBag(m_wShopTypeID, m_oGoodsToSell);
        core.NoticeProcessor.UpdateShopNotice();

		// The config lookup only decides whether to post the message; the bag and notice have
		// already been updated above, whatever the lookup finds.
		SShopTypeConf type = core.TableMgr.ShopTable.GetSShopTypeConf(m_wShopTypeID);

		// An unknown shop type with no config row, or a theme shop, stops here, so no refresh
		// message is posted for either.
		if (type == null || type.m_bIsThemeShop)
			return;

		// The code is fixed to ECRC_SUCCESS because this push carries no error code of its own.
		ShopGoodsRefreshMsg msg = new ShopGoodsRefreshMsg(m_wShopTypeID, m_oGoodsToSell, ECliRetCode.ECRC_SUCCESS);
		core.MessageDispatcher.PostMessage(msg);
	}

	//支持重用的构造函数
	public PtcG2CNtf_UpdateShopAutoRefresh()
		: base(636)
	{
		m_wShopTypeID = 0;
		m_oGoodsToSell = new ShopTypeDBData();
	}

	//协议的名字
	public override string GetName()
	{
		return "PtcG2CNtf_UpdateShopAutoRefresh";
	}

	//获取协议调试级别
	public override ushort GetProfileLevel()
	{
		return ProfileLevel.Level_0;
	}

	//清空该对象的内容
	public override void Clear()
	{
		m_wShopTypeID = 0;
		m_oGoodsToSell.Clear();
	}
	//产生一个默认的该类协议对象
	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateShopAutoRefresh();
	}
	//产生一个跟自己一样的协议对象
	public override CData Clone()
	{
		COctetsStream s = new COctetsStream();
		CData result = CreateData();
		s.Marshal(this);
		s.UnMarshal(result);
		return result;
	}
	//序列化协议
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.Marshal(m_wShopTypeID);
		s.Marshal(m_oGoodsToSell);
		return os;
	}
	//反序列化协议
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.UnMarshal(ref m_wShopTypeID);
		s.UnMarshal(m_oGoodsToSell);
		return os;
	}
	//打印成有格式的文本，主要用于调试
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PtcG2CNtf_UpdateShopAutoRefresh{");
		s.Marshal("m_wShopTypeID = ");
		s.Marshal(m_wShopTypeID);
		s.Marshal(", m_oGoodsToSell = ");
		s.Marshal(m_oGoodsToSell);
		s.Marshal("}");
		return sb;
	}
}
