/*
 * Request carrying one hero id. It marshals as a single uint, clears to 0, reports itself
 * cacheable and clones through a marshal/unmarshal round trip.
 */
using OBBENOR;

public class PtcC2GReq_LevelupSuit : CProtocol
{
	
	public const uint PROTOCOL_TYPE = 729;
	
	public uint m_dwHeroID;
	
	public PtcC2GReq_LevelupSuit()
		: base(PROTOCOL_TYPE)
	{
		m_dwHeroID = 0;
	}
	
	public override string GetName()
	{
		return "PtcC2GReq_LevelupSuit";
	}
	
	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_dwHeroID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData() 
	{
		return new PtcC2GReq_LevelupSuit();
	}

	/// <summary>
	/// Builds the copy by writing this instance to a fresh stream and reading it into a new object
	/// from CreateData, so the copy is correct only while Marshal and UnMarshal stay in step.
	/// </summary>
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
		cstringbuilder.Marshal("PtcC2GReq_LevelupSuit{");
		cstringbuilder.Marshal("m_dwHeroID = ");
		cstringbuilder.Marshal(m_dwHeroID);
		cstringbuilder.Marshal("}");
		return os;
	}
}
