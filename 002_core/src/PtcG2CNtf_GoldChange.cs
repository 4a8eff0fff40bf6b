/*
 * Delivers the player's gold total together with a signed change. Process passes both to the
 * account as a VALUESTYPE_GOLD change and then calls NoticeProcessor.OnGoldChange, which runs even
 * when there is no account.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_GoldChange : CProtocol
{
	public const uint PROTOCOL_TYPE = 180;

	public UInt64			m_qwCurGold				;
	public int			m_nGoldDelta			;

	public override void Process( OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		CCore pCore = (CCore)pNetworkCallBack;

		CAccount oAccount = pCore.GetAccount();
		if(null != oAccount)
		{
			// The total travels as UInt64 while the delta is an int, so the delta can carry a
			// decrease as a negative value.
			oAccount.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_GOLD,m_qwCurGold,m_nGoldDelta);
		}

		pCore.NoticeProcessor.OnGoldChange();
	}    

	public PtcG2CNtf_GoldChange() : base(PROTOCOL_TYPE)    {        m_qwCurGold = 0;        m_nGoldDelta = 0;}

	public override string GetName()	{ return "PtcG2CNtf_GoldChange";}

	public override ushort GetProfileLevel()	{ return 3; }

	public override void Clear()	{       m_qwCurGold = 0;        m_nGoldDelta = 0;}

	public override bool IsCanCache()	{ return true; }

	public override CData CreateData()	{ return new PtcG2CNtf_GoldChange(); }

	public override CData Clone()	{
		COctetsStream oOs = new COctetsStream();
		oOs.Marshal(this);
		CData oData = this.CreateData();
		oOs.UnMarshal(oData);
		return oData;
		}

	public override IOctetsStream Marshal(IOctetsStream os)	{

		COctetsStream oOs = (COctetsStream)os;
// The total goes first, then the delta; UnMarshal reads them in the same order, so the two methods
// must change together.
oOs.Marshal(this.m_qwCurGold);oOs.Marshal(this.m_nGoldDelta);		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)	{
		COctetsStream oOs = (COctetsStream)os;

oOs.UnMarshal(ref this.m_qwCurGold);oOs.UnMarshal(ref this.m_nGoldDelta);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)	{
		CStringBuilder oSb = (CStringBuilder)sb;
		oSb.Marshal("PtcG2CNtf_GoldChange{");
			oSb.Marshal("m_qwCurGold = ");oSb.Marshal(this.m_qwCurGold);oSb.Marshal(", ");
			oSb.Marshal("m_nGoldDelta = ");oSb.Marshal(this.m_nGoldDelta);
		oSb.Marshal("}");
		return sb;
	}
}
