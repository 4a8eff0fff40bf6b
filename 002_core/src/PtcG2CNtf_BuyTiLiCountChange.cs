/*
 * Carries the current count of TiLi purchases as a ushort and, on receipt, hands it to the account
 * as a VALUESTYPE_BUYTILICOUNT change. Nothing is applied when the core has no account.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_BuyTiLiCountChange : CProtocol
{
	public const uint PROTOCOL_TYPE = 181;

	public ushort			m_wCurBuyTiLiCount			;

	public override void Process( OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		CCore pCore = (CCore)pNetworkCallBack;

		CAccount oAccount = pCore.GetAccount();
		if(null != oAccount)
		{
			// The count is widened to ulong for the shared value-change call, and, unlike the gold
			// and exp messages, no delta argument is passed.
			oAccount.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_BUYTILICOUNT,(ulong)m_wCurBuyTiLiCount);
		}
	}    

	public PtcG2CNtf_BuyTiLiCountChange() : base(PROTOCOL_TYPE)    {        m_wCurBuyTiLiCount = 0;}

	public override string GetName()	{ return "PtcG2CNtf_BuyTiLiCountChange";}

	public override ushort GetProfileLevel()	{ return 0; }

	public override void Clear()	{       m_wCurBuyTiLiCount = 0;}

	public override bool IsCanCache()	{ return true; }

	public override CData CreateData()	{ return new PtcG2CNtf_BuyTiLiCountChange(); }

	public override CData Clone()	{
		COctetsStream oOs = new COctetsStream();
		oOs.Marshal(this);
		CData oData = this.CreateData();
		oOs.UnMarshal(oData);
		return oData;
		}

	public override IOctetsStream Marshal(IOctetsStream os)	{

		COctetsStream oOs = (COctetsStream)os;
oOs.Marshal(this.m_wCurBuyTiLiCount);		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)	{
		COctetsStream oOs = (COctetsStream)os;

// Reads the one ushort from the position where Marshal writes it, so Clone copies the count
// exactly.
oOs.UnMarshal(ref this.m_wCurBuyTiLiCount);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)	{
		CStringBuilder oSb = (CStringBuilder)sb;
		oSb.Marshal("PtcG2CNtf_BuyTiLiCountChange{");
			oSb.Marshal("m_wCurBuyTiLiCount = ");oSb.Marshal(this.m_wCurBuyTiLiCount);
		oSb.Marshal("}");
		return sb;
	}
}
