/*
 * Defines data types that each extend CData and hold their values in public fields: a three-float
 * vector, request and response records for answering questions and for fetching a question rank
 * list, per-player question progress, and queue team info. Every type follows one pattern. The
 * constructor and Clear set the same defaults. Marshal writes the fields to a COctetsStream in a
 * fixed order, and UnMarshal reads them back in that order. MarshalString renders a readable dump
 * through CStringBuilder. Clone ties these together by marshalling into a fresh stream and
 * unmarshalling into a new instance from CreateData.
 */
using OBBENOR;

/// <summary>
/// Holds three floats that go on the wire as X, Y, Z. The constructor and Clear both zero them, so
/// a new instance and a cleared instance marshal to the same values.
/// </summary>
public class FloatVector3 : CData {
	public float m_fX;
	public float m_fY;
	public float m_fZ;
	public FloatVector3() {
		m_fX = 0f;
		m_fY = 0f;
		m_fZ = 0f;
	}
	public override void Clear() {
		m_fX = 0f;
		m_fY = 0f;
		m_fZ = 0f;
	}

	public override CData CreateData() 
	{ 
		return new FloatVector3();
	}

	/// <summary>
	/// Makes its copy by writing this instance into a new COctetsStream and reading that stream
	/// back into a fresh object from CreateData. The copy therefore passes through the same field
	/// order as Marshal and UnMarshal rather than being assigned field by field. Every type below
	/// repeats this Clone.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	/// <summary>
	/// The explicit cast needs the concrete COctetsStream. Any other IOctetsStream implementation
	/// throws InvalidCastException here. A null stream passes the cast but fails on the first
	/// Marshal call. The stream passed in is returned, so calls can be chained.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		recvos.Marshal(m_fX);
		recvos.Marshal(m_fY);
		recvos.Marshal(m_fZ);
		return os;
	}
	/// <summary>
	/// Reads the floats in the order Marshal wrote them. Swapping two lines here or in Marshal, but
	/// not in both, would load X's value into Y and so on, with no error raised.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		recvos.UnMarshal(ref m_fX);
		recvos.UnMarshal(ref m_fY);
		recvos.UnMarshal(ref m_fZ);
		return os;
	}
	/// <summary>
	/// Appends the type name, then each field as "name = value" separated by ", ", all inside
	/// braces. How each number is formatted is left to the CStringBuilder.Marshal overloads.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder st = (CStringBuilder)sb;
		st.Marshal("FloatVector3{");
		st.Marshal("m_fX = ");
		st.Marshal(m_fX);
		st.Marshal(", m_fY = ");
		st.Marshal(m_fY);
		st.Marshal(", m_fZ = ");
		st.Marshal(m_fZ);
		st.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Carries a question ID, a double-score flag and an answer string. The string starts as empty
/// rather than null in both the constructor and Clear.
/// </summary>
public class AnswerQuestionArg : CData {
	public uint m_dwQuestionID;
	public bool m_bIsDoubleScore;
	public string m_strAnswer;
	public AnswerQuestionArg() {
		m_dwQuestionID = 0;
		m_bIsDoubleScore = false;
		m_strAnswer = "";
	}
	public override void Clear() {
		m_dwQuestionID = 0;
		m_bIsDoubleScore = false;
		m_strAnswer = "";
	}

	public override CData CreateData() 
	{ 
		return new AnswerQuestionArg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	/// <summary>
	/// Wire order is ID, then flag, then answer text. UnMarshal below must keep exactly this order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		recvos.Marshal(m_dwQuestionID);
		recvos.Marshal(m_bIsDoubleScore);
		recvos.Marshal(m_strAnswer);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		recvos.UnMarshal(ref m_dwQuestionID);
		recvos.UnMarshal(ref m_bIsDoubleScore);
		recvos.UnMarshal(ref m_strAnswer);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder st = (CStringBuilder)sb;
		st.Marshal("AnswerQuestionArg{");
		st.Marshal("m_dwQuestionID = ");
		st.Marshal(m_dwQuestionID);
		st.Marshal(", m_bIsDoubleScore = ");
		st.Marshal(m_bIsDoubleScore);
		st.Marshal(", m_strAnswer = ");
		st.Marshal(m_strAnswer);
		st.Marshal("}");
		return sb;
	}
}

