/*
 * Defines four record types that share one CData pattern. The constructor and Clear reset every
 * field to zero, an empty string or an empty collection. Marshal writes the fields to a
 * COctetsStream in a fixed order, and UnMarshal reads them back by position in that same order.
 * MarshalString renders a Name{field = value, ...} text form. Clone joins these steps: it marshals
 * the record into a fresh stream and unmarshals it into a blank instance from CreateData. Adding a
 * field therefore means editing the constructor, Clear, Marshal, UnMarshal and MarshalString
 * together, with the same position in both stream methods.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// 劫镖人信息
/// </summary>
public class RobberBriefInfo : CData
{
    public UInt64 m_qwAccountID;	// 玩家共同ID [RPCNoCheck]
    public UInt16 m_wOwnerLevel;	// 角色等级 [RPCNoCheck]
    public string m_strOwnerName;	// 玩家昵称 [RPCNoCheck]
    public UInt32 m_dwOwnerHead;	// 玩家头像 [RPCNoCheck]
    public Int32 m_nTotalGrade;	// 队伍总评分 [RPCNoCheck]
    /// <summary>
    /// Allocated once in the constructor and then reused. Clear empties this list and UnMarshal
    /// fills it without ref, so both act on this same instance, and Clear would throw
    /// NullReferenceException if it were set to null.
    /// </summary>
    public List<HeroInfo> m_oJieBiaoTeamInfo;	// 截镖队伍英雄简略信息 [RPCNoCheck]
    public UInt32 m_dwJieBiaoTime;	// 截镖开始的时间戳 [RPCNoCheck]
    public UInt32 m_dwHasRevenge;	// 是否被复仇 1/0 [RPCNoCheck]
    public UInt32 m_dwHasAttacked;	// 是否已经被劫过 1/0 [RPCNoCheck]
    public UInt32 m_dwOwnerHeadFrameID;	// 玩家头像框 [RPCNoCheck] [可选字段]
    /// <summary>
    /// The collection allocated here is the one that Clear and UnMarshal later work on in place.
    /// </summary>
    public RobberBriefInfo()
    {
        m_qwAccountID = (UInt64)0;
        m_wOwnerLevel = (UInt16)0;
        m_strOwnerName = "";
        m_dwOwnerHead = (UInt32)0;
        m_nTotalGrade = (Int32)0;
        m_oJieBiaoTeamInfo = new List<HeroInfo>();
        m_dwJieBiaoTime = (UInt32)0;
        m_dwHasRevenge = (UInt32)0;
        m_dwHasAttacked = (UInt32)0;
        m_dwOwnerHeadFrameID = (UInt32)0;
    }

    public override void Clear()
    {
        this.m_qwAccountID = (UInt64)0;
        this.m_wOwnerLevel = (UInt16)0;
        this.m_strOwnerName = "";
        this.m_dwOwnerHead = (UInt32)0;
        this.m_nTotalGrade = (Int32)0;
        // Empties the existing list rather than allocating a new one, so any other reference to
        // this list sees it emptied too.
        this.m_oJieBiaoTeamInfo.Clear();
        this.m_dwJieBiaoTime = (UInt32)0;
        this.m_dwHasRevenge = (UInt32)0;
        this.m_dwHasAttacked = (UInt32)0;
        this.m_dwOwnerHeadFrameID = (UInt32)0;
    }

    public override CData CreateData()
    {
        return new RobberBriefInfo();
    }

    /// <summary>
    /// Copies the record by a serialization round trip, not by copying fields. The copy's team list
    /// is the new instance's own list, filled from the stream, so adding to or removing from it
    /// leaves this record unchanged.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        // The blank target comes from CreateData, so a subclass that overrides CreateData also
        // controls the type that Clone returns.
        CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }

    //eMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast requires the caller's stream to be a COctetsStream; any other IOctetsStream
        // implementation throws InvalidCastException here.
        COctetsStream oOs = (COctetsStream)os;
        // This order defines the serialized layout: UInt64, UInt16, string, UInt32, Int32, hero
        // list, then four UInt32 values. UnMarshal must read in exactly this order, or every field
        // after the first mismatch is read from the wrong bytes.
        oOs.Marshal(this.m_qwAccountID);
        oOs.Marshal(this.m_wOwnerLevel);
        oOs.Marshal(this.m_strOwnerName);
        oOs.Marshal(this.m_dwOwnerHead);
        oOs.Marshal(this.m_nTotalGrade);
        oOs.Marshal(this.m_oJieBiaoTeamInfo);
        oOs.Marshal(this.m_dwJieBiaoTime);
        oOs.Marshal(this.m_dwHasRevenge);
        oOs.Marshal(this.m_dwHasAttacked);
        oOs.Marshal(this.m_dwOwnerHeadFrameID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        // Scalars and the string are passed by ref so the stream assigns the fields directly. The
        // list on the hero line is passed without ref and filled into the existing instance.
        oOs.UnMarshal(ref this.m_qwAccountID);
        oOs.UnMarshal(ref this.m_wOwnerLevel);
        oOs.UnMarshal(ref this.m_strOwnerName);
        oOs.UnMarshal(ref this.m_dwOwnerHead);
        oOs.UnMarshal(ref this.m_nTotalGrade);
        oOs.UnMarshal(this.m_oJieBiaoTeamInfo);
        oOs.UnMarshal(ref this.m_dwJieBiaoTime);
        oOs.UnMarshal(ref this.m_dwHasRevenge);
        oOs.UnMarshal(ref this.m_dwHasAttacked);
        oOs.UnMarshal(ref this.m_dwOwnerHeadFrameID);
        return os;
    }

    //eMarshalString
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // The same cast rule applies: only a CStringBuilder is accepted.
        CStringBuilder oSb = (CStringBuilder)sb;
        // Produces text such as RobberBriefInfo{m_qwAccountID = 5, m_wOwnerLevel = 30, ...}, with
        // ", " between fields and the closing brace appended at the end.
        oSb.Marshal("RobberBriefInfo").Marshal("{");
        oSb.Marshal("m_qwAccountID = ").Marshal(this.m_qwAccountID);
        oSb.Marshal(", ");
        oSb.Marshal("m_wOwnerLevel = ").Marshal(this.m_wOwnerLevel);
        oSb.Marshal(", ");
        oSb.Marshal("m_strOwnerName = ").Marshal(this.m_strOwnerName);
        oSb.Marshal(", ");
        oSb.Marshal("m_dwOwnerHead = ").Marshal(this.m_dwOwnerHead);
        oSb.Marshal(", ");
        oSb.Marshal("m_nTotalGrade = ").Marshal(this.m_nTotalGrade);
        oSb.Marshal(", ");
        // The label is written on its own, and the list is rendered by a separate call that passes
        // the list to the builder.
        oSb.Marshal("m_oJieBiaoTeamInfo = ");
        oSb.Marshal(this.m_oJieBiaoTeamInfo);
        oSb.Marshal(", ");
        oSb.Marshal("m_dwJieBiaoTime = ").Marshal(this.m_dwJieBiaoTime);
        oSb.Marshal(", ");
        oSb.Marshal("m_dwHasRevenge = ").Marshal(this.m_dwHasRevenge);
        oSb.Marshal(", ");
        oSb.Marshal("m_dwHasAttacked = ").Marshal(this.m_dwHasAttacked);
        oSb.Marshal(", ");
        oSb.Marshal("m_dwOwnerHeadFrameID = ").Marshal(this.m_dwOwnerHeadFrameID);
        oSb.Marshal("}");
        return sb;
    }
}
/// <summary>
/// 镖局配置
/// </summary>
public class YaBiaoCfg : CData
{
    public Byte m_btID;	// 镖局Id [RPCNoCheck]
    public List<Byte> m_oVipMaxRobTimes;	// vip等级对应的次数上限
    public List<Int32> m_oNewJieBiaoCost;	// VIP等级对应的开始截镖消耗元宝
    public Int32 m_nPickRate;	// 挑选镖车时间段基础评分
    public Int32 m_nSoldRate;	// 骚扰镖队时间段基础评分
    public Int32 m_nFightRate;	// 替他人护镖时间段基础评分
    /// <summary>
    /// Both lists start empty; Clear and UnMarshal then reuse these instances.
    /// </summary>
    public YaBiaoCfg()
    {
        m_btID = (Byte)0;
        m_oVipMaxRobTimes = new List<Byte>();
        m_oNewJieBiaoCost = new List<Int32>();
        m_nPickRate = (Int32)0;
        m_nSoldRate = (Int32)0;
        m_nFightRate = (Int32)0;
    }

    public override void Clear()
    {
        this.m_btID = (Byte)0;
        // Lists are emptied in place, as in the other records, so these two fields must stay
        // non-null.
        this.m_oVipMaxRobTimes.Clear();
        this.m_oNewJieBiaoCost.Clear();
        this.m_nPickRate = (Int32)0;
        this.m_nSoldRate = (Int32)0;
        this.m_nFightRate = (Int32)0;
    }

    public override CData CreateData()
    {
        return new YaBiaoCfg();
    }

    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }

    //eMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        // Layout: one byte ID, two lists, then three Int32 values. UnMarshal below mirrors this
        // order.
        oOs.Marshal(this.m_btID);
        oOs.Marshal(this.m_oVipMaxRobTimes);
        oOs.Marshal(this.m_oNewJieBiaoCost);
        oOs.Marshal(this.m_nPickRate);
        oOs.Marshal(this.m_nSoldRate);
        oOs.Marshal(this.m_nFightRate);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref this.m_btID);
        // The lists are passed without ref and filled into the instances created by the
        // constructor.
        oOs.UnMarshal(this.m_oVipMaxRobTimes);
        oOs.UnMarshal(this.m_oNewJieBiaoCost);
        oOs.UnMarshal(ref this.m_nPickRate);
        oOs.UnMarshal(ref this.m_nSoldRate);
        oOs.UnMarshal(ref this.m_nFightRate);
        return os;
    }

    //eMarshalString
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("YaBiaoCfg").Marshal("{");
        // The byte is cast to int so the call binds to the int overload of Marshal.
        oSb.Marshal("m_btID = ").Marshal((int)this.m_btID);
        oSb.Marshal(", ");
        oSb.Marshal("m_oVipMaxRobTimes = ");
        oSb.Marshal(this.m_oVipMaxRobTimes);
        oSb.Marshal(", ");
        oSb.Marshal("m_oNewJieBiaoCost = ");
        oSb.Marshal(this.m_oNewJieBiaoCost);
        oSb.Marshal(", ");
        oSb.Marshal("m_nPickRate = ").Marshal(this.m_nPickRate);
        oSb.Marshal(", ");
        oSb.Marshal("m_nSoldRate = ").Marshal(this.m_nSoldRate);
        oSb.Marshal(", ");
        oSb.Marshal("m_nFightRate = ").Marshal(this.m_nFightRate);
        oSb.Marshal("}");
        return sb;
    }
}
/// <summary>
/// 镖局数据
/// </summary>
public class YaBiaoData : CData
{
    public Byte m_btRobTimes;	// 截镖次数
    public UInt32 m_dwStartAddSecond;	// 护镖队伍加成开始秒数
    /// <summary>
    /// A nested CData object created in the constructor. Clear resets it through its own Clear
    /// instead of replacing it.
    /// </summary>
    public HeroTeamInfo m_oRobTeam;	// 最近截镖的队伍英雄编号（缓存加速）
    /// <summary>
    /// A SortedDictionary enumerates in ascending key order, whatever order the entries were added
    /// in.
    /// </summary>
    public SortedDictionary<Byte,BiaoChe> m_oBiaoChe;	// 玩家可护送的镖车信息
    public BiaoChe m_oJieBiaoBiaoChe;	// 截镖的镖车信息
    public UInt32 m_dwLastJieBiaoUpdateTime;	// 最近一次截镖刷新时间
    public Int32 m_nJieBiaoRefreshTimes;	// 截镖刷新次数
    public SortedDictionary<Byte,bool> m_oHasLooked;	// 当天看过的镖队信息
    public UInt32 m_dwMaxYaBiaoTimeToday;	// 当天护镖最高秒数
    public List<UInt32> m_oRecordYaBiaoStart;	// 记录日志
    public List<UInt32> m_oRecordYaBiaoEnd;	// 记录日志
    /// <summary>
    /// Allocates every nested object and collection. Clear and UnMarshal act only on these existing
    /// instances.
    /// </summary>
    public YaBiaoData()
    {
        m_btRobTimes = (Byte)0;
        m_dwStartAddSecond = (UInt32)0;
        m_oRobTeam = new HeroTeamInfo();
        m_oBiaoChe = new SortedDictionary<Byte,BiaoChe>();
        m_oJieBiaoBiaoChe = new BiaoChe();
        m_dwLastJieBiaoUpdateTime = (UInt32)0;
        m_nJieBiaoRefreshTimes = (Int32)0;
        m_oHasLooked = new SortedDictionary<Byte,bool>();
        m_dwMaxYaBiaoTimeToday = (UInt32)0;
        m_oRecordYaBiaoStart = new List<UInt32>();
        m_oRecordYaBiaoEnd = new List<UInt32>();
    }

    public override void Clear()
    {
        this.m_btRobTimes = (Byte)0;
        this.m_dwStartAddSecond = (UInt32)0;
        // The nested records are cleared rather than recreated, so the objects built at
        // construction stay in place; setting either to null would make this line or the one below
        // throw.
        this.m_oRobTeam.Clear();
        this.m_oBiaoChe.Clear();
        this.m_oJieBiaoBiaoChe.Clear();
        this.m_dwLastJieBiaoUpdateTime = (UInt32)0;
        this.m_nJieBiaoRefreshTimes = (Int32)0;
        this.m_oHasLooked.Clear();
        this.m_dwMaxYaBiaoTimeToday = (UInt32)0;
        this.m_oRecordYaBiaoStart.Clear();
        this.m_oRecordYaBiaoEnd.Clear();
    }

    public override CData CreateData()
    {
        return new YaBiaoData();
    }

    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }

    //eMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        // Order: byte, UInt32, team record, cart dictionary, cart record, UInt32, Int32, looked-at
        // dictionary, UInt32, then the two UInt32 lists. Each position must match UnMarshal.
        oOs.Marshal(this.m_btRobTimes);
        oOs.Marshal(this.m_dwStartAddSecond);
        oOs.Marshal(this.m_oRobTeam);
        oOs.Marshal(this.m_oBiaoChe);
        oOs.Marshal(this.m_oJieBiaoBiaoChe);
        oOs.Marshal(this.m_dwLastJieBiaoUpdateTime);
        oOs.Marshal(this.m_nJieBiaoRefreshTimes);
        oOs.Marshal(this.m_oHasLooked);
        oOs.Marshal(this.m_dwMaxYaBiaoTimeToday);
        oOs.Marshal(this.m_oRecordYaBiaoStart);
        oOs.Marshal(this.m_oRecordYaBiaoEnd);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref this.m_btRobTimes);
        oOs.UnMarshal(ref this.m_dwStartAddSecond);
        // Nested records and collections are read without ref into the existing instances; only
        // the scalar fields are assigned by ref.
        oOs.UnMarshal(this.m_oRobTeam);
        oOs.UnMarshal(this.m_oBiaoChe);
        oOs.UnMarshal(this.m_oJieBiaoBiaoChe);
        oOs.UnMarshal(ref this.m_dwLastJieBiaoUpdateTime);
        oOs.UnMarshal(ref this.m_nJieBiaoRefreshTimes);
        oOs.UnMarshal(this.m_oHasLooked);
        oOs.UnMarshal(ref this.m_dwMaxYaBiaoTimeToday);
        oOs.UnMarshal(this.m_oRecordYaBiaoStart);
        oOs.UnMarshal(this.m_oRecordYaBiaoEnd);
        return os;
    }

    //eMarshalString
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("YaBiaoData").Marshal("{");
        // The cast to int selects the int overload, as in YaBiaoCfg.
        oSb.Marshal("m_btRobTimes = ").Marshal((int)this.m_btRobTimes);
        oSb.Marshal(", ");
        oSb.Marshal("m_dwStartAddSecond = ").Marshal(this.m_dwStartAddSecond);
        oSb.Marshal(", ");
        // Nested records are chained onto the label, while dictionaries and lists are written with
        // a separate call after their label.
        oSb.Marshal("m_oRobTeam = ").Marshal(this.m_oRobTeam);
        oSb.Marshal(", ");
        oSb.Marshal("m_oBiaoChe = ");
        oSb.Marshal(this.m_oBiaoChe);
        oSb.Marshal(", ");
        oSb.Marshal("m_oJieBiaoBiaoChe = ").Marshal(this.m_oJieBiaoBiaoChe);
        oSb.Marshal(", ");
        oSb.Marshal("m_dwLastJieBiaoUpdateTime = ").Marshal(this.m_dwLastJieBiaoUpdateTime);
        oSb.Marshal(", ");
        oSb.Marshal("m_nJieBiaoRefreshTimes = ").Marshal(this.m_nJieBiaoRefreshTimes);
        oSb.Marshal(", ");
        oSb.Marshal("m_oHasLooked = ");
        oSb.Marshal(this.m_oHasLooked);
        oSb.Marshal(", ");
        oSb.Marshal("m_dwMaxYaBiaoTimeToday = ").Marshal(this.m_dwMaxYaBiaoTimeToday);
        oSb.Marshal(", ");
        oSb.Marshal("m_oRecordYaBiaoStart = ");
        oSb.Marshal(this.m_oRecordYaBiaoStart);
        oSb.Marshal(", ");
        oSb.Marshal("m_oRecordYaBiaoEnd = ");
        oSb.Marshal(this.m_oRecordYaBiaoEnd);
        oSb.Marshal("}");
        return sb;
    }
}
/// <summary>
/// 本地伤害统计信息
/// </summary>
public class YaBiaoFight : CData
{
    public Byte m_btID;	// 职业
    public UInt32 m_dwRole1;	// 角色1
    public UInt32 m_dwRole2;	// 角色2
    public UInt32 m_dwRole3;	// 角色3
    public UInt32 m_dwRole4;	// 角色4
    public Int32 m_nTotalFightingGrade;	// 队伍总评分
    public UInt16 m_wDropBagID;	// 掉落包ID
    /// <summary>
    /// All seven fields are scalars, so this record needs no preallocated objects.
    /// </summary>
    public YaBiaoFight()
    {
        m_btID = (Byte)0;
        m_dwRole1 = (UInt32)0;
        m_dwRole2 = (UInt32)0;
        m_dwRole3 = (UInt32)0;
        m_dwRole4 = (UInt32)0;
        m_nTotalFightingGrade = (Int32)0;
        m_wDropBagID = (UInt16)0;
    }

    public override void Clear()
    {
        this.m_btID = (Byte)0;
        this.m_dwRole1 = (UInt32)0;
        this.m_dwRole2 = (UInt32)0;
        this.m_dwRole3 = (UInt32)0;
        this.m_dwRole4 = (UInt32)0;
        this.m_nTotalFightingGrade = (Int32)0;
        this.m_wDropBagID = (UInt16)0;
    }

    public override CData CreateData()
    {
        return new YaBiaoFight();
    }

    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }

    //eMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        // Layout: byte, four UInt32 role values in order 1 to 4, Int32, then UInt16. Swapping any
        // two role lines here without doing the same in UnMarshal would exchange their values on
        // read.
        oOs.Marshal(this.m_btID);
        oOs.Marshal(this.m_dwRole1);
        oOs.Marshal(this.m_dwRole2);
        oOs.Marshal(this.m_dwRole3);
        oOs.Marshal(this.m_dwRole4);
        oOs.Marshal(this.m_nTotalFightingGrade);
        oOs.Marshal(this.m_wDropBagID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref this.m_btID);
        oOs.UnMarshal(ref this.m_dwRole1);
        oOs.UnMarshal(ref this.m_dwRole2);
        oOs.UnMarshal(ref this.m_dwRole3);
        oOs.UnMarshal(ref this.m_dwRole4);
        oOs.UnMarshal(ref this.m_nTotalFightingGrade);
        oOs.UnMarshal(ref this.m_wDropBagID);
        return os;
    }

    //eMarshalString
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("YaBiaoFight").Marshal("{");
        // The byte is printed through the int overload so it appears as a number.
        oSb.Marshal("m_btID = ").Marshal((int)this.m_btID);
        oSb.Marshal(", ");
        oSb.Marshal("m_dwRole1 = ").Marshal(this.m_dwRole1);
        oSb.Marshal(", ");
        oSb.Marshal("m_dwRole2 = ").Marshal(this.m_dwRole2);
        oSb.Marshal(", ");
        oSb.Marshal("m_dwRole3 = ").Marshal(this.m_dwRole3);
        oSb.Marshal(", ");
        oSb.Marshal("m_dwRole4 = ").Marshal(this.m_dwRole4);
        oSb.Marshal(", ");
        oSb.Marshal("m_nTotalFightingGrade = ").Marshal(this.m_nTotalFightingGrade);
        oSb.Marshal(", ");
        oSb.Marshal("m_wDropBagID = ").Marshal(this.m_wDropBagID);
        oSb.Marshal("}");
        return sb;
    }
}
