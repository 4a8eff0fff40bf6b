/*
 * Response body carrying a list of GuildBossRankItem entries. The whole List is handed to
 * COctetsStream in each direction and to CStringBuilder for text, so element layout comes from
 * GuildBossRankItem itself.
 */
using System.Collections.Generic;
using OBBENOR;

public class GetGuildBossRankListRes : CData
{
	public List<GuildBossRankItem> m_oGuildBossRankList;

	public GetGuildBossRankListRes()
	{
		// The list starts empty, and Clear empties it while keeping the same List instance.
		m_oGuildBossRankList = new List<GuildBossRankItem>();
	}

	public override void Clear()
	{
		m_oGuildBossRankList.Clear();
	}

	public override CData CreateData()
	{
		return new GetGuildBossRankListRes();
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
		s.Marshal(m_oGuildBossRankList);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// Reads into the list this object already holds, which the constructor allocates, so the
		// field is never null here.
		s.UnMarshal(m_oGuildBossRankList);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("GetGuildBossRankListRes{");
		s.Marshal("m_oGuildBossRankList = ");
		s.Marshal(m_oGuildBossRankList);
		s.Marshal("}");
		return sb;
	}
}
