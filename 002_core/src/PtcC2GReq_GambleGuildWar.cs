/*
 * Carries a target guild ID and a uint m_dwYuanBao amount as protocol 945. Marshal writes the
 * ulong ID before the uint amount, and UnMarshal must read them in that order. Reading the uint
 * first would take bytes that belong to the ID.
 */
using OBBENOR;
public class PtcC2GReq_GambleGuildWar : CProtocol
{
	/// <summary>
	/// Same value as the base(945u) call; change both together.
	/// </summary>
	public const uint PROTOCOL_TYPE = 945;

	public ulong m_qwTargetGuildID;

	public uint m_dwYuanBao;

	public PtcC2GReq_GambleGuildWar() : base(945u)
	{
		m_qwTargetGuildID = 0uL;
		m_dwYuanBao = 0u;
	}

	public override string GetName()
	{
		return "PtcC2GReq_GambleGuildWar";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwTargetGuildID = 0uL;
		m_dwYuanBao = 0u;
	}

	/// <summary>
	/// Returns a fixed true regardless of the field values.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_GambleGuildWar();
	}

	public override CData Clone()
	{
		// The clone holds exactly what UnMarshal reads back from this object's Marshal output.
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_qwTargetGuildID);
		cOctetsStream.Marshal(m_dwYuanBao);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwTargetGuildID);
		cOctetsStream.UnMarshal(ref m_dwYuanBao);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GReq_GambleGuildWar{");
		cStringBuilder.Marshal("m_qwTargetGuildID = ");
		cStringBuilder.Marshal(m_qwTargetGuildID);
		cStringBuilder.Marshal(", m_dwYuanBao = ");
		cStringBuilder.Marshal(m_dwYuanBao);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
