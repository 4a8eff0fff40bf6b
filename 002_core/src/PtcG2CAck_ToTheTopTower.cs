/*
 * Handles the reply to moving straight to the top of the towers. It forwards the top layer, buff
 * list, money and Yuanbao values, item changes, added stars and result code to
 * ToTheTopLayerSuccess. The result code travels first on the wire, followed by the other six
 * fields in declaration order, and UnMarshal matches that order exactly.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcG2CAck_ToTheTopTower : CProtocol
{
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var core = (CCore)pNetworkCallBack;
		// Besides plain success, ECRC_TOWERS_REACH_TOP is also applied. The code itself is passed
		// as the last argument, which lets the handler tell the two cases apart; any other code
		// drops the reply.
		if(m_eResult == ECliRetCode.ECRC_SUCCESS || m_eResult == ECliRetCode.ECRC_TOWERS_REACH_TOP)
		{
			// The two lists are passed by reference, so the handler shares them with this packet,
			// and a later Clear on the packet empties them.
			core.GetHundredsTowers() .ToTheTopLayerSuccess(m_dwTopLayer, m_oBuffList, m_dwMoney,m_dwYuanbao,m_oItems,m_wAddedStars,m_eResult);
		}
	}

	public const uint PROTOCOL_TYPE = 583;
	public PtcG2CAck_ToTheTopTower() : base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwTopLayer = 0;
		m_oBuffList = new List<TowersBuffValueInfo>();
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		m_oItems = new List<ItemChangeInfo>();
		m_wAddedStars = 0;
	}
	public override string GetName()
	{
		return "PtcG2CAck_ToTheTopTower";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}


	/// proto中成员 
	public ECliRetCode m_eResult;
	public UInt32 m_dwTopLayer;
	public List<TowersBuffValueInfo> m_oBuffList;
	public UInt32 m_dwMoney;
	public UInt32 m_dwYuanbao;
	public List<ItemChangeInfo> m_oItems;
	/// <summary>
	/// This field is only UInt16, unlike the UInt32 counts above, so it cannot hold a value past
	/// 65535.
	/// </summary>
	public UInt16 m_wAddedStars;
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwTopLayer = 0;
		m_oBuffList.Clear();
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		m_oItems.Clear();
		m_wAddedStars = 0;
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_ToTheTopTower();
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
		cos.Marshal(m_dwTopLayer);
		cos.Marshal(m_oBuffList);
		cos.Marshal(m_dwMoney);
		cos.Marshal(m_dwYuanbao);
		cos.Marshal(m_oItems);
		cos.Marshal(m_wAddedStars);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream) os;
		cos.UnMarshal(ref m_eResult);
		cos.UnMarshal(ref m_dwTopLayer);
		cos.UnMarshal(m_oBuffList);
		cos.UnMarshal(ref m_dwMoney);
		cos.UnMarshal(ref m_dwYuanbao);
		cos.UnMarshal(m_oItems);
		cos.UnMarshal(ref m_wAddedStars);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("PtcG2CAck_ToTheTopTower{");
		csb.Marshal("m_eResult = ");
		csb.Marshal(m_eResult.ToString());
		csb.Marshal(", m_dwTopLayer = ");
		csb.Marshal(m_dwTopLayer);
		csb.Marshal(", m_oBuffList = ");
		csb.Marshal(m_oBuffList);
		csb.Marshal(", m_dwMoney = ");
		csb.Marshal(m_dwMoney);
		csb.Marshal(", m_dwYuanbao = ");
		csb.Marshal(m_dwYuanbao);
		csb.Marshal(", m_oItems = ");
		csb.Marshal(m_oItems);
		csb.Marshal(", m_wAddedStars = ");
		csb.Marshal(m_wAddedStars);
		csb.Marshal("}");
		return sb;
	}
};
