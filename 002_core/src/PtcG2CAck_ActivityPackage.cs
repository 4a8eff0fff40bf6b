/*
 * Carries the server's reply to an activity package request as a day index and a result code. On
 * success it records that day in the account's package-notice bitmask and then refreshes the
 * activity notice. Marshal and UnMarshal write and read m_wDay, then m_eErrCode, in that fixed
 * order. Clone relies on that pairing: it marshals this object into a fresh stream and unmarshals
 * it into a new instance from CreateData.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;

 public class PtcG2CAck_ActivityPackage : CProtocol
{
	// Constructed properties
	public const uint PROTOCOL_TYPE = 789U;

	public ushort m_wDay;
	public ECliRetCode m_eErrCode;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
		// Any result other than ECRC_SUCCESS leaves the account state and the notices unchanged.
		if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
		{
			// Sets bit m_wDay in the mask without touching the other bits, so m_wDay 3 ORs in 1u
			// << 3 = 8. C# uses only the low five bits of a uint shift count, so a day of 32 sets
			// bit 0 again.
			pCore.Account.AccountInfo.m_oAccountMainData.m_oActivityInfo.m_dwPackageNotice |= 1u << m_wDay;
			pCore.NoticeProcessor.UpdateActivityNotice();
		}
	}

	// Default constructor
	public PtcG2CAck_ActivityPackage() : base(PROTOCOL_TYPE)
	{
		m_wDay = 0;
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}
	// Get the protocol name
	public override string GetName()
	{
		return "PtcG2CAck_ActivityPackage";
	}

	// Get the profile threshold
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	// Reset to the default state
	public override void Clear()
	{
		m_wDay = 0;
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	// Is this protocol allowed to be cached?
	public override bool IsCanCache()
	{
		return true;
	}

	// Factory method
	public override CData CreateData()
	{
		return new PtcG2CAck_ActivityPackage();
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
		os.Marshal(m_wDay);
		Ostream.Marshal(m_eErrCode);
		return os;
	}

	// Deserialize
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Ostream = (COctetsStream)os;
		os.UnMarshal(ref m_wDay);
		Ostream.UnMarshal(ref m_eErrCode);
		return os;
	}

	// MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder Sb = (CStringBuilder)sb;
		sb.Marshal("PtcG2CAck_ActivityPackage{");
		sb.Marshal("m_wDay = ");
		sb.Marshal(m_wDay);
		sb.Marshal(", m_eErrCode = ");
		sb.Marshal(m_eErrCode.ToString());
		sb.Marshal("}");
		return sb;
	}
} // end of ActivityPackage
