/*
 * Handles the BuyFund reply, which holds a single result code. On ECRC_SUCCESS, Process calls
 * OnBuyFund on the account and then UpdateGrowthPlayNotice; on any other code it does nothing. The
 * code crosses the wire through the COctetsStream enum overload in both directions. Clone copies
 * an instance by marshalling it into a new stream and unmarshalling into a blank object.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;

 public class PtcG2CAck_BuyFund : CProtocol
{
	// Constructed properties
	public const uint PROTOCOL_TYPE = 561U;

	public ECliRetCode m_eResult;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
		if (m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			// The account update runs before the notice refresh, and each successful reply
			// triggers both calls once, so a duplicated success packet would run them twice.
			pCore.Account.OnBuyFund();
			pCore.NoticeProcessor.UpdateGrowthPlayNotice();
		}
	}

	// Default constructor
	public PtcG2CAck_BuyFund() : base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	// Get the protocol name
	public override string GetName()
	{
		return "PtcG2CAck_BuyFund";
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
		return new PtcG2CAck_BuyFund();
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
		sb.Marshal("PtcG2CAck_BuyFund{");
		sb.Marshal("m_eResult = ");
		sb.Marshal(m_eResult.ToString());
		sb.Marshal("}");
		return sb;
	}
} // end of BuyFund
