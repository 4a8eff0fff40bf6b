/*
 * Defines guild-related data records that can be written to and read back from a byte stream and
 * turned into readable text. Every class derives from CData and follows the same pattern: the
 * constructor and Clear set identical defaults, Marshal writes the fields in a fixed order,
 * UnMarshal reads them back in that same order, and MarshalString prints them as "Name{field =
 * value, ...}". Clone works by marshalling the object into a new COctetsStream and unmarshalling
 * into a fresh instance from CreateData. Because of that, Clone, UnMarshal and Marshal all depend
 * on each class keeping its write and read order identical.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using OBBENOR;

/// <summary>
/// Per-player construction state: which rewards have been taken, the progress value, and one flag
/// for each of the three construction kinds done today.
/// </summary>
public class GuildConstructClientData : CData
{
/// <summary>
/// Created once by the constructor and emptied in place by Clear, so any outside reference to this
/// list sees it cleared rather than replaced.
/// </summary>
public System.Collections.Generic.List<uint> m_oRewardTaken;
public uint m_dwConstructProgress;
public bool m_bNormalConstructedToday;
public bool m_bDaLiConstructedToday;
public bool m_bQuanLiConstructedToday;
	public GuildConstructClientData()
	{
		m_oRewardTaken = new System.Collections.Generic.List<uint>();
		m_dwConstructProgress = 0;
		m_bNormalConstructedToday = false;
		m_bDaLiConstructedToday = false;
		m_bQuanLiConstructedToday = false;
	}
	/// <summary>
	/// Resets to exactly the constructor's defaults, so a cleared object and a new one marshal to
	/// the same bytes; change both together.
	/// </summary>
	public override void Clear()
	{
		m_oRewardTaken.Clear();
		m_dwConstructProgress = 0;
		m_bNormalConstructedToday = false;
		m_bDaLiConstructedToday = false;
		m_bQuanLiConstructedToday = false;
	}
	public override CData	CreateData() { return new GuildConstructClientData();	}
	/// <summary>
	/// Copies by round-tripping through a new stream: Marshal writes this object's fields, and
	/// UnMarshal reads them in the same order into the default instance from CreateData. The
	/// clone's list is the one its own constructor created, not this object's list.
	/// </summary>
	public override CData	Clone()
	{
		IOctetsStream stream = new COctetsStream();
		CData ret;
		ret = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(ret);
		return ret;
	}
	/// <summary>
	/// Writes the list first, then the progress, then the three flags; UnMarshal below must read
	/// them in this exact order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The explicit cast throws InvalidCastException if os is some other IOctetsStream
		// implementation, because the list overload lives on COctetsStream.
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_oRewardTaken);
		os.Marshal(m_dwConstructProgress);
		os.Marshal(m_bNormalConstructedToday);
		os.Marshal(m_bDaLiConstructedToday);
		os.Marshal(m_bQuanLiConstructedToday);
		return os;
	}
	/// <summary>
	/// Reads the fields in the order Marshal wrote them; if one read is swapped or skipped, every
	/// later field is read from the wrong bytes.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(m_oRewardTaken);
		os.UnMarshal(ref m_dwConstructProgress);
		os.UnMarshal(ref m_bNormalConstructedToday);
		os.UnMarshal(ref m_bDaLiConstructedToday);
		os.UnMarshal(ref m_bQuanLiConstructedToday);
		return os;
	}
	/// <summary>
	/// Builds debug text with labels matching the field names; the list is formatted by the
	/// CStringBuilder overload.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder __csharp_temp_sb = (CStringBuilder)sb;
		sb.Marshal("GuildConstructClientData{");
		sb.Marshal("m_oRewardTaken = ");
		__csharp_temp_sb.Marshal(m_oRewardTaken);
		sb.Marshal(", m_dwConstructProgress = ");
		sb.Marshal(m_dwConstructProgress);
		sb.Marshal(", m_bNormalConstructedToday = ");
		sb.Marshal(m_bNormalConstructedToday);
		sb.Marshal(", m_bDaLiConstructedToday = ");
		sb.Marshal(m_bDaLiConstructedToday);
		sb.Marshal(", m_bQuanLiConstructedToday = ");
		sb.Marshal(m_bQuanLiConstructedToday);
		sb.Marshal("}");
		return sb;
	}//GuildConstructClientData MarshalString
};//GuildConstructClientData

/// <summary>
/// One construction option: its type, the progress it adds, and the contribution, costs and guild
/// experience attached to it.
/// </summary>
public class GuildConstructConfig : CData
{
public EGuildConstructType	m_eType;
public uint	m_dwProgress;
public uint	m_dwGuildContribution;
public uint	m_dwCostMoney;
public uint	m_dwCostYuanBao;
public uint	m_dwGuildExp;
	/// <summary>
	/// Defaults to ECCT_NORMAL with every amount zero; Clear restores these same values.
	/// </summary>
	public GuildConstructConfig()
	{
		m_eType = EGuildConstructType.ECCT_NORMAL;
		m_dwProgress = 0;
		m_dwGuildContribution = 0;
		m_dwCostMoney = 0;
		m_dwCostYuanBao = 0;
		m_dwGuildExp = 0;
	}
	public override void Clear()
	{
		m_eType = EGuildConstructType.ECCT_NORMAL;
		m_dwProgress = 0;
		m_dwGuildContribution = 0;
		m_dwCostMoney = 0;
		m_dwCostYuanBao = 0;
		m_dwGuildExp = 0;
	}
	public override CData	CreateData() { return new GuildConstructConfig();	}
	public override CData	Clone()
	{
		IOctetsStream stream = new COctetsStream();
		CData ret;
		ret = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(ret);
		return ret;
	}
	/// <summary>
	/// The enum goes first, through the COctetsStream overload; the five uint values follow in
	/// declaration order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_eType);
		os.Marshal(m_dwProgress);
		os.Marshal(m_dwGuildContribution);
		os.Marshal(m_dwCostMoney);
		os.Marshal(m_dwCostYuanBao);
		os.Marshal(m_dwGuildExp);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eType);
		os.UnMarshal(ref m_dwProgress);
		os.UnMarshal(ref m_dwGuildContribution);
		os.UnMarshal(ref m_dwCostMoney);
		os.UnMarshal(ref m_dwCostYuanBao);
		os.UnMarshal(ref m_dwGuildExp);
		return os;
	}
	/// <summary>
	/// The enum is printed with ToString, which gives the member name; a value outside the enum
	/// prints as its number.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder __csharp_temp_sb = (CStringBuilder)sb;
		sb.Marshal("GuildConstructConfig{");
		sb.Marshal("m_eType = ");
		sb.Marshal(m_eType.ToString());
		sb.Marshal(", m_dwProgress = ");
		sb.Marshal(m_dwProgress);
		sb.Marshal(", m_dwGuildContribution = ");
		sb.Marshal(m_dwGuildContribution);
		sb.Marshal(", m_dwCostMoney = ");
		sb.Marshal(m_dwCostMoney);
		sb.Marshal(", m_dwCostYuanBao = ");
		sb.Marshal(m_dwCostYuanBao);
		sb.Marshal(", m_dwGuildExp = ");
		sb.Marshal(m_dwGuildExp);
		sb.Marshal("}");
		return sb;
	}//GuildConstructConfig MarshalString
};//GuildConstructConfig

/// <summary>
/// Result of a construction request, holding only a return code.
/// </summary>
public class GuildConstructRes : CData
{
public ECliRetCode	m_eResult;
	public GuildConstructRes()
	{
		// Starts as ECRC_SUCCESS, so a new or cleared object reads as success until a result is
		// set or unmarshalled.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override CData	CreateData() { return new GuildConstructRes();	}
	public override CData	Clone()
	{
		IOctetsStream stream = new COctetsStream();
		CData ret;
		ret = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(ret);
		return ret;
	}
	/// <summary>
	/// The single enum field is written through the COctetsStream overload; UnMarshal reads it back
	/// the same way.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_eResult);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eResult);
		return os;
	}
	/// <summary>
	/// With the default value this produces "GuildConstructRes{m_eResult = ECRC_SUCCESS}".
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder __csharp_temp_sb = (CStringBuilder)sb;
		sb.Marshal("GuildConstructRes{");
		sb.Marshal("m_eResult = ");
		sb.Marshal(m_eResult.ToString());
		sb.Marshal("}");
		return sb;
	}//GuildConstructRes MarshalString
};//GuildConstructRes

/// <summary>
/// Links a progress value to a reward drop ID.
/// </summary>
public class GuildConstructRewardConfig : CData
{
public uint	m_dwProgress;
public ushort	m_wRewardDropID;
	public GuildConstructRewardConfig()
	{
		m_dwProgress = 0;
		m_wRewardDropID = 0;
	}
	public override void Clear()
	{
		m_dwProgress = 0;
		m_wRewardDropID = 0;
	}
	public override CData	CreateData() { return new GuildConstructRewardConfig();	}
	public override CData	Clone()
	{
		IOctetsStream stream = new COctetsStream();
		CData ret;
		ret = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(ret);
		return ret;
	}
	/// <summary>
	/// Writes the uint first and then the ushort; changing either field's type picks a different
	/// Marshal overload and changes what reaches the stream.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.Marshal(m_dwProgress);
		os.Marshal(m_wRewardDropID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.UnMarshal(ref m_dwProgress);
		os.UnMarshal(ref m_wRewardDropID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder __csharp_temp_sb = (CStringBuilder)sb;
		sb.Marshal("GuildConstructRewardConfig{");
		sb.Marshal("m_dwProgress = ");
		sb.Marshal(m_dwProgress);
		sb.Marshal(", m_wRewardDropID = ");
		sb.Marshal(m_wRewardDropID);
		sb.Marshal("}");
		return sb;
	}//GuildConstructRewardConfig MarshalString
};//GuildConstructRewardConfig

/// <summary>
/// Input for creating a guild or, when m_bIsRename is set, renaming one: name, icon, ad text and
/// notice.
/// </summary>
public class GuildCreateData : CData
{
public string	m_strGuildName;
public uint	m_dwIconID;
public string	m_strGuildAd;
public string	m_strGuildNotice;
public bool	m_bIsRename;
	/// <summary>
	/// Strings start as empty strings rather than null, in both this constructor and Clear.
	/// </summary>
	public GuildCreateData()
	{
		m_strGuildName = "";
		m_dwIconID = 0;
		m_strGuildAd = "";
		m_strGuildNotice = "";
		m_bIsRename = false;
	}
	public override void Clear()
	{
		m_strGuildName = "";
		m_dwIconID = 0;
		m_strGuildAd = "";
		m_strGuildNotice = "";
		m_bIsRename = false;
	}
	public override CData	CreateData() { return new GuildCreateData();	}
	public override CData	Clone()
	{
		IOctetsStream stream = new COctetsStream();
		CData ret;
		ret = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(ret);
		return ret;
	}
	/// <summary>
	/// Order is name, icon, ad, notice, rename flag; strings and numbers are interleaved, so
	/// reading them in a different order misreads every later field.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.Marshal(m_strGuildName);
		os.Marshal(m_dwIconID);
		os.Marshal(m_strGuildAd);
		os.Marshal(m_strGuildNotice);
		os.Marshal(m_bIsRename);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.UnMarshal(ref m_strGuildName);
		os.UnMarshal(ref m_dwIconID);
		os.UnMarshal(ref m_strGuildAd);
		os.UnMarshal(ref m_strGuildNotice);
		os.UnMarshal(ref m_bIsRename);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder __csharp_temp_sb = (CStringBuilder)sb;
		sb.Marshal("GuildCreateData{");
		sb.Marshal("m_strGuildName = ");
		sb.Marshal(m_strGuildName);
		sb.Marshal(", m_dwIconID = ");
		sb.Marshal(m_dwIconID);
		sb.Marshal(", m_strGuildAd = ");
		sb.Marshal(m_strGuildAd);
		sb.Marshal(", m_strGuildNotice = ");
		sb.Marshal(m_strGuildNotice);
		sb.Marshal(", m_bIsRename = ");
		sb.Marshal(m_bIsRename);
		sb.Marshal("}");
		return sb;
	}//GuildCreateData MarshalString
};//GuildCreateData

/// <summary>
/// One guild as shown in a list of guilds to apply to: identity, ad, member counts, minimum member
/// level, icon, level, access type and whether this player has already applied.
/// </summary>
public class GuildForApplyData : CData
{
public ulong	m_qwID;
public string	m_strName;
public string	m_strAd;
public uint	m_dwMemberCount;
public uint	m_dwMemberCountLimit;
public uint	m_dwMinMemberLevel;
public uint	m_dwIconID;
public uint	m_dwLevel;
public EGuildAccessType	m_eAccessType;
public bool	m_bApplied;
	public GuildForApplyData()
	{
		m_qwID = 0;
		m_strName = "";
		m_strAd = "";
		m_dwMemberCount = 0;
		m_dwMemberCountLimit = 0;
		m_dwMinMemberLevel = 0;
		m_dwIconID = 0;
		m_dwLevel = 0;
		// A fresh or cleared entry defaults to EGAT_NEED_APPROVE.
		m_eAccessType = EGuildAccessType.EGAT_NEED_APPROVE;
		m_bApplied = false;
	}
	public override void Clear()
	{
		m_qwID = 0;
		m_strName = "";
		m_strAd = "";
		m_dwMemberCount = 0;
		m_dwMemberCountLimit = 0;
		m_dwMinMemberLevel = 0;
		m_dwIconID = 0;
		m_dwLevel = 0;
		m_eAccessType = EGuildAccessType.EGAT_NEED_APPROVE;
		m_bApplied = false;
	}
	public override CData	CreateData() { return new GuildForApplyData();	}
	public override CData	Clone()
	{
		IOctetsStream stream = new COctetsStream();
		CData ret;
		ret = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(ret);
		return ret;
	}
	/// <summary>
	/// Ten fields go out in declaration order; only the access type, ninth, uses the COctetsStream
	/// overload, as the enum fields in the other classes do.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.Marshal(m_qwID);
		os.Marshal(m_strName);
		os.Marshal(m_strAd);
		os.Marshal(m_dwMemberCount);
		os.Marshal(m_dwMemberCountLimit);
		os.Marshal(m_dwMinMemberLevel);
		os.Marshal(m_dwIconID);
		os.Marshal(m_dwLevel);
		stream.Marshal(m_eAccessType);
		os.Marshal(m_bApplied);
		return os;
	}
	/// <summary>
	/// Mirrors Marshal field for field, including the enum read through the cast stream in ninth
	/// position.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.UnMarshal(ref m_qwID);
		os.UnMarshal(ref m_strName);
		os.UnMarshal(ref m_strAd);
		os.UnMarshal(ref m_dwMemberCount);
		os.UnMarshal(ref m_dwMemberCountLimit);
		os.UnMarshal(ref m_dwMinMemberLevel);
		os.UnMarshal(ref m_dwIconID);
		os.UnMarshal(ref m_dwLevel);
		stream.UnMarshal(ref m_eAccessType);
		os.UnMarshal(ref m_bApplied);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder __csharp_temp_sb = (CStringBuilder)sb;
		sb.Marshal("GuildForApplyData{");
		sb.Marshal("m_qwID = ");
		sb.Marshal(m_qwID);
		sb.Marshal(", m_strName = ");
		sb.Marshal(m_strName);
		sb.Marshal(", m_strAd = ");
		sb.Marshal(m_strAd);
		sb.Marshal(", m_dwMemberCount = ");
		sb.Marshal(m_dwMemberCount);
		sb.Marshal(", m_dwMemberCountLimit = ");
		sb.Marshal(m_dwMemberCountLimit);
		sb.Marshal(", m_dwMinMemberLevel = ");
		sb.Marshal(m_dwMinMemberLevel);
		sb.Marshal(", m_dwIconID = ");
		sb.Marshal(m_dwIconID);
		sb.Marshal(", m_dwLevel = ");
		sb.Marshal(m_dwLevel);
		sb.Marshal(", m_eAccessType = ");
		sb.Marshal(m_eAccessType.ToString());
		sb.Marshal(", m_bApplied = ");
		sb.Marshal(m_bApplied);
		sb.Marshal("}");
		return sb;
	}//GuildForApplyData MarshalString
};//GuildForApplyData

/// <summary>
/// Per-level guild settings: the experience cap, member limit, special shop item and the
/// m_dwAnswerQuestionTiLi value.
/// </summary>
public class GuildLevelConfig : CData
{
public ushort	m_wLevel;
public uint	m_dwMaxExp;
public uint	m_dwMemberCountLimit;
public uint	m_dwSpecialShopItem;
public uint	m_dwAnswerQuestionTiLi;
	public GuildLevelConfig()
	{
		m_wLevel = 0;
		m_dwMaxExp = 0;
		m_dwMemberCountLimit = 0;
		m_dwSpecialShopItem = 0;
		m_dwAnswerQuestionTiLi = 0;
	}
	public override void Clear()
	{
		m_wLevel = 0;
		m_dwMaxExp = 0;
		m_dwMemberCountLimit = 0;
		m_dwSpecialShopItem = 0;
		m_dwAnswerQuestionTiLi = 0;
	}
	public override CData	CreateData() { return new GuildLevelConfig();	}
	public override CData	Clone()
	{
		IOctetsStream stream = new COctetsStream();
		CData ret;
		ret = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(ret);
		return ret;
	}
	/// <summary>
	/// The ushort level is written first and the four uint values follow in declaration order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.Marshal(m_wLevel);
		os.Marshal(m_dwMaxExp);
		os.Marshal(m_dwMemberCountLimit);
		os.Marshal(m_dwSpecialShopItem);
		os.Marshal(m_dwAnswerQuestionTiLi);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.UnMarshal(ref m_wLevel);
		os.UnMarshal(ref m_dwMaxExp);
		os.UnMarshal(ref m_dwMemberCountLimit);
		os.UnMarshal(ref m_dwSpecialShopItem);
		os.UnMarshal(ref m_dwAnswerQuestionTiLi);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder __csharp_temp_sb = (CStringBuilder)sb;
		sb.Marshal("GuildLevelConfig{");
		sb.Marshal("m_wLevel = ");
		sb.Marshal(m_wLevel);
		sb.Marshal(", m_dwMaxExp = ");
		sb.Marshal(m_dwMaxExp);
		sb.Marshal(", m_dwMemberCountLimit = ");
		sb.Marshal(m_dwMemberCountLimit);
		sb.Marshal(", m_dwSpecialShopItem = ");
		sb.Marshal(m_dwSpecialShopItem);
		sb.Marshal(", m_dwAnswerQuestionTiLi = ");
		sb.Marshal(m_dwAnswerQuestionTiLi);
		sb.Marshal("}");
		return sb;
	}//GuildLevelConfig MarshalString
};//GuildLevelConfig

/// <summary>
/// One guild member as sent to the client: account, title, contribution, profile fields, online
/// state, logout time, head frame and m_wGuildWarRewardAmount.
/// </summary>
public class GuildMemberClientData : CData
{
public ulong	m_qwAccountID;
public EGuildTitleType	m_eTitle;
public uint	m_dwContribution;
public string	m_strName;
public uint	m_dwLevel;
public uint	m_dwIcon;
public byte	m_btVipLevel;
public EGuildMemberState	m_eMemberState;
public uint	m_dwLogoutTime;
public uint	m_dwHeadFrameID;
public ushort	m_wGuildWarRewardAmount;
	/// <summary>
	/// Defaults are EGTT_INVALID for the title and EGMS_OFFLINE for the state, so an entry that has
	/// not been filled shows no valid title and reads as offline.
	/// </summary>
	public GuildMemberClientData()
	{
		m_qwAccountID = 0;
		m_eTitle = EGuildTitleType.EGTT_INVALID;
		m_dwContribution = 0;
		m_strName = "";
		m_dwLevel = 0;
		m_dwIcon = 0;
		m_btVipLevel = 0;
		m_eMemberState = EGuildMemberState.EGMS_OFFLINE;
		m_dwLogoutTime = 0;
		m_dwHeadFrameID = 0;
		m_wGuildWarRewardAmount = 0;
	}
	public override void Clear()
	{
		m_qwAccountID = 0;
		m_eTitle = EGuildTitleType.EGTT_INVALID;
		m_dwContribution = 0;
		m_strName = "";
		m_dwLevel = 0;
		m_dwIcon = 0;
		m_btVipLevel = 0;
		m_eMemberState = EGuildMemberState.EGMS_OFFLINE;
		m_dwLogoutTime = 0;
		m_dwHeadFrameID = 0;
		m_wGuildWarRewardAmount = 0;
	}
	public override CData	CreateData() { return new GuildMemberClientData();	}
	public override CData	Clone()
	{
		IOctetsStream stream = new COctetsStream();
		CData ret;
		ret = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(ret);
		return ret;
	}
	/// <summary>
	/// Eleven fields go out in declaration order; the title, second, and the member state, eighth,
	/// are the two enums written through the COctetsStream overload.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.Marshal(m_qwAccountID);
		stream.Marshal(m_eTitle);
		os.Marshal(m_dwContribution);
		os.Marshal(m_strName);
		os.Marshal(m_dwLevel);
		os.Marshal(m_dwIcon);
		os.Marshal(m_btVipLevel);
		stream.Marshal(m_eMemberState);
		os.Marshal(m_dwLogoutTime);
		os.Marshal(m_dwHeadFrameID);
		os.Marshal(m_wGuildWarRewardAmount);
		return os;
	}
	/// <summary>
	/// Reads back in the same eleven-field order; a byte-sized VIP level sits between uint values,
	/// so its position matters as much as the others.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.UnMarshal(ref m_qwAccountID);
		stream.UnMarshal(ref m_eTitle);
		os.UnMarshal(ref m_dwContribution);
		os.UnMarshal(ref m_strName);
		os.UnMarshal(ref m_dwLevel);
		os.UnMarshal(ref m_dwIcon);
		os.UnMarshal(ref m_btVipLevel);
		stream.UnMarshal(ref m_eMemberState);
		os.UnMarshal(ref m_dwLogoutTime);
		os.UnMarshal(ref m_dwHeadFrameID);
		os.UnMarshal(ref m_wGuildWarRewardAmount);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder __csharp_temp_sb = (CStringBuilder)sb;
		sb.Marshal("GuildMemberClientData{");
		sb.Marshal("m_qwAccountID = ");
		sb.Marshal(m_qwAccountID);
		sb.Marshal(", m_eTitle = ");
		sb.Marshal(m_eTitle.ToString());
		sb.Marshal(", m_dwContribution = ");
		sb.Marshal(m_dwContribution);
		sb.Marshal(", m_strName = ");
		sb.Marshal(m_strName);
		sb.Marshal(", m_dwLevel = ");
		sb.Marshal(m_dwLevel);
		sb.Marshal(", m_dwIcon = ");
		sb.Marshal(m_dwIcon);
		sb.Marshal(", m_btVipLevel = ");
		// The byte is cast to int so that the int overload of the string builder formats it.
		sb.Marshal((int)m_btVipLevel);
		sb.Marshal(", m_eMemberState = ");
		sb.Marshal(m_eMemberState.ToString());
		sb.Marshal(", m_dwLogoutTime = ");
		sb.Marshal(m_dwLogoutTime);
		sb.Marshal(", m_dwHeadFrameID = ");
		sb.Marshal(m_dwHeadFrameID);
		sb.Marshal(", m_wGuildWarRewardAmount = ");
		sb.Marshal(m_wGuildWarRewardAmount);
		sb.Marshal("}");
		return sb;
	}//GuildMemberClientData MarshalString
};//GuildMemberClientData
