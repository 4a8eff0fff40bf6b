/*
 * Carries a single byte count. In Process, it writes the count straight into
 * m_btLastAttackRewardCount of the account summary's ZhengBa data, reached through pCore.Account.
 * The byte is the only serialized field. Clone copies it through a Marshal/UnMarshal round trip,
 * and IsCanCache reports true.
 */
using System;

using OBBENOR;

using GameCore;

public class PtcM2CNtf_UpdateLastAttackRewardCount : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = (UInt32)1456;

	public byte m_btLastAttackRewardCount;//终结奖励次数

	// Processing Logic
	public unsafe override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
		// pCore.Account is dereferenced without a null check, so an account must already be loaded
		// when this packet is processed; a null there throws NullReferenceException.
		pCore.Account.AccountInfo.m_oAccountSummary.m_oZhengBaData.m_btLastAttackRewardCount = m_btLastAttackRewardCount;
	}

	public PtcM2CNtf_UpdateLastAttackRewardCount() : base(PROTOCOL_TYPE)
	{
		m_btLastAttackRewardCount = 0;
	}

	public unsafe override string GetName()
	{
		return "PtcM2CNtf_UpdateLastAttackRewardCount";
	}

	public unsafe override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public unsafe override void Clear()
	{
		m_btLastAttackRewardCount = 0;
		return;
	}

	//可以被缓存
	public unsafe override bool IsCanCache()
	{
		return true;
	}

	public unsafe override CData CreateData()
	{
		return new PtcM2CNtf_UpdateLastAttackRewardCount();
	}

	public unsafe override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData pDataNew = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(pDataNew);
		return pDataNew;
	}

	public unsafe override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_btLastAttackRewardCount);
		return os;
	}

	public unsafe override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream  = (COctetsStream)os;
		stream.UnMarshal(ref m_btLastAttackRewardCount);
		return os;
	}

	public unsafe override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcM2CNtf_UpdateLastAttackRewardCount{");
		str.Marshal("m_btLastAttackRewardCount = ");
		// The byte is widened to int before writing, so it appears as a number from 0 to 255.
		str.Marshal((int)m_btLastAttackRewardCount);
		str.Marshal("}");
		return sb;
	}

};
