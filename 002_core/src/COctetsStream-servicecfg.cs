public partial class COctetsStream
{
    /// <summary>
    /// Reads a map stored as a compact count followed by that many pairs, each a UInt16 key and
    /// then a HeroGrowCfg value, and puts the pairs into ot. The value is filled by the HeroGrowCfg
    /// UnMarshal overload. The stream moves past every byte it reads, and the method returns this
    /// so calls can be chained.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, HeroGrowCfg> ot)
    {
        // Clearing first means ot ends up holding only what was read. Its earlier contents are
        // gone even if a later read throws; in that case ot keeps just the pairs added before the
        // failure.
        ot.Clear();
        uint count = 0;
        // The count is read first because the writers in this class put it before any pair. A
        // count of zero skips the loop and leaves ot empty.
        PopFrontCompactUint32(ref count);
        // The loop runs exactly count times because count is unsigned and i starts at zero. For
        // example, a stored count of 3 reads three key/value pairs in a row.
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            // A new object is made for each pair so every entry owns its value. Reusing one
            // instance would leave every key pointing at the value read last.
            HeroGrowCfg value = new HeroGrowCfg();
            // The key is read before the value to match the write order. Swapping the two would
            // misread this pair and shift every field after it.
            UnMarshal(ref key);
            UnMarshal(value);
            // SortedDictionary.Add throws ArgumentException when a key is already present. So a
            // stream that repeats a key stops the read instead of overwriting the earlier value.
            ot.Add(key, value);
        }
        // Returning the stream lets a caller chain several reads, each starting where the previous
        // one stopped, for example s.UnMarshal(a).UnMarshal(b).
        return this;
    }
        /// <summary>
        /// Writes ot as a compact count and then each key followed by its InheritLevelConf value.
        /// This is the layout the InheritLevelConf UnMarshal below reads back.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, InheritLevelConf> ot)
        {
            // ot.Count is an int that is never negative, so casting it to uint keeps the same
            // number. A map with 5 entries writes the count 5.
            PushBackCompactUint32((uint)ot.Count);
            // A SortedDictionary enumerates in ascending key order, so the same map always gives
            // the same output. For example, {7:a, 2:b} writes count 2, then key 2, b, key 7, a.
            // Changing ot during this loop makes the enumerator throw InvalidOperationException.
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, InheritLevelConf> kv in ot)
            {
                // Each entry writes its key and then its value, the order the matching reader
                // relies on.
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reverses the writer above. It clears ot, reads the count, then reads that many pairs of
    /// UInt16 key and InheritLevelConf value. Each value is a new object filled by its own
    /// UnMarshal overload.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, InheritLevelConf> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            InheritLevelConf value = new InheritLevelConf();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Uses the same count-then-pairs layout, with InheritQualityConf values. A null ot throws
        /// NullReferenceException at ot.Count, before anything is written.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, InheritQualityConf> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, InheritQualityConf> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads back what the InheritQualityConf writer produced. Because ot.Clear() runs before the
    /// count is read, passing in a dictionary that already has entries replaces them rather than
    /// merging.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, InheritQualityConf> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            InheritQualityConf value = new InheritQualityConf();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Here the value is a plain Int32, so both halves of each pair go through primitive
        /// overloads and no nested object is written. An empty map writes only the count.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, System.Int32> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, System.Int32> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Int32 values are read through the ref overload because a value type has to be written back
    /// into the local variable. Object values, by contrast, are filled in place.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, System.Int32> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            // Resetting value to 0 on each pass gives every pair a known starting value before the
            // read overwrites it.
            System.Int32 value = 0;
            UnMarshal(ref key);
            // Once this ref read returns, value holds the decoded integer, and Add copies that
            // integer into the map. The local can then be reused safely on the next pass.
            UnMarshal(ref value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// After each key, the KaiFengReward value is written by that type's own Marshal overload.
        /// Any fields inside it follow the key directly in the stream.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, KaiFengReward> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, KaiFengReward> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Mirrors the KaiFengReward writer. The number of pairs comes only from the stream, not from
    /// ot's size before the call.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, KaiFengReward> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            KaiFengReward value = new KaiFengReward();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes KungfuGrowCfg entries in ascending key order, whatever order they were inserted
        /// in. Two maps with equal contents therefore produce the same output.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, KungfuGrowCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, KungfuGrowCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// When it returns, ot has one entry per key read. The stream has moved past the count and all
    /// the pairs, ready for the next field.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, KungfuGrowCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            KungfuGrowCfg value = new KungfuGrowCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Uses the same count-then-pairs framing for KungfuGrowExtraCfg values. This method writes
        /// no type tag, so the reader must call the overload with the same value type.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, KungfuGrowExtraCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, KungfuGrowExtraCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads KungfuGrowExtraCfg pairs. Calling it on data that a different value type's writer
    /// produced would read the value fields with the wrong layout, since the stream does not say
    /// which type it holds.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, KungfuGrowExtraCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            KungfuGrowExtraCfg value = new KungfuGrowExtraCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes the count and then the pairs of UInt16 key and KungfuGrowExtraData value. The
        /// data goes out in key order, so output is stable across runs for the same map.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, KungfuGrowExtraData> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, KungfuGrowExtraData> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads KungfuGrowExtraData pairs back. Each value starts as a new default-constructed object
    /// before its fields are read into it.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, KungfuGrowExtraData> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            KungfuGrowExtraData value = new KungfuGrowExtraData();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes LevelGoodsCfg values keyed by UInt16. Keys range from 0 to 65535, and since keys
        /// are unique there can be at most 65536 entries.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, LevelGoodsCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, LevelGoodsCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads LevelGoodsCfg pairs. If the stored count is larger than the number of pairs actually
    /// present, the failure comes from the primitive or value read, not from this loop.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, LevelGoodsCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            LevelGoodsCfg value = new LevelGoodsCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes LevelRewardsCfg entries, each value following its key.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, LevelRewardsCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, LevelRewardsCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads LevelRewardsCfg entries, using the same clear, count and pair steps as the other
    /// readers here.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, LevelRewardsCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            LevelRewardsCfg value = new LevelRewardsCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Each value is a list, so it goes through the List&lt;StarBaoBoxInfo&gt; Marshal
        /// overload, putting a list inside each map entry. The count written here is the number of
        /// keys, not the number of list items.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, System.Collections.Generic.List<StarBaoBoxInfo>> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, System.Collections.Generic.List<StarBaoBoxInfo>> kv in ot)
            {
                Marshal(kv.Key);
                // The list overload writes the whole list for this key before the next key starts.
                // Every key's list is therefore contiguous in the stream.
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Gives each key a new empty list, filled by the list UnMarshal overload. For example, a count
    /// of 2 gives two keys, each with its own list.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, System.Collections.Generic.List<StarBaoBoxInfo>> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            // A new list is made on every pass so no two keys share one list object. Sharing would
            // mix the items of different keys.
            System.Collections.Generic.List<StarBaoBoxInfo> value = new System.Collections.Generic.List<StarBaoBoxInfo>();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Maps a UInt16 to a List&lt;UInt16&gt;. The outer count comes first, and each inner list
        /// is written by its own overload right after its key.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, System.Collections.Generic.List<System.UInt16>> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, System.Collections.Generic.List<System.UInt16>> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads UInt16 lists per key. The outer count decides how many keys there are; each inner
    /// list's length comes from the list reader.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, System.Collections.Generic.List<System.UInt16>> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            System.Collections.Generic.List<System.UInt16> value = new System.Collections.Generic.List<System.UInt16>();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes a map from UInt16 to List&lt;UInt64&gt;, with the same outer framing as the other
        /// list-valued writers.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, System.Collections.Generic.List<System.UInt64>> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, System.Collections.Generic.List<System.UInt64>> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads the UInt64 lists back, one new list per key, and adds each one under its key.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, System.Collections.Generic.List<System.UInt64>> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            System.Collections.Generic.List<System.UInt64> value = new System.Collections.Generic.List<System.UInt64>();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes MapAbstractCfg values in key order after the count.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, MapAbstractCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, MapAbstractCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads MapAbstractCfg pairs. A repeated key in the data makes Add throw partway through,
    /// leaving ot partly filled.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, MapAbstractCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            MapAbstractCfg value = new MapAbstractCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes MapCfg values. The caller must not change ot while this loop runs.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, MapCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, MapCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads MapCfg entries into a cleared ot.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, MapCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            MapCfg value = new MapCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes MilitaryLevelCfg entries as key and then value, in ascending key order.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, MilitaryLevelCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, MilitaryLevelCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads MilitaryLevelCfg pairs. When the stored count is 0, ot is left empty and no value
    /// objects are created.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, MilitaryLevelCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            MilitaryLevelCfg value = new MilitaryLevelCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes the count and then each MoneyGiftCfg entry.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, MoneyGiftCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, MoneyGiftCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads MoneyGiftCfg pairs back into ot and returns the same stream for chaining.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, MoneyGiftCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            MoneyGiftCfg value = new MoneyGiftCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes NewbieCard values keyed by UInt16.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, NewbieCard> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, NewbieCard> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads NewbieCard pairs, creating a new card object for each key.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, NewbieCard> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            NewbieCard value = new NewbieCard();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes NoticeTagConf entries using the shared count-then-pairs layout.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, NoticeTagConf> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, NoticeTagConf> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads NoticeTagConf entries, throwing away whatever ot held before.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, NoticeTagConf> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            NoticeTagConf value = new NoticeTagConf();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Each OnlineRewardsMap value is written by its own overload, which may itself hold nested
        /// data, after its key.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, OnlineRewardsMap> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, OnlineRewardsMap> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads OnlineRewardsMap values in the order they were written, one new object per key.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, OnlineRewardsMap> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            OnlineRewardsMap value = new OnlineRewardsMap();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes PK2V2BaoBox values in key order.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, PK2V2BaoBox> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, PK2V2BaoBox> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads PK2V2BaoBox pairs back into ot.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, PK2V2BaoBox> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            PK2V2BaoBox value = new PK2V2BaoBox();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes PK2V2BuffIDCfg entries after the compact count.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, PK2V2BuffIDCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, PK2V2BuffIDCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads PK2V2BuffIDCfg entries. The number read equals the stored count unless a read throws
    /// first.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, PK2V2BuffIDCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            PK2V2BuffIDCfg value = new PK2V2BuffIDCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes PK2V2HeroCfg values keyed by UInt16.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, PK2V2HeroCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, PK2V2HeroCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads PK2V2HeroCfg pairs, each value a new object.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, PK2V2HeroCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            PK2V2HeroCfg value = new PK2V2HeroCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes PK2V2HotHeroCfg entries as key and then value.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, PK2V2HotHeroCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, PK2V2HotHeroCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads PK2V2HotHeroCfg entries into a cleared ot.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, PK2V2HotHeroCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            PK2V2HotHeroCfg value = new PK2V2HotHeroCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes PackageConf values, returning this so another Marshal can follow directly.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, PackageConf> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, PackageConf> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads PackageConf pairs, one per stored count.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, PackageConf> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            PackageConf value = new PackageConf();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes PlayerLevelTableCfg entries. Because of the key ordering, the entry with the
        /// lowest key is always written first.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, PlayerLevelTableCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, PlayerLevelTableCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads PlayerLevelTableCfg entries back in that same ascending order. Add still places each
    /// one by key, whatever order they arrive in.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, PlayerLevelTableCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            PlayerLevelTableCfg value = new PlayerLevelTableCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes PlayerShenLevelTableCfg values after their keys.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, PlayerShenLevelTableCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, PlayerShenLevelTableCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads PlayerShenLevelTableCfg pairs into ot.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, PlayerShenLevelTableCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            PlayerShenLevelTableCfg value = new PlayerShenLevelTableCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes PurifyCfg entries with the shared framing.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, PurifyCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, PurifyCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads PurifyCfg entries, one new value object per pair.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, PurifyCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            PurifyCfg value = new PurifyCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes QueueCfg values keyed by UInt16.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, QueueCfg> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, QueueCfg> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads QueueCfg pairs. A duplicate key in the data throws from Add.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, QueueCfg> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            QueueCfg value = new QueueCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes SShopGoodsAbstractConf entries in key order.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, SShopGoodsAbstractConf> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, SShopGoodsAbstractConf> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads SShopGoodsAbstractConf entries back into a cleared ot.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, SShopGoodsAbstractConf> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            SShopGoodsAbstractConf value = new SShopGoodsAbstractConf();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes SShopGoodsConf values after the count.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, SShopGoodsConf> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, SShopGoodsConf> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads SShopGoodsConf pairs, returning the stream for chaining.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, SShopGoodsConf> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            SShopGoodsConf value = new SShopGoodsConf();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes SShopRefreshConf entries as key and then value.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, SShopRefreshConf> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, SShopRefreshConf> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads SShopRefreshConf entries, one per stored count.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, SShopRefreshConf> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            SShopRefreshConf value = new SShopRefreshConf();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes SShopTypeConf values keyed by UInt16.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, SShopTypeConf> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, SShopTypeConf> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads SShopTypeConf pairs into ot.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, SShopTypeConf> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            SShopTypeConf value = new SShopTypeConf();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes ShopTypeDBData entries with the same count-then-pairs layout.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, ShopTypeDBData> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, ShopTypeDBData> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads ShopTypeDBData entries, each value a new object filled from the stream.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, ShopTypeDBData> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            ShopTypeDBData value = new ShopTypeDBData();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes SignConf values in ascending key order.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, SignConf> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, SignConf> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
    /// <summary>
    /// Reads SignConf pairs back into a cleared ot.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<System.UInt16, SignConf> ot)
    {
        ot.Clear();
        uint count = 0;
        PopFrontCompactUint32(ref count);
        for (uint i = 0; i < count; ++i)
        {
            System.UInt16 key = 0;
            SignConf value = new SignConf();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
        /// <summary>
        /// Writes SkillGroupConf entries as a compact count followed by each key and its value.
        /// Entries go out in key order, and the method returns this.
        /// </summary>
        public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<System.UInt16, SkillGroupConf> ot)
        {
            PushBackCompactUint32((uint)ot.Count);
            foreach (System.Collections.Generic.KeyValuePair<System.UInt16, SkillGroupConf> kv in ot)
            {
                Marshal(kv.Key);
                Marshal(kv.Value);
            }
            return this;
        }
}
