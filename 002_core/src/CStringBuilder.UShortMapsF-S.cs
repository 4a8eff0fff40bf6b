/*
 * Turns SortedDictionary tables keyed by ushort into text, with one Marshal overload per value
 * type and the same body in each. Every overload appends "[", the entry count, "](", and then one
 * "{key,value}" group per entry in ascending key order, with a comma between groups. Keys are
 * turned into decimal text here. Each value goes to an overload chosen at compile time from its
 * declared type: base overloads for single values, and unqualified calls into this class for lists
 * and for the nested table, which reuses the List<StarBaoBoxInfo> table overload in this file. The
 * only shared state is the builder's output, which every call appends to in order, and each method
 * returns the same builder so calls can be chained.
 */
using System.Collections.Generic;

public partial class CStringBuilder : OBBENOR.IStringBuilder
{
    /// <summary>
    /// Writes a table as "[count](" followed by one "{key,value}" group per entry. The method
    /// returns this builder, so several tables can be chained into one output.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, FactionConf> ot)
    {
        // The opening bracket is written before Count is read. If the argument is null, "[" is
        // already in the output when the NullReferenceException is thrown.
        base.Marshal("[");
        // Count is written ahead of the entries so a reader knows how many "{...}" groups follow.
        // With an empty table the whole output is "[0](" and the loop adds nothing.
        base.Marshal(ot.Count);
        // The count is enclosed between "[" and "]", so its digits end at a fixed marker and a
        // reader can parse a count of any width.
        base.Marshal("](");
        // pos counts the entries already written and is used only to place commas. A ushort-keyed
        // table holds at most 65536 distinct keys, so this int counter cannot overflow.
        int pos = 0;
        // SortedDictionary enumerates in ascending key order. The same table therefore always
        // produces the same text, e.g. keys 12, 3 and 7 come out as 3, 7, 12. Changing the table
        // while this loop runs makes the enumerator throw InvalidOperationException, and part of
        // the text will already have been written.
        foreach(var it in ot)
        {
            // The comma goes before each entry except the first. For keys 1, 2 and 3 the output
            // reads "{1,...},{2,...},{3,...}", with no leading or trailing comma.
            if(pos > 0)
            {
                base.Marshal(",");
            }
            // pos is raised only after the check, which is what lets the first pass skip the
            // comma. Moving this line above the if would put a comma in front of the first entry
            // as well.
            pos++;
            base.Marshal("{");
            // The key is converted to text here instead of going through a numeric base overload.
            // A ushort prints as 1 to 5 decimal digits, from "0" to "65535".
            base.Marshal(it.Key.ToString());
            // This comma sits inside the braces and separates key from value, while the one
            // written before "{" separates entries. Only the braces tell the two kinds apart.
            base.Marshal(",");
            // How the value is written depends on the base overload chosen for its static type.
            // The "{", key and "," before it and the "}" after it are added by this method no
            // matter what that overload writes.
            base.Marshal(it.Value);
            // Each entry's braces are opened and closed within a single pass of the loop. An
            // exception thrown while writing the value leaves an unclosed "{" in the output.
            base.Marshal("}");
        }
        // Returning this allows calls like sb.Marshal(a).Marshal(b). The second table then follows
        // the first directly, with nothing written between them.
        return this;
    }

