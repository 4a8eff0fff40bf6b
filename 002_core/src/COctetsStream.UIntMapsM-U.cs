/*
 * Converts SortedDictionary maps keyed by uint to and from the stream, with one Marshal and
 * UnMarshal overload per value type. Marshal appends the entry count with PushBackCompactUint32,
 * then each key followed by its value. UnMarshal clears the target, reads the count with
 * PopFrontCompactUint32, then reads the same key-then-value sequence and adds each entry. Keys and
 * values are encoded by other Marshal and UnMarshal overloads of this class, picked by static
 * type, so writer and reader must use matching types in the same order. Each method returns this
 * so that calls can be chained.
 */
using System.Collections.Generic;

public partial class COctetsStream : OBBENOR.IOctetsStream {

    /// <summary>
    /// Rebuilds ot from the stream. It reads a count n and then n key/value pairs, leaving ot with
    /// exactly those n entries, sorted by key. On a count of 0 the loop body never runs and ot ends
    /// up empty.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, MingRenTangRewardCfg> ot)
    {
        // Clearing first makes the decoded data replace whatever ot held before the call rather
        // than merge with it. Without it, stale keys would survive, and a key already present
        // would make Add throw.
        ot.Clear();
        uint sz = 0;
        // The count must be read before any entry, because the Marshal side writes it ahead of the
        // pairs.
        PopFrontCompactUint32(ref sz);
        // The counter is a uint like sz, so the comparison needs no signed conversion for any
        // count up to uint.MaxValue.
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            // A new value is constructed on each pass and filled by UnMarshal(value), so every key
            // gets its own object instead of sharing one instance.
            MingRenTangRewardCfg value = new MingRenTangRewardCfg();
            // The key is read before the value because Marshal writes Key and then Value. Swapping
            // these two reads would misalign every later read from the stream.
            UnMarshal(ref key);
            UnMarshal(value);
            // SortedDictionary.Add throws ArgumentException if the stream repeats a key. Entries
            // added before that point stay in ot, and the duplicate pair has already been consumed
            // from the stream.
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Example: {3: a, 7: b} is written as count 2, key 3, value a, key 7, value b. The UnMarshal
    /// overload below reads this back into a map with the same keys.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, MongoliaRewards> ot)
    {
        // Count is an int and is never negative, so the cast to uint keeps its value unchanged.
        PushBackCompactUint32((uint)ot.Count);
        // A SortedDictionary enumerates in ascending key order, so entries are written in key
        // order no matter what order they were inserted in.
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads back exactly what the Marshal overload above writes for MongoliaRewards: the count
    /// first, then alternating keys and values.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, MongoliaRewards> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            MongoliaRewards value = new MongoliaRewards();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// An empty map writes only the count 0 and no pairs. The matching UnMarshal turns that back
    /// into an empty map once Clear has run.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, NationalWelfareCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Any entries the caller's map held before this call are discarded, not kept alongside the
    /// decoded ones.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, NationalWelfareCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            NationalWelfareCfg value = new NationalWelfareCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Marshal(i.Value) is bound at compile time to the NeidanGenarateCfg overload, so that
    /// overload, not this loop, defines how each value's fields are laid out.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, NeidanGenarateCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// The value object is created before its key is read. Nothing in it depends on the key, so
    /// that order does not matter, unlike the order of the two reads.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, NeidanGenarateCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            NeidanGenarateCfg value = new NeidanGenarateCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// The stream is appended to and this is returned, so several maps can be written in one
    /// chained expression. They must then be read back in that same sequence.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, NeidanHoleCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Example: a stream holding count 1, key 5 and one NeidanHoleCfg record leaves ot as {5: that
    /// record}.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, NeidanHoleCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            NeidanHoleCfg value = new NeidanHoleCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Only the pairs follow the count. No per-entry separator or terminator is written, so the
    /// reader relies on the count alone to know when to stop.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, NeidanLevelCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// The loop runs exactly sz times. The count therefore fixes how much of the stream this call
    /// consumes, beyond whatever each UnMarshal(value) reads.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, NeidanLevelCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            NeidanLevelCfg value = new NeidanLevelCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Keys come out in ascending order. Example: a map built by inserting 9 then 2 is written as
    /// key 2 before key 9.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, NeidanMaterialsCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Because keys arrive sorted from the writer, each Add lands at the end of the tree.
    /// Correctness does not depend on that, since SortedDictionary sorts any order it is given.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, NeidanMaterialsCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            NeidanMaterialsCfg value = new NeidanMaterialsCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// The value type's own Marshal overload decides what a NeidanRefineCostCfgs record contributes
    /// to the stream. This method adds only the count and the keys.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, NeidanRefineCostCfgs> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads into a fresh NeidanRefineCostCfgs per entry. A value with a mismatched layout would
    /// shift every following key and value.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, NeidanRefineCostCfgs> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            NeidanRefineCostCfgs value = new NeidanRefineCostCfgs();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes the NeidanTaskCfg map without modifying ot. Changing ot from another thread during
    /// the foreach would make the enumerator throw.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, NeidanTaskCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// The target map object is kept and refilled rather than replaced, so other code holding a
    /// reference to ot sees the decoded contents.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, NeidanTaskCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            NeidanTaskCfg value = new NeidanTaskCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Example: {1: v} produces the count 1, then key 1, then the bytes of v from its NeidanVeinCfg
    /// overload.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, NeidanVeinCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// If any nested read fails partway, ot already holds the entries decoded so far and has lost
    /// its earlier contents to Clear.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, NeidanVeinCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            NeidanVeinCfg value = new NeidanVeinCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// The NeidanVeinValueCfg map follows the same layout: count, then key and value for each entry
    /// in ascending key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, NeidanVeinValueCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Keys are read through UnMarshal(ref key) because uint is a value type. The ref lets the
    /// reader store the decoded number in the local.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, NeidanVeinValueCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            NeidanVeinValueCfg value = new NeidanVeinValueCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Uses the same count-then-pairs layout for PK2V2HeroGroupCfg values. The matching read is the
    /// overload directly below.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, PK2V2HeroGroupCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// With a count of 2 the loop runs for i = 0 and i = 1, reading two keys and two
    /// PK2V2HeroGroupCfg values in turn.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, PK2V2HeroGroupCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            PK2V2HeroGroupCfg value = new PK2V2HeroGroupCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// The count is written even for an empty map, so the reader always finds at least that one
    /// field.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, PK2V2HeroListCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the PK2V2HeroListCfg map written by the overload just above. Duplicate keys in the
    /// data raise ArgumentException from Add.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, PK2V2HeroListCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            PK2V2HeroListCfg value = new PK2V2HeroListCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Each key is written before its value, matching the read order of the UnMarshal overload that
    /// follows.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, PK2V2ScoreLevelCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Replaces the contents of ot with the decoded PK2V2ScoreLevelCfg entries.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, PK2V2ScoreLevelCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            PK2V2ScoreLevelCfg value = new PK2V2ScoreLevelCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes PK2V2Season values keyed by uint, in ascending key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, PK2V2Season> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Each decoded PK2V2Season is default-constructed and then filled, so any field not read by
    /// its overload keeps its constructor value.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, PK2V2Season> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            PK2V2Season value = new PK2V2Season();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes the PK3V3ScoreLevelCfg map, with the count first.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, PK3V3ScoreLevelCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the map written by the PK3V3ScoreLevelCfg Marshal overload above and clears ot first.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, PK3V3ScoreLevelCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            PK3V3ScoreLevelCfg value = new PK3V3ScoreLevelCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Same layout for PK3V3Season values: count, then each key followed by its value.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, PK3V3Season> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// After this returns, ot.Count equals the decoded count, unless Add threw on a repeated key.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, PK3V3Season> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            PK3V3Season value = new PK3V3Season();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes PositionInfo values through their own overload. This method contributes only the
    /// count and the uint keys.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, PositionInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// A new PositionInfo is constructed per entry before its fields are read from the stream.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, PositionInfo> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            PositionInfo value = new PositionInfo();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes the QingYuanRestrictionCfg map in ascending key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, QingYuanRestrictionCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads back the QingYuanRestrictionCfg entries in the order they were written.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, QingYuanRestrictionCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            QingYuanRestrictionCfg value = new QingYuanRestrictionCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// The QuestionRewardCfg map uses the count-then-pairs layout.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, QuestionRewardCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// An empty stream map, count 0, leaves ot cleared and empty.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, QuestionRewardCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            QuestionRewardCfg value = new QuestionRewardCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes RankSeasonCfg entries, each key immediately before its value.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, RankSeasonCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads RankSeasonCfg entries into the cleared map.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, RankSeasonCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            RankSeasonCfg value = new RankSeasonCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes the RewardChargeDropLevel map.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, RewardChargeDropLevel> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the RewardChargeDropLevel map, one fresh value object per entry.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, RewardChargeDropLevel> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            RewardChargeDropLevel value = new RewardChargeDropLevel();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes RoleAbstractCfg entries after the count.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, RoleAbstractCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads RoleAbstractCfg entries. Every key must be unique or Add throws.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, RoleAbstractCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            RoleAbstractCfg value = new RoleAbstractCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes the RoleTableCfg map.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, RoleTableCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the RoleTableCfg map into ot after clearing it.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, RoleTableCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            RoleTableCfg value = new RoleTableCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes SkillLevelCfg entries in ascending key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, SkillLevelCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the SkillLevelCfg entries written by the overload above.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, SkillLevelCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            SkillLevelCfg value = new SkillLevelCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes the SkillUnlockCfg map.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, SkillUnlockCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the SkillUnlockCfg map.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, SkillUnlockCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            SkillUnlockCfg value = new SkillUnlockCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Each value here is itself a collection. After its key, every set is written by the Marshal
    /// overload for OBBENOR.SortedSet&lt;uint&gt;, so a map holds nested counts inside the outer
    /// one.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, OBBENOR.SortedSet<uint>> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, OBBENOR.SortedSet<uint>> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            // The explicit OBBENOR qualifier selects that namespace's SortedSet type rather than
            // the System.Collections.Generic one brought in by the using directive. Each key gets
            // its own empty set, which UnMarshal(value) then fills.
            OBBENOR.SortedSet<uint> value = new OBBENOR.SortedSet<uint>();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes the SpendYuanBaoFestivalPackageCfg map.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the SpendYuanBaoFestivalPackageCfg map.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            SpendYuanBaoFestivalPackageCfg value = new SpendYuanBaoFestivalPackageCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes TiLiDayBuyInfo values keyed by uint.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, TiLiDayBuyInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads TiLiDayBuyInfo values, each into a newly constructed object.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, TiLiDayBuyInfo> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            TiLiDayBuyInfo value = new TiLiDayBuyInfo();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes the TianTiScoreLevelCfg map.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, TianTiScoreLevelCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the TianTiScoreLevelCfg map.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, TianTiScoreLevelCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            TianTiScoreLevelCfg value = new TianTiScoreLevelCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes TianTiSeason entries.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, TianTiSeason> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads TianTiSeason entries into the cleared map.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, TianTiSeason> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            TianTiSeason value = new TianTiSeason();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes the TowersLayerPrizeCfg map.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, TowersLayerPrizeCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the TowersLayerPrizeCfg map.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, TowersLayerPrizeCfg> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            TowersLayerPrizeCfg value = new TowersLayerPrizeCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// With primitive values, Marshal(i.Value) binds to the ushort overload, so each pair is a uint
    /// key followed by a ushort.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, ushort> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, ushort> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            // ushort is a value type, so it is passed by ref below, which lets UnMarshal write the
            // decoded number into this local. The 0 only satisfies definite assignment.
            ushort value = 0;
            UnMarshal(ref key);
            UnMarshal(ref value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Both key and value go through the uint overload. Example: {4: 10} is written as count 1,
    /// then 4, then 10.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, uint> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, uint> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            // Like the key, the value is read by ref, since a uint cannot be filled in place
            // through a plain argument.
            uint value = 0;
            UnMarshal(ref key);
            UnMarshal(ref value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes the UnitSavedInfo map.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, UnitSavedInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

    /// <summary>
    /// Reads the UnitSavedInfo map, one new object per entry.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, UnitSavedInfo> ot)
    {
        ot.Clear();
        uint sz = 0;
        PopFrontCompactUint32(ref sz);
        for (uint i=0; i<sz; i++) {
            uint key = 0;
            UnitSavedInfo value = new UnitSavedInfo();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }

        return this;
    }

    /// <summary>
    /// Writes UnlockFeatureCfg entries in ascending key order, after the count.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, UnlockFeatureCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (var i in ot) {
            Marshal(i.Key);
            Marshal(i.Value);
        }

        return this;
    }

}
