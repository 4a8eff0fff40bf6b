/*
 * Holds the server's reply to an activity receive request: a day index, a charge flag and a result
 * code. Process only casts the callback to CCore and changes no state. Marshal writes m_wDay,
 * m_bIsCharge and m_eResult in that order, and UnMarshal must read them back in the same order.
 * Clone relies on that symmetry to copy an instance through a temporary stream.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;

 public class PtcG2CAck_ActivityReceive : CProtocol
{
	// Constructed properties
	public const uint PROTOCOL_TYPE = 455U;

	public ushort m_wDay;
	public bool m_bIsCharge;
	public ECliRetCode m_eResult;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
	}

	// Default constructor
	public PtcG2CAck_ActivityReceive() : base(PROTOCOL_TYPE)
	{
		m_wDay = 0;
		m_bIsCharge = false;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	// Get the protocol name
	public override string GetName()
	{
		return "PtcG2CAck_ActivityReceive";
	}

	// Get the profile threshold
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	// Reset to the default state
	public override void Clear()
	{
		// Restores the same defaults as the constructor, so a reused instance starts out like a
		// new one.
		m_wDay = 0;
		m_bIsCharge = false;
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
		return new PtcG2CAck_ActivityReceive();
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
		os.Marshal(m_bIsCharge);
		Ostream.Marshal(m_eResult);
		return os;
	}

	// Deserialize
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Ostream = (COctetsStream)os;
		os.UnMarshal(ref m_wDay);
		// Reading the bool between the other two fields keeps this method matching the byte layout
		// of Marshal. Reordering either method on its own would misread every field after the
		// change.
		os.UnMarshal(ref m_bIsCharge);
		Ostream.UnMarshal(ref m_eResult);
		return os;
	}

	// MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder Sb = (CStringBuilder)sb;
		sb.Marshal("PtcG2CAck_ActivityReceive{");
		sb.Marshal("m_wDay = ");
		sb.Marshal(m_wDay);
		sb.Marshal(", m_bIsCharge = ");
		sb.Marshal(m_bIsCharge);
		sb.Marshal(", m_eResult = ");
		sb.Marshal(m_eResult.ToString());
		sb.Marshal("}");
		return sb;
	}
} // end of ActivityReceive
