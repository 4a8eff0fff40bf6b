/*
 * PtcC2GReq_ResetSaoDang is protocol type 476 and carries one map ID. The constructor and Clear
 * set it to 0. Marshal and UnMarshal move it as a single ushort.
 */
using OBBENOR;

public class PtcC2GReq_ResetSaoDang : CProtocol
{
	public const uint PROTOCOL_TYPE = 476u;

	/// <summary>
	/// As a ushort, this holds 0 to 65535. It has the same type as m_wMapID in
	/// PtcC2GReq_EnterScene, so an ID from one fits the other without conversion.
	/// </summary>
	public ushort m_wMapID;

	public PtcC2GReq_ResetSaoDang()
		: base(476u)
	{
		m_wMapID = 0;
	}

	public override string GetName()
	{
		return "PtcC2GReq_ResetSaoDang";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_wMapID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_ResetSaoDang();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// This is the whole payload, so the field's two bytes are all that follow the header.
		cOctetsStream.Marshal(m_wMapID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_wMapID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GReq_ResetSaoDang{");
		cStringBuilder.Marshal("m_wMapID = ");
		cStringBuilder.Marshal(m_wMapID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