/// <summary>
/// One row of the rank list carried by GetAnswerQuestionRankListRes: an account ID, a name and a
/// score.
/// </summary>
public class AnswerQuestionRankItem : CData {
	public ulong m_qwAccountID;
	public string m_strAccountName;
	public uint m_dwScore;
	public AnswerQuestionRankItem() {
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_dwScore = 0;
	}
	public override void Clear() {
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_dwScore = 0;
	}

	public override CData CreateData() 
	{ 
		return new AnswerQuestionRankItem();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	/// <summary>
	/// Wire order is account ID, name, score. UnMarshal reads in the same order, and the list
	/// marshalling in GetAnswerQuestionRankListRes depends on both staying aligned.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		recvos.Marshal(m_qwAccountID);
		recvos.Marshal(m_strAccountName);
		recvos.Marshal(m_dwScore);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		recvos.UnMarshal(ref m_qwAccountID);
		recvos.UnMarshal(ref m_strAccountName);
		recvos.UnMarshal(ref m_dwScore);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder st = (CStringBuilder)sb;
		st.Marshal("AnswerQuestionRankItem{");
		st.Marshal("m_qwAccountID = ");
		st.Marshal(m_qwAccountID);
		st.Marshal(", m_strAccountName = ");
		st.Marshal(m_strAccountName);
		st.Marshal(", m_dwScore = ");
		st.Marshal(m_dwScore);
		st.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Response to an answer. m_eResult defaults to ECRC_SUCCESS, so a freshly built or cleared
/// response reports success until a caller sets another code.
/// </summary>
public class AnswerQuestionRes : CData {
	public ECliRetCode m_eResult;
	public bool m_bIsRight;
	public uint m_dwScore;
	public uint m_dwTiLi;
	/// <summary>
	/// Stored as a byte, so it holds 0 to 255. It is the last field on the wire.
	/// </summary>
	public byte m_btLastDoubleTimes;
	public AnswerQuestionRes() {
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_bIsRight = false;
		m_dwScore = 0;
		m_dwTiLi = 0;
		m_btLastDoubleTimes = 0;
	}
	public override void Clear() {
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_bIsRight = false;
		m_dwScore = 0;
		m_dwTiLi = 0;
		m_btLastDoubleTimes = 0;
	}

	public override CData CreateData() 
	{ 
		return new AnswerQuestionRes();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	/// <summary>
	/// Five fields go out in declaration order, starting with the result code. UnMarshal mirrors
	/// that sequence, so adding a field means adding it at the same position in both methods.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		recvos.Marshal(m_eResult);
		recvos.Marshal(m_bIsRight);
		recvos.Marshal(m_dwScore);
		recvos.Marshal(m_dwTiLi);
		recvos.Marshal(m_btLastDoubleTimes);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		recvos.UnMarshal(ref m_eResult);
		recvos.UnMarshal(ref m_bIsRight);
		recvos.UnMarshal(ref m_dwScore);
		recvos.UnMarshal(ref m_dwTiLi);
		recvos.UnMarshal(ref m_btLastDoubleTimes);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder st = (CStringBuilder)sb;
		st.Marshal("AnswerQuestionRes{");
		st.Marshal("m_eResult = ");
		// The enum is written through ToString. For a defined value this gives the member name,
		// such as ECRC_SUCCESS; for an undefined value it gives the number.
		st.Marshal(m_eResult.ToString());
		st.Marshal(", m_bIsRight = ");
		st.Marshal(m_bIsRight);
		st.Marshal(", m_dwScore = ");
		st.Marshal(m_dwScore);
		st.Marshal(", m_dwTiLi = ");
		st.Marshal(m_dwTiLi);
		st.Marshal(", m_btLastDoubleTimes = ");
		st.Marshal(m_btLastDoubleTimes);
		st.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Has no fields, so Marshal and UnMarshal write and read nothing, and Clone yields only a new
/// empty instance. The stream casts still run, so passing a stream that is not a COctetsStream
/// still throws.
/// </summary>
public class GetAnswerQuestionRankListArg : CData {
	public GetAnswerQuestionRankListArg() {
	}
	public override void Clear() {
	}

	public override CData CreateData() 
	{ 
		return new GetAnswerQuestionRankListArg();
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
		COctetsStream recvos = (COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder st = (CStringBuilder)sb;
		st.Marshal("GetAnswerQuestionRankListArg{");
		st.Marshal("}");
		return sb;
	}
}

public class GetAnswerQuestionRankListRes : CData {
	/// <summary>
	/// Created once in the constructor and never replaced by the shown code. Clear empties it in
	/// place, so any other holder of this reference sees it emptied too.
	/// </summary>
	public System.Collections.Generic.List<AnswerQuestionRankItem> m_oAnswerQuestionRankList;
	public uint m_dwMyScore;
	public uint m_dwMyRank;
	/// <summary>
	/// This field and the two byte counters below each range from 0 to 255.
	/// </summary>
	public byte m_btLastDoubleTimes;
	public byte m_btLastQuestionCount;
	public byte m_btAnswerQuestionCount;
	public GetAnswerQuestionRankListRes() {
		m_oAnswerQuestionRankList = new System.Collections.Generic.List<AnswerQuestionRankItem>();
		m_dwMyScore = 0;
		m_dwMyRank = 0;
		m_btLastDoubleTimes = 0;
		m_btLastQuestionCount = 0;
		m_btAnswerQuestionCount = 0;
	}
	public override void Clear() {
		m_oAnswerQuestionRankList.Clear();
		m_dwMyScore = 0;
		m_dwMyRank = 0;
		m_btLastDoubleTimes = 0;
		m_btLastQuestionCount = 0;
		m_btAnswerQuestionCount = 0;
	}

	public override CData CreateData() 
	{ 
		return new GetAnswerQuestionRankListRes();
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
		COctetsStream recvos = (COctetsStream)os;
		// The list is written before the scalar fields, so a reader must consume it first.
		// UnMarshal below does so.
		recvos.Marshal(m_oAnswerQuestionRankList);
		recvos.Marshal(m_dwMyScore);
		recvos.Marshal(m_dwMyRank);
		recvos.Marshal(m_btLastDoubleTimes);
		recvos.Marshal(m_btLastQuestionCount);
		recvos.Marshal(m_btAnswerQuestionCount);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		// The list is passed without ref, so the existing instance made in the constructor
		// receives the data. It must not be null when this runs, which holds unless a caller
		// assigns null to the public field.
		recvos.UnMarshal(m_oAnswerQuestionRankList);
		recvos.UnMarshal(ref m_dwMyScore);
		recvos.UnMarshal(ref m_dwMyRank);
		recvos.UnMarshal(ref m_btLastDoubleTimes);
		recvos.UnMarshal(ref m_btLastQuestionCount);
		recvos.UnMarshal(ref m_btAnswerQuestionCount);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder st = (CStringBuilder)sb;
		st.Marshal("GetAnswerQuestionRankListRes{");
		st.Marshal("m_oAnswerQuestionRankList = ");
		st.Marshal(m_oAnswerQuestionRankList);
		st.Marshal(", m_dwMyScore = ");
		st.Marshal(m_dwMyScore);
		st.Marshal(", m_dwMyRank = ");
		st.Marshal(m_dwMyRank);
		st.Marshal(", m_btLastDoubleTimes = ");
		st.Marshal(m_btLastDoubleTimes);
		st.Marshal(", m_btLastQuestionCount = ");
		st.Marshal(m_btLastQuestionCount);
		st.Marshal(", m_btAnswerQuestionCount = ");
		st.Marshal(m_btAnswerQuestionCount);
		st.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Per-player question progress: a set of ushort question IDs, each from 0 to 65535, and three byte
/// counters.
/// </summary>
public class QuestionData : CData {
	public OBBENOR.SortedSet<ushort> m_oAnsweredQuestions;
	public byte m_btLastQuestionDoubleTimes;
	public byte m_btRightQuestionCount;
	public byte m_btAnswerQuestionCount;
	public QuestionData() {
		m_oAnsweredQuestions = new OBBENOR.SortedSet<ushort>();
		m_btLastQuestionDoubleTimes = 0;
		m_btRightQuestionCount = 0;
		m_btAnswerQuestionCount = 0;
	}
	public override void Clear() {
		// The set is emptied in place rather than replaced, in the same way as the list in
		// GetAnswerQuestionRankListRes.
		m_oAnsweredQuestions.Clear();
		m_btLastQuestionDoubleTimes = 0;
		m_btRightQuestionCount = 0;
		m_btAnswerQuestionCount = 0;
	}

	public override CData CreateData() 
	{ 
		return new QuestionData();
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
		COctetsStream recvos = (COctetsStream)os;
		// The set goes on the wire first, ahead of the three counters.
		recvos.Marshal(m_oAnsweredQuestions);
		recvos.Marshal(m_btLastQuestionDoubleTimes);
		recvos.Marshal(m_btRightQuestionCount);
		recvos.Marshal(m_btAnswerQuestionCount);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		// Like the list above, the set is filled without ref, so this relies on the instance
		// created in the constructor still being in the field.
		recvos.UnMarshal(m_oAnsweredQuestions);
		recvos.UnMarshal(ref m_btLastQuestionDoubleTimes);
		recvos.UnMarshal(ref m_btRightQuestionCount);
		recvos.UnMarshal(ref m_btAnswerQuestionCount);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder st = (CStringBuilder)sb;
		st.Marshal("QuestionData{");
		st.Marshal("m_oAnsweredQuestions = ");
		st.Marshal(m_oAnsweredQuestions);
		st.Marshal(", m_btLastQuestionDoubleTimes = ");
		st.Marshal(m_btLastQuestionDoubleTimes);
		st.Marshal(", m_btRightQuestionCount = ");
		st.Marshal(m_btRightQuestionCount);
		st.Marshal(", m_btAnswerQuestionCount = ");
		st.Marshal(m_btAnswerQuestionCount);
		st.Marshal("}");
		return sb;
	}
}

/// <summary>
/// No fields: nothing is written or read, but the cast to COctetsStream still applies to every
/// stream passed in.
/// </summary>
public class StartAnswerQuestionArg : CData {
	public StartAnswerQuestionArg() {
	}
	public override void Clear() {
	}

	public override CData CreateData() 
	{ 
		return new StartAnswerQuestionArg();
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
		COctetsStream recvos = (COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder st = (CStringBuilder)sb;
		st.Marshal("StartAnswerQuestionArg{");
		st.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Carries only a result code, defaulting to ECRC_SUCCESS in both the constructor and Clear.
/// </summary>
public class StartAnswerQuestionRes : CData {
	public ECliRetCode m_eResult;
	public StartAnswerQuestionRes() {
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override void Clear() {
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData() 
	{ 
		return new StartAnswerQuestionRes();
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
		COctetsStream recvos = (COctetsStream)os;
		recvos.Marshal(m_eResult);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		recvos.UnMarshal(ref m_eResult);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder st = (CStringBuilder)sb;
		st.Marshal("StartAnswerQuestionRes{");
		st.Marshal("m_eResult = ");
		st.Marshal(m_eResult.ToString());
		st.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Thirteen fields of mixed widths: one ulong, one string, nine uint, one ushort and one byte. They
/// are written in declaration order, so any reader on the other end must expect that exact mix and
/// sequence.
/// </summary>
public class CQueueTeamInfo : CData {
	public ulong m_qwAccountID;
	public string m_strAccountName;
	public uint m_dwBattleTeamID;
	public uint m_dwTianTiScore;
	public uint m_dwPK3V3Score;
	public uint m_dwWaitTime;
	public uint m_dwGuildWarScore;
	public uint m_dwGuildWarKill;
	public uint m_dwHeadImage;
	public uint m_dwHeadFrame;
	public ushort m_wLevel;
	public byte m_btVipLevel;
	public uint m_dwPK2V2Score;
	public CQueueTeamInfo() {
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_dwBattleTeamID = 0;
		m_dwTianTiScore = 0;
		m_dwPK3V3Score = 0;
		m_dwWaitTime = 0;
		m_dwGuildWarScore = 0;
		m_dwGuildWarKill = 0;
		m_dwHeadImage = 0;
		m_dwHeadFrame = 0;
		m_wLevel = 0;
		m_btVipLevel = 0;
		m_dwPK2V2Score = 0;
	}
	/// <summary>
	/// Resets every field to the constructor's values, with the name going back to an empty string.
	/// A cleared instance therefore marshals the same as a new one.
	/// </summary>
	public override void Clear() {
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_dwBattleTeamID = 0;
		m_dwTianTiScore = 0;
		m_dwPK3V3Score = 0;
		m_dwWaitTime = 0;
		m_dwGuildWarScore = 0;
		m_dwGuildWarKill = 0;
		m_dwHeadImage = 0;
		m_dwHeadFrame = 0;
		m_wLevel = 0;
		m_btVipLevel = 0;
		m_dwPK2V2Score = 0;
	}

	public override CData CreateData() 
	{ 
		return new CQueueTeamInfo();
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
		COctetsStream recvos = (COctetsStream)os;
		recvos.Marshal(m_qwAccountID);
		recvos.Marshal(m_strAccountName);
		recvos.Marshal(m_dwBattleTeamID);
		recvos.Marshal(m_dwTianTiScore);
		recvos.Marshal(m_dwPK3V3Score);
		recvos.Marshal(m_dwWaitTime);
		recvos.Marshal(m_dwGuildWarScore);
		recvos.Marshal(m_dwGuildWarKill);
		recvos.Marshal(m_dwHeadImage);
		recvos.Marshal(m_dwHeadFrame);
		recvos.Marshal(m_wLevel);
		recvos.Marshal(m_btVipLevel);
		// m_dwPK2V2Score is written last, after the byte m_btVipLevel, and UnMarshal also reads it
		// last. Keeping the two sequences identical is what keeps it aligned.
		recvos.Marshal(m_dwPK2V2Score);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		recvos.UnMarshal(ref m_qwAccountID);
		recvos.UnMarshal(ref m_strAccountName);
		recvos.UnMarshal(ref m_dwBattleTeamID);
		recvos.UnMarshal(ref m_dwTianTiScore);
		recvos.UnMarshal(ref m_dwPK3V3Score);
		recvos.UnMarshal(ref m_dwWaitTime);
		recvos.UnMarshal(ref m_dwGuildWarScore);
		recvos.UnMarshal(ref m_dwGuildWarKill);
		recvos.UnMarshal(ref m_dwHeadImage);
		recvos.UnMarshal(ref m_dwHeadFrame);
		// m_wLevel is read as a ushort (0 to 65535) and m_btVipLevel as a byte (0 to 255),
		// matching the widths Marshal wrote.
		recvos.UnMarshal(ref m_wLevel);
		recvos.UnMarshal(ref m_btVipLevel);
		recvos.UnMarshal(ref m_dwPK2V2Score);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder st = (CStringBuilder)sb;
		st.Marshal("CQueueTeamInfo{");
		st.Marshal("m_qwAccountID = ");
		st.Marshal(m_qwAccountID);
		st.Marshal(", m_strAccountName = ");
		st.Marshal(m_strAccountName);
		st.Marshal(", m_dwBattleTeamID = ");
		st.Marshal(m_dwBattleTeamID);
		st.Marshal(", m_dwTianTiScore = ");
		st.Marshal(m_dwTianTiScore);
		st.Marshal(", m_dwPK3V3Score = ");
		st.Marshal(m_dwPK3V3Score);
		st.Marshal(", m_dwWaitTime = ");
		st.Marshal(m_dwWaitTime);
		st.Marshal(", m_dwGuildWarScore = ");
		st.Marshal(m_dwGuildWarScore);
		st.Marshal(", m_dwGuildWarKill = ");
		st.Marshal(m_dwGuildWarKill);
		st.Marshal(", m_dwHeadImage = ");
		st.Marshal(m_dwHeadImage);
		st.Marshal(", m_dwHeadFrame = ");
		st.Marshal(m_dwHeadFrame);
		st.Marshal(", m_wLevel = ");
		st.Marshal(m_wLevel);
		st.Marshal(", m_btVipLevel = ");
		st.Marshal(m_btVipLevel);
		// The dump follows wire order, so m_dwPK2V2Score appears last here as well.
		st.Marshal(", m_dwPK2V2Score = ");
		st.Marshal(m_dwPK2V2Score);
		st.Marshal("}");
		return sb;
	}
}

/// <summary>
/// No fields, like the other empty requests. Clone and both stream methods move no data, but the
/// casts still apply to whatever stream is passed in.
/// </summary>
public class GetQueueListArg : CData {
	public GetQueueListArg() {
	}
	public override void Clear() {
	}

	public override CData CreateData() 
	{ 
		return new GetQueueListArg();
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
		COctetsStream recvos = (COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream recvos = (COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder st = (CStringBuilder)sb;
		st.Marshal("GetQueueListArg{");
		st.Marshal("}");
		return sb;
	}
}
