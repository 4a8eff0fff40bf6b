/*
 * Holds one configuration record: a map type, an equip quality, a suit ID, and many EBalanceType
 * choices, each mostly paired with a ushort level, a value or a uint percent. The constructor and
 * Clear give every field the same default, which is Remain for each EBalanceType and zero for each
 * number. Marshal writes the 45 fields to a COctetsStream in a fixed sequence, and UnMarshal reads
 * them back in that same sequence. Clone copies an instance by running both against a fresh
 * stream, and MarshalString prints every field by name.
 */
using OBBENOR;

public class TianTiHeroAttrCfg : CData
{
    /// <summary>
    /// The order of the declarations has no effect on the stream; the layout is set only by the
    /// call sequence inside Marshal and UnMarshal.
    /// </summary>
    public EMapType m_eMapType;
    public EBalanceType m_eLevel;                                   // 战平的类型
    public ushort m_wHeroLevel;                                     // 战平的具体的级别
    public EBalanceType m_eKungfu;
    /// <summary>
    /// Each ushort level in this class holds 0 to 65535 and defaults to 0.
    /// </summary>
    public ushort m_wKungfuLevel;
    public EBalanceType m_eSkill;
    public ushort m_wSkillLevel;
    /// <summary>
    /// This field is separate from m_eEquip, which is declared further down; each is written to the
    /// stream on its own, and both default to Remain.
    /// </summary>
    public EBalanceType m_eEquipLevelBalance;
    public ushort m_wEquipLevel;
    public EBalanceType m_eMeridian;
    /// <summary>
    /// m_nMeridianAir is the only signed int among the numeric fields, so it alone can hold a
    /// negative value.
    /// </summary>
    public int m_nMeridianAir;
    public EBalanceType m_eEnchant;
    public uint m_dwEnchantValue;
    public ushort m_wHeroStarLevel;
    /// <summary>
    /// This field is an EQuality, not an EBalanceType, and it defaults to QUALITY_NONE instead of
    /// Remain.
    /// </summary>
    public EQuality m_eEquipQuality;
    public EBalanceType m_eSublimate;
    public ushort m_wSublimateLevel;
    public ushort m_wYokeLevel;
    public ushort m_wFriendshipLevel;
    public uint m_dwFriendshipAttrPercent;
    public uint m_dwGemstoneAttrPercent;
    public uint m_dwNeidanAttrPercent;
    public ushort m_wSuitID;

    public ushort m_wAcupointLevel;

    /// <summary>
    /// Unlike the first group, these choices are not declared next to a matching number. Some
    /// related numbers, such as m_wYokeLevel and m_wAcupointLevel, appear above.
    /// </summary>
    public EBalanceType m_eStar;
    public EBalanceType m_eHeroAwake;
    public EBalanceType m_eAwake;
    public EBalanceType m_eYoke;
    public EBalanceType m_eFriendship;
    public EBalanceType m_eEquip;
    public EBalanceType m_eSuit;
    public EBalanceType m_eWeapon;
    public EBalanceType m_eFashion;
    public EBalanceType m_eAcupoint;


    /// <summary>
    /// These are unsigned 32-bit values from 0 to 4294967295, each defaulting to 0; as uint they
    /// cannot be negative.
    /// </summary>
    public uint m_dwGodcastAttrPercent;
    public uint m_dwEquipAttrPercent;
    public uint m_dwKungfuAttrPercent;
    public uint m_dwExclusiveEquipAttrPercent;
    public uint m_dwExclusiveKungfuAttrPercent;
    public uint m_dwSuitAttrPercent;
    public uint m_dwEnchantAttrPercent;
    public uint m_dwMeridianAttrPercent;

    /// <summary>
    /// These three fields come last both here and on the stream.
    /// </summary>
    public EBalanceType m_eCollaterals;
    public uint m_dwCollateralsIndex;
    public uint m_dwCollateralsAttrPercent;

