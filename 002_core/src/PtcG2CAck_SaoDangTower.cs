/*
 * Decodes the result of a SaoDang run on the towers and, on success, hands the whole packet to the
 * hundreds-towers module. The payload carries the current layer and NPC id, money and Yuanbao
 * values, a list of item changes, the max win layer and the current star total. All eight fields
 * are written and read in one fixed order, so Marshal and UnMarshal must change together when a
 * field is added or moved. Clone depends on that order too: it marshals into a fresh stream and
 * decodes into a new instance.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcG2CAck_SaoDangTower : CProtocol
{
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var core = (CCore)pNetworkCallBack;
		if (m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			// The handler receives this packet object itself, including its live item list, rather
			// than copies of the fields.
			core.GetHundredsTowers().OnSaoDangTowerSuccess(this);
		}
	}

	public const uint PROTOCOL_TYPE = 701;
	public PtcG2CAck_SaoDangTower() : base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCurrentLayer = 0;
		m_wCurrentNpcID = 0;
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		m_oItems = new List<ItemChangeInfo>();
		m_dwMaxWinLayer = 0;
		m_dwCurrentTotalStars = 0;
	}
	public override string GetName()
	{
		return "PtcG2CAck_SaoDangTower";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}


	/// proto中成员 
	public ECliRetCode m_eResult;
	public UInt32 m_dwCurrentLayer;
	public UInt16 m_wCurrentNpcID;
	public UInt32 m_dwMoney;
	public UInt32 m_dwYuanbao;
	public List<ItemChangeInfo> m_oItems;
	public UInt32 m_dwMaxWinLayer;
	public UInt32 m_dwCurrentTotalStars;
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCurrentLayer = 0;
		m_wCurrentNpcID = 0;
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		m_oItems.Clear();
		m_dwMaxWinLayer = 0;
		m_dwCurrentTotalStars = 0;
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_SaoDangTower();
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
		cos.Marshal(m_dwCurrentLayer);
		// m_wCurrentNpcID is UInt16 while its neighbours are UInt32. Overload resolution picks the
		// Marshal call by static type, so changing a field's type changes what this side writes.
		cos.Marshal(m_wCurrentNpcID);
		cos.Marshal(m_dwMoney);
		cos.Marshal(m_dwYuanbao);
		cos.Marshal(m_oItems);
		cos.Marshal(m_dwMaxWinLayer);
		cos.Marshal(m_dwCurrentTotalStars);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream) os;
		cos.UnMarshal(ref m_eResult);
		cos.UnMarshal(ref m_dwCurrentLayer);
		cos.UnMarshal(ref m_wCurrentNpcID);
		cos.UnMarshal(ref m_dwMoney);
		cos.UnMarshal(ref m_dwYuanbao);
		cos.UnMarshal(m_oItems);
		cos.UnMarshal(ref m_dwMaxWinLayer);
		cos.UnMarshal(ref m_dwCurrentTotalStars);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("PtcG2CAck_SaoDangTower{");
		csb.Marshal("m_eResult = ");
		csb.Marshal(m_eResult.ToString());
		csb.Marshal(", m_dwCurrentLayer = ");
		csb.Marshal(m_dwCurrentLayer);
		csb.Marshal(", m_wCurrentNpcID = ");
		csb.Marshal(m_wCurrentNpcID);
		csb.Marshal(", m_dwMoney = ");
		csb.Marshal(m_dwMoney);
		csb.Marshal(", m_dwYuanbao = ");
		csb.Marshal(m_dwYuanbao);
		csb.Marshal(", m_oItems = ");
		csb.Marshal(m_oItems);
		csb.Marshal(", m_dwMaxWinLayer = ");
		csb.Marshal(m_dwMaxWinLayer);
		csb.Marshal(", m_dwCurrentTotalStars = ");
		csb.Marshal(m_dwCurrentTotalStars);
		csb.Marshal("}");
		return sb;
	}
};
