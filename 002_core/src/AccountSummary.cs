/*
 * Holds one account's stored game state (charge data, heroes and teams, mail, chats, friends,
 * arena and PK data, item stores and event records) as a single serialisable record. The
 * constructor allocates every member, so after construction none is null. Clear empties those same
 * objects in place. Marshal and UnMarshal write and read the fields in one fixed sequence. Clone
 * reuses that round trip, and MarshalString produces a labelled text dump for reading.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// `AccountSketch`
/// </summary>
public class AccountSummary : CData
{
	/// <summary>
	/// `oChargeInfo`
	///  
	/// </summary>
	public ChargeInfo m_oChargeInfo;

	/// <summary>
	/// `该账户信息`
	///  
	/// </summary>
	public AccountSummaryInfo m_oAccountSummaryInfo;

	/// <summary>
	/// `账户武将列表`
	///  
	/// </summary>
	public SortedDictionary<uint, HeroInfo> m_oHeroList;

	/// <summary>
	/// `武将阵形`
	///  
	/// </summary>
	public List<HeroTeamInfo> m_oVecHeroTeamInfo;

	/// <summary>
	/// `邮包`
	///  
	/// </summary>
	public MailBagDBData m_oMailBag;

	/// <summary>
	/// `私聊系统记录`
	///  
	/// </summary>
	public List<ChatMessageDBNode> m_oPrivateChatHistory;

	/// <summary>
	/// `好友系统记录`
	///  
	/// </summary>
	public AccountFriendDBData m_oFriendData;

	/// <summary>
	/// `竞技场信息`
	///  
	/// </summary>
	public ArenaDBData m_oArenaData;

	/// <summary>
	/// `押镖信息`
	///  
	/// </summary>
	public YaBiaoData m_oYaBiaoData;

	/// <summary>
	/// `dwNextRecvGlobalMailIndex`
	///  
	/// </summary>
	public uint m_dwNextRecvGlobalMailIndex;

	/// <summary>
	/// `oZhengBaData`
	///  
	/// </summary>
	public ZhengBaData m_oZhengBaData;

	/// <summary>
	/// `萌新抽卡信息`
	///  
	/// </summary>
	public SortedDictionary<ushort, NewbieCard> m_oNewbieCardInfo;

	/// <summary>
	/// `每次升级的时间`
	///  
	/// </summary>
	public List<UInt32> m_oLevelupTime;

	/// <summary>
	/// `每级的 奖励`
	///  
	/// </summary>
	public LevelGoodsInfo m_oLevelGoods;

	/// <summary>
	/// `m_oWeaponStore`
	///  
	/// </summary>
	public SortedDictionary<uint, WeaponInfo> m_oWeaponStore;

	/// <summary>
	/// `每次神装升级的时间`
	///  
	/// </summary>
	public List<UInt32> m_oShenLevelupTime;

	/// <summary>
	/// `PK2V2数据`
	///  
	/// </summary>
	public PK2V2Data m_oPK2V2Data;

	/// <summary>
	/// `每级神装的 奖励`
	///  
	/// </summary>
	public ShenLevelGoodsInfo m_oShenLevelGoods;

	/// <summary>
	/// `征讨令请求数据`
	///  
	/// </summary>
	public SortedDictionary<ulong, SummonBossInvite> m_oSummonBossInviteInfo;

	/// <summary>
	/// `宝石数据`
	///  
	/// </summary>
	public SortedDictionary<uint, GemstoneData> m_oGemstones;

	/// <summary>
	/// `m_oFakeN`
	///  
	/// </summary>
	public SortedDictionary<byte, UInt16> m_oFakeN;

	/// <summary>
	/// `m_oGodblessStore`
	///  
	/// </summary>
	public SortedDictionary<uint, GodblessItem> m_oGodblessStore;

	/// <summary>
	/// `NewPK2V2数据`
	///  
	/// </summary>
	public NewPK2V2Data m_oNewPK2V2Data;

	/// <summary>
	/// `内丹`
	///  
	/// </summary>
	public List<NeidanData> m_oNeidanStore;

	/// <summary>
	/// `疯狂开箱`
	///  
	/// </summary>
	public SortedDictionary<uint, CrazyOpenBoxData> m_oCrazyOpenBoxInfo;

	/// <summary>
	/// `充值排行帐户信息`
	///  
	/// </summary>
	public ChargeRankInfo m_oChargeRankInfo;

	/// <summary>
	/// Allocates every member up front so that Clear, Marshal and UnMarshal can call into each
	/// field without null checks.
	/// </summary>
	public AccountSummary()
	{
		m_oChargeInfo = new ChargeInfo();
		m_oAccountSummaryInfo = new AccountSummaryInfo();
		m_oHeroList = new SortedDictionary<uint, HeroInfo>();
		m_oVecHeroTeamInfo = new List<HeroTeamInfo>();
		m_oMailBag = new MailBagDBData();
		m_oPrivateChatHistory = new List<ChatMessageDBNode>();
		m_oFriendData = new AccountFriendDBData();
		m_oArenaData = new ArenaDBData();
		m_oYaBiaoData = new YaBiaoData();
		// The global mail index starts at 0. Clear resets it to this same value.
		m_dwNextRecvGlobalMailIndex = 0;
		m_oZhengBaData = new ZhengBaData();
		m_oNewbieCardInfo = new SortedDictionary<ushort, NewbieCard>();
		m_oLevelupTime = new List<UInt32>();
		m_oLevelGoods = new LevelGoodsInfo();
		m_oWeaponStore = new SortedDictionary<uint, WeaponInfo>();
		m_oShenLevelupTime = new List<UInt32>();
		m_oPK2V2Data = new PK2V2Data();
		m_oShenLevelGoods = new ShenLevelGoodsInfo();
		m_oSummonBossInviteInfo = new SortedDictionary<ulong, SummonBossInvite>();
		m_oGemstones = new SortedDictionary<uint, GemstoneData>();
		m_oFakeN = new SortedDictionary<byte, UInt16>();
		m_oGodblessStore = new SortedDictionary<uint, GodblessItem>();
		m_oNewPK2V2Data = new NewPK2V2Data();
		m_oNeidanStore = new List<NeidanData>();
		m_oCrazyOpenBoxInfo = new SortedDictionary<uint, CrazyOpenBoxData>();
		m_oChargeRankInfo = new ChargeRankInfo();
	}

	/// <summary>
	/// Function Clear
	/// </summary>
	public override void Clear()
	{
		// Empties each member in place rather than replacing it, so the objects built by the
		// constructor stay the ones in use. The plain uint counter is the only field that is
		// assigned instead of cleared.
		m_oChargeInfo.Clear();
		m_oAccountSummaryInfo.Clear();
		m_oHeroList.Clear();
		m_oVecHeroTeamInfo.Clear();
		m_oMailBag.Clear();
		m_oPrivateChatHistory.Clear();
		m_oFriendData.Clear();
		m_oArenaData.Clear();
		m_oYaBiaoData.Clear();
		// Returns the counter to the constructor's start value of 0.
		m_dwNextRecvGlobalMailIndex = 0;
		m_oZhengBaData.Clear();
		m_oNewbieCardInfo.Clear();
		m_oLevelupTime.Clear();
		m_oLevelGoods.Clear();
		m_oWeaponStore.Clear();
		m_oShenLevelupTime.Clear();
		m_oPK2V2Data.Clear();
		m_oShenLevelGoods.Clear();
		m_oSummonBossInviteInfo.Clear();
		m_oGemstones.Clear();
		m_oFakeN.Clear();
		m_oGodblessStore.Clear();
		m_oNewPK2V2Data.Clear();
		m_oNeidanStore.Clear();
		m_oCrazyOpenBoxInfo.Clear();
		m_oChargeRankInfo.Clear();
	}


	/// <summary>
	/// Supplies a new, empty instance of this exact type, which Clone then fills from the stream.
	/// </summary>
	public override CData CreateData()
	{
		return new AccountSummary();
	}

	public override CData Clone()
	{
		// Clone copies by serialising rather than by field assignment. It writes this object into
		// a fresh stream and reads that stream back into the instance from CreateData, so the copy
		// holds exactly what Marshal writes.
		IOctetsStream os = new COctetsStream();
		CData o = CreateData();
		os.Marshal(this);
		os.UnMarshal(o);
		return o;
	}


	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The dictionary and list overloads are called on the concrete COctetsStream, so the cast
		// is needed for them. Passing any other IOctetsStream implementation throws
		// InvalidCastException here, before anything is written.
		COctetsStream oos = (COctetsStream)os;
		// Fields are written in a fixed sequence that UnMarshal reads back position by position. A
		// field added, removed or moved in only one of the two methods shifts every later field
		// out of step.
		os.Marshal(m_oChargeInfo);
		os.Marshal(m_oAccountSummaryInfo);
		oos.Marshal(m_oHeroList);
		oos.Marshal(m_oVecHeroTeamInfo);
		os.Marshal(m_oMailBag);
		oos.Marshal(m_oPrivateChatHistory);
		os.Marshal(m_oFriendData);
		os.Marshal(m_oArenaData);
		os.Marshal(m_oYaBiaoData);
		// The uint is written by value here, while the matching read at that position takes it by
		// ref so that it can assign the field.
		os.Marshal(m_dwNextRecvGlobalMailIndex);
		os.Marshal(m_oZhengBaData);
		oos.Marshal(m_oNewbieCardInfo);
		oos.Marshal(m_oLevelupTime);
		os.Marshal(m_oLevelGoods);
		oos.Marshal(m_oWeaponStore);
		oos.Marshal(m_oShenLevelupTime);
		os.Marshal(m_oPK2V2Data);
		os.Marshal(m_oShenLevelGoods);
		oos.Marshal(m_oSummonBossInviteInfo);
		oos.Marshal(m_oGemstones);
		oos.Marshal(m_oFakeN);
		oos.Marshal(m_oGodblessStore);
		os.Marshal(m_oNewPK2V2Data);
		oos.Marshal(m_oNeidanStore);
		oos.Marshal(m_oCrazyOpenBoxInfo);
		os.Marshal(m_oChargeRankInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// The same cast as in Marshal is needed for the collection overloads, and it throws for
		// any stream that is not a COctetsStream.
		COctetsStream oos = (COctetsStream)os;
		// Reads into the objects the constructor already allocated, in the exact order Marshal
		// wrote them. On a reused instance, call Clear first if leftover contents must not carry
		// over.
		os.UnMarshal(m_oChargeInfo);
		os.UnMarshal(m_oAccountSummaryInfo);
		oos.UnMarshal(m_oHeroList);
		oos.UnMarshal(m_oVecHeroTeamInfo);
		os.UnMarshal(m_oMailBag);
		oos.UnMarshal(m_oPrivateChatHistory);
		os.UnMarshal(m_oFriendData);
		os.UnMarshal(m_oArenaData);
		os.UnMarshal(m_oYaBiaoData);
		// The value is passed by ref because a uint is a value type and could not otherwise be
		// assigned by the stream.
		os.UnMarshal(ref m_dwNextRecvGlobalMailIndex);
		os.UnMarshal(m_oZhengBaData);
		oos.UnMarshal(m_oNewbieCardInfo);
		oos.UnMarshal(m_oLevelupTime);
		os.UnMarshal(m_oLevelGoods);
		oos.UnMarshal(m_oWeaponStore);
		oos.UnMarshal(m_oShenLevelupTime);
		os.UnMarshal(m_oPK2V2Data);
		os.UnMarshal(m_oShenLevelGoods);
		oos.UnMarshal(m_oSummonBossInviteInfo);
		oos.UnMarshal(m_oGemstones);
		oos.UnMarshal(m_oFakeN);
		oos.UnMarshal(m_oGodblessStore);
		os.UnMarshal(m_oNewPK2V2Data);
		oos.UnMarshal(m_oNeidanStore);
		oos.UnMarshal(m_oCrazyOpenBoxInfo);
		os.UnMarshal(m_oChargeRankInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// The cast gives access to the collection overloads of CStringBuilder and throws
		// InvalidCastException for any other IStringBuilder.
		CStringBuilder oos = (CStringBuilder)sb;
		// Output takes the form AccountSummary{m_oChargeInfo = ..., m_oAccountSummaryInfo = ...,
		// ...}. Each field name is written as a literal label just before its value.
		sb.Marshal("AccountSummary{");
		sb.Marshal("m_oChargeInfo = ");
		sb.Marshal(m_oChargeInfo);
		sb.Marshal(", m_oAccountSummaryInfo = ");
		sb.Marshal(m_oAccountSummaryInfo);
		sb.Marshal(", m_oHeroList = ");
		oos.Marshal(m_oHeroList);
		sb.Marshal(", m_oVecHeroTeamInfo = ");
		oos.Marshal(m_oVecHeroTeamInfo);
		sb.Marshal(", m_oMailBag = ");
		sb.Marshal(m_oMailBag);
		sb.Marshal(", m_oFriendData = ");
		sb.Marshal(m_oFriendData);
		sb.Marshal(", m_oArenaData = ");
		sb.Marshal(m_oArenaData);
		sb.Marshal(", m_oYaBiaoData = ");
		sb.Marshal(m_oYaBiaoData);
		sb.Marshal(", m_dwNextRecvGlobalMailIndex = ");
		sb.Marshal(m_dwNextRecvGlobalMailIndex);
		sb.Marshal(", m_oZhengBaData = ");
		sb.Marshal(m_oZhengBaData);
		sb.Marshal(", m_oNewbieCardInfo = ");
		oos.Marshal(m_oNewbieCardInfo);
		sb.Marshal(", m_oLevelupTime = ");
		oos.Marshal(m_oLevelupTime);
		sb.Marshal(", m_oLevelGoods = ");
		sb.Marshal(m_oLevelGoods);
		sb.Marshal(", m_oWeaponStore = ");
		oos.Marshal(m_oWeaponStore);
		sb.Marshal(", m_oShenLevelupTime = ");
		oos.Marshal(m_oShenLevelupTime);
		sb.Marshal(", m_oPK2V2Data = ");
		sb.Marshal(m_oPK2V2Data);
		sb.Marshal(", m_oShenLevelGoods = ");
		sb.Marshal(m_oShenLevelGoods);
		sb.Marshal(", m_oSummonBossInviteInfo = ");
		oos.Marshal(m_oSummonBossInviteInfo);
		sb.Marshal(", m_oGemstones = ");
		oos.Marshal(m_oGemstones);
		sb.Marshal(", m_oFakeN = ");
		oos.Marshal(m_oFakeN);
		sb.Marshal(", m_oGodblessStore = ");
		oos.Marshal(m_oGodblessStore);
		sb.Marshal(", m_oNewPK2V2Data = ");
		sb.Marshal(m_oNewPK2V2Data);
		sb.Marshal(", m_oNeidanStore = ");
		oos.Marshal(m_oNeidanStore);
		sb.Marshal(", m_oCrazyOpenBoxInfo = ");
		oos.Marshal(m_oCrazyOpenBoxInfo);
		sb.Marshal(", m_oChargeRankInfo = ");
		sb.Marshal(m_oChargeRankInfo);
		// Closes the brace opened by the first label and returns the same builder, so calls can be
		// chained.
		sb.Marshal("}");
		return sb;
	}

}
