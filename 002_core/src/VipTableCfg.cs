/// <summary>
/// One VIP level's row of VipTable: purchase limits, free counts and package prices, keyed by m_btVipLevel.
/// </summary>
public class VipTableCfg : OBBENOR.CData
{
    /// <summary>
    /// The row's key, a byte, so levels run 0 to 255; it is also the first value in the stream.
    /// </summary>
    public byte m_btVipLevel;
    /// <summary>
    /// This field through m_wResetArenaFightCD are ushort, each holding 0 to 65535.
    /// </summary>
    public ushort m_wBuyTiLiLimit;
    public ushort m_wBuyArenaFightTimesLimit;
    public ushort m_wBuyZhengbaTimesLimit;
    public ushort m_wBuySkillPointLimit;
    public ushort m_wResetArenaFightCD;
    /// <summary>
    /// This field through m_dwFreeSwordTombTimes are uint.
    /// </summary>
    public uint m_dwDianJinCount;
    public uint m_dwNeedChargeFen;
    public uint m_dwResetSaoDangCount;
    public uint m_dwVipPackageDropID;
    /// <summary>
    /// The original and current package prices are separate values; nothing here ties one to the
    /// other.
    /// </summary>
    public uint m_dwOriginalVipPackagePrice;
    public uint m_dwVipPackagePrice;
    public uint m_dwFreeSwordTombTimes;
    /// <summary>
    /// Back to ushort for these three, so their range is narrower than that of the uint fields
    /// around them; changing a field's type changes what Marshal writes.
    /// </summary>
    public ushort m_wNeedSkillPoint;
    public ushort m_wGiveSaoDangTicketCount;
    public ushort m_wRefreshThemeShopCount;
    /// <summary>
    /// The only reference field; the constructor and Clear set it to an empty string, so it is not
    /// null unless assigned null.
    /// </summary>
    public string m_strIconName;
    /// <summary>
    /// Two week package costs, current and old, both uint.
    /// </summary>
    public uint m_dwBuyWeekPackageCostYuanBao;
    /// <summary>
    /// A ushort, unlike m_dwVipPackageDropID, so a week package drop id above 65535 does not fit.
    /// </summary>
    public ushort m_wWeekPackageDropID;
    public uint m_dwOldBuyWeekPackageCostYuanBao;
    public uint m_dwBuyShenDiaoExtraRewardCount;
    public uint m_dwFreeSoulBoxTimes;
    public uint m_dwBuySummonBossEnterCount;
    public uint m_dwBuySummonBossStartCount;
    public uint m_dwMaxTowersResetCount;
    public uint m_dwMaxBuyCampWarReviveTime;

    /// <summary>
    /// Sets every field to its zero value; Clear repeats the same list, so a new row and a cleared
    /// row are identical.
    /// </summary>
    public VipTableCfg()
    { 
        m_btVipLevel = 0;
        m_wBuyTiLiLimit = 0;
        m_wBuyArenaFightTimesLimit = 0;
        m_wBuyZhengbaTimesLimit = 0;
        m_wBuySkillPointLimit = 0;
        m_wResetArenaFightCD = 0;
        m_dwDianJinCount = 0;
        m_dwNeedChargeFen = 0;
        m_dwResetSaoDangCount = 0;
        m_dwVipPackageDropID = 0;
        m_dwOriginalVipPackagePrice = 0;
        m_dwVipPackagePrice = 0;
        m_dwFreeSwordTombTimes = 0;
        m_wNeedSkillPoint = 0;
        m_wGiveSaoDangTicketCount = 0;
        m_wRefreshThemeShopCount = 0;
        m_strIconName = "";
        m_dwBuyWeekPackageCostYuanBao = 0;
        m_wWeekPackageDropID = 0;
        m_dwOldBuyWeekPackageCostYuanBao = 0;
        m_dwBuyShenDiaoExtraRewardCount = 0;
        m_dwFreeSoulBoxTimes = 0;
        m_dwBuySummonBossEnterCount = 0;
        m_dwBuySummonBossStartCount = 0;
        m_dwMaxTowersResetCount = 0;
        m_dwMaxBuyCampWarReviveTime = 0;
    }

