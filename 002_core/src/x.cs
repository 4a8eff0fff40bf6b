/*
 * Defines message and configuration records that derive from CData and share one pattern. The
 * constructor sets each field to zero, an empty string, a default enum value or a newly allocated
 * container, and Clear resets them to the same values. Marshal writes the fields to a
 * COctetsStream, UnMarshal reads them back in the same order, and MarshalString renders them as
 * "Name{field = value, ...}" text. Clone ties these together: it marshals the object into a fresh
 * stream and unmarshals that into a blank instance from CreateData, so a copy carries exactly the
 * fields Marshal writes. Some records nest others, such as DianJinRes holding a list of
 * DianJinInfo.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Holds a ulong and a string and has no behaviour beyond reset, copy and serialization.
/// </summary>
public class DefineArg : CData
{
    public ulong m_qwVariable1;
    public string m_strVariable2;

    public DefineArg()
    {
        m_qwVariable1 = 0;
        // The string starts empty rather than null, so a freshly built object hands a non-null
        // string to Marshal and MarshalString.
        m_strVariable2 = "";
    }
    
    /// <summary>
    /// Assigns the same values as the constructor, so a cleared object serializes exactly like a
    /// new one.
    /// </summary>
    public override void Clear()
    {
        m_qwVariable1 = 0;
        m_strVariable2 = "";
    }
    
    /// <summary>
    /// Clone uses this as its target. A subclass that did not override it would be copied into a
    /// plain DefineArg.
    /// </summary>
    public override CData CreateData()
    {
        return new DefineArg();
    }
    
    /// <summary>
    /// Copies by serialization rather than by field assignment. Any field added to the class
    /// reaches the copy only if Marshal and UnMarshal also handle it.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream tOs = new COctetsStream();
        CData tData = CreateData();
        // The write must come before the read because the new instance is filled from the bytes
        // this call puts into the stream.
        tOs.Marshal(this);
        tOs.UnMarshal(tData);
        return tData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException for any other IOctetsStream implementation, so
        // callers must pass a COctetsStream.
        COctetsStream tOs = (COctetsStream)os;
        // The call order here is the serialized layout: first the ulong, then the string.
        // UnMarshal must read the same types in the same order, or every later field is taken from
        // the wrong bytes.
        tOs.Marshal(m_qwVariable1);
        tOs.Marshal(m_strVariable2);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        // Passed by ref so the stream can assign the value directly into the field. This is needed
        // for the string too, since a string cannot be changed in place.
        tOs.UnMarshal(ref m_qwVariable1);
        tOs.UnMarshal(ref m_strVariable2);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tOs = (CStringBuilder)sb;
        // With default values, the pieces appended are the prefix, the first label, 0, the second
        // label, the empty string and the closing brace.
        tOs.Marshal("DefineArg{");
        tOs.Marshal("m_qwVariable1 = ");
        tOs.Marshal(m_qwVariable1);
        tOs.Marshal(", m_strVariable2 = ");
        tOs.Marshal(m_strVariable2);
        tOs.Marshal("}");
        return sb;
    }
}
/// <summary>
/// Has the same two fields as DefineArg and makes the same sequence of typed stream calls.
/// </summary>
public class DefineRes : CData
{
    public ulong m_qwVariable1;
    public string m_strVariable2;

    public DefineRes()
    {
        m_qwVariable1 = 0;
        m_strVariable2 = "";
    }
    
    public override void Clear()
    {
        // Resets to the constructor's values without allocating anything.
        m_qwVariable1 = 0;
        m_strVariable2 = "";
    }
    
    public override CData CreateData()
    {
        return new DefineRes();
    }
    
    public override CData Clone()
    {
        // Serialization round trip through a private stream. The copy shares no object with the
        // original except what UnMarshal may reuse.
        COctetsStream tOs = new COctetsStream();
        CData tData = CreateData();
        tOs.Marshal(this);
        tOs.UnMarshal(tData);
        return tData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        // The write order must match UnMarshal below: the ulong and then the string.
        tOs.Marshal(m_qwVariable1);
        tOs.Marshal(m_strVariable2);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        // Reads in the same order Marshal writes, filling the fields by ref.
        tOs.UnMarshal(ref m_qwVariable1);
        tOs.UnMarshal(ref m_strVariable2);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tOs = (CStringBuilder)sb;
        tOs.Marshal("DefineRes{");
        tOs.Marshal("m_qwVariable1 = ");
        tOs.Marshal(m_qwVariable1);
        tOs.Marshal(", m_strVariable2 = ");
        tOs.Marshal(m_strVariable2);
        tOs.Marshal("}");
        return sb;
    }
}
/// <summary>
/// A single uint, so its serialized form is that one value.
/// </summary>
public class DianJinArg : CData
{
    public uint m_dwCount;

    public DianJinArg()
    {
        m_dwCount = 0;
    }
    
    public override void Clear()
    {
        m_dwCount = 0;
    }
    
    public override CData CreateData()
    {
        return new DianJinArg();
    }
    
    /// <summary>
    /// Even a one-field copy goes through the stream, keeping every record in the file on the same
    /// path.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream tOs = new COctetsStream();
        CData tData = CreateData();
        tOs.Marshal(this);
        tOs.UnMarshal(tData);
        return tData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The only field written, and the only one UnMarshal reads back.
        COctetsStream tOs = (COctetsStream)os;
        tOs.Marshal(m_dwCount);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.UnMarshal(ref m_dwCount);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tOs = (CStringBuilder)sb;
        tOs.Marshal("DianJinArg{");
        tOs.Marshal("m_dwCount = ");
        tOs.Marshal(m_dwCount);
        tOs.Marshal("}");
        return sb;
    }
}
/// <summary>
/// Two uint settings, written and read in declaration order.
/// </summary>
public class DianJinCfg : CData
{
    public uint m_dwDianJinLogicLevel;
    public uint m_dwDianJinRate;

    public DianJinCfg()
    {
        m_dwDianJinLogicLevel = 0;
        m_dwDianJinRate = 0;
    }
    
    public override void Clear()
    {
        m_dwDianJinLogicLevel = 0;
        m_dwDianJinRate = 0;
    }
    
    public override CData CreateData()
    {
        return new DianJinCfg();
    }
    
    public override CData Clone()
    {
        COctetsStream tOs = new COctetsStream();
        CData tData = CreateData();
        tOs.Marshal(this);
        tOs.UnMarshal(tData);
        return tData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        // The level goes first and the rate second. Swapping one side only would read each value
        // into the other field without any error, since both are uint.
        tOs.Marshal(m_dwDianJinLogicLevel);
        tOs.Marshal(m_dwDianJinRate);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.UnMarshal(ref m_dwDianJinLogicLevel);
        tOs.UnMarshal(ref m_dwDianJinRate);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tOs = (CStringBuilder)sb;
        tOs.Marshal("DianJinCfg{");
        tOs.Marshal("m_dwDianJinLogicLevel = ");
        tOs.Marshal(m_dwDianJinLogicLevel);
        tOs.Marshal(", m_dwDianJinRate = ");
        tOs.Marshal(m_dwDianJinRate);
        tOs.Marshal("}");
        return sb;
    }
}
/// <summary>
/// Three uint counters. This is the element type of the list in DianJinRes.
/// </summary>
public class DianJinInfo : CData
{
    public uint m_dwYuanBaoSpend;
    public uint m_dwGoldCount;
    public uint m_dwBaoJiCount;

    public DianJinInfo()
    {
        m_dwYuanBaoSpend = 0;
        m_dwGoldCount = 0;
        m_dwBaoJiCount = 0;
    }
    
    public override void Clear()
    {
        m_dwYuanBaoSpend = 0;
        m_dwGoldCount = 0;
        m_dwBaoJiCount = 0;
    }
    
    public override CData CreateData()
    {
        return new DianJinInfo();
    }
    
    public override CData Clone()
    {
        COctetsStream tOs = new COctetsStream();
        CData tData = CreateData();
        tOs.Marshal(this);
        tOs.UnMarshal(tData);
        return tData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        // The three fields are the same type, so an order mismatch with UnMarshal would not fail.
        // It would silently swap values, which is why both methods list them in declaration order.
        tOs.Marshal(m_dwYuanBaoSpend);
        tOs.Marshal(m_dwGoldCount);
        tOs.Marshal(m_dwBaoJiCount);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.UnMarshal(ref m_dwYuanBaoSpend);
        tOs.UnMarshal(ref m_dwGoldCount);
        tOs.UnMarshal(ref m_dwBaoJiCount);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tOs = (CStringBuilder)sb;
        tOs.Marshal("DianJinInfo{");
        tOs.Marshal("m_dwYuanBaoSpend = ");
        tOs.Marshal(m_dwYuanBaoSpend);
        tOs.Marshal(", m_dwGoldCount = ");
        tOs.Marshal(m_dwGoldCount);
        tOs.Marshal(", m_dwBaoJiCount = ");
        tOs.Marshal(m_dwBaoJiCount);
        tOs.Marshal("}");
        return sb;
    }
}
/// <summary>
/// Four uint values, serialized in declaration order.
/// </summary>
public class DianJinLevel : CData
{
    public uint m_dwDianJinLevel;
    public uint m_dwDianJinExp;
    public uint m_dwRewardGold;
    public uint m_dwRewardTiLi;

    public DianJinLevel()
    {
        m_dwDianJinLevel = 0;
        m_dwDianJinExp = 0;
        m_dwRewardGold = 0;
        m_dwRewardTiLi = 0;
    }
    
    /// <summary>
    /// Resets every field to zero, matching the constructor.
    /// </summary>
    public override void Clear()
    {
        m_dwDianJinLevel = 0;
        m_dwDianJinExp = 0;
        m_dwRewardGold = 0;
        m_dwRewardTiLi = 0;
    }
    
    public override CData CreateData()
    {
        return new DianJinLevel();
    }
    
    public override CData Clone()
    {
        COctetsStream tOs = new COctetsStream();
        CData tData = CreateData();
        tOs.Marshal(this);
        tOs.UnMarshal(tData);
        return tData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        // The order of these four writes is the layout that UnMarshal depends on.
        tOs.Marshal(m_dwDianJinLevel);
        tOs.Marshal(m_dwDianJinExp);
        tOs.Marshal(m_dwRewardGold);
        tOs.Marshal(m_dwRewardTiLi);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.UnMarshal(ref m_dwDianJinLevel);
        tOs.UnMarshal(ref m_dwDianJinExp);
        tOs.UnMarshal(ref m_dwRewardGold);
        tOs.UnMarshal(ref m_dwRewardTiLi);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tOs = (CStringBuilder)sb;
        tOs.Marshal("DianJinLevel{");
        tOs.Marshal("m_dwDianJinLevel = ");
        tOs.Marshal(m_dwDianJinLevel);
        tOs.Marshal(", m_dwDianJinExp = ");
        tOs.Marshal(m_dwDianJinExp);
        tOs.Marshal(", m_dwRewardGold = ");
        tOs.Marshal(m_dwRewardGold);
        tOs.Marshal(", m_dwRewardTiLi = ");
        tOs.Marshal(m_dwRewardTiLi);
        tOs.Marshal("}");
        return sb;
    }
}
/// <summary>
/// A result code plus a list of DianJinInfo records.
/// </summary>
public class DianJinRes : CData
{
    public ECliRetCode m_eResult;
    public List<DianJinInfo> m_oVecDianJinInfo;

    public DianJinRes()
    {
        // Defaults to ECRC_SUCCESS, so a new or cleared object reports success until the field is
        // set.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Allocated here because UnMarshal fills this existing instance rather than assigning a
        // new one.
        m_oVecDianJinInfo = new List<DianJinInfo>();
    }
    
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Empties the existing list in place instead of replacing it, so other code holding this
        // list reference sees the same emptied object.
        m_oVecDianJinInfo.Clear();
    }
    
    public override CData CreateData()
    {
        return new DianJinRes();
    }
    
    public override CData Clone()
    {
        COctetsStream tOs = new COctetsStream();
        CData tData = CreateData();
        tOs.Marshal(this);
        tOs.UnMarshal(tData);
        return tData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        // The enum is written first, then the whole list in a single call. UnMarshal must read
        // them at the same positions.
        tOs.Marshal(m_eResult);
        tOs.Marshal(m_oVecDianJinInfo);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.UnMarshal(ref m_eResult);
        // Not passed by ref: the list allocated by the constructor is handed over to be filled.
        tOs.UnMarshal(m_oVecDianJinInfo);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tOs = (CStringBuilder)sb;
        tOs.Marshal("DianJinRes{");
        tOs.Marshal("m_eResult = ");
        // Enum ToString yields the member name, or the number for a value with no named member.
        tOs.Marshal(m_eResult.ToString());
        tOs.Marshal(", m_oVecDianJinInfo = ");
        tOs.Marshal(m_oVecDianJinInfo);
        tOs.Marshal("}");
        return sb;
    }
}
/// <summary>
/// Combines an ID, an item type, a set of item IDs, three Date values and a byte, serialized in
/// that order.
/// </summary>
public class DoubleDropConf : CData
{
    public ushort m_wID;
    public EItemType m_eItemType;
    /// <summary>
    /// Qualified because System.Collections.Generic, also imported, has its own SortedSet. The
    /// unqualified name would be ambiguous.
    /// </summary>
    public OBBENOR.SortedSet<uint> m_oSetItemID;
    public Date m_oBeginDate;
    public Date m_oEndDate;
    public Date m_oShowDate;
    public byte m_btGold;

    public DoubleDropConf()
    {
        m_wID = 0;
        m_eItemType = EItemType.ITEMTYPE_NONE;
        // The set and the three dates are allocated up front because UnMarshal fills these
        // instances in place.
        m_oSetItemID = new OBBENOR.SortedSet<uint>();
        m_oBeginDate = new Date();
        m_oEndDate = new Date();
        m_oShowDate = new Date();
        m_btGold = 0;
    }
    
    public override void Clear()
    {
        m_wID = 0;
        m_eItemType = EItemType.ITEMTYPE_NONE;
        // Set and dates are cleared through their own Clear methods, keeping the same objects
        // alive.
        m_oSetItemID.Clear();
        m_oBeginDate.Clear();
        m_oEndDate.Clear();
        m_oShowDate.Clear();
        m_btGold = 0;
    }
    
    public override CData CreateData()
    {
        return new DoubleDropConf();
    }
    
    public override CData Clone()
    {
        COctetsStream tOs = new COctetsStream();
        CData tData = CreateData();
        tOs.Marshal(this);
        tOs.UnMarshal(tData);
        return tData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.Marshal(m_wID);
        // The enum goes to the stream as its own type here, whereas MarshalString passes it as
        // text.
        tOs.Marshal(m_eItemType);
        tOs.Marshal(m_oSetItemID);
        tOs.Marshal(m_oBeginDate);
        tOs.Marshal(m_oEndDate);
        tOs.Marshal(m_oShowDate);
        tOs.Marshal(m_btGold);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.UnMarshal(ref m_wID);
        tOs.UnMarshal(ref m_eItemType);
        // Reference members are passed without ref, so the stream fills the existing set and
        // dates. Value fields use ref so they can be assigned.
        tOs.UnMarshal(m_oSetItemID);
        tOs.UnMarshal(m_oBeginDate);
        tOs.UnMarshal(m_oEndDate);
        tOs.UnMarshal(m_oShowDate);
        tOs.UnMarshal(ref m_btGold);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tOs = (CStringBuilder)sb;
        tOs.Marshal("DoubleDropConf{");
        tOs.Marshal("m_wID = ");
        tOs.Marshal(m_wID);
        tOs.Marshal(", m_eItemType = ");
        tOs.Marshal(m_eItemType.ToString());
        tOs.Marshal(", m_oSetItemID = ");
        tOs.Marshal(m_oSetItemID);
        tOs.Marshal(", m_oBeginDate = ");
        tOs.Marshal(m_oBeginDate);
        tOs.Marshal(", m_oEndDate = ");
        tOs.Marshal(m_oEndDate);
        tOs.Marshal(", m_oShowDate = ");
        tOs.Marshal(m_oShowDate);
        tOs.Marshal(", m_btGold = ");
        // Widened to int so that the int overload of Marshal is the one chosen for the byte.
        tOs.Marshal((int)m_btGold);
        tOs.Marshal("}");
        return sb;
    }
}
/// <summary>
/// Fields of mixed widths: uint, ushort, uint.
/// </summary>
public class EquipData : CData
{
    public uint m_dwEquipID;
    public ushort m_wEquipLevel;
    public uint m_dwEquipExp;

    public EquipData()
    {
        m_dwEquipID = 0;
        m_wEquipLevel = 0;
        m_dwEquipExp = 0;
    }
    
    public override void Clear()
    {
        m_dwEquipID = 0;
        m_wEquipLevel = 0;
        m_dwEquipExp = 0;
    }
    
    public override CData CreateData()
    {
        return new EquipData();
    }
    
    public override CData Clone()
    {
        COctetsStream tOs = new COctetsStream();
        CData tData = CreateData();
        tOs.Marshal(this);
        tOs.UnMarshal(tData);
        return tData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.Marshal(m_dwEquipID);
        // The ushort sits between two uints, so writing and reading must agree on each field's
        // type as well as its order.
        tOs.Marshal(m_wEquipLevel);
        tOs.Marshal(m_dwEquipExp);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.UnMarshal(ref m_dwEquipID);
        // Reads into a ushort, matching the ushort written by Marshal.
        tOs.UnMarshal(ref m_wEquipLevel);
        tOs.UnMarshal(ref m_dwEquipExp);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tOs = (CStringBuilder)sb;
        tOs.Marshal("EquipData{");
        tOs.Marshal("m_dwEquipID = ");
        tOs.Marshal(m_dwEquipID);
        tOs.Marshal(", m_wEquipLevel = ");
        tOs.Marshal(m_wEquipLevel);
        tOs.Marshal(", m_dwEquipExp = ");
        tOs.Marshal(m_dwEquipExp);
        tOs.Marshal("}");
        return sb;
    }
}
/// <summary>
/// An ID and a star count, a uint followed by a ushort.
/// </summary>
public class FashionInfo : CData
{
    public uint m_dwID;
    public ushort m_wStarCount;

    public FashionInfo()
    {
        m_dwID = 0;
        m_wStarCount = 0;
    }
    
    public override void Clear()
    {
        m_dwID = 0;
        m_wStarCount = 0;
    }
    
    public override CData CreateData()
    {
        return new FashionInfo();
    }
    
    public override CData Clone()
    {
        COctetsStream tOs = new COctetsStream();
        CData tData = CreateData();
        tOs.Marshal(this);
        tOs.UnMarshal(tData);
        return tData;
    }
    
    /// <summary>
    /// The uint goes first, then the ushort, matching UnMarshal.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.Marshal(m_dwID);
        tOs.Marshal(m_wStarCount);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.UnMarshal(ref m_dwID);
        tOs.UnMarshal(ref m_wStarCount);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tOs = (CStringBuilder)sb;
        tOs.Marshal("FashionInfo{");
        tOs.Marshal("m_dwID = ");
        tOs.Marshal(m_dwID);
        tOs.Marshal(", m_wStarCount = ");
        tOs.Marshal(m_wStarCount);
        tOs.Marshal("}");
        return sb;
    }
}
/// <summary>
/// Nine fields, including three Date objects and a list of EMapType.
/// </summary>
public class FestivalDropCfg : CData
{
    public ushort m_wID;
    public Date m_oBeginDate;
    public Date m_oEndDate;
    /// <summary>
    /// Allocated in the constructor and only emptied by Clear, so the same list instance lives as
    /// long as the object.
    /// </summary>
    public List<EMapType> m_oMapType;
    public uint m_dwDropItemID;
    public ushort m_wDropItemCount;
    public ushort m_wDropProb;
    public ushort m_wDayDropCount;
    public Date m_oShowDate;

    public FestivalDropCfg()
    {
        m_wID = 0;
        m_oBeginDate = new Date();
        m_oEndDate = new Date();
        m_oMapType = new List<EMapType>();
        m_dwDropItemID = 0;
        m_wDropItemCount = 0;
        m_wDropProb = 0;
        m_wDayDropCount = 0;
        m_oShowDate = new Date();
    }
    
    /// <summary>
    /// Mixes value resets with in-place Clear calls on the dates and the list, leaving the object
    /// equal to a freshly built one.
    /// </summary>
    public override void Clear()
    {
        m_wID = 0;
        m_oBeginDate.Clear();
        m_oEndDate.Clear();
        m_oMapType.Clear();
        m_dwDropItemID = 0;
        m_wDropItemCount = 0;
        m_wDropProb = 0;
        m_wDayDropCount = 0;
        m_oShowDate.Clear();
    }
    
    public override CData CreateData()
    {
        return new FestivalDropCfg();
    }
    
    public override CData Clone()
    {
        COctetsStream tOs = new COctetsStream();
        CData tData = CreateData();
        tOs.Marshal(this);
        tOs.UnMarshal(tData);
        return tData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.Marshal(m_wID);
        tOs.Marshal(m_oBeginDate);
        tOs.Marshal(m_oEndDate);
        // The list sits between the dates and the numeric fields. Moving it on one side only would
        // shift every field after it.
        tOs.Marshal(m_oMapType);
        tOs.Marshal(m_dwDropItemID);
        tOs.Marshal(m_wDropItemCount);
        tOs.Marshal(m_wDropProb);
        tOs.Marshal(m_wDayDropCount);
        tOs.Marshal(m_oShowDate);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tOs = (COctetsStream)os;
        tOs.UnMarshal(ref m_wID);
        tOs.UnMarshal(m_oBeginDate);
        tOs.UnMarshal(m_oEndDate);
        // The list and dates are filled in place, while the four numeric fields that follow are
        // assigned through ref.
        tOs.UnMarshal(m_oMapType);
        tOs.UnMarshal(ref m_dwDropItemID);
        tOs.UnMarshal(ref m_wDropItemCount);
        tOs.UnMarshal(ref m_wDropProb);
        tOs.UnMarshal(ref m_wDayDropCount);
        // The show date is read last, matching its last position in Marshal.
        tOs.UnMarshal(m_oShowDate);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tOs = (CStringBuilder)sb;
        tOs.Marshal("FestivalDropCfg{");
        tOs.Marshal("m_wID = ");
        tOs.Marshal(m_wID);
        tOs.Marshal(", m_oBeginDate = ");
        tOs.Marshal(m_oBeginDate);
        tOs.Marshal(", m_oEndDate = ");
        tOs.Marshal(m_oEndDate);
        tOs.Marshal(", m_oMapType = ");
        // The list is passed whole to the string builder, while the enum elsewhere in this file is
        // passed as ToString text.
        tOs.Marshal(m_oMapType);
        tOs.Marshal(", m_dwDropItemID = ");
        tOs.Marshal(m_dwDropItemID);
        tOs.Marshal(", m_wDropItemCount = ");
        tOs.Marshal(m_wDropItemCount);
        tOs.Marshal(", m_wDropProb = ");
        tOs.Marshal(m_wDropProb);
        tOs.Marshal(", m_wDayDropCount = ");
        tOs.Marshal(m_wDayDropCount);
        tOs.Marshal(", m_oShowDate = ");
        tOs.Marshal(m_oShowDate);
        tOs.Marshal("}");
        return sb;
    }
}
