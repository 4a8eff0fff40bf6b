/*
 * Holds a faction ID with two lists of other faction IDs, one for opposing factions and one for
 * amicable ones. It serializes the ID first and then the two lists. Clone round-trips through a
 * fresh COctetsStream into a new instance, and UnMarshal fills that instance's own lists in place.
 */
using System.Collections.Generic;

using OBBENOR;

public class FactionConf : CData
{
	//
	// constructor and public interface
	//
	public FactionConf()
	{
		m_wFactionID = 0;
		// Both lists are plain List<ushort>. Duplicates are allowed, and nothing here stops an ID
		// from appearing in both lists or from matching m_wFactionID.
		m_oOppositeFactions = new List<ushort>();
		m_oAmicableFactions = new List<ushort>();
	}

	// clear
	public override void Clear()
	{
		m_wFactionID = 0;
		m_oOppositeFactions.Clear();
		m_oAmicableFactions.Clear();
	}

	// create new data
	public override CData CreateData() { return new FactionConf(); }

	// clone
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);

		CData data = CreateData();
		os.UnMarshal(data);
		return data;
	}
	// marshal
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;

		real_os.Marshal(m_wFactionID);
		// The opposing list comes before the amicable list. Both hold ushort values, so if
		// UnMarshal used the other order the two lists would be swapped on read without any error.
		real_os.Marshal(m_oOppositeFactions);
		real_os.Marshal(m_oAmicableFactions);
		return os;
	}      
	// unmarshal
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;
		real_os.UnMarshal(ref m_wFactionID);
		real_os.UnMarshal(m_oOppositeFactions);
		real_os.UnMarshal(m_oAmicableFactions);
		return os;
	}
	// marshal string
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder real_sb = (CStringBuilder)sb;
		real_sb.Marshal("FactionConf{");

		real_sb.Marshal("m_wFactionID = ");
		real_sb.Marshal(m_wFactionID);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_oOppositeFactions = ");
		real_sb.Marshal(m_oOppositeFactions);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_oAmicableFactions = ");
		real_sb.Marshal(m_oAmicableFactions);

		real_sb.Marshal("}");
		return sb;
	}


	//
	//  field
	//
	public ushort m_wFactionID;		// "阵营ID"
	public List<ushort> m_oOppositeFactions;		// "敌对的阵营列表"
	public List<ushort> m_oAmicableFactions;		// "友好的阵营列表"
}
