/*
 * Carries two 64-bit values, m_qwSupporter and m_qwBeSupporter, plus a result code from the
 * server, and Process receives them but updates nothing. Marshal writes the two ulongs and then
 * the enum, and UnMarshal reads them in the same sequence. Clone duplicates an instance by
 * round-tripping it through a fresh COctetsStream into a blank object from CreateData.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;

 public class PtcG2CAck_BuyFlight : CProtocol
{
	// Constructed properties
	public const uint PROTOCOL_TYPE = 1387U;

	public ulong m_qwSupporter;
	public ulong m_qwBeSupporter;
	public ECliRetCode m_eResult;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
	}

	// Default constructor
	public PtcG2CAck_BuyFlight() : base(PROTOCOL_TYPE)
	{
		m_qwSupporter = 0;
		m_qwBeSupporter = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	// Get the protocol name
	public override string GetName()
	{
		return "PtcG2CAck_BuyFlight";
	}

	// Get the profile threshold
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	// Reset to the default state
	public override void Clear()
	{
		m_qwSupporter = 0;
		m_qwBeSupporter = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	// Is this protocol allowed to be cached?
	public override bool IsCanCache()
	{
		return true;
	}

	// Factory method
	public override CData CreateData()
	{
		return new PtcG2CAck_BuyFlight();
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
		// The two ulongs share a type, so swapping their order on one side would not fail to
		// parse. It would silently exchange the m_qwSupporter and m_qwBeSupporter values.
		os.Marshal(m_qwSupporter);
		os.Marshal(m_qwBeSupporter);
		Ostream.Marshal(m_eResult);
		return os;
	}

	// Deserialize
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Ostream = (COctetsStream)os;
		os.UnMarshal(ref m_qwSupporter);
		os.UnMarshal(ref m_qwBeSupporter);
		Ostream.UnMarshal(ref m_eResult);
		return os;
	}

	// MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder Sb = (CStringBuilder)sb;
		// The debug text lists every field in wire order and ends with the enum name from
		// ToString.
		sb.Marshal("PtcG2CAck_BuyFlight{");
		sb.Marshal("m_qwSupporter = ");
		sb.Marshal(m_qwSupporter);
		sb.Marshal(", m_qwBeSupporter = ");
		sb.Marshal(m_qwBeSupporter);
		sb.Marshal(", m_eResult = ");
		sb.Marshal(m_eResult.ToString());
		sb.Marshal("}");
		return sb;
	}
} // end of BuyFlight
