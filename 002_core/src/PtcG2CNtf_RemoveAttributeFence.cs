/*
 * Applies a server notice that removes one fence from a unit's segmental attribute, and carries
 * the three fields that notice needs over the wire. Process goes from the unit ID to the unit,
 * then to its attribute component, then to the segmental attribute for m_eAttribute. It quietly
 * does nothing if any of these lookups returns null. Marshal and UnMarshal use the same field
 * order, and Clone relies on that order to copy the message through a fresh stream.
 */
using System;
using OBBENOR;
using GameCore;
using core.unit;



public class PtcG2CNtf_RemoveAttributeFence : CProtocol
{
	public const uint PROTOCOL_TYPE = 1022;

	public uint m_dwUnitID;
	public EAttribute m_eAttribute;
	public int m_nFence;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore ptr = (CCore)pNetworkCallBack;
		CUnit unit = ptr.UnitFactory.GetUnit(m_dwUnitID);
		if (unit != null)
		{
			IAttributes attributes = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
			if (attributes != null)
			{
				SegmentalAttribute segmentalAttribute = attributes.GetSegmentalAttribute(m_eAttribute);
				if (segmentalAttribute != null)
				{
					// Passes the fence value itself. Removal by position is a separate notice that
					// calls RemoveFenceAt.
					segmentalAttribute.RemoveFence(m_nFence);
				}
			}
		}
	}

	/// <summary>
	/// The base constructor gets the same number as PROTOCOL_TYPE, so the two must change together.
	/// </summary>
	public PtcG2CNtf_RemoveAttributeFence() : base(1022u)
	{
		m_dwUnitID = 0u;
		m_eAttribute = EAttribute.ATTR_LEVEL;
		m_nFence = 0;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_RemoveAttributeFence";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	/// <summary>
	/// Restores the constructor's defaults, field by field.
	/// </summary>
	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_eAttribute = EAttribute.ATTR_LEVEL;
		m_nFence = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_RemoveAttributeFence();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		// This object is written to the stream and then read into the new instance, so a field
		// left out of Marshal or UnMarshal is lost in the copy.
		cOctetsStream.Marshal((CData)this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// Write order is unit ID, attribute, fence, and UnMarshal must read in this exact order.
		cOctetsStream.Marshal(m_dwUnitID);
		cOctetsStream.Marshal(m_eAttribute);
		cOctetsStream.Marshal(m_nFence);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwUnitID);
		cOctetsStream.UnMarshal(ref m_eAttribute);
		cOctetsStream.UnMarshal(ref m_nFence);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_RemoveAttributeFence{");
		cStringBuilder.Marshal("m_dwUnitID = ");
		cStringBuilder.Marshal(m_dwUnitID);
		cStringBuilder.Marshal(", m_eAttribute = ");
		cStringBuilder.Marshal(m_eAttribute.ToString());
		cStringBuilder.Marshal(", m_nFence = ");
		cStringBuilder.Marshal(m_nFence);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
