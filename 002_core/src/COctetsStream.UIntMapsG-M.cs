/*
 * Serializes and deserializes `SortedDictionary` maps keyed by `uint` as part of the
 * `COctetsStream` partial class, with one `Marshal`/`UnMarshal` pair per value type. `Marshal`
 * writes the entry count as a compact uint32, then each key followed by its value, handing both to
 * the existing `Marshal` overloads for `uint` and for the value type. `SortedDictionary`
 * enumerates in ascending key order, so two maps with the same contents produce the same bytes
 * whatever order they were filled in. `UnMarshal` clears the target map, reads the count, then
 * reads that many key/value pairs in the same key-then-value order and adds each one. Both methods
 * return the stream itself so calls can be chained, and a reader must call the overloads in
 * exactly the sequence the writer used, because this layout has no type tag to tell one map from
 * another.
 */
using OBBENOR;
using System;
using System.Collections.Generic;

public partial class COctetsStream : IOctetsStream
{
    // System.Collections.Generic.SortedDictionary<uint, GodcastBlessItemCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, GodcastBlessItemCfg> ot)
    {
        // The count goes first so the reader knows how many pairs follow. `Count` is never
        // negative, so the cast to `UInt32` keeps its value, and an empty map writes only this
        // count.
        PushBackCompactUint32((UInt32) (ot.Count));
		// `SortedDictionary` yields pairs in ascending key order, so a map filled as 7 then 3 is
		// written as key 3 followed by key 7.
		foreach (KeyValuePair<uint, GodcastBlessItemCfg> pair in ot)
        {
            // The key is written before its value and `UnMarshal` reads them in that order;
            // swapping these two lines on only one side would shift every field that follows.
            Marshal(pair.Key);
            // Overload resolution picks the `GodcastBlessItemCfg` overload, which appends the
            // value's own fields directly after its key.
            Marshal(pair.Value);
        }

        // Returning the stream lets callers chain more `Marshal` calls onto the same buffer.
        return this;
    }

