/*
 * Applies a server notice that removes the fence at a given position in a unit's segmental
 * attribute. Process resolves the unit, its attribute component and the segmental attribute for
 * m_eAttribute in turn. It drops the notice silently when any of these is null. The ID, attribute
 * and index are serialized in declaration order, and Clone copies the message by writing it to a
 * stream and reading it back into a new instance.
 */
using System;
using OBBENOR;
using GameCore;
using core.unit;



public class PtcG2CNtf_RemoveAttributeFenceAt : CProtocol
{
	public const uint PROTOCOL_TYPE = 1023;

	public uint m_dwUnitID;
	public EAttribute m_eAttribute;
	/// <summary>
	/// Passed to RemoveFenceAt as a position, not a fence value.
	/// </summary>
	public int m_nIndex;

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
					// Any bounds check on m_nIndex belongs to RemoveFenceAt, because the index is
					// passed through unchanged.
					segmentalAttribute.RemoveFenceAt(m_nIndex);
				}
			}
		}
	}

	/// <summary>
	/// Uses the same number as PROTOCOL_TYPE, and both must stay equal.
	/// </summary>
	public PtcG2CNtf_RemoveAttributeFenceAt() : base(1023u)
	{
		m_dwUnitID = 0u;
		m_eAttribute = EAttribute.ATTR_LEVEL;
		m_nIndex = 0;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_RemoveAttributeFenceAt";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	/// <summary>
	/// Mirrors the constructor's defaults.
	/// </summary>
	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_eAttribute = EAttribute.ATTR_LEVEL;
		m_nIndex = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_RemoveAttributeFenceAt();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal((CData)this);
		// Fills the fresh instance from the bytes just written, so the copy shares no state with
		// this object.
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// Field order must match UnMarshal: unit ID, attribute, index.
		cOctetsStream.Marshal(m_dwUnitID);
		cOctetsStream.Marshal(m_eAttribute);
		cOctetsStream.Marshal(m_nIndex);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwUnitID);
		cOctetsStream.UnMarshal(ref m_eAttribute);
		cOctetsStream.UnMarshal(ref m_nIndex);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_RemoveAttributeFenceAt{");
		cStringBuilder.Marshal("m_dwUnitID = ");
		cStringBuilder.Marshal(m_dwUnitID);
		cStringBuilder.Marshal(", m_eAttribute = ");
		cStringBuilder.Marshal(m_eAttribute.ToString());
		cStringBuilder.Marshal(", m_nIndex = ");
		cStringBuilder.Marshal(m_nIndex);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