    /// <summary>
    /// Must name every field the constructor sets; a field left out here would keep its old value
    /// in a reused object.
    /// </summary>
    public override void Clear() 
    { 
        m_btVipLevel = 0;
        m_wBuyTiLiLimit = 0;
        m_wBuyArenaFightTimesLimit = 0;
        m_wBuyZhengbaTimesLimit = 0;
        m_wBuySkillPointLimit = 0;
        m_wResetArenaFightCD = 0;
        m_dwDianJinCount = 0;
        m_dwNeedChargeFen = 0;
        m_dwResetSaoDangCount = 0;
        m_dwVipPackageDropID = 0;
        m_dwOriginalVipPackagePrice = 0;
        m_dwVipPackagePrice = 0;
        m_dwFreeSwordTombTimes = 0;
        m_wNeedSkillPoint = 0;
        m_wGiveSaoDangTicketCount = 0;
        m_wRefreshThemeShopCount = 0;
        m_strIconName = "";
        m_dwBuyWeekPackageCostYuanBao = 0;
        m_wWeekPackageDropID = 0;
        m_dwOldBuyWeekPackageCostYuanBao = 0;
        m_dwBuyShenDiaoExtraRewardCount = 0;
        m_dwFreeSoulBoxTimes = 0;
        m_dwBuySummonBossEnterCount = 0;
        m_dwBuySummonBossStartCount = 0;
        m_dwMaxTowersResetCount = 0;
        m_dwMaxBuyCampWarReviveTime = 0;
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new VipTableCfg();
    }

    /// <summary>
    /// Copies by writing every field to a temporary stream and reading them into a new VipTableCfg,
    /// so Clone covers exactly the fields Marshal and UnMarshal handle.
    /// </summary>
    public override OBBENOR.CData Clone() 
    { 
        COctetsStream os = new COctetsStream();

        OBBENOR.CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);

