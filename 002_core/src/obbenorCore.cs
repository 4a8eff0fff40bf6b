/*
 * Defines plain data records that move between parts of the program as ordered binary streams.
 * Each record derives CData and overrides the same six members. Marshal writes the fields to a
 * COctetsStream in declaration order, and UnMarshal reads them back in that same order, so the two
 * must stay matched field for field. Clone builds on both: it writes the object into a scratch
 * stream and reads it into a new instance from CreateData. Clear restores the constructor
 * defaults, emptying collections in place, and MarshalString renders a readable Name{field =
 * value, ...} text through a CStringBuilder.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OBBENOR;


/// <summary>
/// Record holding an item id, a list of ItemChangeInfo entries, a drop id and a price. The list is
/// the only field passed to COctetsStream's own methods rather than to the IOctetsStream overloads.
/// </summary>
public class FestivalItemCfg : CData
{
    public uint m_dwItemID;
    /// <summary>
    /// Created once in the constructor and never reassigned, so code holding this list reference
    /// keeps seeing the live contents after Clear or UnMarshal.
    /// </summary>
    public List<ItemChangeInfo> m_oNeedItems;
    public uint m_dwDropID;
    public uint m_dwPrice;

    public FestivalItemCfg()
    {
        m_dwItemID = 0;
        m_oNeedItems = new List<ItemChangeInfo>();
        m_dwDropID = 0;
        m_dwPrice = 0;
    }


    /// <summary>
    /// Resets to the same values the constructor sets. When a field is added, both places need the
    /// new default, or a cleared object will differ from a new one.
    /// </summary>
    public override void Clear()
    {
        m_dwItemID = 0;
        // Empties the existing list instead of allocating a new one, so the object reference is
        // kept.
        m_oNeedItems.Clear();
        m_dwDropID = 0;
        m_dwPrice = 0;
    }

    /// <summary>
    /// Factory that Clone uses to get a blank instance of the exact type to read into.
    /// </summary>
    public override CData CreateData()
    {
        return new FestivalItemCfg();
    }

    /// <summary>
    /// Deep copy by round trip: the current fields are written to a fresh stream, then read into a
    /// new instance from CreateData. The copy's list comes from its own constructor, so it is a
    /// separate object. Because that list starts empty, it ends up holding exactly the marshalled
    /// entries.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream ocs = new COctetsStream();
        CData ret = CreateData();
        ((IOctetsStream)ocs).Marshal(this);
        ((IOctetsStream)ocs).UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// Writes four values in fixed order: item id, need list, drop id, price. Nothing in the stream
    /// names a field, so UnMarshal must read them back in this exact order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // Explicit cast to the concrete stream type. Passing any other IOctetsStream
        // implementation throws InvalidCastException here.
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).Marshal(m_dwItemID);
        // The list goes through COctetsStream's own Marshal overload. The scalar fields above and
        // below are routed through the IOctetsStream interface by the cast.
        ocs.Marshal(m_oNeedItems);
        ((IOctetsStream)ocs).Marshal(m_dwDropID);
        ((IOctetsStream)ocs).Marshal(m_dwPrice);
        // Returns the stream that was passed in, so callers can chain further writes on the same
        // object.
        return os;
    }

    /// <summary>
    /// Mirror of Marshal: reads into the fields by ref in the same order. Swapping two lines on
    /// only one side misaligns every later value.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).UnMarshal(ref m_dwItemID);
        // Fills the existing list object rather than assigning a new one.
        ocs.UnMarshal(m_oNeedItems);
        ((IOctetsStream)ocs).UnMarshal(ref m_dwDropID);
        ((IOctetsStream)ocs).UnMarshal(ref m_dwPrice);
        return os;
    }

    /// <summary>
    /// Appends FestivalItemCfg{m_dwItemID = ..., m_oNeedItems = ..., m_dwDropID = ..., m_dwPrice =
    /// ...}. The labels are fixed literals, so renaming a field leaves this text unchanged unless
    /// it is edited by hand.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((IStringBuilder)csb).Marshal("FestivalItemCfg{");
        ((IStringBuilder)csb).Marshal("m_dwItemID = ");
        ((IStringBuilder)csb).Marshal(m_dwItemID);
        ((IStringBuilder)csb).Marshal(", m_oNeedItems = ");
        // The list is rendered by CStringBuilder's own overload, not the interface one.
        csb.Marshal(m_oNeedItems);
        ((IStringBuilder)csb).Marshal(", m_dwDropID = ");
        ((IStringBuilder)csb).Marshal(m_dwDropID);
        ((IStringBuilder)csb).Marshal(", m_dwPrice = ");
        ((IStringBuilder)csb).Marshal(m_dwPrice);
        ((IStringBuilder)csb).Marshal("}");
        return sb;
    }

}

/// <summary>
/// Record of seven scalar fields with mixed widths: ushort ids, daily count and level limit (0 to
/// 65535), uint prices (0 to 4294967295) and a bool show flag. It has no collections, so Clear only
/// reassigns values.
/// </summary>
public class FestivalPackageCfg : CData
{
    public ushort m_wID;
    public ushort m_wDropID;
    public uint m_dwCurPrice;
    public uint m_dwOriginalPrice;
    public ushort m_wDayBuyCount;
    public bool m_bShow;
    public ushort m_wLimitLevel;

    public FestivalPackageCfg()
    {
        m_wID = 0;
        m_wDropID = 0;
        m_dwCurPrice = 0;
        m_dwOriginalPrice = 0;
        m_wDayBuyCount = 0;
        m_bShow = false;
        m_wLimitLevel = 0;
    }


    /// <summary>
    /// Must stay in step with the constructor; both leave every field zero or false.
    /// </summary>
    public override void Clear()
    {
        m_wID = 0;
        m_wDropID = 0;
        m_dwCurPrice = 0;
        m_dwOriginalPrice = 0;
        m_wDayBuyCount = 0;
        m_bShow = false;
        m_wLimitLevel = 0;
    }

    public override CData CreateData()
    {
        return new FestivalPackageCfg();
    }

    /// <summary>
    /// Same write-then-read copy as the other records. With only value-type fields, the clone
    /// shares no state with the source.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream ocs = new COctetsStream();
        CData ret = CreateData();
        ((IOctetsStream)ocs).Marshal(this);
        ((IOctetsStream)ocs).UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// Stream order is id, drop id, current price, original price, daily buy count, show flag,
    /// level limit. Changing a field's type, for example m_wDropID from ushort to uint, selects a
    /// different Marshal overload, so UnMarshal must change at the same position.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).Marshal(m_wID);
        ((IOctetsStream)ocs).Marshal(m_wDropID);
        ((IOctetsStream)ocs).Marshal(m_dwCurPrice);
        ((IOctetsStream)ocs).Marshal(m_dwOriginalPrice);
        ((IOctetsStream)ocs).Marshal(m_wDayBuyCount);
        ((IOctetsStream)ocs).Marshal(m_bShow);
        ((IOctetsStream)ocs).Marshal(m_wLimitLevel);
        return os;
    }

    /// <summary>
    /// Reads the seven fields back by ref, in the order Marshal wrote them.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).UnMarshal(ref m_wID);
        ((IOctetsStream)ocs).UnMarshal(ref m_wDropID);
        ((IOctetsStream)ocs).UnMarshal(ref m_dwCurPrice);
        ((IOctetsStream)ocs).UnMarshal(ref m_dwOriginalPrice);
        ((IOctetsStream)ocs).UnMarshal(ref m_wDayBuyCount);
        ((IOctetsStream)ocs).UnMarshal(ref m_bShow);
        ((IOctetsStream)ocs).UnMarshal(ref m_wLimitLevel);
        return os;
    }

    /// <summary>
    /// Emits a label literal before each value, in the same field order as the stream layout.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((IStringBuilder)csb).Marshal("FestivalPackageCfg{");
        ((IStringBuilder)csb).Marshal("m_wID = ");
        ((IStringBuilder)csb).Marshal(m_wID);
        ((IStringBuilder)csb).Marshal(", m_wDropID = ");
        ((IStringBuilder)csb).Marshal(m_wDropID);
        ((IStringBuilder)csb).Marshal(", m_dwCurPrice = ");
        ((IStringBuilder)csb).Marshal(m_dwCurPrice);
        ((IStringBuilder)csb).Marshal(", m_dwOriginalPrice = ");
        ((IStringBuilder)csb).Marshal(m_dwOriginalPrice);
        ((IStringBuilder)csb).Marshal(", m_wDayBuyCount = ");
        ((IStringBuilder)csb).Marshal(m_wDayBuyCount);
        ((IStringBuilder)csb).Marshal(", m_bShow = ");
        ((IStringBuilder)csb).Marshal(m_bShow);
        ((IStringBuilder)csb).Marshal(", m_wLimitLevel = ");
        ((IStringBuilder)csb).Marshal(m_wLimitLevel);
        ((IStringBuilder)csb).Marshal("}");
        return sb;
    }

}

/// <summary>
/// Three uint amounts, each ranging 0 to 4294967295, all defaulting to zero.
/// </summary>
public class FirstChargeReward : CData
{
    public uint m_dwChargeFen;
    public uint m_dwRewardYuanBao;
    public uint m_dwNormalRewardYuanBao;

    public FirstChargeReward()
    {
        m_dwChargeFen = 0;
        m_dwRewardYuanBao = 0;
        m_dwNormalRewardYuanBao = 0;
    }


    public override void Clear()
    {
        m_dwChargeFen = 0;
        m_dwRewardYuanBao = 0;
        m_dwNormalRewardYuanBao = 0;
    }

    public override CData CreateData()
    {
        return new FirstChargeReward();
    }

    public override CData Clone()
    {
        COctetsStream ocs = new COctetsStream();
        CData ret = CreateData();
        ((IOctetsStream)ocs).Marshal(this);
        ((IOctetsStream)ocs).UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// Stream order is m_dwChargeFen, m_dwRewardYuanBao, m_dwNormalRewardYuanBao, and UnMarshal
    /// reads them in that order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).Marshal(m_dwChargeFen);
        ((IOctetsStream)ocs).Marshal(m_dwRewardYuanBao);
        ((IOctetsStream)ocs).Marshal(m_dwNormalRewardYuanBao);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).UnMarshal(ref m_dwChargeFen);
        ((IOctetsStream)ocs).UnMarshal(ref m_dwRewardYuanBao);
        ((IOctetsStream)ocs).UnMarshal(ref m_dwNormalRewardYuanBao);
        return os;
    }

    /// <summary>
    /// Output layout is FirstChargeReward{m_dwChargeFen = a, m_dwRewardYuanBao = b,
    /// m_dwNormalRewardYuanBao = c}, where a, b and c are the field values.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((IStringBuilder)csb).Marshal("FirstChargeReward{");
        ((IStringBuilder)csb).Marshal("m_dwChargeFen = ");
        ((IStringBuilder)csb).Marshal(m_dwChargeFen);
        ((IStringBuilder)csb).Marshal(", m_dwRewardYuanBao = ");
        ((IStringBuilder)csb).Marshal(m_dwRewardYuanBao);
        ((IStringBuilder)csb).Marshal(", m_dwNormalRewardYuanBao = ");
        ((IStringBuilder)csb).Marshal(m_dwNormalRewardYuanBao);
        ((IStringBuilder)csb).Marshal("}");
        return sb;
    }

}

/// <summary>
/// Mixes byte, uint, string and ulong-set fields. The byte fields are widened to int only when
/// printed, not when marshalled.
/// </summary>
public class ForbidTalkData : CData
{
    public byte m_btForbidOtherTalkCount;
    public uint m_dwForbidOtherTalkTime;
    /// <summary>
    /// Starts as an empty string rather than null, both in the constructor and after Clear.
    /// </summary>
    public string m_strForbidByAccountName;
    public byte m_btForbidByVipLevel;
    public uint m_dwForbidTalkEndTime;
    /// <summary>
    /// The qualified name is required because both imported namespaces define SortedSet; an
    /// unqualified use would be ambiguous. The set is allocated once and only cleared afterwards.
    /// </summary>
    public OBBENOR.SortedSet<ulong> m_oForbidByAccountList;

    public ForbidTalkData()
    {
        m_btForbidOtherTalkCount = 0;
        m_dwForbidOtherTalkTime = 0;
        m_strForbidByAccountName = "";
        m_btForbidByVipLevel = 0;
        m_dwForbidTalkEndTime = 0;
        m_oForbidByAccountList = new OBBENOR.SortedSet<ulong>();
    }


    public override void Clear()
    {
        m_btForbidOtherTalkCount = 0;
        m_dwForbidOtherTalkTime = 0;
        m_strForbidByAccountName = "";
        m_btForbidByVipLevel = 0;
        m_dwForbidTalkEndTime = 0;
        m_oForbidByAccountList.Clear();
    }

    public override CData CreateData()
    {
        return new ForbidTalkData();
    }

    public override CData Clone()
    {
        COctetsStream ocs = new COctetsStream();
        CData ret = CreateData();
        ((IOctetsStream)ocs).Marshal(this);
        ((IOctetsStream)ocs).UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// Writes the five scalars first and the set last, the set through COctetsStream's own
    /// overload.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).Marshal(m_btForbidOtherTalkCount);
        ((IOctetsStream)ocs).Marshal(m_dwForbidOtherTalkTime);
        ((IOctetsStream)ocs).Marshal(m_strForbidByAccountName);
        ((IOctetsStream)ocs).Marshal(m_btForbidByVipLevel);
        ((IOctetsStream)ocs).Marshal(m_dwForbidTalkEndTime);
        ocs.Marshal(m_oForbidByAccountList);
        return os;
    }

    /// <summary>
    /// Reads the fields in the order Marshal wrote them. The set comes last and is filled in place.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).UnMarshal(ref m_btForbidOtherTalkCount);
        ((IOctetsStream)ocs).UnMarshal(ref m_dwForbidOtherTalkTime);
        ((IOctetsStream)ocs).UnMarshal(ref m_strForbidByAccountName);
        ((IOctetsStream)ocs).UnMarshal(ref m_btForbidByVipLevel);
        ((IOctetsStream)ocs).UnMarshal(ref m_dwForbidTalkEndTime);
        ocs.UnMarshal(m_oForbidByAccountList);
        return os;
    }

    /// <summary>
    /// Both byte fields are cast to int before appending, so they go through the int overload of
    /// Marshal.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((IStringBuilder)csb).Marshal("ForbidTalkData{");
        ((IStringBuilder)csb).Marshal("m_btForbidOtherTalkCount = ");
        ((IStringBuilder)csb).Marshal((int)m_btForbidOtherTalkCount);
        ((IStringBuilder)csb).Marshal(", m_dwForbidOtherTalkTime = ");
        ((IStringBuilder)csb).Marshal(m_dwForbidOtherTalkTime);
        ((IStringBuilder)csb).Marshal(", m_strForbidByAccountName = ");
        ((IStringBuilder)csb).Marshal(m_strForbidByAccountName);
        ((IStringBuilder)csb).Marshal(", m_btForbidByVipLevel = ");
        ((IStringBuilder)csb).Marshal((int)m_btForbidByVipLevel);
        ((IStringBuilder)csb).Marshal(", m_dwForbidTalkEndTime = ");
        ((IStringBuilder)csb).Marshal(m_dwForbidTalkEndTime);
        ((IStringBuilder)csb).Marshal(", m_oForbidByAccountList = ");
        csb.Marshal(m_oForbidByAccountList);
        ((IStringBuilder)csb).Marshal("}");
        return sb;
    }

}

/// <summary>
/// Record of a bought flag plus two sets, one of ushort values and one of uint values.
/// </summary>
public class FundInfo : CData
{
    public bool m_bAlreadyBuy;
    public OBBENOR.SortedSet<ushort> m_oFundPrize;
    public OBBENOR.SortedSet<uint> m_oNationalWelfare;

    public FundInfo()
    {
        m_bAlreadyBuy = false;
        m_oFundPrize = new OBBENOR.SortedSet<ushort>();
        m_oNationalWelfare = new OBBENOR.SortedSet<uint>();
    }


    /// <summary>
    /// Empties both sets in place, so their object references survive a reset.
    /// </summary>
    public override void Clear()
    {
        m_bAlreadyBuy = false;
        m_oFundPrize.Clear();
        m_oNationalWelfare.Clear();
    }

    public override CData CreateData()
    {
        return new FundInfo();
    }

    public override CData Clone()
    {
        COctetsStream ocs = new COctetsStream();
        CData ret = CreateData();
        ((IOctetsStream)ocs).Marshal(this);
        ((IOctetsStream)ocs).UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// Stream order is the bool first, then m_oFundPrize, then m_oNationalWelfare. The two sets use
    /// COctetsStream's own overloads.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).Marshal(m_bAlreadyBuy);
        ocs.Marshal(m_oFundPrize);
        ocs.Marshal(m_oNationalWelfare);
        return os;
    }

    /// <summary>
    /// Reads the flag, then both sets, matching Marshal's order. The sets are passed as objects,
    /// not by ref, so their contents are filled without replacing them.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).UnMarshal(ref m_bAlreadyBuy);
        ocs.UnMarshal(m_oFundPrize);
        ocs.UnMarshal(m_oNationalWelfare);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((IStringBuilder)csb).Marshal("FundInfo{");
        ((IStringBuilder)csb).Marshal("m_bAlreadyBuy = ");
        ((IStringBuilder)csb).Marshal(m_bAlreadyBuy);
        ((IStringBuilder)csb).Marshal(", m_oFundPrize = ");
        csb.Marshal(m_oFundPrize);
        ((IStringBuilder)csb).Marshal(", m_oNationalWelfare = ");
        csb.Marshal(m_oNationalWelfare);
        ((IStringBuilder)csb).Marshal("}");
        return sb;
    }

}

/// <summary>
/// Pairs a ushort level (0 to 65535) with a uint amount.
/// </summary>
public class FundPrizeCfg : CData
{
    public ushort m_wLevel;
    public uint m_dwYuanbao;

    public FundPrizeCfg()
    {
        m_wLevel = 0;
        m_dwYuanbao = 0;
    }


    public override void Clear()
    {
        m_wLevel = 0;
        m_dwYuanbao = 0;
    }

    public override CData CreateData()
    {
        return new FundPrizeCfg();
    }

    public override CData Clone()
    {
        COctetsStream ocs = new COctetsStream();
        CData ret = CreateData();
        ((IOctetsStream)ocs).Marshal(this);
        ((IOctetsStream)ocs).UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// Writes m_wLevel, then m_dwYuanbao, which is the order UnMarshal expects.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).Marshal(m_wLevel);
        ((IOctetsStream)ocs).Marshal(m_dwYuanbao);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).UnMarshal(ref m_wLevel);
        ((IOctetsStream)ocs).UnMarshal(ref m_dwYuanbao);
        return os;
    }

    /// <summary>
    /// Produces FundPrizeCfg{m_wLevel = &lt;level&gt;, m_dwYuanbao = &lt;amount&gt;}.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((IStringBuilder)csb).Marshal("FundPrizeCfg{");
        ((IStringBuilder)csb).Marshal("m_wLevel = ");
        ((IStringBuilder)csb).Marshal(m_wLevel);
        ((IStringBuilder)csb).Marshal(", m_dwYuanbao = ");
        ((IStringBuilder)csb).Marshal(m_dwYuanbao);
        ((IStringBuilder)csb).Marshal("}");
        return sb;
    }

}

/// <summary>
/// Request arguments: a uint hero id and a byte layer value limited to 0 to 255.
/// </summary>
public class GetAwardArg : CData
{
    public uint m_dwHeroID;
    public byte m_btLayer;

    public GetAwardArg()
    {
        m_dwHeroID = 0;
        m_btLayer = 0;
    }


    public override void Clear()
    {
        m_dwHeroID = 0;
        m_btLayer = 0;
    }

    public override CData CreateData()
    {
        return new GetAwardArg();
    }

    public override CData Clone()
    {
        COctetsStream ocs = new COctetsStream();
        CData ret = CreateData();
        ((IOctetsStream)ocs).Marshal(this);
        ((IOctetsStream)ocs).UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// Writes the hero id, then the layer. UnMarshal reads them back in the same sequence.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).Marshal(m_dwHeroID);
        ((IOctetsStream)ocs).Marshal(m_btLayer);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).UnMarshal(ref m_dwHeroID);
        ((IOctetsStream)ocs).UnMarshal(ref m_btLayer);
        return os;
    }

    /// <summary>
    /// Casts m_btLayer to int before appending, the same way ForbidTalkData handles its byte
    /// fields.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((IStringBuilder)csb).Marshal("GetAwardArg{");
        ((IStringBuilder)csb).Marshal("m_dwHeroID = ");
        ((IStringBuilder)csb).Marshal(m_dwHeroID);
        ((IStringBuilder)csb).Marshal(", m_btLayer = ");
        ((IStringBuilder)csb).Marshal((int)m_btLayer);
        ((IStringBuilder)csb).Marshal("}");
        return sb;
    }

}

/// <summary>
/// Reply carrying a result code from ECliRetCode and a drop id. The default result is ECRC_SUCCESS,
/// so a new or cleared reply reads as success until something sets it otherwise.
/// </summary>
public class GetAwardRes : CData
{
    public ECliRetCode m_eResult;
    public uint m_dwDropID;

    public GetAwardRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwDropID = 0;
    }


    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwDropID = 0;
    }

    public override CData CreateData()
    {
        return new GetAwardRes();
    }

    public override CData Clone()
    {
        COctetsStream ocs = new COctetsStream();
        CData ret = CreateData();
        ((IOctetsStream)ocs).Marshal(this);
        ((IOctetsStream)ocs).UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// The enum uses COctetsStream's own overload, called without the interface cast, while the
    /// uint goes through the interface.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ocs.Marshal(m_eResult);
        ((IOctetsStream)ocs).Marshal(m_dwDropID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        // Reads the enum by ref through the concrete stream's method, matching the call in
        // Marshal.
        ocs.UnMarshal(ref m_eResult);
        ((IOctetsStream)ocs).UnMarshal(ref m_dwDropID);
        return os;
    }

    /// <summary>
    /// Prints the result with ToString(), which gives the enum member name, or the number when the
    /// value matches no defined member.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((IStringBuilder)csb).Marshal("GetAwardRes{");
        ((IStringBuilder)csb).Marshal("m_eResult = ");
        ((IStringBuilder)csb).Marshal(m_eResult.ToString());
        ((IStringBuilder)csb).Marshal(", m_dwDropID = ");
        ((IStringBuilder)csb).Marshal(m_dwDropID);
        ((IStringBuilder)csb).Marshal("}");
        return sb;
    }

}

/// <summary>
/// Request arguments naming a charge type from ERMBChargeType and a uint sub id. The type defaults
/// to ECT_YUANBAO in both the constructor and Clear.
/// </summary>
public class GetChargeSnArg : CData
{
    public ERMBChargeType m_eRMBChargeType;
    public uint m_dwSubID;

    public GetChargeSnArg()
    {
        m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
        m_dwSubID = 0;
    }


    public override void Clear()
    {
        m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
        m_dwSubID = 0;
    }

    public override CData CreateData()
    {
        return new GetChargeSnArg();
    }

    public override CData Clone()
    {
        COctetsStream ocs = new COctetsStream();
        CData ret = CreateData();
        ((IOctetsStream)ocs).Marshal(this);
        ((IOctetsStream)ocs).UnMarshal(ret);
        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        // The enum is written first through COctetsStream's own overload, and UnMarshal reads it
        // back first the same way.
        ocs.Marshal(m_eRMBChargeType);
        ((IOctetsStream)ocs).Marshal(m_dwSubID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ocs.UnMarshal(ref m_eRMBChargeType);
        ((IOctetsStream)ocs).UnMarshal(ref m_dwSubID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((IStringBuilder)csb).Marshal("GetChargeSnArg{");
        ((IStringBuilder)csb).Marshal("m_eRMBChargeType = ");
        ((IStringBuilder)csb).Marshal(m_eRMBChargeType.ToString());
        ((IStringBuilder)csb).Marshal(", m_dwSubID = ");
        ((IStringBuilder)csb).Marshal(m_dwSubID);
        ((IStringBuilder)csb).Marshal("}");
        return sb;
    }

}

/// <summary>
/// Reply holding a single string that defaults to empty rather than null.
/// </summary>
public class GetChargeSnRes : CData
{
    public string m_strChargeSn;

    public GetChargeSnRes()
    {
        m_strChargeSn = "";
    }


    public override void Clear()
    {
        m_strChargeSn = "";
    }

    public override CData CreateData()
    {
        return new GetChargeSnRes();
    }

    public override CData Clone()
    {
        COctetsStream ocs = new COctetsStream();
        CData ret = CreateData();
        ((IOctetsStream)ocs).Marshal(this);
        ((IOctetsStream)ocs).UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// The whole payload is this one string.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).Marshal(m_strChargeSn);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        ((IOctetsStream)ocs).UnMarshal(ref m_strChargeSn);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((IStringBuilder)csb).Marshal("GetChargeSnRes{");
        ((IStringBuilder)csb).Marshal("m_strChargeSn = ");
        ((IStringBuilder)csb).Marshal(m_strChargeSn);
        ((IStringBuilder)csb).Marshal("}");
        return sb;
    }

}

/// <summary>
/// Argument record with no fields, so it carries no data on the stream.
/// </summary>
public class GetDailyPayRewardArg : CData
{

    public GetDailyPayRewardArg()
    {
    }


    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetDailyPayRewardArg();
    }

    /// <summary>
    /// Still performs the write-and-read round trip, which here moves no data and just returns a
    /// new empty instance.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream ocs = new COctetsStream();
        CData ret = CreateData();
        ((IOctetsStream)ocs).Marshal(this);
        ((IOctetsStream)ocs).UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// Writes nothing, but the cast is still made, so a stream that is not a COctetsStream throws
    /// InvalidCastException even here.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        return os;
    }

    /// <summary>
    /// Output is always the literal GetDailyPayRewardArg{ followed by }.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((IStringBuilder)csb).Marshal("GetDailyPayRewardArg{");
        ((IStringBuilder)csb).Marshal("}");
        return sb;
    }

}

/// <summary>
/// Field-less like GetDailyPayRewardArg and handled the same way, apart from its type name.
/// </summary>
public class GetDailyPayRewardInfoArg : CData
{

    public GetDailyPayRewardInfoArg()
    {
    }


    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetDailyPayRewardInfoArg();
    }

    public override CData Clone()
    {
        COctetsStream ocs = new COctetsStream();
        CData ret = CreateData();
        ((IOctetsStream)ocs).Marshal(this);
        ((IOctetsStream)ocs).UnMarshal(ret);
        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        return os;
    }

    /// <summary>
    /// Reads nothing, so whatever follows in the stream is left for the next reader.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ocs = (COctetsStream)os;
        return os;
    }

    /// <summary>
    /// Output is always the literal GetDailyPayRewardInfoArg{ followed by }.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder csb = (CStringBuilder)sb;
        ((IStringBuilder)csb).Marshal("GetDailyPayRewardInfoArg{");
        ((IStringBuilder)csb).Marshal("}");
        return sb;
    }

}
