using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;

 /// <summary>
 /// Reply to a flower purchase holding only a result code. Process does nothing beyond casting the
 /// callback.
 /// </summary>
 public class PtcG2CAck_BuyFlower : CProtocol
{
	// Constructed properties
	public const uint PROTOCOL_TYPE = 1385U;

	public ECliRetCode m_eResult;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
	}

	// Default constructor
	public PtcG2CAck_BuyFlower() : base(PROTOCOL_TYPE)
	{
		// Defaults to success, so an instance left unread reports success.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	// Get the protocol name
	public override string GetName()
	{
		return "PtcG2CAck_BuyFlower";
	}

	// Get the profile threshold
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	// Reset to the default state
	public override void Clear()
	{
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
		return new PtcG2CAck_BuyFlower();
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
		// The single enum is the whole payload. Adding a field requires the same change in
		// UnMarshal and MarshalString.
		Ostream.Marshal(m_eResult);
		return os;
	}

	// Deserialize
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Ostream = (COctetsStream)os;
		Ostream.UnMarshal(ref m_eResult);
		return os;
	}

	// MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder Sb = (CStringBuilder)sb;
		sb.Marshal("PtcG2CAck_BuyFlower{");
		sb.Marshal("m_eResult = ");
		sb.Marshal(m_eResult.ToString());
		sb.Marshal("}");
		return sb;
	}
} // end of BuyFlower
