/*
 * Carries a reply holding an error code, a damage value and drop information, serialized in that
 * order. Process casts the callback to CCore and reads none of the fields. Clone copies the object
 * through a Marshal/UnMarshal round trip into a new instance from CreateData.
 */
using System;

using OBBENOR;

using GameCore;

public class PtcG2CAck_ZhengBaSaoDang : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = (UInt32)754;

	public ECliRetCode m_eErrCode;//错误码
	public UInt32 m_dwDamage;//伤害值
	public BattleDropInfo m_oDropInfo;//掉落信息

	// Processing Logic
	public unsafe override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
	}

	public PtcG2CAck_ZhengBaSaoDang() : base(PROTOCOL_TYPE)
	{
		// Defaults to ECRC_SUCCESS with zero damage and an empty drop object, the same state that
		// Clear restores.
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;

		m_dwDamage = 0;
		m_oDropInfo = new BattleDropInfo();
	}

	public unsafe override string GetName()
	{
		return "PtcG2CAck_ZhengBaSaoDang";
	}

	public unsafe override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public unsafe override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwDamage = 0;
		// The drop object is cleared in place instead of being replaced, so the field keeps the
		// same reference after Clear.
		m_oDropInfo.Clear();
		return;
	}

	public unsafe override CData CreateData()
	{
		return new PtcG2CAck_ZhengBaSaoDang();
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
		stream.Marshal(m_eErrCode);
		stream.Marshal(m_dwDamage);
		stream.Marshal(m_oDropInfo);
		return os;
	}

	public unsafe override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream  = (COctetsStream)os;
		stream.UnMarshal(ref m_eErrCode);
		stream.UnMarshal(ref m_dwDamage);
		stream.UnMarshal(m_oDropInfo);
		return os;
	}

	public unsafe override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcG2CAck_ZhengBaSaoDang{");
		str.Marshal("m_eErrCode = ");
		// The enum is written as its ToString text, which is the member name, or the numeric value
		// if it is not a defined member.
		str.Marshal(m_eErrCode.ToString());
		str.Marshal(", m_dwDamage = ");
		str.Marshal(m_dwDamage);
		str.Marshal(", m_oDropInfo = ");
		str.Marshal(m_oDropInfo);
		str.Marshal("}");
		return sb;
	}

};
