/*
 * Defines the guild-war message payloads: request and result pairs for looking up a challenge
 * guild, reading challenge stakes, fetching the fighting-grade ranking and the red and blue
 * account lists, and reading history, plus nested records such as ChallengeInfo, ClientGuildRecord
 * and GambleCfg. Every class derives from CData and repeats one contract: the constructor and
 * Clear set the same defaults, and CreateData returns a fresh empty instance. Clone writes the
 * object into a new COctetsStream and reads it back into that instance. Marshal and UnMarshal walk
 * the fields in one fixed order, so the wire format is purely positional. MarshalString renders
 * "Name{field = value, ...}" text.
 */
using OBBENOR;

/// <summary>
/// Result that carries only a return code; because both the constructor and Clear set ECRC_SUCCESS,
/// a new or reset reply reports success until the handler assigns another code.
/// </summary>
public class AddGuildWarRewardAmountRes : CData {
	public ECliRetCode m_eResult;
	public AddGuildWarRewardAmountRes() {
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override void Clear() {
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override CData CreateData() {
		return new AddGuildWarRewardAmountRes();
	}
	/// <summary>
	/// Copies by round-tripping through a scratch stream, so the copy holds exactly what Marshal
	/// writes and shares no references with the source; every class in this file clones the same
	/// way.
	/// </summary>
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		// The cast requires the concrete COctetsStream; any other IOctetsStream implementation
		// makes it throw InvalidCastException, and the same holds for CStringBuilder in
		// MarshalString.
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_eResult);
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		// Reads by ref straight into the field, so the value already in the object is overwritten
		// rather than merged.
		oos.UnMarshal(ref m_eResult);
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("AddGuildWarRewardAmountRes{");
		osb.Marshal("m_eResult = ");
		// Enum ToString yields the member name, or the bare number when the value matches no
		// defined member.
		osb.Marshal(m_eResult.ToString());
		osb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// One guild's challenge entry, used as the value type of ClientGuildRecord's challenge map.
/// </summary>
public class ChallengeInfo : CData {
	//公会ID
	public System.UInt64 m_qwGuildID;
	//公会名字
	public System.String m_strGuildName;
	//押注的元宝数
	public System.UInt32 m_dwYuanBao;
	//挑战时间戳
	public System.UInt32 m_dwChallengeTime;
	public ChallengeInfo() {
		m_qwGuildID = 0;
		m_strGuildName = "";
		m_dwYuanBao = 0;
		m_dwChallengeTime = 0;
	}
	/// <summary>
	/// Resets to exactly the constructor's defaults, so a cleared instance serializes the same as a
	/// new one.
	/// </summary>
	public override void Clear() {
		m_qwGuildID = 0;
		m_strGuildName = "";
		m_dwYuanBao = 0;
		m_dwChallengeTime = 0;
	}
	public override CData CreateData() {
		return new ChallengeInfo();
	}
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		// Wire order is UInt64 ID, string name, UInt32 stake, UInt32 time; UnMarshal must read in
		// this same order, and swapping the two UInt32 fields would not fail but would silently
		// exchange them, e.g. a stake of 500 and a time of 1700 would come back as stake 1700 and
		// time 500.
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_qwGuildID);
		oos.Marshal(m_strGuildName);
		oos.Marshal(m_dwYuanBao);
		oos.Marshal(m_dwChallengeTime);
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_qwGuildID);
		oos.UnMarshal(ref m_strGuildName);
		oos.UnMarshal(ref m_dwYuanBao);
		oos.UnMarshal(ref m_dwChallengeTime);
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("ChallengeInfo{");
		osb.Marshal("m_qwGuildID = ");
		osb.Marshal(m_qwGuildID);
		osb.Marshal(", m_strGuildName = ");
		osb.Marshal(m_strGuildName);
		osb.Marshal(", m_dwYuanBao = ");
		osb.Marshal(m_dwYuanBao);
		osb.Marshal(", m_dwChallengeTime = ");
		osb.Marshal(m_dwChallengeTime);
		osb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Guild summary with scalar fields plus two collections: a list of occupied positions and a map of
/// ChallengeInfo keyed by UInt64.
/// </summary>
public class ClientGuildRecord : CData {
	//区服ID
	public System.UInt16 m_wZoneID;
	//公会ID
	public System.UInt64 m_qwGuildID;
	//公会名字
	public System.String m_strGuildName;
	//公会图标
	public System.UInt32 m_dwIconID;
	//首领名字
	public System.String m_strLeaderName;
	//公会级别
	public System.UInt32 m_dwGuildLevel;
	//公会人数
	public System.UInt32 m_dwMemberCount;
	//公会战力
	public System.UInt64 m_qwFightingGrade;
	//所占据的城市
	public System.Collections.Generic.List<System.UInt32> m_oPosition;
	//玩家挑战公会的数量
	public System.Collections.Generic.SortedDictionary<System.UInt64, ChallengeInfo> m_oChallengeList;
	//自己押注成功的账号列表
	public System.UInt32 m_dwGambleAccountCount;
	public ClientGuildRecord() {
		m_wZoneID = 0;
		m_qwGuildID = 0;
		m_strGuildName = "";
		m_dwIconID = 0;
		m_strLeaderName = "";
		m_dwGuildLevel = 0;
		m_dwMemberCount = 0;
		m_qwFightingGrade = 0;
		// The collections are allocated here and never reassigned, so Marshal, UnMarshal and
		// MarshalString can rely on them being non-null.
		m_oPosition = new System.Collections.Generic.List<System.UInt32>();
		// SortedDictionary keeps entries in ascending key order, so enumeration yields challenges
		// sorted by their UInt64 key, not in the order they were inserted.
		m_oChallengeList = new System.Collections.Generic.SortedDictionary<System.UInt64, ChallengeInfo>();
		m_dwGambleAccountCount = 0;
	}
	public override void Clear() {
		m_wZoneID = 0;
		m_qwGuildID = 0;
		m_strGuildName = "";
		m_dwIconID = 0;
		m_strLeaderName = "";
		m_dwGuildLevel = 0;
		m_dwMemberCount = 0;
		m_qwFightingGrade = 0;
		// Empties the existing collections instead of allocating new ones, so any outside
		// reference to them sees the contents vanish as well.
		m_oPosition.Clear();
		m_oChallengeList.Clear();
		m_dwGambleAccountCount = 0;
	}
	public override CData CreateData() {
		return new ClientGuildRecord();
	}
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_wZoneID);
		oos.Marshal(m_qwGuildID);
		oos.Marshal(m_strGuildName);
		oos.Marshal(m_dwIconID);
		oos.Marshal(m_strLeaderName);
		oos.Marshal(m_dwGuildLevel);
		oos.Marshal(m_dwMemberCount);
		oos.Marshal(m_qwFightingGrade);
		// Collections go through the COctetsStream overloads for List and SortedDictionary, placed
		// between the scalar fields, so the reader must consume both collections completely before
		// it reaches m_dwGambleAccountCount.
		oos.Marshal(m_oPosition);
		oos.Marshal(m_oChallengeList);
		oos.Marshal(m_dwGambleAccountCount);
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_wZoneID);
		oos.UnMarshal(ref m_qwGuildID);
		oos.UnMarshal(ref m_strGuildName);
		oos.UnMarshal(ref m_dwIconID);
		oos.UnMarshal(ref m_strLeaderName);
		oos.UnMarshal(ref m_dwGuildLevel);
		oos.UnMarshal(ref m_dwMemberCount);
		oos.UnMarshal(ref m_qwFightingGrade);
		// Collections are passed without ref, so UnMarshal can only fill the instance this object
		// already holds; Clone works because CreateData hands it empty collections to fill.
		oos.UnMarshal(m_oPosition);
		oos.UnMarshal(m_oChallengeList);
		// Last field on the wire; any new field must be appended in the same position in Marshal,
		// UnMarshal and the peer's code, or every later read shifts.
		oos.UnMarshal(ref m_dwGambleAccountCount);
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("ClientGuildRecord{");
		osb.Marshal("m_wZoneID = ");
		osb.Marshal(m_wZoneID);
		osb.Marshal(", m_qwGuildID = ");
		osb.Marshal(m_qwGuildID);
		osb.Marshal(", m_strGuildName = ");
		osb.Marshal(m_strGuildName);
		osb.Marshal(", m_dwIconID = ");
		osb.Marshal(m_dwIconID);
		osb.Marshal(", m_strLeaderName = ");
		osb.Marshal(m_strLeaderName);
		osb.Marshal(", m_dwGuildLevel = ");
		osb.Marshal(m_dwGuildLevel);
		osb.Marshal(", m_dwMemberCount = ");
		osb.Marshal(m_dwMemberCount);
		osb.Marshal(", m_qwFightingGrade = ");
		osb.Marshal(m_qwFightingGrade);
		osb.Marshal(", m_oPosition = ");
		// Collections are stringified by CStringBuilder's own overloads, so their element
		// formatting is set there and not in this class.
		osb.Marshal(m_oPosition);
		osb.Marshal(", m_oChallengeList = ");
		osb.Marshal(m_oChallengeList);
		osb.Marshal(", m_dwGambleAccountCount = ");
		osb.Marshal(m_dwGambleAccountCount);
		osb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Three UInt32 settings; since all three share one type, the field order alone decides which value
