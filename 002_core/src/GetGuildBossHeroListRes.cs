/*
 * Response body wrapping one GuildBossHeroInfo object. Every method delegates to that nested
 * object, which the constructor allocates and Clear resets in place, so encoding and text output
 * follow the nested type's own rules.
 */
using OBBENOR;

public class GetGuildBossHeroListRes : CData
{
	public GuildBossHeroInfo m_oGuildBossHeroList;

	public GetGuildBossHeroListRes()
	{
		m_oGuildBossHeroList = new GuildBossHeroInfo();
	}

	public override void Clear()
	{
		m_oGuildBossHeroList.Clear();
	}

	public override CData CreateData()
	{
		return new GetGuildBossHeroListRes();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.Marshal(m_oGuildBossHeroList);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// Reads into the nested object already held rather than a new one, so its own UnMarshal
		// decides the field order.
		s.UnMarshal(m_oGuildBossHeroList);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("GetGuildBossHeroListRes{");
		s.Marshal("m_oGuildBossHeroList = ");
		s.Marshal(m_oGuildBossHeroList);
		s.Marshal("}");
		return sb;
	}
}