        return data;
    }

    /// <summary>
    /// Writes all 26 fields in declaration order, each with the width of its type. This order is
    /// the stream layout, so the reader must take the same fields, with the same types, in the same
    /// order.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream ios) 
    { 
        COctetsStream os = (COctetsStream)ios;

        os.Marshal(m_btVipLevel);
        os.Marshal(m_wBuyTiLiLimit);
        os.Marshal(m_wBuyArenaFightTimesLimit);
        os.Marshal(m_wBuyZhengbaTimesLimit);
        os.Marshal(m_wBuySkillPointLimit);
        os.Marshal(m_wResetArenaFightCD);
        os.Marshal(m_dwDianJinCount);
        os.Marshal(m_dwNeedChargeFen);
        os.Marshal(m_dwResetSaoDangCount);
        os.Marshal(m_dwVipPackageDropID);
        os.Marshal(m_dwOriginalVipPackagePrice);
        os.Marshal(m_dwVipPackagePrice);
        os.Marshal(m_dwFreeSwordTombTimes);
        os.Marshal(m_wNeedSkillPoint);
        os.Marshal(m_wGiveSaoDangTicketCount);
        os.Marshal(m_wRefreshThemeShopCount);
        // The string sits between numeric fields, so every field after it is read only once the
        // string has been decoded.
        os.Marshal(m_strIconName);
        os.Marshal(m_dwBuyWeekPackageCostYuanBao);
        os.Marshal(m_wWeekPackageDropID);
        os.Marshal(m_dwOldBuyWeekPackageCostYuanBao);
        os.Marshal(m_dwBuyShenDiaoExtraRewardCount);
        os.Marshal(m_dwFreeSoulBoxTimes);
        os.Marshal(m_dwBuySummonBossEnterCount);
        os.Marshal(m_dwBuySummonBossStartCount);
        os.Marshal(m_dwMaxTowersResetCount);
        os.Marshal(m_dwMaxBuyCampWarReviveTime);
        return ios;
    }

    /// <summary>
    /// Mirrors Marshal field for field; adding or moving a line on one side only would shift every
    /// later value.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        os.UnMarshal(ref m_btVipLevel);
        os.UnMarshal(ref m_wBuyTiLiLimit);
        os.UnMarshal(ref m_wBuyArenaFightTimesLimit);
        os.UnMarshal(ref m_wBuyZhengbaTimesLimit);
        os.UnMarshal(ref m_wBuySkillPointLimit);
        os.UnMarshal(ref m_wResetArenaFightCD);
        os.UnMarshal(ref m_dwDianJinCount);
        os.UnMarshal(ref m_dwNeedChargeFen);
        os.UnMarshal(ref m_dwResetSaoDangCount);
        os.UnMarshal(ref m_dwVipPackageDropID);
        os.UnMarshal(ref m_dwOriginalVipPackagePrice);
        os.UnMarshal(ref m_dwVipPackagePrice);
        os.UnMarshal(ref m_dwFreeSwordTombTimes);
        os.UnMarshal(ref m_wNeedSkillPoint);
        os.UnMarshal(ref m_wGiveSaoDangTicketCount);
        os.UnMarshal(ref m_wRefreshThemeShopCount);
        // The ref argument lets the stream replace the string instance.
        os.UnMarshal(ref m_strIconName);
        os.UnMarshal(ref m_dwBuyWeekPackageCostYuanBao);
        os.UnMarshal(ref m_wWeekPackageDropID);
        os.UnMarshal(ref m_dwOldBuyWeekPackageCostYuanBao);
        os.UnMarshal(ref m_dwBuyShenDiaoExtraRewardCount);
        os.UnMarshal(ref m_dwFreeSoulBoxTimes);
        os.UnMarshal(ref m_dwBuySummonBossEnterCount);
        os.UnMarshal(ref m_dwBuySummonBossStartCount);
        os.UnMarshal(ref m_dwMaxTowersResetCount);
        os.UnMarshal(ref m_dwMaxBuyCampWarReviveTime);
        return ios;
    }

    /// <summary>
    /// Builds one readable line, "VipTableCfg{m_btVipLevel = ..., ...}", with the fields in
    /// declaration order.
    /// </summary>
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("VipTableCfg{");
        // The first field has no leading comma; each later label carries its own ", ".
        sb.Marshal("m_btVipLevel = ");      sb.Marshal(m_btVipLevel);
        sb.Marshal(", m_wBuyTiLiLimit = ");      sb.Marshal(m_wBuyTiLiLimit);
        sb.Marshal(", m_wBuyArenaFightTimesLimit = ");      sb.Marshal(m_wBuyArenaFightTimesLimit);
        sb.Marshal(", m_wBuyZhengbaTimesLimit = ");      sb.Marshal(m_wBuyZhengbaTimesLimit);
        sb.Marshal(", m_wBuySkillPointLimit = ");      sb.Marshal(m_wBuySkillPointLimit);
        sb.Marshal(", m_wResetArenaFightCD = ");      sb.Marshal(m_wResetArenaFightCD);
        sb.Marshal(", m_dwDianJinCount = ");      sb.Marshal(m_dwDianJinCount);
        sb.Marshal(", m_dwNeedChargeFen = ");      sb.Marshal(m_dwNeedChargeFen);
        sb.Marshal(", m_dwResetSaoDangCount = ");      sb.Marshal(m_dwResetSaoDangCount);
        sb.Marshal(", m_dwVipPackageDropID = ");      sb.Marshal(m_dwVipPackageDropID);
        sb.Marshal(", m_dwOriginalVipPackagePrice = ");      sb.Marshal(m_dwOriginalVipPackagePrice);
        sb.Marshal(", m_dwVipPackagePrice = ");      sb.Marshal(m_dwVipPackagePrice);
        sb.Marshal(", m_dwFreeSwordTombTimes = ");      sb.Marshal(m_dwFreeSwordTombTimes);
        sb.Marshal(", m_wNeedSkillPoint = ");      sb.Marshal(m_wNeedSkillPoint);
        sb.Marshal(", m_wGiveSaoDangTicketCount = ");      sb.Marshal(m_wGiveSaoDangTicketCount);
        sb.Marshal(", m_wRefreshThemeShopCount = ");      sb.Marshal(m_wRefreshThemeShopCount);
        sb.Marshal(", m_strIconName = ");      sb.Marshal(m_strIconName);
        sb.Marshal(", m_dwBuyWeekPackageCostYuanBao = ");      sb.Marshal(m_dwBuyWeekPackageCostYuanBao);
        sb.Marshal(", m_wWeekPackageDropID = ");      sb.Marshal(m_wWeekPackageDropID);
        sb.Marshal(", m_dwOldBuyWeekPackageCostYuanBao = ");      sb.Marshal(m_dwOldBuyWeekPackageCostYuanBao);
        sb.Marshal(", m_dwBuyShenDiaoExtraRewardCount = ");      sb.Marshal(m_dwBuyShenDiaoExtraRewardCount);
        sb.Marshal(", m_dwFreeSoulBoxTimes = ");      sb.Marshal(m_dwFreeSoulBoxTimes);
        sb.Marshal(", m_dwBuySummonBossEnterCount = ");      sb.Marshal(m_dwBuySummonBossEnterCount);
        sb.Marshal(", m_dwBuySummonBossStartCount = ");      sb.Marshal(m_dwBuySummonBossStartCount);
        sb.Marshal(", m_dwMaxTowersResetCount = ");      sb.Marshal(m_dwMaxTowersResetCount);
        // The last field, followed by the closing brace.
        sb.Marshal(", m_dwMaxBuyCampWarReviveTime = ");      sb.Marshal(m_dwMaxBuyCampWarReviveTime);
        sb.Marshal("}");
        return isb;
    }
}
