/*
 * Carries a map ID and a list of uint hero IDs as protocol 940. The list is written after the map
 * ID and read back in the same order. Unlike the other request classes here, this one does not
 * override IsCanCache, so it keeps CProtocol's behavior.
 */
using System.Collections.Generic;
using OBBENOR;
public class PtcC2GReq_EnterGuildWarMap : CProtocol
{
	public const uint PROTOCOL_TYPE = 940;

	public uint m_dwMapID;

	public List<uint> m_oHeroID;

	public PtcC2GReq_EnterGuildWarMap() : base(940u)
	{
		m_dwMapID = 0u;
		// The list is created once here. Clear empties it, and UnMarshal fills it in place because
		// it is passed without ref.
		m_oHeroID = new List<uint>();
	}

	public override string GetName()
	{
		return "PtcC2GReq_EnterGuildWarMap";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_dwMapID = 0u;
		m_oHeroID.Clear();
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_EnterGuildWarMap();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_dwMapID);
		cOctetsStream.Marshal(m_oHeroID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwMapID);
		cOctetsStream.UnMarshal(m_oHeroID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GReq_EnterGuildWarMap{");
		cStringBuilder.Marshal("m_dwMapID = ");
		cStringBuilder.Marshal(m_dwMapID);
		cStringBuilder.Marshal(", m_oHeroID = ");
		cStringBuilder.Marshal(m_oHeroID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
