/*
 * Carries the server's reply to a theme-shop change: a result code and a set of shop goods.
 * Process updates the account's shop bag only when the code is success and the goods list is
 * non-empty. A failed or empty reply leaves the current theme shop as it was.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_ChangeThemeShop : CProtocol
{
	
	public	const	uint	PROTOCOL_TYPE = 709;
	
	public	ECliRetCode 		m_eErrCode;
	
	public	ShopTypeDBData	m_oGoodsToSell;
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
        CCore ccore = (CCore)pNetworkCallBack;
		
        if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            // An empty goods list counts as nothing to apply, so the existing theme shop goods are
            // kept rather than cleared.
            if (m_oGoodsToSell.m_oShopGoods.Count > 0)
            {
                ccore.Account.ShopBag.UpdateThemeShopGoods(m_oGoodsToSell);
            }
			
        }
				
	}
	
	public	PtcG2CAck_ChangeThemeShop() : base(PROTOCOL_TYPE)
	{
		m_eErrCode = (ECliRetCode)ECliRetCode.ECRC_SUCCESS;
		m_oGoodsToSell	= new ShopTypeDBData();
	}
	
	public override string GetName()
	{
		return "PtcG2CAck_ChangeThemeShop";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_oGoodsToSell.Clear();
	}
	
	public override CData CreateData()
	{
		return new PtcG2CAck_ChangeThemeShop();
	}
	
	public override CData Clone()
	{
		// Copies by writing this message into a fresh stream and reading it back into a new
		// instance, whose own field objects come from its constructor.
		COctetsStream os = new COctetsStream();
		CData cdata = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(cdata);
		return	cdata;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_eErrCode);
		oct.Marshal(m_oGoodsToSell);
		return	os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// Reads fields in the same order Marshal writes them; changing the order on one side alone
		// breaks decoding.
		oct.UnMarshal(ref m_eErrCode);
		oct.UnMarshal(m_oGoodsToSell);
		return	os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("PtcG2CAck_ChangeThemeShop{");
		osb.Marshal("m_eErrCode = ");
		osb.Marshal(m_eErrCode.ToString());
		osb.Marshal(", m_oGoodsToSell = ");
		osb.Marshal(m_oGoodsToSell);
		osb.Marshal("}");
		return	sb;
	}
}
