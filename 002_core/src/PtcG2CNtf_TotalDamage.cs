/*
 * Delivers per-unit total damage figures to the current scene as a sorted map keyed by a 32-bit
 * value with DPSUnitInfo entries. Process passes the map to the scene's RecordTotalDamage and does
 * nothing when there is no scene. A SortedDictionary enumerates in ascending key order, so any
 * walk over it sees entries that way.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcG2CNtf_TotalDamage : CProtocol
{
	public const uint PROTOCOL_TYPE = 876u;

	public SortedDictionary<uint, DPSUnitInfo> m_oTotalDamage;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var pCore = (GameCore.CCore)pNetworkCallBack;
		if (pCore.Scene == null)
		{
			return;
		}
		// The scene receives this message's own dictionary object; if the scene keeps it, a later
		// Clear on this instance would empty it as well.
		pCore.Scene.RecordTotalDamage(m_oTotalDamage);
	}

	public PtcG2CNtf_TotalDamage()
		: base(876u)
	{
		m_oTotalDamage = new SortedDictionary<uint, DPSUnitInfo>();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_TotalDamage";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_oTotalDamage.Clear();
	}

	public override CData CreateData()
	{
		return (CData)(object)new PtcG2CNtf_TotalDamage();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_oTotalDamage);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(m_oTotalDamage);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_TotalDamage{");
		((IStringBuilder)cStringBuilder).Marshal("m_oTotalDamage = ");
		cStringBuilder.Marshal(m_oTotalDamage);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
