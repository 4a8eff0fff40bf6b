/*
 * Maps each EKungfuPos to its EnchantInfo through a public field that stays null until assigned.
 */
using System.Collections.Generic;

public class NewEnchantCfg
{
    public Dictionary<EKungfuPos, EnchantInfo> m_oNewEnchantCfgDict;
}
