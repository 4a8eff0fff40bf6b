/*
 * Handles a reply that holds a result code and a ushort VIP level. On ECRC_SUCCESS, Process passes
 * the level to the account and then refreshes the VIP package notice. The enum is serialized first
 * and the level second, in the same order in Marshal and UnMarshal, which Clone relies on to copy
 * an instance through a temporary stream.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;

 public class PtcG2CAck_BuyVipPackage : CProtocol
{
	// Constructed properties
	public const uint PROTOCOL_TYPE = 535U;

	public ECliRetCode m_eErrCode;
	public ushort m_wVipLevel;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
		// A failed purchase skips both calls and leaves the account's VIP package state untouched.
		if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
		{
			// The level is narrowed from ushort to byte, which in an unchecked context keeps only
			// the low eight bits: 5 stays 5, but 260 would arrive as 4.
			pCore.Account.OnBuyVipPackage((byte)m_wVipLevel);
			pCore.NoticeProcessor.UpdateVipPackageNotice();
		}
	}

	// Default constructor
	public PtcG2CAck_BuyVipPackage() : base(PROTOCOL_TYPE)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_wVipLevel = 0;
	}
	// Get the protocol name
	public override string GetName()
	{
		return "PtcG2CAck_BuyVipPackage";
	}

	// Get the profile threshold
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	// Reset to the default state
	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_wVipLevel = 0;
	}

	// Is this protocol allowed to be cached?
	public override bool IsCanCache()
	{
		return true;
	}

	// Factory method
	public override CData CreateData()
	{
		return new PtcG2CAck_BuyVipPackage();
	}

	// Cloning    
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(pData);
		return pData;
	}

	// Serialize
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream Ostream = (COctetsStream)os;
		Ostream.Marshal(m_eErrCode);
		os.Marshal(m_wVipLevel);
		return os;
	}

	// Deserialize
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Ostream = (COctetsStream)os;
		Ostream.UnMarshal(ref m_eErrCode);
		os.UnMarshal(ref m_wVipLevel);
		return os;
	}

	// MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder Sb = (CStringBuilder)sb;
		sb.Marshal("PtcG2CAck_BuyVipPackage{");
		sb.Marshal("m_eErrCode = ");
		sb.Marshal(m_eErrCode.ToString());
		sb.Marshal(", m_wVipLevel = ");
		sb.Marshal(m_wVipLevel);
		sb.Marshal("}");
		return sb;
	}
} // end of BuyVipPackage
