/*
 * Holds one skill group record (a group ID, lists of skill, buff and strengthen IDs, a buff flag
 * and a show ID) and moves it through an OBBENOR stream. Marshal and UnMarshal write and read the
 * six fields in one fixed order. Clone relies on that pair: it writes the object to a fresh stream
 * and reads it back into a blank instance from CreateData. MarshalString renders the same fields
 * as readable text.
 */
using OBBENOR;
using System.Collections.Generic;

public class SkillGroupConf : CData
{
	public ushort m_wGroupID;
	public List<ushort> m_oSkillIDs;
	public List<ushort> m_oBuffIDs;
	public bool m_bIsBuff;
	public ushort m_wShowID;
	public List<ushort> m_oStrengthenID;
	/// <summary>
	/// The three lists are created here and never replaced, since Clear and UnMarshal only work on
	/// these existing instances, so they must never be null.
	/// </summary>
	public SkillGroupConf()
	{
		m_wGroupID =  0;
		m_oSkillIDs =  new System.Collections.Generic.List<ushort>();
		m_oBuffIDs =  new System.Collections.Generic.List<ushort>();
		m_bIsBuff =  false;
		m_wShowID =  0;
		m_oStrengthenID =  new System.Collections.Generic.List<ushort>();
	}
	public override void Clear()
	{
		m_wGroupID =  0;
		m_oSkillIDs.Clear();
		m_oBuffIDs.Clear();
		m_bIsBuff =  false;
		m_wShowID =  0;
		m_oStrengthenID.Clear();
	}
	public override OBBENOR.CData CreateData()
	{
		return new SkillGroupConf();
	}
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData cData = CreateData();
		os.Marshal(this);
		os.UnMarshal(cData);
		return cData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast throws InvalidCastException for any IOctetsStream that is not a COctetsStream.
		// The order of the calls below is the byte layout, and UnMarshal must read in the same
		// order.
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.Marshal(m_wGroupID);
		cOctetsStream.Marshal(m_oSkillIDs);
		cOctetsStream.Marshal(m_oBuffIDs);
		cOctetsStream.Marshal(m_bIsBuff);
		cOctetsStream.Marshal(m_wShowID);
		cOctetsStream.Marshal(m_oStrengthenID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_wGroupID);
		cOctetsStream.UnMarshal(m_oSkillIDs);
		cOctetsStream.UnMarshal(m_oBuffIDs);
		cOctetsStream.UnMarshal(ref m_bIsBuff);
		cOctetsStream.UnMarshal(ref m_wShowID);
		cOctetsStream.UnMarshal(m_oStrengthenID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder =(CStringBuilder)sb;
		cStringBuilder.Marshal("SkillGroupConf{");
		cStringBuilder.Marshal("m_wGroupID = ");
		cStringBuilder.Marshal(m_wGroupID);
		cStringBuilder.Marshal(", m_oSkillIDs = ");
		cStringBuilder.Marshal(m_oSkillIDs);
		cStringBuilder.Marshal(", m_oBuffIDs = ");
		cStringBuilder.Marshal(m_oBuffIDs);
		cStringBuilder.Marshal(", m_bIsBuff = ");
		cStringBuilder.Marshal(m_bIsBuff);
		cStringBuilder.Marshal(", m_wShowID = ");
		cStringBuilder.Marshal(m_wShowID);
		cStringBuilder.Marshal(", m_oStrengthenID = ");
		cStringBuilder.Marshal(m_oStrengthenID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
