/*
 * Request naming a hero and a second hero id for learning a yoke skill. Marshal and UnMarshal move
 * the two uints in the same order, and Clone copies the request through a marshal/unmarshal round
 * trip.
 */
using OBBENOR;

public class PtcC2GReq_LearnYokeSkill : CProtocol
{
	
	public const uint PROTOCOL_TYPE = 715;
	
	public uint m_dwHeroID;
	public uint m_dwYokeHeroID;
	
	public PtcC2GReq_LearnYokeSkill()
		: base(PROTOCOL_TYPE)
	{
		m_dwHeroID = 0;
		m_dwYokeHeroID = 0;
	}
	
	public override string GetName()
	{
		return "PtcC2GReq_LearnYokeSkill";
	}
	
	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_dwHeroID = 0;
		m_dwYokeHeroID = 0;
	}

	/// <summary>
	/// Always reports the instance as cacheable. Clear returns both ids to their constructor value
	/// 0, so a reused instance carries no old ids.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData() 
	{
		return new PtcC2GReq_LearnYokeSkill();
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
		coctetsstream.Marshal(m_dwYokeHeroID);
		return os;
	}

	/// <summary>
	/// Reads in the same order Marshal writes. Both fields are uints, so swapping these two lines
	/// would not fail but would swap hero and yoke hero on the reading side.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.UnMarshal(ref m_dwHeroID);
		coctetsstream.UnMarshal(ref m_dwYokeHeroID);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder os )
	{
		CStringBuilder cstringbuilder = (CStringBuilder)os;
		cstringbuilder.Marshal("PtcC2GReq_LearnYokeSkill{");
		cstringbuilder.Marshal("m_dwHeroID = ");
		cstringbuilder.Marshal(m_dwHeroID);
		cstringbuilder.Marshal(", m_dwYokeHeroID = ");
		cstringbuilder.Marshal(m_dwYokeHeroID);
		cstringbuilder.Marshal("}");
		return os;
	}
}
