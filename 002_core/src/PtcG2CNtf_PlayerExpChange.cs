/*
 * Applies a server update of the player's level and experience, then checks whether the change of
 * level unlocked new level goods. Experience is applied first, and the level is sent as its own
 * change only when it differs from the account's current level. Fields go on the wire as level,
 * experience, delta.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_PlayerExpChange : CProtocol
{
	public const uint PROTOCOL_TYPE = 182;

	public UInt16			m_wLevel				;
	public UInt32			m_dwCurExp				;
	public uint 			m_dwExpDelta			;

	public override void Process( OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		CCore pCore = (CCore)pNetworkCallBack;

		// Read before any update below, so it holds the level the player had before this message.
		int iBeforeLevel = pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel;

		CAccount oAccount = pCore.GetAccount();
		if(null != oAccount)
		{
			oAccount.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_EXP,(ulong)m_dwCurExp,(int)m_dwExpDelta);

			if(oAccount.GetLevel() != m_wLevel)
			{
				// The delta passed is 1 no matter how many levels were gained.
				oAccount.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_PLAYERLEVEL,(ulong)m_wLevel,1);
			}
		}

		if(iBeforeLevel != m_wLevel)
		{
			// Example: a player at level 9 who receives level 11 triggers HasNewLevelGoods(9, 11),
			// and the notice is set if that returns true. When the level is unchanged, no check
			// runs.
			if(pCore.Account.LevelGoods.HasNewLevelGoods(iBeforeLevel,m_wLevel))
			{
				pCore.NoticeProcessor.SetLimitLevelGoodsNotice();
			}
		}
	}    

	public PtcG2CNtf_PlayerExpChange() : base(PROTOCOL_TYPE)    {        m_wLevel = 0;        m_dwCurExp = 0;        m_dwExpDelta = 0;}

	public override string GetName()	{ return "PtcG2CNtf_PlayerExpChange";}

	public override ushort GetProfileLevel()	{ return 0; }

	public override void Clear()	{       m_wLevel = 0;        m_dwCurExp = 0;        m_dwExpDelta = 0;}

	public override bool IsCanCache()	{ return true; }

	public override CData CreateData()	{ return new PtcG2CNtf_PlayerExpChange(); }

	public override CData Clone()	{
		COctetsStream oOs = new COctetsStream();
		oOs.Marshal(this);
		CData oData = this.CreateData();
		oOs.UnMarshal(oData);
		return oData;
		}

	public override IOctetsStream Marshal(IOctetsStream os)	{

		COctetsStream oOs = (COctetsStream)os;
oOs.Marshal(this.m_wLevel);oOs.Marshal(this.m_dwCurExp);oOs.Marshal(this.m_dwExpDelta);		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)	{
		COctetsStream oOs = (COctetsStream)os;

oOs.UnMarshal(ref this.m_wLevel);oOs.UnMarshal(ref this.m_dwCurExp);oOs.UnMarshal(ref this.m_dwExpDelta);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)	{
		CStringBuilder oSb = (CStringBuilder)sb;
		oSb.Marshal("PtcG2CNtf_PlayerExpChange{");
			oSb.Marshal("m_wLevel = ");oSb.Marshal(this.m_wLevel);oSb.Marshal(", ");
			oSb.Marshal("m_dwCurExp = ");oSb.Marshal(this.m_dwCurExp);oSb.Marshal(", ");
			oSb.Marshal("m_dwExpDelta = ");oSb.Marshal(this.m_dwExpDelta);
		oSb.Marshal("}");
		return sb;
	}
}
