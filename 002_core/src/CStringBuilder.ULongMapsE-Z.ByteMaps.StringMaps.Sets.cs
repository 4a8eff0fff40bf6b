/*
 * Adds text-dump overloads to CStringBuilder for sorted maps keyed by ulong, byte or string and
 * for OBBENOR sorted sets. Every overload writes the same shape: '[', the element count, '](', the
 * elements separated by commas, and ')'. A map element appears as '{key,value}' and a set element
 * appears bare. Each key or value is passed to another Marshal overload, chosen at compile time by
 * its static type, so nested lists and message types render through their own overloads inside the
 * braces. Each method returns this, so calls can be chained.
 */
using System.Collections.Generic;
using OBBENOR;

public partial class CStringBuilder :IStringBuilder
{
    #region Marshal()
    /// <summary>
    /// A null map throws at ot.Count only after '[' has already been written to the builder.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ulong, EliteRankAccountInfo> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        // Only whether last is zero matters: it is 0 for the first entry, so no comma goes before
        // it, and 1, 2, and so on afterwards.
        int last = 0;
        foreach (KeyValuePair<ulong, EliteRankAccountInfo> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            // The ulong key goes through ToString and then the string overload, which gives its
            // decimal digits.
            Marshal(item.Key.ToString());
            Marshal(",");
            // The value's own text comes from the EliteRankAccountInfo overload. This method adds
            // only the key, the braces and the separators.
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Each value list is rendered by the List&lt;uint&gt; overload, so that list's own bracketed
    /// form appears nested between the comma and '}'.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ulong, List<uint>> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<ulong, List<uint>> item in ot)
        {
            // With three entries the guard is skipped on the first pass (last is 0) and fires on
            // the second and third, giving exactly two commas.
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Same layout as the List&lt;uint&gt; map. Only the element type of the nested list differs.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ulong, List<ulong>> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<ulong, List<ulong>> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// SortedDictionary enumerates in key order under its comparer, so two maps with equal contents
    /// print the same text whatever their insertion order.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ulong, PlayerChampionInfo> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<ulong, PlayerChampionInfo> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// An empty map writes its count and then '](' followed at once by ')', because the loop body
    /// never runs.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ulong, SummonBossInvite> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<ulong, SummonBossInvite> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Here the value is a uint, so it goes to a numeric overload rather than to a message type's
    /// overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ulong, uint> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<ulong, uint> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// The count is taken before iteration. It matches the number of '{...}' groups, because
    /// changing the map during the foreach makes the enumerator throw.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ulong, UniformRandData> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<ulong, UniformRandData> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Keys print as decimal text, and values go through the WaitStartSceneInfo overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ulong, WaitStartSceneInfo> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<ulong, WaitStartSceneInfo> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// String values are passed straight to Marshal(string), unquoted and unescaped.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ulong, string> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<ulong, string> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Byte keys are cast to int so the int overload writes them. Every byte-keyed map below does
    /// the same.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, BiaoChe> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, BiaoChe> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Keys fall in 0 to 255 and print in ascending numeric order, because bytes compare
    /// numerically.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, ChatCDCfg> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, ChatCDCfg> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Returning this lets a caller continue with more Marshal calls in the same expression.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, DefendKaiFengConfig> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, DefendKaiFengConfig> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Value text comes from the EnChouCfg overload. Only the key, the braces and the commas are
    /// written here.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, EnChouCfg> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, EnChouCfg> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Same pattern, with EnChouHeroCfg values rendered by their own overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, EnChouHeroCfg> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, EnChouHeroCfg> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Same pattern, with EnemyHeadConfig values rendered by their own overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, EnemyHeadConfig> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, EnemyHeadConfig> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Same pattern, with ForbidTalkCfg values rendered by their own overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, ForbidTalkCfg> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, ForbidTalkCfg> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Same pattern, with GemstoneDecomposeCfg values rendered by their own overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, GemstoneDecomposeCfg> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, GemstoneDecomposeCfg> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Same pattern, with GuildBossRankReward values rendered by their own overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, GuildBossRankReward> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, GuildBossRankReward> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// int values already match the int overload, so only the key needs a cast.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, int> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, int> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// JieBiaoBonus values are delegated to their own overload inside the braces.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, JieBiaoBonus> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, JieBiaoBonus> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// ushort values are passed without a cast, so overload resolution picks the best match for
    /// ushort, while the key is widened to int.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, ushort> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, ushort> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// uint values are passed without a cast, and the byte key is widened to int.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, uint> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, uint> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// ulong values are passed without a cast, and the byte key is widened to int.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, ulong> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, ulong> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// VipTableCfg values are delegated to their own overload. For two entries, the output has one
    /// comma between the two brace groups.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, VipTableCfg> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, VipTableCfg> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// WuShuangCfg values are delegated to their own overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, WuShuangCfg> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, WuShuangCfg> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// YaBiaoCfg values are delegated to their own overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, YaBiaoCfg> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, YaBiaoCfg> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// YaBiaoFight values are delegated to their own overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, YaBiaoFight> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, YaBiaoFight> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// YaBiaoFightReason values are delegated to their own overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, YaBiaoFightReason> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, YaBiaoFightReason> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// YaBiaoSold values are delegated to their own overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, YaBiaoSold> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, YaBiaoSold> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// bool values go to whichever overload best matches bool.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, bool> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, bool> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// This is the only map here whose value is also cast to int, so both sides of each pair go
    /// through the int overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, byte> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, byte> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal((int)item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// String values are written unquoted and unescaped after the numeric key.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<byte, string> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<byte, string> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal((int)item.Key);
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// A string key's ToString returns that same string. Null keys cannot occur, because
    /// SortedDictionary rejects them on insertion.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<string, RewardCharge> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<string, RewardCharge> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// With the default string comparer, keys print in culture-sensitive order, not ordinal order.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<string, SoulBoxConf> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<string, SoulBoxConf> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// SystemMsgConf values are delegated to their own overload, and keys print in comparer order.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<string, SystemMsgConf> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<string, SystemMsgConf> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// uint values go to a numeric overload after the string key.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<string, uint> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<string, uint> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Both key and value are written as raw text, so neither side is quoted.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<string, string> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (KeyValuePair<string, string> item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal("{");
            Marshal(item.Key.ToString());
            Marshal(",");
            Marshal(item.Value);
            Marshal("}");
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// Set elements are written bare, without braces, and enum members print by name through
    /// ToString.
    /// </summary>
    public CStringBuilder Marshal(OBBENOR.SortedSet<EOpenFeature> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (EOpenFeature item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal(item.ToString());
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// The count comes from the OBBENOR set's Count, and elements appear in whatever order its
    /// enumerator yields.
    /// </summary>
    public CStringBuilder Marshal(OBBENOR.SortedSet<ushort> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (ushort item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal(item);
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// uint elements are passed without a cast, so they go to the uint-matching overload.
    /// </summary>
    public CStringBuilder Marshal(OBBENOR.SortedSet<uint> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (uint item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal(item);
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// ulong elements are passed without a cast, so they go to the ulong-matching overload.
    /// </summary>
    public CStringBuilder Marshal(OBBENOR.SortedSet<ulong> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (ulong item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal(item);
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// byte elements are passed without the int cast that the byte-keyed maps use, so overload
    /// resolution picks the best match for byte.
    /// </summary>
    public CStringBuilder Marshal(OBBENOR.SortedSet<byte> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (byte item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal(item);
        }
        Marshal(")");
        return this;
    }
    /// <summary>
    /// String elements are written unquoted and unescaped, separated only by commas.
    /// </summary>
    public CStringBuilder Marshal(OBBENOR.SortedSet<string> ot)
    {
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");
        int last = 0;
        foreach (string item in ot)
        {
            if(last!=0)
            {
                Marshal(",");
            }
            ++last;
            Marshal(item);
        }
        Marshal(")");
        return this;
    }
    #endregion
}
