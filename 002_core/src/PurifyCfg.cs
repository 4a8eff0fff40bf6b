/*
 * Config holding a ushort enchant-suit number and a list of PurifyStructCfg entries. Marshal
 * writes the number and then the list, and UnMarshal reads them back in that order. Clone copies
 * the config through a fresh stream into a new instance whose list starts empty.
 */
using System.Collections.Generic;

using OBBENOR;

public class PurifyCfg : CData
{
	
	public ushort m_wEnchantSuitNumber;
	public List<PurifyStructCfg> m_oPurifyVector;
	
	public PurifyCfg()
	{
		m_wEnchantSuitNumber = 0;
		m_oPurifyVector = new List<PurifyStructCfg>();
	}
	

	/// <summary>
	/// Empties the list in place, keeping the same List object and dropping its references to the
	/// entries.
	/// </summary>
	public override void Clear()
	{
		m_wEnchantSuitNumber = 0;
		m_oPurifyVector.Clear();
	}
	public override CData CreateData() 
	{
		return new PurifyCfg();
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
		coctetsstream.Marshal(m_wEnchantSuitNumber);
		coctetsstream.Marshal(m_oPurifyVector);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.UnMarshal(ref m_wEnchantSuitNumber);
		// Reads into the existing list object rather than assigning a new one, so the field's
		// reference does not change here.
		coctetsstream.UnMarshal(m_oPurifyVector);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder os )
	{
		CStringBuilder cstringbuilder = (CStringBuilder)os;
		cstringbuilder.Marshal("PurifyCfg{");
		cstringbuilder.Marshal("m_wEnchantSuitNumber = ");
		cstringbuilder.Marshal(m_wEnchantSuitNumber);
		cstringbuilder.Marshal(", m_oPurifyVector = ");
		cstringbuilder.Marshal(m_oPurifyVector);
		cstringbuilder.Marshal("}");
		return os;
	}
}
