/*
 * Holds one guild's entry in a rank listing as a serializable CData: id, name, icon id, leader
 * name, rank, member count and limit, and the announcement text in m_strAd. Marshal and UnMarshal
 * handle the eight fields in the same order, which fixes the stream layout. Clone makes its copy
 * by marshaling into a new stream and unmarshaling into a fresh instance from CreateData.
 */
using OBBENOR;



public class GuildRankFullData : CData
{
	/// <summary>
	/// 行会ID
	/// </summary>
	public ulong m_qwGuildID;
	/// <summary>
	/// 行会名
	/// </summary>
	public string m_strGuildName;
	/// <summary>
	/// 行会图标ID
	/// </summary>
	public uint m_dwIconID;
	/// <summary>
	/// 行会可容纳的成员上限
	/// </summary>
	public uint m_dwMemberCountLimit;
	/// <summary>
	/// 会长名字
	/// </summary>
	public string m_strLeaderName;
	/// <summary>
	/// 等级排行
	/// </summary>
	public uint m_dwRank;
	/// <summary>
	/// 目前成员人数
	/// </summary>
	public uint m_dwMemberCount;
	/// <summary>
	/// 公告
	/// </summary>
	public string m_strAd;
	
	/// <summary>
	/// Ids and counts start at zero and strings start empty. Clear repeats these exact values, so a
	/// cleared record serializes the same as a new one.
	/// </summary>
	public GuildRankFullData()
	{
		m_qwGuildID = 0;
		m_strGuildName = "";
		m_dwIconID = 0;
		m_dwMemberCountLimit = 0;
		m_strLeaderName = "";
		m_dwRank = 0;
		m_dwMemberCount = 0;
		m_strAd = "";
	}

	public override void Clear()
	{
		m_qwGuildID = 0;
		m_strGuildName = "";
		m_dwIconID = 0;
		m_dwMemberCountLimit = 0;
		m_strLeaderName = "";
		m_dwRank = 0;
		m_dwMemberCount = 0;
		m_strAd = "";
	}

	public override CData CreateData()
	{ 
		return new GuildRankFullData();
	}
	public override CData Clone()
	{
		COctetsStream oos = new COctetsStream();
		CData ret = this.CreateData();
		oos.Marshal(this);
		oos.UnMarshal(ret);
		return ret;
	}



	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_qwGuildID);
		oos.Marshal(m_strGuildName);
		oos.Marshal(m_dwIconID);
		oos.Marshal(m_dwMemberCountLimit);
		oos.Marshal(m_strLeaderName);
		oos.Marshal(m_dwRank);
		oos.Marshal(m_dwMemberCount);
		oos.Marshal(m_strAd);
		return os;
	}

	/// <summary>
	/// The field order here must match Marshal. For example, the uint rank is read right after the
	/// leader name string, so moving either one in only one method would misread every field after
	/// it.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_qwGuildID);
		oos.UnMarshal(ref m_strGuildName);
		oos.UnMarshal(ref m_dwIconID);
		oos.UnMarshal(ref m_dwMemberCountLimit);
		oos.UnMarshal(ref m_strLeaderName);
		oos.UnMarshal(ref m_dwRank);
		oos.UnMarshal(ref m_dwMemberCount);
		oos.UnMarshal(ref m_strAd);
		return os;
	}



	/// <summary>
	/// Lists the fields in the same order they are serialized, wrapped in the type name and braces.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		sb.Marshal("GuildRankFullData{");
		sb.Marshal("m_qwGuildID = ");
		sb.Marshal(m_qwGuildID);
		sb.Marshal(", m_strGuildName = ");
		sb.Marshal(m_strGuildName);
		sb.Marshal(", m_dwIconID = ");
		sb.Marshal(m_dwIconID);
		sb.Marshal(", m_dwMemberCountLimit = ");
		sb.Marshal(m_dwMemberCountLimit);
		sb.Marshal(", m_strLeaderName = ");
		sb.Marshal(m_strLeaderName);
		sb.Marshal(", m_dwRank = ");
		sb.Marshal(m_dwRank);
		sb.Marshal(", m_dwMemberCount = ");
		sb.Marshal(m_dwMemberCount);
		sb.Marshal(", m_strAd = ");
		sb.Marshal(m_strAd);
		sb.Marshal("}");
		return sb;
	}
}
