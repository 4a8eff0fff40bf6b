/*
 * Ties a UInt16 system ID to two UInt16 faction IDs and serializes them in the order system,
 * faction 1, faction 2. UnMarshal reads that same sequence back, and Clone copies through a
 * temporary COctetsStream.
 */
using System;
using OBBENOR;
public class SystemFactionConf : CData
{

		public UInt16 m_wSystemID;
		public UInt16 m_wFactionID1;
		public UInt16 m_wFactionID2;

	public SystemFactionConf()
	{

		   m_wSystemID = 0;
		   m_wFactionID1 = 0;
		   m_wFactionID2 = 0;
	}

	public override void Clear()
	{
		        m_wSystemID = 0;
		        m_wFactionID1 = 0;
		        m_wFactionID2 = 0;

	}

	public override CData CreateData()
	{
		   return new SystemFactionConf();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData o = CreateData();
		os.Marshal(this);
		os.UnMarshal(o);
		return o;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_wSystemID);
		// The two faction IDs share a type, so their stream order is the only thing that tells
		// them apart. Swapping these lines without swapping UnMarshal would exchange the two IDs
		// on decode.
		oct.Marshal(m_wFactionID1);
		oct.Marshal(m_wFactionID2);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_wSystemID);
		oct.UnMarshal(ref m_wFactionID1);
		oct.UnMarshal(ref m_wFactionID2);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder os = (CStringBuilder)sb;
		os.Marshal("SystemFactionConf{");
			os.Marshal("m_wSystemID = ");
			os.Marshal(m_wSystemID);
			os.Marshal(", m_wFactionID1 = ");
			os.Marshal(m_wFactionID1);
			os.Marshal(", m_wFactionID2 = ");
			os.Marshal(m_wFactionID2);
		os.Marshal("}");
		return sb;
	}
}