/// lands where.
/// </summary>
public class GambleCfg : CData {
	//上榜账号数量
	public System.UInt32 m_dwMatchCount;
	//可以下注的元宝数
	public System.UInt32 m_dwYuanBao;
	//分配省份ID
	public System.UInt32 m_dwDropID;
	public GambleCfg() {
		m_dwMatchCount = 0;
		m_dwYuanBao = 0;
		m_dwDropID = 0;
	}
	public override void Clear() {
		m_dwMatchCount = 0;
		m_dwYuanBao = 0;
		m_dwDropID = 0;
	}
	public override CData CreateData() {
		return new GambleCfg();
	}
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		// Written in declaration order; a stream that carries 5, 100 and 7 reads back as
		// m_dwMatchCount 5, m_dwYuanBao 100 and m_dwDropID 7.
		oos.Marshal(m_dwMatchCount);
		oos.Marshal(m_dwYuanBao);
		oos.Marshal(m_dwDropID);
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_dwMatchCount);
		oos.UnMarshal(ref m_dwYuanBao);
		oos.UnMarshal(ref m_dwDropID);
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("GambleCfg{");
		osb.Marshal("m_dwMatchCount = ");
		osb.Marshal(m_dwMatchCount);
		osb.Marshal(", m_dwYuanBao = ");
		osb.Marshal(m_dwYuanBao);
		osb.Marshal(", m_dwDropID = ");
		osb.Marshal(m_dwDropID);
		osb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Request that carries only a guild ID, which defaults to 0 until the caller sets it.
