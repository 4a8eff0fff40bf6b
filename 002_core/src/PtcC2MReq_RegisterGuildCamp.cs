/*
 * Defines protocol 1476, which carries one ECellCamp value. The value starts as ECC_INVALID,
 * returns to it on Clear, and is the only field Marshal and UnMarshal move through COctetsStream.
 */
using OBBENOR;

public class PtcC2MReq_RegisterGuildCamp : CProtocol
{
	public const uint PROTOCOL_TYPE = 1476;

	public ECellCamp m_eGuildCamp;

	/// <summary>
	/// Passes 1476 to the CProtocol base, matching PROTOCOL_TYPE.
	/// </summary>
	public PtcC2MReq_RegisterGuildCamp() : base(1476 )
	{
		m_eGuildCamp = ECellCamp.ECC_INVALID;
	}

	public override string GetName()
	{
		return "PtcC2MReq_RegisterGuildCamp";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eGuildCamp = ECellCamp.ECC_INVALID;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MReq_RegisterGuildCamp();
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
		xos.Marshal(m_eGuildCamp);
		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		xos.UnMarshal(ref m_eGuildCamp);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder xos = (CStringBuilder)sb;
		xos.Marshal("PtcC2MReq_RegisterGuildCamp{");
		xos.Marshal("m_eGuildCamp = ");
		// The camp is written by its enum name through ToString, so an undefined value prints as
		// its number.
		xos.Marshal(m_eGuildCamp.ToString());
		xos.Marshal("}");

		return sb;
	}
}
