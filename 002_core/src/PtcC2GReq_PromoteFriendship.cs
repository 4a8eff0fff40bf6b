/*
 * Request naming a hero and a friend id, both uints. Marshal and UnMarshal handle them in the same
 * order, Clear resets both to 0, and Clone copies the request through a marshal/unmarshal round
 * trip.
 */
using OBBENOR;

public class PtcC2GReq_PromoteFriendship : CProtocol
{
	
	public const uint PROTOCOL_TYPE = 1063;
	
	public uint m_dwHeroID;
	public uint m_dwFriendID;
	
	public PtcC2GReq_PromoteFriendship()
		: base(PROTOCOL_TYPE)
	{
		m_dwHeroID = 0;
		m_dwFriendID = 0;
	}
	
	public override string GetName()
	{
		return "PtcC2GReq_PromoteFriendship";
	}
	
	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_dwHeroID = 0;
		m_dwFriendID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData() 
	{
		return new PtcC2GReq_PromoteFriendship();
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
		coctetsstream.Marshal(m_dwFriendID);
		return os;
	}

	/// <summary>
	/// The order must match Marshal. Both fields are uints, so a swap would not fail but would
	/// exchange hero and friend on the reading side.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.UnMarshal(ref m_dwHeroID);
		coctetsstream.UnMarshal(ref m_dwFriendID);
		return os;
	}

	/// <summary>
	/// Writes to a string builder, not to the octets stream, so changing this text has no effect on
	/// the wire layout.
	/// </summary>
	public override IStringBuilder MarshalString( IStringBuilder os )
	{
		CStringBuilder cstringbuilder = (CStringBuilder)os;
		cstringbuilder.Marshal("PtcC2GReq_PromoteFriendship{");
		cstringbuilder.Marshal("m_dwHeroID = ");
		cstringbuilder.Marshal(m_dwHeroID);
		cstringbuilder.Marshal(", m_dwFriendID = ");
		cstringbuilder.Marshal(m_dwFriendID);
		cstringbuilder.Marshal("}");
		return os;
	}
}
