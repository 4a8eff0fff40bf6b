/*
 * Carries a single uint, m_dwYuanBao, as protocol 992. It has the usual Marshal/UnMarshal pair and
 * a Clone that copies by round-tripping through a new stream.
 */
using OBBENOR;
public class PtcC2GReq_AddChallengeYuanBao : CProtocol
{
	/// <summary>
	/// Must equal the literal passed to the base constructor below. The two are separate literals,
	/// and nothing ties them together.
	/// </summary>
	public const uint PROTOCOL_TYPE = 992;

	public uint m_dwYuanBao;

	public PtcC2GReq_AddChallengeYuanBao() : base(992u)
	{
		m_dwYuanBao = 0u;
	}

	public override string GetName()
	{
		return "PtcC2GReq_AddChallengeYuanBao";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_dwYuanBao = 0u;
	}

	/// <summary>
	/// Returns a fixed true; no field value affects it.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_AddChallengeYuanBao();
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
		cOctetsStream.Marshal(m_dwYuanBao);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwYuanBao);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GReq_AddChallengeYuanBao{");
		cStringBuilder.Marshal("m_dwYuanBao = ");
		cStringBuilder.Marshal(m_dwYuanBao);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
