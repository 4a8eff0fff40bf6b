/*
 * Defines protocol 1473, which sends a cell ID and a list of hero IDs. The constructor passes the
 * number to the CProtocol base, and Marshal and UnMarshal move the ID and then the list through
 * COctetsStream.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcC2GReq_EnterCellMap : CProtocol
{
	public const uint PROTOCOL_TYPE = 1473;

	public ushort m_wCellID;
	public List<uint> m_oHeroID;

	/// <summary>
	/// The literal passed to base repeats PROTOCOL_TYPE, so the two must change together.
	/// </summary>
	public PtcC2GReq_EnterCellMap() : base(1473 )
	{
		m_wCellID = 0;
		m_oHeroID = new List<uint>();
	}

	/// <summary>
	/// Returns the class name as a fixed string, which MarshalString also uses as its prefix.
	/// </summary>
	public override string GetName()
	{
		return "PtcC2GReq_EnterCellMap";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_wCellID = 0;
		m_oHeroID.Clear();
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_EnterCellMap();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData retV = CreateData();
		os.Marshal(this);
		os.UnMarshal(retV);

		return retV;
	}

	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		xos.Marshal(m_wCellID);
		xos.Marshal(m_oHeroID);
		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		xos.UnMarshal(ref m_wCellID);
		xos.UnMarshal(m_oHeroID);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder xos = (CStringBuilder)sb;
		xos.Marshal("PtcC2GReq_EnterCellMap{");
		xos.Marshal("m_wCellID = ");
		xos.Marshal(m_wCellID);
		xos.Marshal(", m_oHeroID = ");
		xos.Marshal(m_oHeroID);
		xos.Marshal("}");

		return sb;
	}
}
