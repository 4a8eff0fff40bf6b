/*
 * Applies the server's answer to a hundreds-towers reset. On success, it passes the left count and
 * then the reset count to OnResetHundredsTowersSuccess. Both counts are unsigned 32-bit and start
 * at zero, so a packet that was never decoded reports zero for each. Marshal and UnMarshal use the
 * same three-field order, which Clone relies on to copy through a fresh stream.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CAck_ResetHundredsTowers : CProtocol
{
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var core = (CCore)pNetworkCallBack;
		if (m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			// Argument order matters here. Both values are UInt32, so swapping them still compiles
			// but hands the handler each value in the other's place.
			core.GetHundredsTowers().OnResetHundredsTowersSuccess(this.m_dwLeftCount,this.m_dwResetCount);
		}
	}

	public const uint PROTOCOL_TYPE = 581;
	public PtcG2CAck_ResetHundredsTowers() : base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwLeftCount = 0;
		m_dwResetCount = 0;
	}
	public override string GetName()
	{
		return "PtcG2CAck_ResetHundredsTowers";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}


	/// proto中成员 
	public ECliRetCode m_eResult;
	public UInt32 m_dwLeftCount;
	public UInt32 m_dwResetCount;
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwLeftCount = 0;
		m_dwResetCount = 0;
	}

	public override bool IsCanCache() {

		return true;

	}
	public override CData CreateData()
	{
		return new PtcG2CAck_ResetHundredsTowers();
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
		cos.Marshal(m_dwLeftCount);
		cos.Marshal(m_dwResetCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream) os;
		cos.UnMarshal(ref m_eResult);
		cos.UnMarshal(ref m_dwLeftCount);
		cos.UnMarshal(ref m_dwResetCount);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("PtcG2CAck_ResetHundredsTowers{");
		csb.Marshal("m_eResult = ");
		csb.Marshal(m_eResult.ToString());
		csb.Marshal(", m_dwLeftCount = ");
		csb.Marshal(m_dwLeftCount);
		csb.Marshal(", m_dwResetCount = ");
		// Gives text like PtcG2CAck_ResetHundredsTowers{m_eResult = ECRC_SUCCESS, m_dwLeftCount =
		// 2, m_dwResetCount = 1}.
		csb.Marshal(m_dwResetCount);
		csb.Marshal("}");
		return sb;
	}
};
