/*
 * Argument holding one hero id. It marshals as a single uint, clears to 0 and clones through a
 * marshal/unmarshal round trip.
 */
using OBBENOR;

/// <summary>
/// Derives from CData rather than CProtocol, so no protocol type id is passed to a base
/// constructor, and the class has no GetName override.
/// </summary>
public class RecycleAcupointArg : CData
{
	
	public uint m_dwHeroID;
	
	public RecycleAcupointArg()
	{
		m_dwHeroID = 0;
	}
	

	public override void Clear()
	{
		m_dwHeroID = 0;
	}
	public override CData CreateData() 
	{
		return new RecycleAcupointArg();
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
		coctetsstream.Marshal(m_dwHeroID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.UnMarshal(ref m_dwHeroID);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder os )
	{
		CStringBuilder cstringbuilder = (CStringBuilder)os;
		cstringbuilder.Marshal("RecycleAcupointArg{");
		cstringbuilder.Marshal("m_dwHeroID = ");
		cstringbuilder.Marshal(m_dwHeroID);
		cstringbuilder.Marshal("}");
		return os;
	}
}
