/*
 * Applies a server notice that adds or removes goods for one shop type. Process passes the shop
 * type, the add flag and the goods data to the account's ShopBag, then refreshes the shop notice.
 * It then posts a ShopListChangeMsg carrying the same three values for listeners. Marshal and
 * UnMarshal both use the wire order shop type, add flag, goods.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// m_wShopTypeID
/// m_bAdd
/// m_oGoodsToSell
///
///</summary>
public class PtcG2CNtf_ShopListChange : CProtocol
{
	// PROTOCOL_TYPE
	public const uint PROTOCOL_TYPE = 319;

	// 自动生成
	public ushort m_wShopTypeID;
	/// <summary>
	/// Passed on unchanged; HandleShopListChange decides what true and false mean.
	/// </summary>
	public bool m_bAdd;
	public ShopTypeDBData m_oGoodsToSell;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;
		// The bag is changed before the notice refresh and the message, so both of them see the
		// updated list.
		core.Account.ShopBag.HandleShopListChange(m_wShopTypeID, m_bAdd, m_oGoodsToSell);
		core.NoticeProcessor.UpdateShopNotice();
		
        ShopListChangeMsg msg = new ShopListChangeMsg(m_wShopTypeID, m_oGoodsToSell, m_bAdd);
        // Dispatches through the singleton core rather than through the core cast from
        // pNetworkCallBack.
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);
	}

	//支持重用的构造函数
	public PtcG2CNtf_ShopListChange()
		: base(319)
	{
		m_wShopTypeID = 0;
		m_bAdd = false;
		m_oGoodsToSell = new ShopTypeDBData();
	}

	//协议的名字
	public override string GetName()
	{
		return "PtcG2CNtf_ShopListChange";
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
		m_bAdd = false;
		// Clears the goods data in place, keeping the object the constructor allocated for the
		// next UnMarshal.
		m_oGoodsToSell.Clear();
	}
	//产生一个默认的该类协议对象
	public override CData CreateData()
	{
		return new PtcG2CNtf_ShopListChange();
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
		s.Marshal(m_bAdd);
		s.Marshal(m_oGoodsToSell);
		return os;
	}
	//反序列化协议
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.UnMarshal(ref m_wShopTypeID);
		s.UnMarshal(ref m_bAdd);
		s.UnMarshal(m_oGoodsToSell);
		return os;
	}
	//打印成有格式的文本，主要用于调试
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PtcG2CNtf_ShopListChange{");
		s.Marshal("m_wShopTypeID = ");
		s.Marshal(m_wShopTypeID);
		s.Marshal(", m_bAdd = ");
		s.Marshal(m_bAdd);
		s.Marshal(", m_oGoodsToSell = ");
		s.Marshal(m_oGoodsToSell);
		s.Marshal("}");
		return sb;
	}
}
