/*
 * Carries a reply that holds only a result code, and Process casts the callback to CCore without
 * acting on success or failure. The field goes through the COctetsStream overload for ECliRetCode,
 * which is why Marshal and UnMarshal cast the stream interface to that concrete class. Any other
 * IOctetsStream implementation makes that cast throw InvalidCastException.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;

 public class PtcG2CAck_BuyExpMedicine : CProtocol
{
	// Constructed properties
	public const uint PROTOCOL_TYPE = 464U;

	public ECliRetCode m_eErrCode;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
	}

	// Default constructor
	public PtcG2CAck_BuyExpMedicine() : base(PROTOCOL_TYPE)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}
	// Get the protocol name
	public override string GetName()
	{
		return "PtcG2CAck_BuyExpMedicine";
	}

	// Get the profile threshold
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	// Reset to the default state
	public override void Clear()
	{
		// Leaves the code at ECRC_SUCCESS, the constructor's default, so a cleared instance reads
		// as a success until UnMarshal overwrites it.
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
		return new PtcG2CAck_BuyExpMedicine();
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
		return os;
	}

	// Deserialize
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Ostream = (COctetsStream)os;
		Ostream.UnMarshal(ref m_eErrCode);
		return os;
	}

	// MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder Sb = (CStringBuilder)sb;
		sb.Marshal("PtcG2CAck_BuyExpMedicine{");
		sb.Marshal("m_eErrCode = ");
		sb.Marshal(m_eErrCode.ToString());
		sb.Marshal("}");
		return sb;
	}
} // end of BuyExpMedicine