    /// <summary>
    /// Sets the same defaults as Clear. A field added to one of the two must be added to the other
    /// as well, or a cleared instance and a new one will differ.
    /// </summary>
    public TianTiHeroAttrCfg()
    {
        m_eMapType = EMapType.EMT_HOME;
        m_eLevel = EBalanceType.Remain;
        m_wHeroLevel = 0;
        m_eKungfu = EBalanceType.Remain;
        m_wKungfuLevel = 0;
        m_eSkill = EBalanceType.Remain;
        m_wSkillLevel = 0;
        m_eEquipLevelBalance = EBalanceType.Remain;
        m_wEquipLevel = 0;
        m_eMeridian = EBalanceType.Remain;
        m_nMeridianAir = 0;
        m_eEnchant = EBalanceType.Remain;
        m_dwEnchantValue = 0;
        m_wHeroStarLevel = 0;
        m_eEquipQuality = EQuality.QUALITY_NONE;
        m_eSublimate = EBalanceType.Remain;
        m_wSublimateLevel = 0;
        m_wYokeLevel = 0;
        m_wFriendshipLevel = 0;
        m_dwFriendshipAttrPercent = 0;
        m_dwGemstoneAttrPercent = 0;
        m_dwNeidanAttrPercent = 0;
        m_wSuitID = 0;
        m_wAcupointLevel = 0;
        m_eStar = EBalanceType.Remain;
        m_eHeroAwake = EBalanceType.Remain;
        m_eAwake = EBalanceType.Remain;
        m_eYoke = EBalanceType.Remain;
        m_eFriendship = EBalanceType.Remain;
        m_eEquip = EBalanceType.Remain;
        m_eSuit = EBalanceType.Remain;
        m_eWeapon = EBalanceType.Remain;
        m_eFashion = EBalanceType.Remain;
        m_eAcupoint = EBalanceType.Remain;
        m_dwGodcastAttrPercent = 0;
        m_dwEquipAttrPercent = 0;
        m_dwKungfuAttrPercent = 0;
        m_dwExclusiveEquipAttrPercent = 0;
        m_dwExclusiveKungfuAttrPercent = 0;
        m_dwSuitAttrPercent = 0;
        m_dwEnchantAttrPercent = 0;
        m_dwMeridianAttrPercent = 0;

        m_eCollaterals = EBalanceType.Remain;
        m_dwCollateralsIndex = 0;
        m_dwCollateralsAttrPercent = 0;
    }
    /// <summary>
    /// Resets this instance in place to the constructor's defaults, so a reused object matches a
    /// freshly built one.
    /// </summary>
    public override void Clear()
    {
        m_eMapType = EMapType.EMT_HOME;
        m_eLevel = EBalanceType.Remain;
        m_wHeroLevel = 0;
        m_eKungfu = EBalanceType.Remain;
        m_wKungfuLevel = 0;
        m_eSkill = EBalanceType.Remain;
        m_wSkillLevel = 0;
        m_eEquipLevelBalance = EBalanceType.Remain;
        m_wEquipLevel = 0;
        m_eMeridian = EBalanceType.Remain;
        m_nMeridianAir = 0;
        m_eEnchant = EBalanceType.Remain;
        m_dwEnchantValue = 0;
        m_wHeroStarLevel = 0;
        m_eEquipQuality = EQuality.QUALITY_NONE;
        m_eSublimate = EBalanceType.Remain;
        m_wSublimateLevel = 0;
        m_wYokeLevel = 0;
        m_wFriendshipLevel = 0;
        m_dwFriendshipAttrPercent = 0;
        m_dwGemstoneAttrPercent = 0;
        m_dwNeidanAttrPercent = 0;
        m_wSuitID = 0;
        m_wAcupointLevel = 0;
        m_eStar = EBalanceType.Remain;
        m_eHeroAwake = EBalanceType.Remain;
        m_eAwake = EBalanceType.Remain;
        m_eYoke = EBalanceType.Remain;
        m_eFriendship = EBalanceType.Remain;
        m_eEquip = EBalanceType.Remain;
        m_eSuit = EBalanceType.Remain;
        m_eWeapon = EBalanceType.Remain;
        m_eFashion = EBalanceType.Remain;
        m_eAcupoint = EBalanceType.Remain;
        m_dwGodcastAttrPercent = 0;
        m_dwEquipAttrPercent = 0;
        m_dwKungfuAttrPercent = 0;
        m_dwExclusiveEquipAttrPercent = 0;
        m_dwExclusiveKungfuAttrPercent = 0;
        m_dwSuitAttrPercent = 0;
        m_dwEnchantAttrPercent = 0;
        m_dwMeridianAttrPercent = 0;
        m_eCollaterals = EBalanceType.Remain;
        m_dwCollateralsIndex = 0;
        m_dwCollateralsAttrPercent = 0;
    }
    /// <summary>
    /// Returns a blank instance of this exact type; Clone uses it as the target that it reads into.
    /// </summary>
    public override CData CreateData()
    {
        return new TianTiHeroAttrCfg();
    }
    /// <summary>
    /// Copies by a round trip: Marshal writes this instance into a new stream, then UnMarshal reads
    /// that data into the fresh instance from CreateData. A field missing from both methods keeps
    /// its constructor default in the copy. A field missing from only one of them shifts every
    /// later read.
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
    /// Casts the stream to COctetsStream, so any other IOctetsStream causes an
    /// InvalidCastException. Then writes the 45 fields one at a time, and UnMarshal must read them
    /// in exactly this sequence with the same field types.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // AUTO_SIZE_MARSHAL_BEGIN
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_eMapType);
        _os_.Marshal(m_eLevel);
        _os_.Marshal(m_wHeroLevel);
        _os_.Marshal(m_eKungfu);
        _os_.Marshal(m_wKungfuLevel);
        _os_.Marshal(m_eSkill);
        _os_.Marshal(m_wSkillLevel);
        _os_.Marshal(m_eEquipLevelBalance);
        _os_.Marshal(m_wEquipLevel);
        _os_.Marshal(m_eMeridian);
        // The value is passed as an int, so the int overload is chosen. Changing this field's type
        // changes the overload, and the read in UnMarshal must change with it.
        _os_.Marshal(m_nMeridianAir);
        _os_.Marshal(m_eEnchant);
        _os_.Marshal(m_dwEnchantValue);
        _os_.Marshal(m_wHeroStarLevel);
        _os_.Marshal(m_eEquipQuality);
        _os_.Marshal(m_eSublimate);
        _os_.Marshal(m_wSublimateLevel);
        _os_.Marshal(m_wYokeLevel);
        _os_.Marshal(m_wFriendshipLevel);
        _os_.Marshal(m_dwFriendshipAttrPercent);
        _os_.Marshal(m_dwGemstoneAttrPercent);
        _os_.Marshal(m_dwNeidanAttrPercent);
        _os_.Marshal(m_wSuitID);
        _os_.Marshal(m_wAcupointLevel);
        _os_.Marshal(m_eStar);
        _os_.Marshal(m_eHeroAwake);
        _os_.Marshal(m_eAwake);
        _os_.Marshal(m_eYoke);
        _os_.Marshal(m_eFriendship);
        _os_.Marshal(m_eEquip);
        _os_.Marshal(m_eSuit);
        _os_.Marshal(m_eWeapon);
        _os_.Marshal(m_eFashion);
        _os_.Marshal(m_eAcupoint);
        _os_.Marshal(m_dwGodcastAttrPercent);
        _os_.Marshal(m_dwEquipAttrPercent);
        _os_.Marshal(m_dwKungfuAttrPercent);
        _os_.Marshal(m_dwExclusiveEquipAttrPercent);
        _os_.Marshal(m_dwExclusiveKungfuAttrPercent);
        _os_.Marshal(m_dwSuitAttrPercent);
        _os_.Marshal(m_dwEnchantAttrPercent);
        _os_.Marshal(m_dwMeridianAttrPercent);
        // Any field added after this one must also be read at the end of UnMarshal, or it is left
        // unread.
        _os_.Marshal(m_eCollaterals);
        _os_.Marshal(m_dwCollateralsIndex);
        _os_.Marshal(m_dwCollateralsAttrPercent);
        // AUTO_SIZE_MARSHAL_END
        return os;
    }
    /// <summary>
    /// Reads into the fields by ref, in the same sequence that Marshal writes them. Each field
    /// takes whatever the stream holds at its position, so the two call lists must stay aligned
    /// line for line.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // AUTO_SIZE_UNMARSHAL_BEGIN
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_eMapType);
        _os_.UnMarshal(ref m_eLevel);
        _os_.UnMarshal(ref m_wHeroLevel);
        _os_.UnMarshal(ref m_eKungfu);
        _os_.UnMarshal(ref m_wKungfuLevel);
        _os_.UnMarshal(ref m_eSkill);
        _os_.UnMarshal(ref m_wSkillLevel);
        _os_.UnMarshal(ref m_eEquipLevelBalance);
        _os_.UnMarshal(ref m_wEquipLevel);
        _os_.UnMarshal(ref m_eMeridian);
        // Reads into the signed int, matching the int write in Marshal.
        _os_.UnMarshal(ref m_nMeridianAir);
        _os_.UnMarshal(ref m_eEnchant);
        _os_.UnMarshal(ref m_dwEnchantValue);
        _os_.UnMarshal(ref m_wHeroStarLevel);
        _os_.UnMarshal(ref m_eEquipQuality);
        _os_.UnMarshal(ref m_eSublimate);
        _os_.UnMarshal(ref m_wSublimateLevel);
        _os_.UnMarshal(ref m_wYokeLevel);
        _os_.UnMarshal(ref m_wFriendshipLevel);
        _os_.UnMarshal(ref m_dwFriendshipAttrPercent);
        _os_.UnMarshal(ref m_dwGemstoneAttrPercent);
        _os_.UnMarshal(ref m_dwNeidanAttrPercent);
        _os_.UnMarshal(ref m_wSuitID);
        _os_.UnMarshal(ref m_wAcupointLevel);
        _os_.UnMarshal(ref m_eStar);
        _os_.UnMarshal(ref m_eHeroAwake);
        _os_.UnMarshal(ref m_eAwake);
        _os_.UnMarshal(ref m_eYoke);
        _os_.UnMarshal(ref m_eFriendship);
        _os_.UnMarshal(ref m_eEquip);
        _os_.UnMarshal(ref m_eSuit);
        _os_.UnMarshal(ref m_eWeapon);
        _os_.UnMarshal(ref m_eFashion);
        _os_.UnMarshal(ref m_eAcupoint);
        _os_.UnMarshal(ref m_dwGodcastAttrPercent);
        _os_.UnMarshal(ref m_dwEquipAttrPercent);
        _os_.UnMarshal(ref m_dwKungfuAttrPercent);
        _os_.UnMarshal(ref m_dwExclusiveEquipAttrPercent);
        _os_.UnMarshal(ref m_dwExclusiveKungfuAttrPercent);
        _os_.UnMarshal(ref m_dwSuitAttrPercent);
        _os_.UnMarshal(ref m_dwEnchantAttrPercent);
        _os_.UnMarshal(ref m_dwMeridianAttrPercent);
        // These are the last reads, matching the last three writes in Marshal.
        _os_.UnMarshal(ref m_eCollaterals);
        _os_.UnMarshal(ref m_dwCollateralsIndex);
        _os_.UnMarshal(ref m_dwCollateralsAttrPercent);
        // AUTO_SIZE_UNMARSHAL_END
        return os;
    }
    /// <summary>
    /// Builds readable text in the form TianTiHeroAttrCfg{m_eMapType = ..., m_eLevel = ..., ...},
    /// listing the fields in the same sequence as Marshal.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // AUTO_SIZE_MARSHALSTRING_BEGIN
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("TianTiHeroAttrCfg{");
        _sb_.Marshal("m_eMapType = ");
        // ToString turns an enum field into its member name, for example Remain, or into the bare
        // number if the value matches no named member.
        _sb_.Marshal(m_eMapType.ToString());
        _sb_.Marshal(", m_eLevel = ");
        _sb_.Marshal(m_eLevel.ToString());
        _sb_.Marshal(", m_wHeroLevel = ");
        // Numeric fields are passed as they are, and CStringBuilder decides how they are
        // formatted.
        _sb_.Marshal(m_wHeroLevel);
        _sb_.Marshal(", m_eKungfu = ");
        _sb_.Marshal(m_eKungfu.ToString());
        _sb_.Marshal(", m_wKungfuLevel = ");
        _sb_.Marshal(m_wKungfuLevel);
        _sb_.Marshal(", m_eSkill = ");
        _sb_.Marshal(m_eSkill.ToString());
        _sb_.Marshal(", m_wSkillLevel = ");
        _sb_.Marshal(m_wSkillLevel);
        _sb_.Marshal(", m_eEquipLevelBalance = ");
        _sb_.Marshal(m_eEquipLevelBalance.ToString());
        _sb_.Marshal(", m_wEquipLevel = ");
        _sb_.Marshal(m_wEquipLevel);
        _sb_.Marshal(", m_eMeridian = ");
        _sb_.Marshal(m_eMeridian.ToString());
        _sb_.Marshal(", m_nMeridianAir = ");
        _sb_.Marshal(m_nMeridianAir);
        _sb_.Marshal(", m_eEnchant = ");
        _sb_.Marshal(m_eEnchant.ToString());
        _sb_.Marshal(", m_dwEnchantValue = ");
        _sb_.Marshal(m_dwEnchantValue);
        _sb_.Marshal(", m_wHeroStarLevel = ");
        _sb_.Marshal(m_wHeroStarLevel);
        _sb_.Marshal(", m_eEquipQuality = ");
        _sb_.Marshal(m_eEquipQuality.ToString());
        _sb_.Marshal(", m_eSublimate = ");
        _sb_.Marshal(m_eSublimate.ToString());
        _sb_.Marshal(", m_wSublimateLevel = ");
        _sb_.Marshal(m_wSublimateLevel);
        _sb_.Marshal(", m_wYokeLevel = ");
        _sb_.Marshal(m_wYokeLevel);
        _sb_.Marshal(", m_wFriendshipLevel = ");
        _sb_.Marshal(m_wFriendshipLevel);
        _sb_.Marshal(", m_dwFriendshipAttrPercent = ");
        _sb_.Marshal(m_dwFriendshipAttrPercent);
        _sb_.Marshal(", m_dwGemstoneAttrPercent = ");
        _sb_.Marshal(m_dwGemstoneAttrPercent);
        _sb_.Marshal(", m_dwNeidanAttrPercent = ");
        _sb_.Marshal(m_dwNeidanAttrPercent);
        _sb_.Marshal(", m_wSuitID = ");
        _sb_.Marshal(m_wSuitID);
        _sb_.Marshal(", m_wAcupointLevel = ");
        _sb_.Marshal(m_wAcupointLevel);
        _sb_.Marshal(", m_eStar = ");
        _sb_.Marshal(m_eStar.ToString());
        _sb_.Marshal(", m_eHeroAwake = ");
        _sb_.Marshal(m_eHeroAwake.ToString());
        _sb_.Marshal(", m_eAwake = ");
        _sb_.Marshal(m_eAwake.ToString());
        _sb_.Marshal(", m_eYoke = ");
        _sb_.Marshal(m_eYoke.ToString());
        _sb_.Marshal(", m_eFriendship = ");
        _sb_.Marshal(m_eFriendship.ToString());
        _sb_.Marshal(", m_eEquip = ");
        _sb_.Marshal(m_eEquip.ToString());
        _sb_.Marshal(", m_eSuit = ");
        _sb_.Marshal(m_eSuit.ToString());
        _sb_.Marshal(", m_eWeapon = ");
        _sb_.Marshal(m_eWeapon.ToString());
        _sb_.Marshal(", m_eFashion = ");
        _sb_.Marshal(m_eFashion.ToString());
        _sb_.Marshal(", m_eAcupoint = ");
        _sb_.Marshal(m_eAcupoint.ToString());
        _sb_.Marshal(", m_dwGodcastAttrPercent = ");
        _sb_.Marshal(m_dwGodcastAttrPercent);
        _sb_.Marshal(", m_dwEquipAttrPercent = ");
        _sb_.Marshal(m_dwEquipAttrPercent);
        _sb_.Marshal(", m_dwKungfuAttrPercent = ");
        _sb_.Marshal(m_dwKungfuAttrPercent);
        _sb_.Marshal(", m_dwExclusiveEquipAttrPercent = ");
        _sb_.Marshal(m_dwExclusiveEquipAttrPercent);
        _sb_.Marshal(", m_dwExclusiveKungfuAttrPercent = ");
        _sb_.Marshal(m_dwExclusiveKungfuAttrPercent);
        _sb_.Marshal(", m_dwSuitAttrPercent = ");
        _sb_.Marshal(m_dwSuitAttrPercent);
        _sb_.Marshal(", m_dwEnchantAttrPercent = ");
        _sb_.Marshal(m_dwEnchantAttrPercent);
        _sb_.Marshal(", m_dwMeridianAttrPercent = ");
        _sb_.Marshal(m_dwMeridianAttrPercent);
        _sb_.Marshal(", m_eCollaterals = ");
        _sb_.Marshal(m_eCollaterals.ToString());
        _sb_.Marshal(", m_dwCollateralsIndex = ");
        _sb_.Marshal(m_dwCollateralsIndex);
        _sb_.Marshal(", m_dwCollateralsAttrPercent = ");
        _sb_.Marshal(m_dwCollateralsAttrPercent);
        // Every label after the first begins with a comma and a space, so the closing brace ends a
        // comma-separated list of name = value pairs.
        _sb_.Marshal("}");
        // AUTO_SIZE_MARSHALSTRING_END
        return sb;
    }
}
