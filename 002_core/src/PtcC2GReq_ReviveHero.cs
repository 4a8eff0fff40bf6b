/*
 * Request carrying one role id. It marshals as a single uint, resets to 0 in Clear, reports itself
 * cacheable and clones through a marshal/unmarshal round trip.
 */
using OBBENOR;

public class PtcC2GReq_ReviveHero : CProtocol
{
	
	public const uint PROTOCOL_TYPE = 774;
	
	public uint m_dwRoleID;
	
	public PtcC2GReq_ReviveHero()
		: base(PROTOCOL_TYPE)
	{
		m_dwRoleID = 0;
	}
	
	public override string GetName()
	{
		return "PtcC2GReq_ReviveHero";
	}
	
	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_dwRoleID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData() 
	{
		return new PtcC2GReq_ReviveHero();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}
	
	/// <summary>
	/// The cast throws InvalidCastException if os is any IOctetsStream other than a COctetsStream
	/// or a type derived from it, so callers must pass that stream type.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.Marshal(m_dwRoleID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.UnMarshal(ref m_dwRoleID);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder os )
	{
		CStringBuilder cstringbuilder = (CStringBuilder)os;
		cstringbuilder.Marshal("PtcC2GReq_ReviveHero{");
		cstringbuilder.Marshal("m_dwRoleID = ");
		cstringbuilder.Marshal(m_dwRoleID);
		cstringbuilder.Marshal("}");
		return os;
	}
}
