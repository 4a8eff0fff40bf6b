/*
 * Plain data records, each deriving from CData, that write themselves field by field to a
 * COctetsStream, rebuild themselves from one, copy themselves and render themselves as debug text.
 * Every class follows one pattern. The constructor and Clear set the same defaults. Marshal and
 * UnMarshal touch the fields in one fixed order. Clone chains CreateData, Marshal and UnMarshal to
 * produce an independent copy. Some records nest others: ChargeRankInfo embeds two OneRankInfo,
 * ChargeRankListRes holds a list of ChargeRankData, and ChargeRewardRes embeds a BattleDropInfo,
 * each written inline at its place in the parent's order. Collection and nested-object fields are
 * created once in the constructor and emptied, not replaced, by Clear, because UnMarshal fills the
 * existing instances.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using System.Net.Sockets;
using Proxy = OBBENOR;

public partial class CrazyOpenBoxCfg : CData
{
    /// <summary>
    /// Four UInt32 fields; the order in which Marshal and UnMarshal handle them is the wire layout
    /// of this record, not the declaration order.
    /// </summary>
    public UInt32 m_dwOpenBoxCount;
    public UInt32 m_dwCurrencyID;
    public UInt32 m_dwCurrencyCount;
    public UInt32 m_dwDropID;

    /// <summary>
    /// Zeroes every field, the same state Clear restores, so a new instance and a cleared one
    /// serialize identically.
    /// </summary>
    public CrazyOpenBoxCfg()
    {
        m_dwOpenBoxCount = 0;
        m_dwCurrencyID = 0;
        m_dwCurrencyCount = 0;
        m_dwDropID = 0;

    }
    /// <summary>
    /// Resets in place, so an instance can be reused for another UnMarshal without allocating a new
    /// one.
    /// </summary>
    public override void Clear()
    {
        m_dwOpenBoxCount = 0;
        m_dwCurrencyID = 0;
        m_dwCurrencyCount = 0;
        m_dwDropID = 0;

    }
    /// <summary>
    /// Used by Clone to get a blank instance of the exact runtime type before the serialized bytes
    /// are read back into it.
    /// </summary>
    public override CData CreateData() { return new CrazyOpenBoxCfg(); }
    /// <summary>
    /// Copies by round trip: this object is written into a fresh stream, then read into the new
    /// instance. The copy therefore shares no storage with the original. A field handled by both
    /// Marshal and UnMarshal is copied with no change here, while a field left out of either comes
    /// through at its default.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oClone = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oClone);
        return oClone;
    }
    /// <summary>
    /// The cast throws InvalidCastException for any IOctetsStream that is not a COctetsStream.
    /// Writes must match the order UnMarshal reads. For example, if 10, 2, 50, 7 are written for
    /// count, currency ID, currency count and drop ID, a reader that swapped its first two reads
    /// would get count 2 and currency ID 10.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_dwOpenBoxCount);
        oOs.Marshal(m_dwCurrencyID);
        oOs.Marshal(m_dwCurrencyCount);
        oOs.Marshal(m_dwDropID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        // Reads by ref straight into the fields and returns the same stream, positioned after this
        // record for whatever the caller reads next.
        oOs.UnMarshal(ref m_dwOpenBoxCount);
        oOs.UnMarshal(ref m_dwCurrencyID);
        oOs.UnMarshal(ref m_dwCurrencyCount);
        oOs.UnMarshal(ref m_dwDropID);
        return os;
    }
    
    /// <summary>
    /// Appends text of the form CrazyOpenBoxCfg{m_dwOpenBoxCount = …, m_dwCurrencyID = …, …}, with
    /// each value formatted by CStringBuilder. It returns the same builder so calls can be chained.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("CrazyOpenBoxCfg{");
        oSb.Marshal("m_dwOpenBoxCount = ");
        oSb.Marshal(m_dwOpenBoxCount);
        oSb.Marshal(", m_dwCurrencyID = ");
        oSb.Marshal(m_dwCurrencyID);
        oSb.Marshal(", m_dwCurrencyCount = ");
        oSb.Marshal(m_dwCurrencyCount);
        oSb.Marshal(", m_dwDropID = ");
        oSb.Marshal(m_dwDropID);
        oSb.Marshal("}");
        return sb;
    }
}

public partial class CrazyOpenBoxData : CData
{
    /// <summary>
    /// Both collections are allocated once in the constructor and never reassigned. UnMarshal
    /// passes them without ref and fills them in place, so they must be non-null before any read.
    /// </summary>
    public SortedDictionary<UInt32,UInt32> m_oDailyOpenBoxCountMap;
    public OBBENOR.SortedSet<UInt32> m_oHasGotOpenBoxGlobalRewardSet;

    public CrazyOpenBoxData()
    {
        m_oDailyOpenBoxCountMap = new SortedDictionary<UInt32,UInt32>();
        m_oHasGotOpenBoxGlobalRewardSet = new OBBENOR.SortedSet<UInt32>();
    }
    /// <summary>
    /// Empties the collections instead of creating new ones, keeping the instances that UnMarshal
    /// writes into.
    /// </summary>
    public override void Clear()
    {
        m_oDailyOpenBoxCountMap.Clear();
        m_oHasGotOpenBoxGlobalRewardSet.Clear();
    }
    public override CData CreateData() { return new CrazyOpenBoxData(); }
    /// <summary>
    /// CreateData runs the constructor, so the clone's map and set are its own new objects filled
    /// from the stream, and editing the clone leaves this instance unchanged.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oClone = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oClone);
        return oClone;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        // The map is written before the set; UnMarshal must read them in this same order.
        oOs.Marshal(m_oDailyOpenBoxCountMap);
        oOs.Marshal(m_oHasGotOpenBoxGlobalRewardSet);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(m_oDailyOpenBoxCountMap);
        oOs.UnMarshal(m_oHasGotOpenBoxGlobalRewardSet);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("CrazyOpenBoxData{");
        oSb.Marshal("m_oDailyOpenBoxCountMap = ");
        oSb.Marshal(m_oDailyOpenBoxCountMap);
        oSb.Marshal(", m_oHasGotOpenBoxGlobalRewardSet = ");
        oSb.Marshal(m_oHasGotOpenBoxGlobalRewardSet);
        oSb.Marshal("}");
        return sb;
    }
}

public partial class ChargeRankInfo : CData
{
    public UInt32 m_dwID;
    public OneRankInfo m_oChargeInfo;
    public OneRankInfo m_oCostInfo;

    /// <summary>
    /// Both OneRankInfo members are created here and then reused. Clear calls their own Clear, and
    /// UnMarshal reads into them in place, so neither may be null.
    /// </summary>
    public ChargeRankInfo()
    {
        m_dwID = 0;
        m_oChargeInfo = new OneRankInfo();
        m_oCostInfo = new OneRankInfo();
    }
    public override void Clear()
    {
        m_dwID = 0;
        m_oChargeInfo.Clear();
        m_oCostInfo.Clear();
    }
    public override CData CreateData() { return new ChargeRankInfo(); }
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oClone = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oClone);
        return oClone;
    }
    /// <summary>
    /// The nested records are written inline after m_dwID, so their bytes lie between the ID and
    /// the end of this record. Swapping m_oChargeInfo and m_oCostInfo in only one of Marshal or
    /// UnMarshal would exchange their contents on reading.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_dwID);
        oOs.Marshal(m_oChargeInfo);
        oOs.Marshal(m_oCostInfo);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_dwID);
        oOs.UnMarshal(m_oChargeInfo);
        oOs.UnMarshal(m_oCostInfo);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("ChargeRankInfo{");
        oSb.Marshal("m_dwID = ");
        oSb.Marshal(m_dwID);
        oSb.Marshal(", m_oChargeInfo = ");
        oSb.Marshal(m_oChargeInfo);
        oSb.Marshal(", m_oCostInfo = ");
        oSb.Marshal(m_oCostInfo);
        oSb.Marshal("}");
        return sb;
    }
}

public partial class ChargeRankListArg : CData
{
    public UInt64 m_qwAccountID;
    /// <summary>
    /// A single Byte on the wire, unlike the 64-bit account ID written before it.
    /// </summary>
    public Byte m_btType;

    public ChargeRankListArg()
    {
        m_qwAccountID = 0;
        m_btType = 0;
    }
    public override void Clear()
    {
        m_qwAccountID = 0;
        m_btType = 0;
    }
    public override CData CreateData() { return new ChargeRankListArg(); }
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oClone = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oClone);
        return oClone;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_qwAccountID);
        oOs.Marshal(m_btType);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_qwAccountID);
        oOs.UnMarshal(ref m_btType);
        return os;
    }
    
    /// <summary>
    /// The byte is widened to Int32 before being appended, so the builder's Int32 overload formats
    /// it.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("ChargeRankListArg{");
        oSb.Marshal("m_qwAccountID = ");
        oSb.Marshal(m_qwAccountID);
        oSb.Marshal(", m_btType = ");
        oSb.Marshal((Int32)m_btType);
        oSb.Marshal("}");
        return sb;
    }
}

public partial class ChargeRankListRes : CData
{
    public List<ChargeRankData> m_oRankList;
    public UInt32 m_dwRank;

    /// <summary>
    /// The list is allocated once; UnMarshal fills this existing instance, so it must not be null.
    /// </summary>
    public ChargeRankListRes()
    {
        m_oRankList = new List<ChargeRankData>();
        m_dwRank = 0;
    }
    /// <summary>
    /// Empties the list rather than replacing it, so any other holder of the same list reference
    /// sees it emptied too.
    /// </summary>
    public override void Clear()
    {
        m_oRankList.Clear();
        m_dwRank = 0;
    }
    public override CData CreateData() { return new ChargeRankListRes(); }
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oClone = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oClone);
        return oClone;
    }
    /// <summary>
    /// The list of ChargeRankData entries comes before m_dwRank. Each entry's bytes follow that
    /// entry's own Marshal order, so changing ChargeRankData changes this message's layout as well.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_oRankList);
        oOs.Marshal(m_dwRank);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(m_oRankList);
        oOs.UnMarshal(ref m_dwRank);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("ChargeRankListRes{");
        oSb.Marshal("m_oRankList = ");
        oSb.Marshal(m_oRankList);
        oSb.Marshal(", m_dwRank = ");
        oSb.Marshal(m_dwRank);
        oSb.Marshal("}");
        return sb;
    }
}

public partial class ChargeRewardArg : CData
{
    /// <summary>
    /// Written as one byte followed by the UInt32 count; these two calls must stay in the same
    /// order as the reads in UnMarshal.
    /// </summary>
    public Byte m_btType;
    public UInt32 m_dwCount;

    public ChargeRewardArg()
    {
        m_btType = 0;
        m_dwCount = 0;
    }
    public override void Clear()
    {
        m_btType = 0;
        m_dwCount = 0;
    }
    public override CData CreateData() { return new ChargeRewardArg(); }
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oClone = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oClone);
        return oClone;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_btType);
        oOs.Marshal(m_dwCount);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_btType);
        oOs.UnMarshal(ref m_dwCount);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("ChargeRewardArg{");
        oSb.Marshal("m_btType = ");
        // Widened to Int32 so the byte is formatted through the Int32 overload.
        oSb.Marshal((Int32)m_btType);
        oSb.Marshal(", m_dwCount = ");
        oSb.Marshal(m_dwCount);
        oSb.Marshal("}");
        return sb;
    }
}

public partial class ChargeRewardRes : CData
{
    /// <summary>
    /// Defaults to ECRC_SUCCESS in both the constructor and Clear, so a new or reset response
    /// reports success until another code is assigned.
    /// </summary>
    public ECliRetCode m_eResult;
    public BattleDropInfo m_oDropInfo;

    public ChargeRewardRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oDropInfo = new BattleDropInfo();
    }
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oDropInfo.Clear();
    }
    public override CData CreateData() { return new ChargeRewardRes(); }
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oClone = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oClone);
        return oClone;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        // The result code comes before the nested BattleDropInfo, which is written inline after it
        // and read back into the existing instance.
        oOs.Marshal(m_eResult);
        oOs.Marshal(m_oDropInfo);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_eResult);
        oOs.UnMarshal(m_oDropInfo);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("ChargeRewardRes{");
        oSb.Marshal("m_eResult = ");
        // Goes through ToString, so the text shows the enum member name, or the number for a value
        // with no named member.
        oSb.Marshal(m_eResult.ToString());
        oSb.Marshal(", m_oDropInfo = ");
        oSb.Marshal(m_oDropInfo);
        oSb.Marshal("}");
        return sb;
    }
}

public partial class ChargeRankData : CData
{
    public UInt64 m_qwAccountID;
    public UInt32 m_dwHeadImage;
    public string m_strName;
    public UInt32 m_dwValue;
    public UInt32 m_dwRank;
    public UInt16 m_wLevel;
    /// <summary>
    /// Six fields of mixed widths, including a string set to empty rather than null and a UInt16
    /// level. Clear resets all six to these same values.
    /// </summary>
    public ChargeRankData()
    {
        m_qwAccountID = 0;
        m_dwHeadImage = 0;
        m_strName = "";
        m_dwValue = 0;
        m_dwRank = 0;
        m_wLevel = 0;
    }
    public override void Clear()
    {
        m_qwAccountID = 0;
        m_dwHeadImage = 0;
        m_strName = "";
        m_dwValue = 0;
        m_dwRank = 0;
        m_wLevel = 0;
    }
    public override CData CreateData() { return new ChargeRankData(); }
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oClone = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oClone);
        return oClone;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_qwAccountID);
        oOs.Marshal(m_dwHeadImage);
        // The string sits between fixed-width fields, so its encoding by COctetsStream decides
        // where m_dwValue starts. UnMarshal must follow the exact same six-step order.
        oOs.Marshal(m_strName);
        oOs.Marshal(m_dwValue);
        oOs.Marshal(m_dwRank);
        oOs.Marshal(m_wLevel);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_qwAccountID);
        oOs.UnMarshal(ref m_dwHeadImage);
        oOs.UnMarshal(ref m_strName);
        oOs.UnMarshal(ref m_dwValue);
        oOs.UnMarshal(ref m_dwRank);
        oOs.UnMarshal(ref m_wLevel);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("ChargeRankData{");
        oSb.Marshal("m_qwAccountID = ");
        oSb.Marshal(m_qwAccountID);
        oSb.Marshal(", m_dwHeadImage = ");
        oSb.Marshal(m_dwHeadImage);
        oSb.Marshal(", m_strName = ");
        oSb.Marshal(m_strName);
        oSb.Marshal(", m_dwValue = ");
        oSb.Marshal(m_dwValue);
        oSb.Marshal(", m_dwRank = ");
        oSb.Marshal(m_dwRank);
        oSb.Marshal(", m_wLevel = ");
        oSb.Marshal(m_wLevel);
        oSb.Marshal("}");
        return sb;
    }
}

public partial class ChargeRankRewardCfg : CData
{
    public UInt32 m_dwID;
    public string m_strBeginTime;
    public string m_strEndTime;
    public UInt32 m_dwDelayDay;
    public SortedDictionary<UInt32,UInt32> m_oChargeReward;
    public SortedDictionary<UInt32,UInt32> m_oCostReward;
    public SortedDictionary<UInt32,UInt32> m_oChargeBox;
    public SortedDictionary<UInt32,UInt32> m_oCostBox;

    /// <summary>
    /// Four scalar fields and four UInt32-to-UInt32 sorted maps. The maps are allocated here and
    /// only emptied by Clear, because UnMarshal fills them in place.
    /// </summary>
    public ChargeRankRewardCfg()
    {
        m_dwID = 0;
        m_strBeginTime = "";
        m_strEndTime = "";
        m_dwDelayDay = 0;
        m_oChargeReward = new SortedDictionary<UInt32,UInt32>();
        m_oCostReward = new SortedDictionary<UInt32,UInt32>();
        m_oChargeBox = new SortedDictionary<UInt32,UInt32>();
        m_oCostBox = new SortedDictionary<UInt32,UInt32>();
    }
    public override void Clear()
    {
        m_dwID = 0;
        m_strBeginTime = "";
        m_strEndTime = "";
        m_dwDelayDay = 0;
        m_oChargeReward.Clear();
        m_oCostReward.Clear();
        m_oChargeBox.Clear();
        m_oCostBox.Clear();
    }
    public override CData CreateData() { return new ChargeRankRewardCfg(); }
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oClone = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oClone);
        return oClone;
    }
    /// <summary>
    /// Writes the ID, the two strings, the delay, then the four maps. A new field must take the
    /// same position here and in UnMarshal, or every later value is read from the wrong bytes.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_dwID);
        oOs.Marshal(m_strBeginTime);
        oOs.Marshal(m_strEndTime);
        oOs.Marshal(m_dwDelayDay);
        oOs.Marshal(m_oChargeReward);
        oOs.Marshal(m_oCostReward);
        oOs.Marshal(m_oChargeBox);
        oOs.Marshal(m_oCostBox);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_dwID);
        oOs.UnMarshal(ref m_strBeginTime);
        oOs.UnMarshal(ref m_strEndTime);
        oOs.UnMarshal(ref m_dwDelayDay);
        // The maps are read in the order charge reward, cost reward, charge box, cost box, the
        // same order Marshal writes them.
        oOs.UnMarshal(m_oChargeReward);
        oOs.UnMarshal(m_oCostReward);
        oOs.UnMarshal(m_oChargeBox);
        oOs.UnMarshal(m_oCostBox);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("ChargeRankRewardCfg{");
        oSb.Marshal("m_dwID = ");
        oSb.Marshal(m_dwID);
        oSb.Marshal(", m_strBeginTime = ");
        oSb.Marshal(m_strBeginTime);
        oSb.Marshal(", m_strEndTime = ");
        oSb.Marshal(m_strEndTime);
        oSb.Marshal(", m_dwDelayDay = ");
        oSb.Marshal(m_dwDelayDay);
        oSb.Marshal(", m_oChargeReward = ");
        oSb.Marshal(m_oChargeReward);
        oSb.Marshal(", m_oCostReward = ");
        oSb.Marshal(m_oCostReward);
        oSb.Marshal(", m_oChargeBox = ");
        oSb.Marshal(m_oChargeBox);
        oSb.Marshal(", m_oCostBox = ");
        oSb.Marshal(m_oCostBox);
        oSb.Marshal("}");
        return sb;
    }
}

public partial class CollateralsInfo : CData
{
    public UInt32 m_dwIndex;
    public UInt32 m_dwCurrentCost;
    public UInt32 m_dwTotalCost;

    /// <summary>
    /// All three values start at zero. The record itself applies no check linking m_dwCurrentCost
    /// to m_dwTotalCost.
    /// </summary>
    public CollateralsInfo()
    {
        m_dwIndex = 0;
        m_dwCurrentCost = 0;
        m_dwTotalCost = 0;
    }
    public override void Clear()
    {
        m_dwIndex = 0;
        m_dwCurrentCost = 0;
        m_dwTotalCost = 0;
    }
    public override CData CreateData() { return new CollateralsInfo(); }
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oClone = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oClone);
        return oClone;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        // Wire order is index, current cost, then total cost, matching the reads in UnMarshal.
        oOs.Marshal(m_dwIndex);
        oOs.Marshal(m_dwCurrentCost);
        oOs.Marshal(m_dwTotalCost);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_dwIndex);
        oOs.UnMarshal(ref m_dwCurrentCost);
        oOs.UnMarshal(ref m_dwTotalCost);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("CollateralsInfo{");
        oSb.Marshal("m_dwIndex = ");
        oSb.Marshal(m_dwIndex);
        oSb.Marshal(", m_dwCurrentCost = ");
        oSb.Marshal(m_dwCurrentCost);
        oSb.Marshal(", m_dwTotalCost = ");
        oSb.Marshal(m_dwTotalCost);
        oSb.Marshal("}");
        return sb;
    }
}

public partial class CrazyOpenBoxDailyRankRewardCfg : CData
{
    public UInt32 m_dwRank;
    /// <summary>
    /// Signed, unlike the other numeric fields in this file, so it goes through the Int32 Marshal
    /// overload and can hold negative values.
    /// </summary>
    public Int32 m_nDropID;

    public CrazyOpenBoxDailyRankRewardCfg()
    {
        m_dwRank = 0;
        m_nDropID = 0;
    }
    public override void Clear()
    {
        m_dwRank = 0;
        m_nDropID = 0;
    }
    public override CData CreateData() { return new CrazyOpenBoxDailyRankRewardCfg(); }
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oClone = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oClone);
        return oClone;
    }
    /// <summary>
    /// Writes the unsigned rank, then the signed drop ID. UnMarshal reads them by ref into fields
    /// of the same types, so the overloads on both sides match.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_dwRank);
        oOs.Marshal(m_nDropID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_dwRank);
        oOs.UnMarshal(ref m_nDropID);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("CrazyOpenBoxDailyRankRewardCfg{");
        oSb.Marshal("m_dwRank = ");
        oSb.Marshal(m_dwRank);
        oSb.Marshal(", m_nDropID = ");
        oSb.Marshal(m_nDropID);
        oSb.Marshal("}");
        return sb;
    }
}
