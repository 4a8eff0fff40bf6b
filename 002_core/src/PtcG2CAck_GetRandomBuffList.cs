/*
 * Delivers the server's list of random tower buffs offered for purchase to the hundreds-towers
 * module. UnMarshal fills the list object created in the constructor, reading the result code and
 * then the list, which matches Marshal.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcG2CAck_GetRandomBuffList : CProtocol
{
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var core = (CCore)pNetworkCallBack;
		// m_eResult is not read here, so the list is forwarded whatever the result code. The
		// module receives this packet's own list object, not a copy.
		core.GetHundredsTowers().SetAttributeForBuy(this.m_oBuffList);
	}

	public const uint PROTOCOL_TYPE = 592;
	public PtcG2CAck_GetRandomBuffList() : base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oBuffList = new List<TowersBuffValueInfo>();
	}
	public override string GetName()
	{
		return "PtcG2CAck_GetRandomBuffList";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}


	/// proto中成员 
	public ECliRetCode m_eResult;
	public List<TowersBuffValueInfo> m_oBuffList;
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// Empties the existing list in place, so a reference handed on by Process sees it emptied
		// too.
		m_oBuffList.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_GetRandomBuffList();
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
		cos.Marshal(m_oBuffList);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream) os;
		cos.UnMarshal(ref m_eResult);
		cos.UnMarshal(m_oBuffList);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("PtcG2CAck_GetRandomBuffList{");
		csb.Marshal("m_eResult = ");
		csb.Marshal(m_eResult.ToString());
		csb.Marshal(", m_oBuffList = ");
		csb.Marshal(m_oBuffList);
		csb.Marshal("}");
		return sb;
	}
};
