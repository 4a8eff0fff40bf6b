/*
 * Applies a server notice that turns one status flag of a unit on or off. Process finds the unit
 * and takes its status component. It writes m_bValue into the slot for m_eStatus and records
 * m_dwChangerID as the changer. An unknown unit or a missing component drops the notice. The four
 * fields travel through Marshal and UnMarshal in declaration order.
 */
using OBBENOR;
using GameCore;
using core.unit;



public class PtcG2CNtf_UnitStatusChanged : CProtocol
{
	public const uint PROTOCOL_TYPE = 475;

	public uint m_dwUnitID;
	/// <summary>
	/// Stored on the status component as ChangerID. It is overwritten on every notice, whichever
	/// status changed.
	/// </summary>
	public uint m_dwChangerID;
	public EUnitStatus m_eStatus;
	public bool m_bValue;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore ptr = (CCore)pNetworkCallBack;
		CUnit unit = ptr.UnitFactory.GetUnit(m_dwUnitID);
		if (unit != null)
		{
			UnitStatus unitStatus = unit.GetComponent(EUnitComponentType.Status) as UnitStatus;
			if (unitStatus != null)
			{
				// The changer ID is set after this indexer write, so any code the indexer setter
				// runs still sees the previous changer.
				unitStatus[m_eStatus] = m_bValue;
				unitStatus.ChangerID = m_dwChangerID;
			}
		}
	}

	public PtcG2CNtf_UnitStatusChanged() : base(475u)
	{
		m_dwUnitID = 0u;
		m_dwChangerID = 0u;
		// Stun is only the default value, and Clear resets to it too.
		m_eStatus = EUnitStatus.Stun;
		m_bValue = false;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_UnitStatusChanged";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_dwChangerID = 0u;
		m_eStatus = EUnitStatus.Stun;
		m_bValue = false;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UnitStatusChanged();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal((CData)this);
		// Reading into the fresh instance gives it the same four values without sharing this
		// object.
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// Order is unit ID, changer ID, status, flag, and UnMarshal follows the same order.
		cOctetsStream.Marshal(m_dwUnitID);
		cOctetsStream.Marshal(m_dwChangerID);
		cOctetsStream.Marshal(m_eStatus);
		cOctetsStream.Marshal(m_bValue);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwUnitID);
		cOctetsStream.UnMarshal(ref m_dwChangerID);
		cOctetsStream.UnMarshal(ref m_eStatus);
		cOctetsStream.UnMarshal(ref m_bValue);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_UnitStatusChanged{");
		cStringBuilder.Marshal("m_dwUnitID = ");
		cStringBuilder.Marshal(m_dwUnitID);
		cStringBuilder.Marshal(", m_dwChangerID = ");
		cStringBuilder.Marshal(m_dwChangerID);
		cStringBuilder.Marshal(", m_eStatus = ");
		cStringBuilder.Marshal(m_eStatus.ToString());
		cStringBuilder.Marshal(", m_bValue = ");
		cStringBuilder.Marshal(m_bValue);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