/// </summary>
public class GetChallengeGuildArg : CData {
	//公会ID
	public System.UInt64 m_qwGuildID;
	public GetChallengeGuildArg() {
		m_qwGuildID = 0;
	}
	public override void Clear() {
		m_qwGuildID = 0;
	}
	public override CData CreateData() {
		return new GetChallengeGuildArg();
	}
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_qwGuildID);
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_qwGuildID);
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("GetChallengeGuildArg{");
		osb.Marshal("m_qwGuildID = ");
		osb.Marshal(m_qwGuildID);
		osb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Result that wraps one nested GuildFightingInfo instead of scalar fields.
/// </summary>
public class GetChallengeGuildRes : CData {
	//挑战得到的公会
	public GuildFightingInfo m_oChallengeGuild;
	public GetChallengeGuildRes() {
		// The nested object is created once here; Clear and UnMarshal work on this same instance
		// and never replace it.
		m_oChallengeGuild = new GuildFightingInfo();
	}
	public override void Clear() {
		m_oChallengeGuild.Clear();
	}
	public override CData CreateData() {
		return new GetChallengeGuildRes();
	}
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		// The upcast to CData makes the call resolve to the stream's nested-object overload, which
		// serializes the record inline.
		oos.Marshal((CData)m_oChallengeGuild);
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		// Fills the existing nested object in place; with no ref, the stream cannot swap it for a
		// new one.
		oos.UnMarshal((CData)m_oChallengeGuild);
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("GetChallengeGuildRes{");
		osb.Marshal("m_oChallengeGuild = ");
		// The same CData cast picks the builder's nested-object overload, so the inner record
		// prints through its own MarshalString.
		osb.Marshal((CData)m_oChallengeGuild);
		osb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Request that carries a single UInt64 guild ID and nothing else.
/// </summary>
public class GetChallengeYuanBaoArg : CData {
	//挑战的留下使用的
	public System.UInt64 m_qwChallengeGuildID;
	public GetChallengeYuanBaoArg() {
		m_qwChallengeGuildID = 0;
	}
	public override void Clear() {
		m_qwChallengeGuildID = 0;
	}
	public override CData CreateData() {
		return new GetChallengeYuanBaoArg();
	}
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_qwChallengeGuildID);
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_qwChallengeGuildID);
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("GetChallengeYuanBaoArg{");
		osb.Marshal("m_qwChallengeGuildID = ");
		osb.Marshal(m_qwChallengeGuildID);
		osb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Result that maps string keys to UInt32 amounts.
