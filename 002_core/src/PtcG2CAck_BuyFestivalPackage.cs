/*
 * Carries a reply with a package ID, a BattleDropInfo payload and a result code, and Process
 * applies none of them. The nested BattleDropInfo is created once in the constructor and then
 * reused: Clear empties it in place and UnMarshal fills the existing object. This class does not
 * override IsCanCache, so caching follows whatever CProtocol returns.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;

 public class PtcG2CAck_BuyFestivalPackage : CProtocol
{
	// Constructed properties
	public const uint PROTOCOL_TYPE = 755U;

	public ushort m_wPackageID;
	public BattleDropInfo m_oBattleDropInfo;
	public ECliRetCode m_eErrCode;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
	}

	// Default constructor
	public PtcG2CAck_BuyFestivalPackage() : base(PROTOCOL_TYPE)
	{
		m_wPackageID = 0;
		// Allocated here because Clear and UnMarshal both work on this existing instance and never
		// replace it.
		m_oBattleDropInfo = new BattleDropInfo();
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}
	// Get the protocol name
	public override string GetName()
	{
		return "PtcG2CAck_BuyFestivalPackage";
	}

	// Get the profile threshold
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	// Reset to the default state
	public override void Clear()
	{
		m_wPackageID = 0;
		m_oBattleDropInfo.Clear();
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	// Factory method
	public override CData CreateData()
	{
		return new PtcG2CAck_BuyFestivalPackage();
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
		os.Marshal(m_wPackageID);
		os.Marshal(m_oBattleDropInfo);
		Ostream.Marshal(m_eErrCode);
		return os;
	}

	// Deserialize
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Ostream = (COctetsStream)os;
		os.UnMarshal(ref m_wPackageID);
		// There is no ref here because the stream fills the BattleDropInfo object already held.
		// Its bytes sit between the ID and the result code, so its own marshal and unmarshal must
		// consume the same length.
		os.UnMarshal(m_oBattleDropInfo);
		Ostream.UnMarshal(ref m_eErrCode);
		return os;
	}

	// MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder Sb = (CStringBuilder)sb;
		sb.Marshal("PtcG2CAck_BuyFestivalPackage{");
		sb.Marshal("m_wPackageID = ");
		sb.Marshal(m_wPackageID);
		sb.Marshal(", m_oBattleDropInfo = ");
		sb.Marshal(m_oBattleDropInfo);
		sb.Marshal(", m_eErrCode = ");
		sb.Marshal(m_eErrCode.ToString());
		sb.Marshal("}");
		return sb;
	}
} // end of BuyFestivalPackage
