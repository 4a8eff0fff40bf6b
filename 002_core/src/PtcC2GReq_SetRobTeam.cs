/*
 * Defines protocol 324, whose single payload is a HeroTeamInfo created in the constructor; Marshal
 * and UnMarshal hand that object to the stream, and unlike most request classes here it does not
 * override IsCanCache.
 */
using OBBENOR;
public class PtcC2GReq_SetRobTeam : OBBENOR.CProtocol
{
	/// <summary>
	/// Must equal the literal passed to base.
	/// </summary>
	public const uint PROTOCOL_TYPE = 324;
	public HeroTeamInfo m_oRobTeam;
	public PtcC2GReq_SetRobTeam()
		: base(324)
	{
		m_oRobTeam = new HeroTeamInfo();
	}

	public override string GetName()
	{
		return "PtcC2GReq_SetRobTeam";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Resets the team in place, so the m_oRobTeam reference stays the same object.
		m_oRobTeam.Clear();
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_SetRobTeam();
	}

	public override CData Clone()
	{
		COctetsStream oos = new COctetsStream();
		CData res = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(res);
		return res;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.Marshal(m_oRobTeam);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		// Filled in place without ref, which relies on m_oRobTeam still holding the object the
		// constructor created.
		oct_os.UnMarshal(m_oRobTeam);
		return os;
	}

	/** 格式化输出给字符串流 */
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcC2GReq_SetRobTeam{");
		str.Marshal("m_oRobTeam = ");
		str.Marshal(m_oRobTeam);
		str.Marshal("}");
		return sb;
	}
}
