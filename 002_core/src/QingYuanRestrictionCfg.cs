/*
 * Config linking one role id to a list of role ids. Marshal writes the id and then the list, and
 * UnMarshal reads them in that order into the existing list object. Clone copies the config
 * through a marshal/unmarshal round trip into a new instance.
 */
using System.Collections.Generic;

using OBBENOR;

public class QingYuanRestrictionCfg : CData
{
	
	public uint m_dwRoleID;
	/// <summary>
	/// A List, so it keeps insertion order and can hold the same id more than once.
	/// </summary>
	public List<uint> m_oRestrictedRoleID;
	
	public QingYuanRestrictionCfg()
	{
		m_dwRoleID = 0;
		m_oRestrictedRoleID = new List<uint>();
	}
	

	/// <summary>
	/// Empties the list in place, keeping the same List object rather than replacing it.
	/// </summary>
	public override void Clear()
	{
		m_dwRoleID = 0;
		m_oRestrictedRoleID.Clear();
	}
	public override CData CreateData() 
	{
		return new QingYuanRestrictionCfg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.Marshal(m_dwRoleID);
		coctetsstream.Marshal(m_oRestrictedRoleID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.UnMarshal(ref m_dwRoleID);
		coctetsstream.UnMarshal(m_oRestrictedRoleID);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder os )
	{
		CStringBuilder cstringbuilder = (CStringBuilder)os;
		cstringbuilder.Marshal("QingYuanRestrictionCfg{");
		cstringbuilder.Marshal("m_dwRoleID = ");
		cstringbuilder.Marshal(m_dwRoleID);
		cstringbuilder.Marshal(", m_oRestrictedRoleID = ");
		cstringbuilder.Marshal(m_oRestrictedRoleID);
		cstringbuilder.Marshal("}");
		return os;
	}
}
