/*
 * Applies the reply to winning one tower layer. On success or on ECRC_TOWERS_REACH_TOP, the packet
 * itself goes to OnWinOnewTowerLayerSuccess. It carries the current layer and NPC id, a buff list,
 * money and Yuanbao values, item changes, added stars and the current star total. Its nine fields
 * are marshalled and unmarshalled in one order. Clone writes the packet to a fresh stream and
 * decodes it into an instance from CreateData, which gives the copy its own lists.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcG2CAck_WinOneTowerLayer : CProtocol
{
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var core = (CCore)pNetworkCallBack;
		// Uses the same acceptance rule as the to-the-top reply. The handler gets the packet, so
		// it can read m_eResult to tell which of the two codes arrived.
		if(m_eResult == ECliRetCode.ECRC_SUCCESS || m_eResult == ECliRetCode.ECRC_TOWERS_REACH_TOP)
		{
			core.GetHundredsTowers().OnWinOnewTowerLayerSuccess(this);
		}
	}

	public const uint PROTOCOL_TYPE = 697;
	public PtcG2CAck_WinOneTowerLayer() : base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCurrentLayer = 0;
		m_wCurrentNpcID = 0;
		// Both lists are created once here and afterwards only cleared or refilled in place, so a
		// reference taken from this packet keeps pointing at its current contents.
		m_oBuffList = new List<TowersBuffValueInfo>();
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		m_oItems = new List<ItemChangeInfo>();
		m_wAddedStars = 0;
		m_dwCurrentTotalStars = 0;
	}
	public override string GetName()
	{
		return "PtcG2CAck_WinOneTowerLayer";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}


	/// proto中成员 
	public ECliRetCode m_eResult;
	public UInt32 m_dwCurrentLayer;
	public UInt16 m_wCurrentNpcID;
	public List<TowersBuffValueInfo> m_oBuffList;
	public UInt32 m_dwMoney;
	public UInt32 m_dwYuanbao;
	public List<ItemChangeInfo> m_oItems;
	public UInt16 m_wAddedStars;
	public UInt32 m_dwCurrentTotalStars;
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCurrentLayer = 0;
		m_wCurrentNpcID = 0;
		m_oBuffList.Clear();
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		m_oItems.Clear();
		m_wAddedStars = 0;
		m_dwCurrentTotalStars = 0;
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_WinOneTowerLayer();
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
		cos.Marshal(m_wCurrentNpcID);
		cos.Marshal(m_oBuffList);
		cos.Marshal(m_dwMoney);
		cos.Marshal(m_dwYuanbao);
		cos.Marshal(m_oItems);
		cos.Marshal(m_wAddedStars);
		cos.Marshal(m_dwCurrentTotalStars);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream) os;
		cos.UnMarshal(ref m_eResult);
		cos.UnMarshal(ref m_dwCurrentLayer);
		cos.UnMarshal(ref m_wCurrentNpcID);
		cos.UnMarshal(m_oBuffList);
		cos.UnMarshal(ref m_dwMoney);
		cos.UnMarshal(ref m_dwYuanbao);
		cos.UnMarshal(m_oItems);
		cos.UnMarshal(ref m_wAddedStars);
		cos.UnMarshal(ref m_dwCurrentTotalStars);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("PtcG2CAck_WinOneTowerLayer{");
		csb.Marshal("m_eResult = ");
		csb.Marshal(m_eResult.ToString());
		csb.Marshal(", m_dwCurrentLayer = ");
		csb.Marshal(m_dwCurrentLayer);
		csb.Marshal(", m_wCurrentNpcID = ");
		csb.Marshal(m_wCurrentNpcID);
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
		csb.Marshal(", m_dwCurrentTotalStars = ");
		csb.Marshal(m_dwCurrentTotalStars);
		csb.Marshal("}");
		// Gives text like PtcG2CAck_WinOneTowerLayer{m_eResult = ECRC_SUCCESS, m_dwCurrentLayer =
		// 12, ...}, with the lists written through CStringBuilder's own overload.
		return sb;
	}
};
