/*
 * Carries a result code and an item ID back from the server, and Process makes no state change
 * with them. On the wire the enum comes first, through the COctetsStream overload, and the uint
 * item ID second. UnMarshal reads them in the same order, and Clone depends on that symmetry to
 * copy an instance through a temporary stream.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;

 public class PtcG2CAck_BuyFestivalItem : CProtocol
{
	// Constructed properties
	public const uint PROTOCOL_TYPE = 672U;

	public ECliRetCode m_eErrCode;
	public uint m_dwItemID;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
	}

	// Default constructor
	public PtcG2CAck_BuyFestivalItem() : base(PROTOCOL_TYPE)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwItemID = 0;
	}
	// Get the protocol name
	public override string GetName()
	{
		return "PtcG2CAck_BuyFestivalItem";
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
		m_dwItemID = 0;
	}

	// Is this protocol allowed to be cached?
	public override bool IsCanCache()
	{
		return true;
	}

	// Factory method
	public override CData CreateData()
	{
		return new PtcG2CAck_BuyFestivalItem();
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
		// The result code goes first here and UnMarshal reads it first too. Changing the order on
		// only one side would shift the ID's bytes into the enum.
		Ostream.Marshal(m_eErrCode);
		os.Marshal(m_dwItemID);
		return os;
	}

	// Deserialize
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Ostream = (COctetsStream)os;
		Ostream.UnMarshal(ref m_eErrCode);
		os.UnMarshal(ref m_dwItemID);
		return os;
	}

	// MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder Sb = (CStringBuilder)sb;
		// The enum is printed by name via ToString, so for a default instance the text begins
		// PtcG2CAck_BuyFestivalItem{m_eErrCode = ECRC_SUCCESS.
		sb.Marshal("PtcG2CAck_BuyFestivalItem{");
		sb.Marshal("m_eErrCode = ");
		sb.Marshal(m_eErrCode.ToString());
		sb.Marshal(", m_dwItemID = ");
		sb.Marshal(m_dwItemID);
		sb.Marshal("}");
		return sb;
	}
} // end of BuyFestivalItem