/// </summary>
public class GetChallengeYuanBaoRes : CData {
	//挑战的元宝
	public System.Collections.Generic.SortedDictionary<System.String, System.UInt32> m_oChallengeYuanBao;
	public GetChallengeYuanBaoRes() {
		// SortedDictionary with no comparer given uses the default string comparer, so keys
		// enumerate and print in that comparer's sorted order.
		m_oChallengeYuanBao = new System.Collections.Generic.SortedDictionary<System.String, System.UInt32>();
	}
	public override void Clear() {
		m_oChallengeYuanBao.Clear();
	}
	public override CData CreateData() {
		return new GetChallengeYuanBaoRes();
	}
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		// The whole map is written through one collection overload, so the entry count and layout
		// are decided by COctetsStream and not by this class.
		oos.Marshal(m_oChallengeYuanBao);
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(m_oChallengeYuanBao);
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("GetChallengeYuanBaoRes{");
		osb.Marshal("m_oChallengeYuanBao = ");
		osb.Marshal(m_oChallengeYuanBao);
		osb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Request that carries one UInt64 guild ID; the rank result shown next says how that ID affects
/// what comes back.
/// </summary>
public class GetGuildFightingGradeRankArg : CData {
	//请求排名用 请求方的公会 如果不是参战公会。不会获得排名数组，只获得公会所在排名
	public System.UInt64 m_qwGuildID;
	public GetGuildFightingGradeRankArg() {
		m_qwGuildID = 0;
	}
	public override void Clear() {
		m_qwGuildID = 0;
	}
	public override CData CreateData() {
		return new GetGuildFightingGradeRankArg();
	}
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_qwGuildID);
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_qwGuildID);
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("GetGuildFightingGradeRankArg{");
		osb.Marshal("m_qwGuildID = ");
		osb.Marshal(m_qwGuildID);
		osb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Ranking result: a list of GuildFightingInfo entries followed by two scalars describing the
/// requester's own guild.
/// </summary>
public class GetGuildFightingGradeRankRes : CData {
	//前十公会 去除自己的
	public System.Collections.Generic.List<GuildFightingInfo> m_oGuildFightingGradeRank;
	//自己公会的公会在未放弃的前提下 参与的最后一次的排名 如果小于十则给自己名次，并且剔除自己的名次
	public System.UInt32 m_dwSelfGuildRank;
	//如果排名大于已给出的位置（例如已给名列前茅，那么会给出自己公会战力），如果自己是0，就是没参与
	public System.UInt64 m_qwSelfGuildFightingGrade;
	public GetGuildFightingGradeRankRes() {
		m_oGuildFightingGradeRank = new System.Collections.Generic.List<GuildFightingInfo>();
		// Rank and grade both default to 0, so a freshly created or cleared result matches the
		// "did not take part" case described on m_qwSelfGuildFightingGrade.
		m_dwSelfGuildRank = 0;
		m_qwSelfGuildFightingGrade = 0;
	}
	public override void Clear() {
		m_oGuildFightingGradeRank.Clear();
		m_dwSelfGuildRank = 0;
		m_qwSelfGuildFightingGrade = 0;
	}
	public override CData CreateData() {
		return new GetGuildFightingGradeRankRes();
	}
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		// The list comes first on the wire, so the reader has to consume every entry before it
		// reaches the two scalars.
		oos.Marshal(m_oGuildFightingGradeRank);
		oos.Marshal(m_dwSelfGuildRank);
		oos.Marshal(m_qwSelfGuildFightingGrade);
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(m_oGuildFightingGradeRank);
		oos.UnMarshal(ref m_dwSelfGuildRank);
		oos.UnMarshal(ref m_qwSelfGuildFightingGrade);
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("GetGuildFightingGradeRankRes{");
		osb.Marshal("m_oGuildFightingGradeRank = ");
		osb.Marshal(m_oGuildFightingGradeRank);
		osb.Marshal(", m_dwSelfGuildRank = ");
		osb.Marshal(m_dwSelfGuildRank);
		osb.Marshal(", m_qwSelfGuildFightingGrade = ");
		osb.Marshal(m_qwSelfGuildFightingGrade);
		osb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Request with a UInt64 guild ID and a UInt32 map ID, written in that order.
/// </summary>
public class GetGuildWarAccountListArg : CData {
	//公会ID
	public System.UInt64 m_qwGuildID;
	//地图ID
	public System.UInt32 m_dwMapID;
	public GetGuildWarAccountListArg() {
		m_qwGuildID = 0;
		m_dwMapID = 0;
	}
	public override void Clear() {
		m_qwGuildID = 0;
		m_dwMapID = 0;
	}
	public override CData CreateData() {
		return new GetGuildWarAccountListArg();
	}
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_qwGuildID);
		oos.Marshal(m_dwMapID);
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_qwGuildID);
		oos.UnMarshal(ref m_dwMapID);
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("GetGuildWarAccountListArg{");
		osb.Marshal("m_qwGuildID = ");
		osb.Marshal(m_qwGuildID);
		osb.Marshal(", m_dwMapID = ");
		osb.Marshal(m_dwMapID);
		osb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Two account lists of the same element type, one per side.
