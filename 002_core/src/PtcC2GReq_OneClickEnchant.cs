/*
 * Request pairing a role id with a kungfu position enum. Both fields go through the stream in the
 * same order in Marshal and UnMarshal. The constructor and Clear reset them to 0 and
 * KUNGFU_POS_NONE.
 */
using OBBENOR;

public class PtcC2GReq_OneClickEnchant : CProtocol
{
	
	public const uint PROTOCOL_TYPE = 646;
	
	public uint m_dwRoleID;
	public EKungfuPos m_eKungfuPos;
	
	public PtcC2GReq_OneClickEnchant()
		: base(PROTOCOL_TYPE)
	{
		m_dwRoleID = 0;
		m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
	}
	
	public override string GetName()
	{
		return "PtcC2GReq_OneClickEnchant";
	}
	
	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	/// <summary>
	/// Must reset the same defaults as the constructor, so that a cleared cacheable instance is
	/// indistinguishable from a new one.
	/// </summary>
	public override void Clear()
	{
		m_dwRoleID = 0;
		m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData() 
	{
		return new PtcC2GReq_OneClickEnchant();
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
		coctetsstream.Marshal(m_eKungfuPos);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsstream = (COctetsStream)os;
		coctetsstream.UnMarshal(ref m_dwRoleID);
		coctetsstream.UnMarshal(ref m_eKungfuPos);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder os )
	{
		CStringBuilder cstringbuilder = (CStringBuilder)os;
		cstringbuilder.Marshal("PtcC2GReq_OneClickEnchant{");
		cstringbuilder.Marshal("m_dwRoleID = ");
		cstringbuilder.Marshal(m_dwRoleID);
		cstringbuilder.Marshal(", m_eKungfuPos = ");
		// ToString gives the member name for a defined enum value and the number for an undefined
		// one, so this text stays readable either way.
		cstringbuilder.Marshal(m_eKungfuPos.ToString());
		cstringbuilder.Marshal("}");
		return os;
	}
}