    /// <summary>
    /// Fills a map the caller supplies rather than returning a new one, so the caller owns the
    /// instance and every reference to it sees the decoded content.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, GodcastBlessItemCfg> ot)
    {
        // Clearing first makes the result hold only the decoded entries instead of a merge with
        // earlier content; if decoding stops partway, the map holds just the entries read before
        // that point.
        ot.Clear();
        UInt32 osize = 0;
        // The count read here comes straight from the stream and bounds the loop; a count of zero
        // leaves the map empty.
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // A fresh value object is made for every entry so no two keys share one instance.
            GodcastBlessItemCfg val = new GodcastBlessItemCfg();
            // The key is read before the value, matching the write order in `Marshal`.
            UnMarshal(ref key);
            UnMarshal(val);
            // `SortedDictionary.Add` throws `ArgumentException` when the stream repeats a key, so
            // duplicate keys end decoding instead of one entry silently replacing another.
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, GodcastBlessItemEffect>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, GodcastBlessItemEffect> ot)
    {
        // Same layout as the other maps: for two entries the bytes are count 2, key, value, key,
        // value.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, GodcastBlessItemEffect> pair in ot)
        {
            Marshal(pair.Key);
            // Resolves to the `GodcastBlessItemEffect` overload; its size on the wire depends on
            // that overload, so nothing here can skip an entry without decoding it.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Must be called where the matching `Marshal` wrote its data, since the stream does not say
    /// which map type comes next.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, GodcastBlessItemEffect> ot)
    {
        // Resets the map so the result does not depend on its state before the call.
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // Built before the read because the value overload fills an existing object rather
            // than returning one.
            GodcastBlessItemEffect val = new GodcastBlessItemEffect();
            UnMarshal(ref key);
            UnMarshal(val);
            // Entries go in one at a time and the map keeps them sorted, so the order in the
            // stream does not affect the final lookup order.
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, GodcastLevelCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, GodcastLevelCfg> ot)
    {
        // The `GodcastLevelCfg` map starts with the same compact count; any extra prefix on either
        // side would break every read after it.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, GodcastLevelCfg> pair in ot)
        {
            // Writes the key through the `uint` overload, the same one `UnMarshal` mirrors with
            // its `ref` read.
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes into the caller's `GodcastLevelCfg` map, replacing its contents with exactly the
    /// number of entries the stream declares.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, GodcastLevelCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        // `osize` starts at zero and is overwritten by this read; the loop then runs that many
        // times.
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // One new `GodcastLevelCfg` per loop pass keeps decoded entries independent of each
            // other.
            GodcastLevelCfg val = new GodcastLevelCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            // A repeated key in the data makes this `Add` throw, and entries added before it stay
            // in the map.
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, GodcastLevelCost>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, GodcastLevelCost> ot)
    {
        // Count and pairs for the `GodcastLevelCost` map; an empty map costs only the compact
        // count.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, GodcastLevelCost> pair in ot)
        {
            Marshal(pair.Key);
            // Each cost value is written right after its key, keeping the strict key, value, key,
            // value alternation.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads back what the `GodcastLevelCost` `Marshal` wrote, in the same order.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, GodcastLevelCost> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // The value is allocated here and then filled in place by its own overload.
            GodcastLevelCost val = new GodcastLevelCost();
            UnMarshal(ref key);
            UnMarshal(val);
            // Adding into the sorted map restores ascending key order.
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, GuildBossConfig>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, GuildBossConfig> ot)
    {
        // `GuildBossConfig` maps use the same count-first framing as the other maps.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, GuildBossConfig> pair in ot)
        {
            Marshal(pair.Key);
            // Delegates the value's field layout to the `GuildBossConfig` overload.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Clears and refills the given `GuildBossConfig` map from the stream.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, GuildBossConfig> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // A new config object per entry, so changing one decoded entry later does not affect
            // another.
            GuildBossConfig val = new GuildBossConfig();
            UnMarshal(ref key);
            UnMarshal(val);
            // Duplicate keys in the stream throw here instead of overwriting.
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, GuildConstructRewardConfig>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, GuildConstructRewardConfig> ot)
    {
        // Writes how many `GuildConstructRewardConfig` entries follow.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, GuildConstructRewardConfig> pair in ot)
        {
            Marshal(pair.Key);
            // Value bytes follow their key directly, with no separator or length field between
            // them.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Rebuilds a `GuildConstructRewardConfig` map; the caller passes an existing, non-null
    /// instance.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, GuildConstructRewardConfig> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        // A declared count larger than the remaining data makes the later reads inside the loop
        // run past the written entries.
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // The fresh instance receives the decoded fields for this entry only.
            GuildConstructRewardConfig val = new GuildConstructRewardConfig();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, GuildWarCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, GuildWarCfg> ot)
    {
        // `GuildWarCfg` maps: the count first, then entries in ascending key order.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, GuildWarCfg> pair in ot)
        {
            Marshal(pair.Key);
            // Picks the `GuildWarCfg` value overload.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Reverses the `GuildWarCfg` `Marshal`: clear, read the count, then read the pairs.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, GuildWarCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // Allocated per entry before being filled.
            GuildWarCfg val = new GuildWarCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            // Inserts the decoded pair; after the loop the map has exactly `osize` entries if no
            // read failed.
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, GuildWarKillRankRewardCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, GuildWarKillRankRewardCfg> ot)
    {
        // Count for the `GuildWarKillRankRewardCfg` map, written before any entry.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, GuildWarKillRankRewardCfg> pair in ot)
        {
            Marshal(pair.Key);
            // Writes this reward config after its key.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes a `GuildWarKillRankRewardCfg` map into the caller's instance.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, GuildWarKillRankRewardCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // Each entry gets its own reward config object.
            GuildWarKillRankRewardCfg val = new GuildWarKillRankRewardCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, GuildWarScoreRankRewardCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, GuildWarScoreRankRewardCfg> ot)
    {
        // Starts the `GuildWarScoreRankRewardCfg` map with its entry count.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, GuildWarScoreRankRewardCfg> pair in ot)
        {
            Marshal(pair.Key);
            // The value overload decides how many bytes this entry takes.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the `GuildWarScoreRankRewardCfg` map in the order it was written.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, GuildWarScoreRankRewardCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            GuildWarScoreRankRewardCfg val = new GuildWarScoreRankRewardCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            // The sorted map puts each entry in key order as it arrives.
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, GuildWarWinRewardCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, GuildWarWinRewardCfg> ot)
    {
        // `GuildWarWinRewardCfg` entries are framed by a leading compact count.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, GuildWarWinRewardCfg> pair in ot)
        {
            Marshal(pair.Key);
            // Writes the win reward value after its key.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Clears and refills a `GuildWarWinRewardCfg` map.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, GuildWarWinRewardCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // New object per decoded entry.
            GuildWarWinRewardCfg val = new GuildWarWinRewardCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, HeadFrameCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, HeadFrameCfg> ot)
    {
        // `HeadFrameCfg` map: the count, then each pair in key order.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, HeadFrameCfg> pair in ot)
        {
            Marshal(pair.Key);
            // Value written through the `HeadFrameCfg` overload.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes `HeadFrameCfg` entries in key-then-value order.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, HeadFrameCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            HeadFrameCfg val = new HeadFrameCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            // A repeated key in the data stops decoding at this `Add`.
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, HeadFrameItem>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, HeadFrameItem> ot)
    {
        // Writes the `HeadFrameItem` entry count.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, HeadFrameItem> pair in ot)
        {
            Marshal(pair.Key);
            // Each `HeadFrameItem` follows its key.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Restores a `HeadFrameItem` map from the stream.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, HeadFrameItem> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // A fresh item per key.
            HeadFrameItem val = new HeadFrameItem();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, HeroAttributes>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, HeroAttributes> ot)
    {
        // `HeroAttributes` map framing: the compact count first.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, HeroAttributes> pair in ot)
        {
            Marshal(pair.Key);
            // Delegates attribute encoding to the `HeroAttributes` overload.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads `HeroAttributes` entries back into the caller's map.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, HeroAttributes> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // Each key gets a separate attributes object.
            HeroAttributes val = new HeroAttributes();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, HeroAwakeCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, HeroAwakeCfg> ot)
    {
        // Count of `HeroAwakeCfg` entries.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, HeroAwakeCfg> pair in ot)
        {
            Marshal(pair.Key);
            // Awake config bytes come right after the key.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes the `HeroAwakeCfg` map; its earlier contents are discarded.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, HeroAwakeCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            HeroAwakeCfg val = new HeroAwakeCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, HeroDecomposeCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, HeroDecomposeCfg> ot)
    {
        // Writes the `HeroDecomposeCfg` entry count.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, HeroDecomposeCfg> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Mirrors the `HeroDecomposeCfg` `Marshal` field for field.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, HeroDecomposeCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            HeroDecomposeCfg val = new HeroDecomposeCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, HeroInfo>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, HeroInfo> ot)
    {
        // `HeroInfo` map: the count, then pairs in ascending key order.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, HeroInfo> pair in ot)
        {
            Marshal(pair.Key);
            // Delegates to the `HeroInfo` overload for the value's fields.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Rebuilds the `HeroInfo` map; a fresh `HeroInfo` is made per entry.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, HeroInfo> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            HeroInfo val = new HeroInfo();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, HeroItemTableCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, HeroItemTableCfg> ot)
    {
        // Count for the `HeroItemTableCfg` map.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, HeroItemTableCfg> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads `HeroItemTableCfg` entries in the same key-then-value order.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, HeroItemTableCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            HeroItemTableCfg val = new HeroItemTableCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, HundredsTowersDetailInfo>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, HundredsTowersDetailInfo> ot)
    {
        // `HundredsTowersDetailInfo` map framing starts with the count.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, HundredsTowersDetailInfo> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Clears and decodes a `HundredsTowersDetailInfo` map.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, HundredsTowersDetailInfo> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            HundredsTowersDetailInfo val = new HundredsTowersDetailInfo();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, int>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, int> ot)
    {
        // A map of plain ints uses the same framing as the maps of objects.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, int> pair in ot)
        {
            Marshal(pair.Key);
            // `pair.Value` is an `int` here, so this calls the `int` overload instead of an object
            // one.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes `uint` to `int` pairs; each value is a primitive read by `ref`, not an object filled
    /// in place.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, int> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // Starts at zero and is overwritten by the read; no allocation is needed for a
            // primitive value.
            System.Int32 val = 0;
            UnMarshal(ref key);
            // The `ref` form is used because an `int` cannot be filled through a reference the way
            // the object values are.
            UnMarshal(ref val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, ItemCompoundCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, ItemCompoundCfg> ot)
    {
        // Count of `ItemCompoundCfg` entries.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, ItemCompoundCfg> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the `ItemCompoundCfg` map back in write order.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, ItemCompoundCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            ItemCompoundCfg val = new ItemCompoundCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, ItemConf>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, ItemConf> ot)
    {
        // `ItemConf` map: the count, then pairs.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, ItemConf> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes `ItemConf` entries into the caller's map.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, ItemConf> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            ItemConf val = new ItemConf();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, ItemDBData>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, ItemDBData> ot)
    {
        // Count for the `ItemDBData` map.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, ItemDBData> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Rebuilds the `ItemDBData` map, one new `ItemDBData` per key.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, ItemDBData> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            ItemDBData val = new ItemDBData();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, ItemDecomposeCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, ItemDecomposeCfg> ot)
    {
        // Writes the `ItemDecomposeCfg` entry count.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, ItemDecomposeCfg> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes the `ItemDecomposeCfg` map in key-then-value order.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, ItemDecomposeCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            ItemDecomposeCfg val = new ItemDecomposeCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, ItemExchangeCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, ItemExchangeCfg> ot)
    {
        // Count for `ItemExchangeCfg` entries.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, ItemExchangeCfg> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Clears and refills an `ItemExchangeCfg` map.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, ItemExchangeCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            ItemExchangeCfg val = new ItemExchangeCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, ItemUseCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, ItemUseCfg> ot)
    {
        // `ItemUseCfg` map: the count first.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, ItemUseCfg> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes `ItemUseCfg` entries.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, ItemUseCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            ItemUseCfg val = new ItemUseCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

        // System.Collections.Generic.SortedDictionary<uint, KaiFengAttrCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, KaiFengAttrCfg> ot)
    {
        // Writes the `KaiFengAttrCfg` entry count.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, KaiFengAttrCfg> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the `KaiFengAttrCfg` map back in write order.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, KaiFengAttrCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            KaiFengAttrCfg val = new KaiFengAttrCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, KaiFengAttrTypeCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, KaiFengAttrTypeCfg> ot)
    {
        // Count for the `KaiFengAttrTypeCfg` map.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, KaiFengAttrTypeCfg> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes `KaiFengAttrTypeCfg` entries into the caller's map.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, KaiFengAttrTypeCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            KaiFengAttrTypeCfg val = new KaiFengAttrTypeCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, KungfuCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, KungfuCfg> ot)
    {
        // `KungfuCfg` map framing: the count, then pairs.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, KungfuCfg> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Rebuilds a `KungfuCfg` map, one fresh config per key.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, KungfuCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            KungfuCfg val = new KungfuCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, System.Collections.Generic.List<AcupointData>>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, System.Collections.Generic.List<AcupointData>> ot)
    {
        // A map whose values are lists: the outer count here is the number of keys, not the total
        // number of list elements.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, System.Collections.Generic.List<AcupointData>> pair in ot)
        {
            Marshal(pair.Key);
            // Hands the whole `List<AcupointData>` to the list overload, which writes that list's
            // own framing nested inside this entry.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes a map of `AcupointData` lists; each key gets its own list.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, System.Collections.Generic.List<AcupointData>> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // A new empty list per entry is passed to the list overload to be filled, so no two
            // keys share one list.
            System.Collections.Generic.List<AcupointData> val = new System.Collections.Generic.List<AcupointData>();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, System.Collections.Generic.List<PlayerEliminationRank>>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, System.Collections.Generic.List<PlayerEliminationRank>> ot)
    {
        // Outer count of keys for the map of `PlayerEliminationRank` lists.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, System.Collections.Generic.List<PlayerEliminationRank>> pair in ot)
        {
            Marshal(pair.Key);
            // Writes the nested `PlayerEliminationRank` list through its list overload.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes a map of `PlayerEliminationRank` lists.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, System.Collections.Generic.List<PlayerEliminationRank>> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            // A separate list is allocated for every key before the read.
            System.Collections.Generic.List<PlayerEliminationRank> val = new System.Collections.Generic.List<PlayerEliminationRank>();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    /// <summary>
    /// Encodes a map from `uint` to lists of `uint` with the same outer framing: the key count,
    /// then each key followed by its list.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, System.Collections.Generic.List<uint>> ot)
    {
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, System.Collections.Generic.List<uint>> pair in ot)
        {
            Marshal(pair.Key);
            // The list of `uint` values is written by the list overload right after its key.
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes a map of `uint` lists; each value is a new list filled by the list overload.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, System.Collections.Generic.List<uint>> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            System.Collections.Generic.List<uint> val = new System.Collections.Generic.List<uint>();
            UnMarshal(ref key);
            // Fills the freshly made list for this key.
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, LotteryConf>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, LotteryConf> ot)
    {
        // Count of `LotteryConf` entries.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, LotteryConf> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the `LotteryConf` map back in write order.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, LotteryConf> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            LotteryConf val = new LotteryConf();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, MailDataInfo>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, MailDataInfo> ot)
    {
        // `MailDataInfo` map: the count, then pairs in ascending key order.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, MailDataInfo> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes `MailDataInfo` entries, one new object per key.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, MailDataInfo> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            MailDataInfo val = new MailDataInfo();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, MatchName>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, MatchName> ot)
    {
        // Count for the `MatchName` map.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, MatchName> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Rebuilds a `MatchName` map from the stream.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, MatchName> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            MatchName val = new MatchName();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, MeridianCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, MeridianCfg> ot)
    {
        // Writes the `MeridianCfg` entry count.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, MeridianCfg> pair in ot)
        {
            Marshal(pair.Key);
            Marshal(pair.Value);
        }

        return this;
    }

    /// <summary>
    /// Decodes the `MeridianCfg` map in key-then-value order.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<uint, MeridianCfg> ot)
    {
        ot.Clear();
        UInt32 osize = 0;
        PopFrontCompactUint32(ref osize);
        for (UInt32 i = 0; i < osize; ++i)
        {
            System.UInt32 key = 0;
            MeridianCfg val = new MeridianCfg();
            UnMarshal(ref key);
            UnMarshal(val);
            ot.Add(key, val);
        }
        return this;
    }

    // System.Collections.Generic.SortedDictionary<uint, MingRenTangRewardCfg>
    public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<uint, MingRenTangRewardCfg> ot)
    {
        // `MingRenTangRewardCfg` map: the compact count, then each key and reward config in
        // ascending key order.
        PushBackCompactUint32((UInt32) (ot.Count));
		foreach (KeyValuePair<uint, MingRenTangRewardCfg> pair in ot)
        {
            Marshal(pair.Key);
            // Delegates the reward value to its own overload after writing the key.
            Marshal(pair.Value);
        }

        // Returns the stream so further writes can be chained.
        return this;
    }
}
