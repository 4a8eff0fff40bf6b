/*
 * Receives the server's answer to buying a tower attribute. When the result code is success, it
 * hands the changed star count and the bought buff value to the hundreds-towers module. UnMarshal
 * reads the fields in the same order Marshal writes them, result first. Clone relies on that
 * symmetry: it writes the packet out and reads it back into a fresh instance.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CAck_BuyAttrForTowers : CProtocol
{
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// This is an explicit cast, so a callback that is not a CCore throws here before any field
		// is used.
		var core = (CCore)pNetworkCallBack;
		if (m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			core.GetHundredsTowers().OnBuyTowersBuffSuccess(this.m_dwChangedStars,this.m_oBuffValue);
		}
	}

	public const uint PROTOCOL_TYPE = 586;
	public PtcG2CAck_BuyAttrForTowers() : base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwChangedStars = 0;
		m_oBuffValue = new TowersBuffValueInfo();
	}
	public override string GetName()
	{
		return "PtcG2CAck_BuyAttrForTowers";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}


	/// proto中成员 
	public ECliRetCode m_eResult;
	public UInt32 m_dwChangedStars;
	public TowersBuffValueInfo m_oBuffValue;
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwChangedStars = 0;
		// Clears the buff object in place rather than replacing it, so code still holding the
		// reference passed on by Process sees it reset.
		m_oBuffValue.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_BuyAttrForTowers();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);
		CData data = CreateData();
		os.UnMarshal(data);
		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream) os;
		cos.Marshal(m_eResult);
		cos.Marshal(m_dwChangedStars);
		cos.Marshal(m_oBuffValue);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream) os;
		cos.UnMarshal(ref m_eResult);
		cos.UnMarshal(ref m_dwChangedStars);
		cos.UnMarshal(m_oBuffValue);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("PtcG2CAck_BuyAttrForTowers{");
		csb.Marshal("m_eResult = ");
		csb.Marshal(m_eResult.ToString());
		csb.Marshal(", m_dwChangedStars = ");
		csb.Marshal(m_dwChangedStars);
		csb.Marshal(", m_oBuffValue = ");
		csb.Marshal(m_oBuffValue);
		csb.Marshal("}");
		return sb;
	}
};
