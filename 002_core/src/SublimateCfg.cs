/*
 * Holds an ID and an ordered list of SublimateLevelNode entries, and serializes the ID followed by
 * the list.
 */
using OBBENOR;
using System.Collections.Generic;

public class SublimateCfg : CData
{
	public ushort m_wID;
	public List<SublimateLevelNode> m_oNodes;
	public SublimateCfg()
	{
		m_wID =  0;
		// The list is created once. Clear empties it and UnMarshal fills it in place, so position
		// in the list is the only order the nodes have.
		m_oNodes =  new System.Collections.Generic.List<SublimateLevelNode>();
	}
	public override void Clear()
	{
		m_wID =  0;
		m_oNodes.Clear();
	}
	public override OBBENOR.CData CreateData()
	{
		return new SublimateCfg();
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
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.Marshal(m_wID);
		// Each element is a SublimateLevelNode with its own Marshal, so that class's field order
		// also shapes what this list contributes to the stream.
		cOctetsStream.Marshal(m_oNodes);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_wID);
		cOctetsStream.UnMarshal(m_oNodes);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder =(CStringBuilder)sb;
		cStringBuilder.Marshal("SublimateCfg{");
		cStringBuilder.Marshal("m_wID = ");
		cStringBuilder.Marshal(m_wID);
		cStringBuilder.Marshal(", m_oNodes = ");
		cStringBuilder.Marshal(m_oNodes);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
