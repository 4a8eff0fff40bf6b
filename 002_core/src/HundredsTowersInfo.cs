/*
 * Gathers one record of tower state: counters and timestamps, star and layer box sets, per-key
 * detail records, a team, buff lists, and pending money and items. The collections and the team
 * object are created once in the constructor, and afterwards they are only emptied by Clear or
 * filled by UnMarshal. UnMarshal passes them without ref, so they must not be null when a stream
 * is read. Marshal and UnMarshal walk the twenty-one fields in one identical order, and Clone
 * depends on that to copy the record through a stream.
 */
using System.Collections.Generic;
using OBBENOR;

public class HundredsTowersInfo : CData
{
	public uint m_dwLastStarChangedTime;
	public uint m_dwLeftCount;
	public uint m_dwResetCount;
	/// <summary>
	/// Qualified as OBBENOR.SortedSet because System.Collections.Generic, also imported here, has a
	/// SortedSet of its own, and the bare name would be ambiguous.
	/// </summary>
	public OBBENOR.SortedSet<ushort> m_oStarBoxInfo;
	/// <summary>
	/// SortedDictionary keeps the uint keys in ascending order, so enumeration and any output built
	/// from it follow key order rather than insertion order.
	/// </summary>
	public SortedDictionary<uint, HundredsTowersDetailInfo> m_oHundredsTowersDetails;
	public uint m_dwCurrentLayer;
	public uint m_dwTotalStars;
	public ushort m_wCurrentNpcID;
	public HeroTeamInfo m_oTowersTeam;
	public bool m_bSavedProcess;
	public bool m_bUsedToTheTop;
	public List<TowersBuffValueInfo> m_oBuffList;
	public List<TowersBuffValueInfo> m_oRandomBuffList;
	public uint m_dwCurrentTotalStars;
	public bool m_bAlreadyBuy;
	public bool m_bAlreadyTop;
	public uint m_dwLastLayer;
	/// <summary>
	/// Qualified for the same reason as m_oStarBoxInfo, with uint elements instead of ushort.
	/// </summary>
	public OBBENOR.SortedSet<uint> m_oLayerBoxInfo;
	public uint m_dwTempMoney;
	public uint m_dwTempYuanbao;
	public List<ItemChangeInfo> m_oTempItems;
	/// <summary>
	/// Allocates every collection and the team here so that Clear and UnMarshal can work on them in
	/// place. Numbers start at zero and flags at false.
	/// </summary>
	public HundredsTowersInfo()
	{
		m_dwLastStarChangedTime = 0u;
		m_dwLeftCount = 0u;
		m_dwResetCount = 0u;
		m_oStarBoxInfo = new OBBENOR.SortedSet<ushort>();
		m_oHundredsTowersDetails = new SortedDictionary<uint, HundredsTowersDetailInfo>();
		m_dwCurrentLayer = 0u;
		m_dwTotalStars = 0u;
		m_wCurrentNpcID = 0;
		m_oTowersTeam = new HeroTeamInfo();
		m_bSavedProcess = false;
		m_bUsedToTheTop = false;
		m_oBuffList = new List<TowersBuffValueInfo>();
		m_oRandomBuffList = new List<TowersBuffValueInfo>();
		m_dwCurrentTotalStars = 0u;
		m_bAlreadyBuy = false;
		m_bAlreadyTop = false;
		m_dwLastLayer = 0u;
		m_oLayerBoxInfo = new OBBENOR.SortedSet<uint>();
		m_dwTempMoney = 0u;
		m_dwTempYuanbao = 0u;
		m_oTempItems = new List<ItemChangeInfo>();
	}
	/// <summary>
	/// Empties the existing collections instead of replacing them, so any other holder of a
	/// reference to one of these lists or sets sees it emptied. The team is reset through its own
	/// Clear.
	/// </summary>
	public override void Clear()
	{
		m_dwLastStarChangedTime = 0u;
		m_dwLeftCount = 0u;
		m_dwResetCount = 0u;
		m_oStarBoxInfo.Clear();
		m_oHundredsTowersDetails.Clear();
		m_dwCurrentLayer = 0u;
		m_dwTotalStars = 0u;
		m_wCurrentNpcID = 0;
		m_oTowersTeam.Clear();
		m_bSavedProcess = false;
		m_bUsedToTheTop = false;
		m_oBuffList.Clear();
		m_oRandomBuffList.Clear();
		m_dwCurrentTotalStars = 0u;
		m_bAlreadyBuy = false;
		m_bAlreadyTop = false;
		m_dwLastLayer = 0u;
		m_oLayerBoxInfo.Clear();
		m_dwTempMoney = 0u;
		m_dwTempYuanbao = 0u;
		m_oTempItems.Clear();
	}
	public override CData CreateData()
	{
		HundredsTowersInfo obj = new HundredsTowersInfo();
		return obj;
	}
	public override CData Clone()
	{
		// The copy keeps the collections and team that its own constructor made, filled from the
		// stream, so it shares none of those containers with this object.
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}
	/// <summary>
	/// This sequence is the wire layout. UnMarshal must read in exactly the same order, because any
	/// mismatch shifts every later field. For example, swapping m_dwCurrentLayer and m_dwTotalStars
	/// on one side would silently exchange their values.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_dwLastStarChangedTime);
		cOctetsStream.Marshal(m_dwLeftCount);
		cOctetsStream.Marshal(m_dwResetCount);
		cOctetsStream.Marshal(m_oStarBoxInfo);
		cOctetsStream.Marshal(m_oHundredsTowersDetails);
		cOctetsStream.Marshal(m_dwCurrentLayer);
		cOctetsStream.Marshal(m_dwTotalStars);
		cOctetsStream.Marshal(m_wCurrentNpcID);
		cOctetsStream.Marshal(m_oTowersTeam);
		cOctetsStream.Marshal(m_bSavedProcess);
		cOctetsStream.Marshal(m_bUsedToTheTop);
		cOctetsStream.Marshal(m_oBuffList);
		cOctetsStream.Marshal(m_oRandomBuffList);
		cOctetsStream.Marshal(m_dwCurrentTotalStars);
		cOctetsStream.Marshal(m_bAlreadyBuy);
		cOctetsStream.Marshal(m_bAlreadyTop);
		cOctetsStream.Marshal(m_dwLastLayer);
		cOctetsStream.Marshal(m_oLayerBoxInfo);
		cOctetsStream.Marshal(m_dwTempMoney);
		cOctetsStream.Marshal(m_dwTempYuanbao);
		cOctetsStream.Marshal(m_oTempItems);
		return os;
	}
	/// <summary>
	/// Scalars and flags are read through ref. The collections and m_oTowersTeam are filled through
	/// the instances the constructor made.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwLastStarChangedTime);
		cOctetsStream.UnMarshal(ref m_dwLeftCount);
		cOctetsStream.UnMarshal(ref m_dwResetCount);
		cOctetsStream.UnMarshal(m_oStarBoxInfo);
		cOctetsStream.UnMarshal(m_oHundredsTowersDetails);
		cOctetsStream.UnMarshal(ref m_dwCurrentLayer);
		cOctetsStream.UnMarshal(ref m_dwTotalStars);
		cOctetsStream.UnMarshal(ref m_wCurrentNpcID);
		cOctetsStream.UnMarshal(m_oTowersTeam);
		cOctetsStream.UnMarshal(ref m_bSavedProcess);
		cOctetsStream.UnMarshal(ref m_bUsedToTheTop);
		cOctetsStream.UnMarshal(m_oBuffList);
		cOctetsStream.UnMarshal(m_oRandomBuffList);
		cOctetsStream.UnMarshal(ref m_dwCurrentTotalStars);
		cOctetsStream.UnMarshal(ref m_bAlreadyBuy);
		cOctetsStream.UnMarshal(ref m_bAlreadyTop);
		cOctetsStream.UnMarshal(ref m_dwLastLayer);
		cOctetsStream.UnMarshal(m_oLayerBoxInfo);
		cOctetsStream.UnMarshal(ref m_dwTempMoney);
		cOctetsStream.UnMarshal(ref m_dwTempYuanbao);
		cOctetsStream.UnMarshal(m_oTempItems);
		return os;
	}
	/// <summary>
	/// Builds debug text of the form HundredsTowersInfo{m_dwLastStarChangedTime = value, ...}.
	/// Nested objects and collections are formatted by CStringBuilder's own Marshal overloads.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("HundredsTowersInfo{");
		cStringBuilder.Marshal("m_dwLastStarChangedTime = ");
		cStringBuilder.Marshal(m_dwLastStarChangedTime);
		cStringBuilder.Marshal(", m_dwLeftCount = ");
		cStringBuilder.Marshal(m_dwLeftCount);
		cStringBuilder.Marshal(", m_dwResetCount = ");
		cStringBuilder.Marshal(m_dwResetCount);
		cStringBuilder.Marshal(", m_oStarBoxInfo = ");
		cStringBuilder.Marshal(m_oStarBoxInfo);
		cStringBuilder.Marshal(", m_oHundredsTowersDetails = ");
		cStringBuilder.Marshal(m_oHundredsTowersDetails);
		cStringBuilder.Marshal(", m_dwCurrentLayer = ");
		cStringBuilder.Marshal(m_dwCurrentLayer);
		cStringBuilder.Marshal(", m_dwTotalStars = ");
		cStringBuilder.Marshal(m_dwTotalStars);
		cStringBuilder.Marshal(", m_wCurrentNpcID = ");
		cStringBuilder.Marshal(m_wCurrentNpcID);
		cStringBuilder.Marshal(", m_oTowersTeam = ");
		cStringBuilder.Marshal(m_oTowersTeam);
		cStringBuilder.Marshal(", m_bSavedProcess = ");
		cStringBuilder.Marshal(m_bSavedProcess);
		cStringBuilder.Marshal(", m_bUsedToTheTop = ");
		cStringBuilder.Marshal(m_bUsedToTheTop);
		cStringBuilder.Marshal(", m_oBuffList = ");
		cStringBuilder.Marshal(m_oBuffList);
		cStringBuilder.Marshal(", m_oRandomBuffList = ");
		cStringBuilder.Marshal(m_oRandomBuffList);
		cStringBuilder.Marshal(", m_dwCurrentTotalStars = ");
		cStringBuilder.Marshal(m_dwCurrentTotalStars);
		cStringBuilder.Marshal(", m_bAlreadyBuy = ");
		cStringBuilder.Marshal(m_bAlreadyBuy);
		cStringBuilder.Marshal(", m_bAlreadyTop = ");
		cStringBuilder.Marshal(m_bAlreadyTop);
		cStringBuilder.Marshal(", m_dwLastLayer = ");
		cStringBuilder.Marshal(m_dwLastLayer);
		cStringBuilder.Marshal(", m_oLayerBoxInfo = ");
		cStringBuilder.Marshal(m_oLayerBoxInfo);
		cStringBuilder.Marshal(", m_dwTempMoney = ");
		cStringBuilder.Marshal(m_dwTempMoney);
		cStringBuilder.Marshal(", m_dwTempYuanbao = ");
		cStringBuilder.Marshal(m_dwTempYuanbao);
		cStringBuilder.Marshal(", m_oTempItems = ");
		cStringBuilder.Marshal(m_oTempItems);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
