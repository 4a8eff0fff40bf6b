/*
 * Carries two unsigned counts from the server, m_dwAddChargeTiLi and m_dwYuanBao, which Process
 * receives but does not apply to any client state. Both are written and read as plain uints in
 * declaration order. Clone copies an instance by marshalling it into a new COctetsStream and
 * unmarshalling into a blank object from CreateData.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;

 public class PtcG2CAck_AddChargeTiLi : CProtocol
{
	// Constructed properties
	public const uint PROTOCOL_TYPE = 657U;

	public uint m_dwAddChargeTiLi;
	public uint m_dwYuanBao;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
	}

	// Default constructor
	public PtcG2CAck_AddChargeTiLi() : base(PROTOCOL_TYPE)
	{
		m_dwAddChargeTiLi = 0;
		m_dwYuanBao = 0;
	}
	// Get the protocol name
	public override string GetName()
	{
		return "PtcG2CAck_AddChargeTiLi";
	}

	// Get the profile threshold
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	// Reset to the default state
	public override void Clear()
	{
		m_dwAddChargeTiLi = 0;
		m_dwYuanBao = 0;
	}

	// Is this protocol allowed to be cached?
	public override bool IsCanCache()
	{
		return true;
	}

	// Factory method
	public override CData CreateData()
	{
		return new PtcG2CAck_AddChargeTiLi();
	}

	// Cloning    
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(pData);
		// The returned object holds its own uint values, because each one passed through the
		// stream rather than being assigned across.
		return pData;
	}

	// Serialize
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream Ostream = (COctetsStream)os;
		// The first field written must be the first one read in UnMarshal. Swapping the order on
		// only one side would silently exchange the two values on arrival.
		os.Marshal(m_dwAddChargeTiLi);
		os.Marshal(m_dwYuanBao);
		return os;
	}

	// Deserialize
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Ostream = (COctetsStream)os;
		os.UnMarshal(ref m_dwAddChargeTiLi);
		os.UnMarshal(ref m_dwYuanBao);
		return os;
	}

	// MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder Sb = (CStringBuilder)sb;
		sb.Marshal("PtcG2CAck_AddChargeTiLi{");
		sb.Marshal("m_dwAddChargeTiLi = ");
		sb.Marshal(m_dwAddChargeTiLi);
		sb.Marshal(", m_dwYuanBao = ");
		sb.Marshal(m_dwYuanBao);
		sb.Marshal("}");
		return sb;
	}
} // end of AddChargeTiLi
