/*
 * Holds an account ID and a list of hero IDs and moves them through COctetsStream. Marshal writes
 * the ID and then the list, and UnMarshal reads them back in that same order. Clone makes its copy
 * by marshalling into a new stream and unmarshalling into an instance from CreateData.
 */
using System.Collections.Generic;
using OBBENOR;

public class BanHeroArg : CData
{
	public ulong m_qwAccountID;
	public List<uint> m_oHeroID;

	public BanHeroArg()
	{
		m_qwAccountID = 0;
		m_oHeroID = new List<uint>();
	}

	public override void Clear()
	{
		m_qwAccountID = 0;
		// Empties the existing list instead of replacing it, so any other reference to m_oHeroID
		// also sees it emptied.
		m_oHeroID.Clear();
	}

	public override CData CreateData()
	{
		return new BanHeroArg();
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
		xos.Marshal(m_qwAccountID);
		xos.Marshal(m_oHeroID);
		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		xos.UnMarshal(ref m_qwAccountID);
		xos.UnMarshal(m_oHeroID);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder xos = (CStringBuilder)sb;
		xos.Marshal("BanHeroArg{");
		xos.Marshal("m_qwAccountID = ");
		xos.Marshal(m_qwAccountID);
		xos.Marshal(", m_oHeroID = ");
		xos.Marshal(m_oHeroID);
		xos.Marshal("}");

		return sb;
	}
}
