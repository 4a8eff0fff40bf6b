/*
 * Plain data holders for enchant settings. EnchantInfo maps each EQuality to an
 * EnchantDetailsInfo, which holds a needed value, per-attribute bonuses, a cost and a hero level.
 * EnchantInfo also holds one overall purify total.
 */
using System;
using System.Collections.Generic;

public class EnchantDetailsInfo
{
    public uint m_dwNeededEnchantValue
    {
        get;
        set;
    }

    public Dictionary<EAttribute, int> m_oAddedAttrDict
    {
        get;
        set;
    }
    public int m_nEnchantCost
    {
        get;
        set;
    }

    //开放等级
    public UInt16 m_wHeroLevel
    {
        get;
        set;
    }
}

public class EnchantInfo
{
    //每个品阶需要的附魔属性
    public Dictionary<EQuality, EnchantDetailsInfo> m_oEnchantDetailsInfoDic
    {
        get;
        set;
    }

    //全部附魔成功需要的资质值
    public uint m_dwTotalNeededPurifyValue
     {
         get;
         set;
     }
}
