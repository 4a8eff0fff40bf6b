/*
 * Holds one hero's full state as a CData record, converts it to and from a COctetsStream byte
 * stream, and can render it as text. The constructor creates every collection and nested record,
 * Clear empties them in place, and UnMarshal fills those same instances, so none of them may be
 * null when reading. Marshal and UnMarshal walk the fields in one fixed order, and that order is
 * the byte layout. Clone reuses the Marshal/UnMarshal pair to copy a hero through a fresh stream.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// 英雄信息
/// </summary>
public class HeroInfo : CData
{
    public UInt32 m_dwTemplateID;//英雄模板id
    public UInt16 m_wLevel;//等级
    public UInt32 m_dwHeroExp;//经验
    public UInt16 m_wStarLevel;//升星
    public UInt16 m_wKungfuLevel;//功法等级
    /// <summary>
    /// SortedDictionary keeps its entries ordered by key, so enumerating any of these maps gives
    /// the same order no matter how the entries were inserted.
    /// </summary>
    public SortedDictionary<EKungfuPos, UInt32> m_oKungfuInfo;//已装备的功法ID
    public List<SkillInfo> m_oSkillLevel;//技能等级
    public SortedDictionary<EEquipPart, EquipData> m_oEquipInfo;//装备信息
    public int m_nMeridianAir;//经脉的气
    public SortedDictionary<EAttribute, int> m_oMeridianInfo;//经脉属性
    public SortedDictionary<EKungfuPos, UInt32> m_oEnchantInfo;//铭刻信息
    public SortedDictionary<EAttribute, int> m_oRobotAttr;//机器人属性
    public UInt32 m_dwFightingGrade;//战力
    public SortedDictionary<UInt32, UInt16> m_oYokeSkill;//牵制技能信息
    public UInt16 m_wSuitID;//时装 
    public UInt16 m_wSublimateLevel;//升华等级
    public bool m_bIsAwake;//是否觉醒
    public UInt16 m_wExclusiveKungfuLevel;//神兵图谱等级
    public SortedDictionary<EAttribute, int> m_oExclusiveEquipAttr;//宝具属性
    public SortedDictionary<EAttribute, int> m_oExclusiveEquipAttrChange;//宝具变化
    public UInt16 m_wExclusiveEquipLevel;//神兵强化等级
    public UInt16 m_wClothesID;//对话装扮
    public UInt32 m_dwWeaponID;//武器
    public UInt32 m_dwFashionID;//时装
    public SortedDictionary<EAttribute, int> m_oExclusiveEquipAttrOverflow;//神兵属性溢出
    public WeaponInfo m_oWeapon;//武器信息
    public SortedDictionary<UInt32, FashionInfo> m_oWardrobe;//时装衣柜
    public SortedDictionary<UInt16, UInt16> m_oAwakedSkillLevelOverflow;//根据神兵图谱溢出的技能等级
    public bool m_bHideWeapon;//主角是否收起佩剑
    public SortedDictionary<UInt32, UInt16> m_oFriendshipBuff;//宿缘buff
    public List<AcupointData> m_oAcupointInfo;//穴位数据
    public BreakThoughInfo m_oBreakThoughInfo;//突破数据
    public CollateralsInfo m_oCollateralsInfo;//觉脉数据

    /// <summary>
    /// Every collection and nested record is created here and never reassigned anywhere else in
    /// this class, because Clear and UnMarshal work on the existing instances. Numbers start at 0
    /// and flags start at false.
    /// </summary>
    public HeroInfo()
    {
        m_dwTemplateID = 0;
        m_wLevel = 0;
        m_dwHeroExp = 0;
        m_wStarLevel = 0;
        m_wKungfuLevel = 0;
        m_oKungfuInfo=new  SortedDictionary<EKungfuPos, uint>();
        m_oSkillLevel = new List<SkillInfo>();
        m_oEquipInfo = new SortedDictionary<EEquipPart, EquipData>();
        m_nMeridianAir = 0;
        m_oMeridianInfo = new  SortedDictionary<EAttribute, Int32>();
        m_oEnchantInfo = new SortedDictionary<EKungfuPos, uint>();
        m_oRobotAttr =new SortedDictionary<EAttribute, Int32>();
        m_dwFightingGrade = 0;
        m_oYokeSkill = new SortedDictionary<uint, ushort>();
        m_wSuitID = 0;
        m_wSublimateLevel = 0;
        m_bIsAwake = false;
        m_wExclusiveKungfuLevel = 0;
        m_oExclusiveEquipAttr = new SortedDictionary<EAttribute, Int32>();
        m_oExclusiveEquipAttrChange = new SortedDictionary<EAttribute, Int32>();
        m_wExclusiveEquipLevel = 0;
        m_wClothesID = 0;
        m_dwWeaponID = 0;
        m_dwFashionID = 0;
        m_oExclusiveEquipAttrOverflow = new SortedDictionary<EAttribute, Int32>();
        m_oWeapon=new WeaponInfo();
        m_oWardrobe=new SortedDictionary<UInt32, FashionInfo>();
        m_oAwakedSkillLevelOverflow = new SortedDictionary<ushort, ushort>();
        m_bHideWeapon = false;
        m_oFriendshipBuff = new SortedDictionary<uint, ushort>();
        m_oAcupointInfo = new List<AcupointData>();
        m_oBreakThoughInfo = new BreakThoughInfo();
        m_oCollateralsInfo = new CollateralsInfo();
    }

    /// <summary>
    /// Returns the object to the constructor's state without allocating. Scalars go back to 0 or
    /// false, and collections and nested records are emptied in place, so outside references to
    /// them stay valid. A field added to the class needs a matching reset here, or a reused
    /// instance would carry stale data.
    /// </summary>
    public override void Clear()
    {
        m_dwTemplateID = 0;
        m_wLevel = 0;
        m_dwHeroExp = 0;
        m_wStarLevel = 0;
        m_wKungfuLevel = 0;
        m_oKungfuInfo.Clear();
        m_oSkillLevel.Clear();
        m_oEquipInfo.Clear();
        m_nMeridianAir = 0;
        m_oMeridianInfo.Clear();
        m_oEnchantInfo.Clear();
        m_oRobotAttr.Clear();
        m_dwFightingGrade = 0;
        m_oYokeSkill.Clear();
        m_wSuitID = 0;
        m_wSublimateLevel = 0;
        m_bIsAwake = false;
        m_wExclusiveKungfuLevel = 0;
        m_oExclusiveEquipAttr.Clear();
        m_oExclusiveEquipAttrChange.Clear();
        m_wExclusiveEquipLevel = 0;
        m_wClothesID = 0;
        m_dwWeaponID = 0;
        m_dwFashionID = 0;
        m_oExclusiveEquipAttrOverflow.Clear();
        m_oWeapon.Clear();
        m_oWardrobe.Clear();
        m_oAwakedSkillLevelOverflow.Clear();
        m_bHideWeapon = false;
        m_oFriendshipBuff.Clear();
        m_oAcupointInfo.Clear();
        m_oBreakThoughInfo.Clear();
        m_oCollateralsInfo.Clear();
    }

    /// <summary>
    /// Gives Clone an empty instance of this exact type to read into.
    /// </summary>
    public override CData CreateData()
    {
        return new HeroInfo();
    }

    /// <summary>
    /// Copies the hero by writing it into a new stream and reading that stream back into a fresh
    /// instance. The copy therefore holds exactly the fields Marshal writes, and anything Marshal
    /// left out would come back at its constructor default.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData r = CreateData();
        o.Marshal(this);
        o.UnMarshal(r);
        return r;
    }

    /// <summary>
    /// Writes all 33 fields in declaration order, and UnMarshal must read them back entry for entry
    /// in that same order. The argument is cast to COctetsStream, so passing any other
    /// IOctetsStream implementation throws InvalidCastException.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;
        o.Marshal(m_dwTemplateID);
        o.Marshal(m_wLevel);
        o.Marshal(m_dwHeroExp);
        o.Marshal(m_wStarLevel);
        o.Marshal(m_wKungfuLevel);
        o.Marshal(m_oKungfuInfo);
        o.Marshal(m_oSkillLevel);
        o.Marshal(m_oEquipInfo);
        o.Marshal(m_nMeridianAir);
        o.Marshal(m_oMeridianInfo);
        o.Marshal(m_oEnchantInfo);
        o.Marshal(m_oRobotAttr);
        o.Marshal(m_dwFightingGrade);
        o.Marshal(m_oYokeSkill);
        o.Marshal(m_wSuitID);
        o.Marshal(m_wSublimateLevel);
        o.Marshal(m_bIsAwake);
        o.Marshal(m_wExclusiveKungfuLevel);
        o.Marshal(m_oExclusiveEquipAttr);
        o.Marshal(m_oExclusiveEquipAttrChange);
        o.Marshal(m_wExclusiveEquipLevel);
        o.Marshal(m_wClothesID);
        o.Marshal(m_dwWeaponID);
        o.Marshal(m_dwFashionID);
        o.Marshal(m_oExclusiveEquipAttrOverflow);
        o.Marshal(m_oWeapon);
        o.Marshal(m_oWardrobe);
        o.Marshal(m_oAwakedSkillLevelOverflow);
        o.Marshal(m_bHideWeapon);
        o.Marshal(m_oFriendshipBuff);
        o.Marshal(m_oAcupointInfo);
        o.Marshal(m_oBreakThoughInfo);
        o.Marshal(m_oCollateralsInfo);
        return os;
    }

    /// <summary>
    /// Reads the fields in the order Marshal wrote them. A field moved or added on only one side
    /// would shift every later read, so the two methods must change together. Scalars are passed by
    /// ref so the stream can assign them, while collections and nested records are passed as the
    /// existing instances for the stream to fill.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;
        o.UnMarshal(ref m_dwTemplateID);
        o.UnMarshal(ref m_wLevel);
        o.UnMarshal(ref m_dwHeroExp);
        o.UnMarshal(ref m_wStarLevel);
        o.UnMarshal(ref m_wKungfuLevel);
        o.UnMarshal(m_oKungfuInfo);
        o.UnMarshal(m_oSkillLevel);
        o.UnMarshal(m_oEquipInfo);
        o.UnMarshal(ref m_nMeridianAir);
        o.UnMarshal(m_oMeridianInfo);
        o.UnMarshal(m_oEnchantInfo);
        o.UnMarshal(m_oRobotAttr);
        o.UnMarshal(ref m_dwFightingGrade);
        o.UnMarshal(m_oYokeSkill);
        o.UnMarshal(ref m_wSuitID);
        o.UnMarshal(ref m_wSublimateLevel);
        o.UnMarshal(ref m_bIsAwake);
        o.UnMarshal(ref m_wExclusiveKungfuLevel);
        o.UnMarshal(m_oExclusiveEquipAttr);
        o.UnMarshal(m_oExclusiveEquipAttrChange);
        o.UnMarshal(ref m_wExclusiveEquipLevel);
        o.UnMarshal(ref m_wClothesID);
        o.UnMarshal(ref m_dwWeaponID);
        o.UnMarshal(ref m_dwFashionID);
        o.UnMarshal(m_oExclusiveEquipAttrOverflow);
        o.UnMarshal(m_oWeapon);
        o.UnMarshal(m_oWardrobe);
        o.UnMarshal(m_oAwakedSkillLevelOverflow);
        o.UnMarshal(ref m_bHideWeapon);
        o.UnMarshal(m_oFriendshipBuff);
        o.UnMarshal(m_oAcupointInfo);
        o.UnMarshal(m_oBreakThoughInfo);
        o.UnMarshal(m_oCollateralsInfo);
        return os;
    }

    /// <summary>
    /// Builds debug text shaped like HeroInfo{m_dwTemplateID = 5, m_wLevel = 10, ...}: the first
    /// pair has no leading comma and every later pair starts with ", ". It prints fewer fields than
    /// Marshal writes, because m_oKungfuInfo, m_oSkillLevel, m_oEquipInfo, m_oMeridianInfo,
    /// m_oEnchantInfo and m_oRobotAttr are not included. Two heroes with identical text can
    /// therefore still differ.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("HeroInfo{");
        o.Marshal("m_dwTemplateID = ");	o.Marshal(m_dwTemplateID);
        o.Marshal(", m_wLevel = ");	o.Marshal(m_wLevel);
        o.Marshal(", m_dwHeroExp = ");	o.Marshal(m_dwHeroExp);
        o.Marshal(", m_wStarLevel = ");	o.Marshal(m_wStarLevel);
        o.Marshal(", m_wKungfuLevel = "); o.Marshal(m_wKungfuLevel);
        o.Marshal(", m_nMeridianAir = "); o.Marshal(m_nMeridianAir);
        o.Marshal(", m_dwFightingGrade = "); o.Marshal(m_dwFightingGrade);
        o.Marshal(", m_oYokeSkill = "); o.Marshal(m_oYokeSkill);
        o.Marshal(", m_wSuitID = "); o.Marshal(m_wSuitID);
        o.Marshal(", m_wSublimateLevel = "); o.Marshal(m_wSublimateLevel);
        o.Marshal(", m_bIsAwake = "); o.Marshal(m_bIsAwake);
        o.Marshal(", m_wExclusiveKungfuLevel = "); o.Marshal(m_wExclusiveKungfuLevel);
        o.Marshal(", m_oExclusiveEquipAttr = "); o.Marshal(m_oExclusiveEquipAttr);
        o.Marshal(", m_oExclusiveEquipAttrChange = "); o.Marshal(m_oExclusiveEquipAttrChange);
        o.Marshal(", m_wExclusiveEquipLevel = "); o.Marshal(m_wExclusiveEquipLevel);
        o.Marshal(", m_wClothesID = "); o.Marshal(m_wClothesID);
        o.Marshal(", m_dwWeaponID = "); o.Marshal(m_dwWeaponID);
        o.Marshal(", m_dwFashionID = "); o.Marshal(m_dwFashionID);
        o.Marshal(", m_oExclusiveEquipAttrOverflow = "); o.Marshal(m_oExclusiveEquipAttrOverflow);
        o.Marshal(", m_oWeapon = "); o.Marshal(m_oWeapon);
        o.Marshal(", m_oWardrobe = "); o.Marshal(m_oWardrobe);
        o.Marshal(", m_oAwakedSkillLevelOverflow = "); o.Marshal(m_oAwakedSkillLevelOverflow);
        o.Marshal(", m_bHideWeapon = "); o.Marshal(m_bHideWeapon);
        o.Marshal(", m_oFriendshipBuff = "); o.Marshal(m_oFriendshipBuff);
        o.Marshal(", m_oAcupointInfo = "); o.Marshal(m_oAcupointInfo);
        o.Marshal(", m_oBreakThoughInfo = "); o.Marshal(m_oBreakThoughInfo);
        o.Marshal(", m_oCollateralsInfo = "); o.Marshal(m_oCollateralsInfo);
        o.Marshal("}");
        return sb;
    }
};