/// </summary>
public class GetGuildWarAccountListRes : CData {
	//红方账号列表
	public System.Collections.Generic.List<GuildWarRankItem> m_oRedAccountList;
	//蓝方账号列表
	public System.Collections.Generic.List<GuildWarRankItem> m_oBlueAccountList;
	public GetGuildWarAccountListRes() {
		m_oRedAccountList = new System.Collections.Generic.List<GuildWarRankItem>();
		m_oBlueAccountList = new System.Collections.Generic.List<GuildWarRankItem>();
	}
	public override void Clear() {
		m_oRedAccountList.Clear();
		m_oBlueAccountList.Clear();
	}
	public override CData CreateData() {
		return new GetGuildWarAccountListRes();
	}
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		// Red is written before blue; since both lists hold GuildWarRankItem, swapping the order
		// on only one end would not fail but would silently trade the sides.
		oos.Marshal(m_oRedAccountList);
		oos.Marshal(m_oBlueAccountList);
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		// Each list is filled in place through the instance the constructor allocated, following
		// the same no-ref pattern as the other collection fields.
		oos.UnMarshal(m_oRedAccountList);
		oos.UnMarshal(m_oBlueAccountList);
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("GetGuildWarAccountListRes{");
		osb.Marshal("m_oRedAccountList = ");
		osb.Marshal(m_oRedAccountList);
		osb.Marshal(", m_oBlueAccountList = ");
		osb.Marshal(m_oBlueAccountList);
		osb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// Request with no fields; its serialized body is empty.
/// </summary>
public class GetGuildWarHistoryArg : CData {
	public GetGuildWarHistoryArg() {
	}
	public override void Clear() {
	}
	public override CData CreateData() {
		return new GetGuildWarHistoryArg();
	}
	public override CData Clone() {
		COctetsStream os = new COctetsStream();
		CData tmp = CreateData();
		os.Marshal(this);
		os.UnMarshal(tmp);
		return tmp;
	}
	/* 序列化模版函数 */
	public override IOctetsStream Marshal(IOctetsStream os) {
		// Nothing is written, but the cast still runs, so passing a stream that is not a
		// COctetsStream still throws.
		COctetsStream oos = (COctetsStream)os;
		return os;
	}
	/* 反序列化模版函数  */
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream oos = (COctetsStream)os;
		return os;
	}
	/* 字符串化模版函数 */
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		CStringBuilder osb = (CStringBuilder)sb;
		// Prints just "GetGuildWarHistoryArg{}" because there are no fields to list.
		osb.Marshal("GetGuildWarHistoryArg{");
		osb.Marshal("}");
		return sb;
	}
}