    /// <summary>
    /// FestivalDropCfg values go to the base overload for that type. The steps match the
    /// FactionConf overload above, so a null table still leaves "[" in the output before the
    /// exception.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, FestivalDropCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        // SortedDictionary's enumerator walks its entries in key order, so the FestivalDropCfg
        // entries come out sorted without any sort step in this method.
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Ordering is numeric because SortedDictionary uses the default ushort comparer. Keys 9 and 10
    /// are written as 9 then 10, even though "10" would sort before "9" as text.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, FestivalPackageCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// A dictionary holds each key at most once, so every "{key," group in the output names a
    /// distinct key.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, FriendshipLevelCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The value call is written as base.Marshal, which skips this class's own overloads. If one
    /// for FundPrizeCfg were added here, this loop would still not use it.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, FundPrizeCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The overload is fixed at compile time from the declared value type GlobalCfg. If GlobalCfg
    /// is a class and an entry holds a derived instance, the same GlobalCfg overload still writes
    /// it.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, GlobalCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// An empty table writes only the header pieces: "[", the count from the base int overload, and
    /// "](". The loop body never runs, so no braces or commas appear.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, GuildBossHeroReviveCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The returned object is the same instance the call was made on, so its output already
    /// contains this table when the call returns.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, GuildLevelConfig> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Output is appended entry by entry as the loop goes. If the GuildWarHeroReviveCfg overload
    /// throws at the third entry, the first two entries and "{key," of the third stay written.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, GuildWarHeroReviveCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Key text has no padding: key 7 gives "7" and key 12345 gives "12345". The comma after the
    /// key is what marks where it ends.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, HeroChainConf> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Count is read once, before the loop starts. A table of 4 entries writes 4 in the header and
    /// then exactly four braced groups, as long as the table is not changed during the call.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, HeroEquipCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Only base.Marshal and the key's ToString are called here, so how HeroEvolutionCfg values
    /// read in the output is set entirely by the base overload for that type.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, HeroEvolutionCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Tables of different value types can be chained, for example a HeroGrowCfg table followed by
    /// a HeroEvolutionCfg table. Each begins with its own "[", and that is where the second one
    /// starts.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, HeroGrowCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// pos is a local, so two calls on the same builder each start from zero, and the first entry
    /// of each table is written without a leading comma.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, InheritLevelConf> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The key is written with ushort.ToString(), which gives plain decimal digits with no sign or
    /// group separators, so key 1000 comes out as "1000".
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, InheritQualityConf> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Unlike the other tables, the values here are plain ints. They are passed to the base int
    /// overload; key 5 with value 100 yields "{5," followed by that overload's text for 100, then
    /// "}".
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, int> ot)
    {
        base.Marshal("[");
        // ot.Count and each it.Value are both int, so the header count and every value go through
        // the same base int overload and are written the same way.
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Same layout as the other tables. Only the value overload chosen for KaiFengReward differs.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, KaiFengReward> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        // Enumeration runs over the live table, not a snapshot. The KaiFengReward values written
        // are whatever the entries hold when each is reached.
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// No length is written for a KungfuGrowCfg value. Its end is marked only by the "}" that this
    /// method appends after it.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, KungfuGrowCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// For an entry with key 2 the appends are "{", "2", ",", the KungfuGrowExtraCfg text from its
    /// base overload, then "}". That is five per entry, plus one comma from the second entry on.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, KungfuGrowExtraCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// KungfuGrowExtraData is a separate value type from KungfuGrowExtraCfg. Each has its own
    /// overload, and the compiler picks between them from the table's declared type.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, KungfuGrowExtraData> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// A LevelGoodsCfg table with keys 1 and 5 yields "{1,", that value's text and "}", then
    /// ",{5,", the next value's text and "}".
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, LevelGoodsCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// There is no argument check here. A null LevelRewardsCfg table throws from ot.Count after "["
    /// has already been appended.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, LevelRewardsCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The value of each entry is a list, so it cannot go straight to a base overload. The list is
    /// handed to this class's overloads instead (see the call inside the loop).
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, List<StarBaoBoxInfo>> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        // An entry with an empty list still gets "{key," before and "}" after whatever the list
        // overload writes for zero items, so every key stays visible in the output.
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            // The call is unqualified, so the List value is matched against this class's overloads
            // before the base ones. That lets the list be written in this builder's own format
            // rather than the base's.
            Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Same layout as the table overloads above, except each value is a list of ushort written
    /// through this class's overloads.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, List<ushort>> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            // The call is unqualified so this class's overloads are tried first for the
            // List<ushort> value. An entry with key 3 comes out as "{3," followed by whatever that
            // overload writes, then "}".
            Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Same layout, with each value a list of ulong written through this class's overloads.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, List<ulong>> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            // The call is unqualified so this class's overloads are tried first for the
            // List<ulong> value. The key stays a ushort, but the list elements use the full 64-bit
            // range.
            Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The MapAbstractCfg and MapCfg overloads have identical bodies. Only the value overload that
    /// the compiler picks differs between them.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, MapAbstractCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Entries are written in key order, not insertion order. A MapCfg table filled with keys 30,
    /// 10 and 20 is written as 10, 20, 30.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, MapCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The table is read without any lock. SortedDictionary does not support writes from another
    /// thread while this enumeration runs.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, MilitaryLevelCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Both separators are single literal commas written by this method, one between key and value
    /// and one between entries. The MoneyGiftCfg text comes only from the base overload.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, MoneyGiftCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// A table with one entry, key 4, writes "[", its count, "](", "{", "4", ",", the NewbieCard
    /// value and "}". No comma appears because pos is still 0 on that pass.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, NewbieCard> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The return value is this builder, so sb.Marshal(noticeTags).Marshal(otherTable) writes both
    /// tables onto the same output in call order.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, NoticeTagConf> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Each OnlineRewardsMap value is passed whole to one base overload call. This method does not
    /// look inside it.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, OnlineRewardsMap> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Entries are written strictly one after another and none is revisited. Each "{" is therefore
    /// followed by exactly one "}" when every value call returns normally.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, PK2V2BaoBox> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Every base call here takes the string, int or PK2V2BuffIDCfg overload. The ushort key never
    /// reaches a numeric overload because it is turned into a string first.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, PK2V2BuffIDCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Keys at the ends of the range need no special handling. Key 65535, the ushort maximum, is
    /// written as "65535", and key 0 as "0".
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, PK2V2HeroCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// PK2V2HotHeroCfg entries go to the base overload for that type in ascending key order, with
    /// the same brace and comma layout as the PK2V2HeroCfg table above.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, PK2V2HotHeroCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// If PackageConf is a reference type, an entry holding null is still enumerated. "{key," is
    /// written, and the base overload decides what, if anything, appears before "}".
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, PackageConf> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The header count and the number of "{" groups agree because both come from the same
    /// unchanged table. A count of 3 is followed by three groups.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, PlayerLevelTableCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Every step appends. Nothing here clears, rewinds or inserts into earlier output, so any text
    /// written before this call stays ahead of the PlayerShenLevelTableCfg table.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, PlayerShenLevelTableCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The loop variable is a KeyValuePair for each entry, so it.Key and it.Value are read from
    /// that pair rather than through a fresh lookup into the table.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, PurifyCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Inside the loop, each QueueCfg entry costs five base calls plus a comma call from the second
    /// entry on. For n of at least one that is 6n - 1 calls, on top of the three header calls.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, QueueCfg> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// SShopGoodsAbstractConf and SShopGoodsConf tables share this layout, so nothing in the header
    /// records which of the two value types a table holds.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, SShopGoodsAbstractConf> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The value is passed to base.Marshal as its declared SShopGoodsConf type. The only conversion
    /// this method does itself is the key's ToString.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, SShopGoodsConf> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// With two entries, keys 1 and 2, the appended pieces are "[", count, "](", "{", "1", ",",
    /// value, "}", ",", "{", "2", ",", value, "}", fourteen in all.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, SShopRefreshConf> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// An exception from the SShopTypeConf value overload propagates out of this method unchanged.
    /// Nothing here catches it or writes a closing marker.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, SShopTypeConf> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// ShopTypeDBData tables share the same "[count](" header as the configuration tables. A reader
    /// cannot tell them apart from the text alone, only from where they appear.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, ShopTypeDBData> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The key's text from ushort.ToString() is a string, so it goes through the same base string
    /// overload as the brackets, braces and commas.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, SignConf> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// The foreach disposes its enumerator when the loop ends or when an exception escapes it, so
    /// no enumerator stays open on the SkillGroupConf table after the call.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, SkillGroupConf> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// An empty SkillUnlockData table yields no braces. A non-empty one opens and closes one brace
    /// per entry unless a value call throws.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, SkillUnlockData> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Writes an outer table whose values are themselves keyed tables. Each inner table is written
    /// in the same "[count](" form and nested inside the outer entry's braces.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, SortedDictionary<ushort, List<StarBaoBoxInfo>>> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            // Outer keys are written as text just like inner keys. Outer key 2 holding inner key 5
            // reads "{2,", then "[", the inner count, "](", "{5," and so on.
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            // The call is unqualified, unlike the surrounding base calls. C# then looks at this
            // class's overloads first, so an inner SortedDictionary<ushort, List<StarBaoBoxInfo>>
            // goes to the overload further up in this class. Adding "base." here would send it
            // only to the base overloads.
            Marshal(it.Value);
            // This brace closes the outer entry only after the whole inner table, with all of its
            // entries, has been written.
            base.Marshal("}");
        }
        return this;
    }

    /// <summary>
    /// Same layout as the other tables. The value goes to the base overload for
    /// SoulBoxStartServerConf.
    /// </summary>
    public CStringBuilder Marshal(SortedDictionary<ushort, SoulBoxStartServerConf> ot)
    {
        base.Marshal("[");
        base.Marshal(ot.Count);
        base.Marshal("](");
        int pos = 0;
        foreach(var it in ot)
        {
            if(pos > 0)
            {
                base.Marshal(",");
            }
            pos++;
            base.Marshal("{");
            base.Marshal(it.Key.ToString());
            base.Marshal(",");
            base.Marshal(it.Value);
            base.Marshal("}");
        }
        // Returning this lets the SoulBoxStartServerConf table be chained before or after any
        // other table in this file.
        return this;
    }
}
