/*
 * Applies a server update of the player's Shen level and Shen experience to the account. Process
 * sends the experience as a VALUESTYPE_SHENEXP change with its delta. It then sends
 * VALUESTYPE_PLAYERSHENLEVEL only when the account's GetShenLevel differs from the level in the
 * message. Nothing is applied when there is no account. Fields are marshalled as level,
 * experience, delta, and UnMarshal must read them in that order.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_PlayerShenExpChange : CProtocol
{
	public const uint PROTOCOL_TYPE = 1077;

	public UInt16			m_wShenLevel			;
	public UInt32			m_dwCurShenExp			;
	public uint 			m_dwShenExpDelta		;

	public override void Process( OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		CCore pCore = (CCore)pNetworkCallBack;

		int iBeforeShenLevel = pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wShenLevel;

		CAccount oAccount = pCore.GetAccount();
		if(null != oAccount)
		{
			// The unsigned delta is cast to int for the shared value-change call.
			oAccount.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_SHENEXP,(ulong)m_dwCurShenExp,(int)m_dwShenExpDelta);

			if(oAccount.GetShenLevel() != m_wShenLevel)
			{
				// A level change is reported with a fixed delta of 1, whatever the gap between the
				// old and new level.
				oAccount.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_PLAYERSHENLEVEL,(ulong)m_wShenLevel,1);
			}
		}
	}    

	public PtcG2CNtf_PlayerShenExpChange() : base(PROTOCOL_TYPE)    {        m_wShenLevel = 0;        m_dwCurShenExp = 0;        m_dwShenExpDelta = 0;}

	public override string GetName()	{ return "PtcG2CNtf_PlayerShenExpChange";}

	public override ushort GetProfileLevel()	{ return 0; }

	public override void Clear()	{       m_wShenLevel = 0;        m_dwCurShenExp = 0;        m_dwShenExpDelta = 0;}

	public override bool IsCanCache()	{ return true; }

	public override CData CreateData()	{ return new PtcG2CNtf_PlayerShenExpChange(); }

	public override CData Clone()	{
		COctetsStream oOs = new COctetsStream();
		oOs.Marshal(this);
		CData oData = this.CreateData();
		oOs.UnMarshal(oData);
		return oData;
		}

	public override IOctetsStream Marshal(IOctetsStream os)	{

		COctetsStream oOs = (COctetsStream)os;
oOs.Marshal(this.m_wShenLevel);oOs.Marshal(this.m_dwCurShenExp);oOs.Marshal(this.m_dwShenExpDelta);		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)	{
		COctetsStream oOs = (COctetsStream)os;

// Reads in the same order that Marshal writes; Clone relies on this to copy each field into the
// new instance.
oOs.UnMarshal(ref this.m_wShenLevel);oOs.UnMarshal(ref this.m_dwCurShenExp);oOs.UnMarshal(ref this.m_dwShenExpDelta);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)	{
		CStringBuilder oSb = (CStringBuilder)sb;
		oSb.Marshal("PtcG2CNtf_PlayerShenExpChange{");
			oSb.Marshal("m_wShenLevel = ");oSb.Marshal(this.m_wShenLevel);oSb.Marshal(", ");
			oSb.Marshal("m_dwCurShenExp = ");oSb.Marshal(this.m_dwCurShenExp);oSb.Marshal(", ");
			oSb.Marshal("m_dwShenExpDelta = ");oSb.Marshal(this.m_dwShenExpDelta);
		oSb.Marshal("}");
		return sb;
	}
}
