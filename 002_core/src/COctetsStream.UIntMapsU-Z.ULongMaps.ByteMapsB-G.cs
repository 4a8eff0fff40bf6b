/*
 * Writes sorted dictionaries keyed by uint, ulong or byte into the stream and reads them back,
 * with one Marshal/UnMarshal overload pair per key and value type. Each Marshal writes the entry
 * count with PushBackCompactUint32, then each key followed by its value, in the ascending key
 * order in which SortedDictionary enumerates. Each UnMarshal empties the target, reads the count
 * with PopFrontCompactUint32, and then reads that many key/value pairs in the same order. Keys and
 * values are handed on to the other Marshal and UnMarshal overloads of this partial class, so the
 * bytes of one entry depend on those overloads. Every method returns this, so calls can be
 * chained.
 */
using System.Collections.Generic;

public partial class COctetsStream
{
    /// <summary>
    /// Reads a count-prefixed run of uint keys and UnlockFeatureCfg values into ot. The caller's
    /// dictionary is refilled in place rather than replaced, so other references to the same object
    /// see the new contents. A null ot throws at Clear before anything is read.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, UnlockFeatureCfg> ot)
    {
        // Clearing first means ot ends up holding only what this stream carries. If a read throws
        // partway through, ot keeps just the entries added before the failure.
        ot.Clear();
        uint osize = 0;
        // The count read here bounds the loop. A count of zero leaves ot empty and reads nothing
        // further from the stream.
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            // The value is created inside the loop, so each key gets its own instance for the
            // overload to fill instead of all keys sharing one.
            UnlockFeatureCfg value = new UnlockFeatureCfg();
            // The key is read before the value, matching the order in which the writers emit them.
            // Swapping the two reads would shift every later field in the stream.
            UnMarshal(ref key);
            UnMarshal(value);
            // SortedDictionary.Add throws ArgumentException on a key already present, so a stream
            // that repeats a key fails here. A stream written from a SortedDictionary cannot
            // repeat one, because its keys are unique.
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// A null ot throws at ot.Count before the count is pushed, so nothing partial is written in
    /// that case.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, WeaponBuffCfg> ot)
    {
        // Count is an int that is never negative, so the cast to uint keeps its value. For
        // example, three entries write the count 3.
        PushBackCompactUint32((uint)ot.Count);
        // SortedDictionary enumerates in ascending key order, so equal contents give the same
        // sequence of writes whatever order the keys were inserted in.
        foreach (KeyValuePair<uint, WeaponBuffCfg> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// This is the inverse of the Marshal above. For example, a stream written from {4: a, 9: b}
    /// yields the count 2, then the loop reads key 4 with a and key 9 with b, and ot ends with
    /// exactly those two entries.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, WeaponBuffCfg> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            WeaponBuffCfg value = new WeaponBuffCfg();
            UnMarshal(ref key);
            // WeaponBuffCfg is passed without ref, so its overload works on the instance created
            // just above.
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// The layout matches the other uint-keyed writers: the count, then for each entry the key
    /// through Marshal(uint) and the WeaponInfo through its own overload.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, WeaponInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, WeaponInfo> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// Any entries ot held before the call are discarded, not merged with the entries read from the
    /// stream.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, WeaponInfo> ot)
    {
        ot.Clear();
        uint osize = 0;
        // osize must start assigned because it is passed by ref; the read replaces the 0.
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            WeaponInfo value = new WeaponInfo();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// Entries go out in ascending key order, so a reader that used a plain Dictionary would still
    /// get the same key/value pairs, though not in the same order when enumerated.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, WeaponModelCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, WeaponModelCfg> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// Reading consumes exactly the count prefix plus osize key/value pairs, leaving the stream
    /// positioned at whatever follows the map.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, WeaponModelCfg> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            WeaponModelCfg value = new WeaponModelCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// Only the value overload differs from the neighbouring writers; the count prefix and key
    /// encoding are the same as for every uint-keyed map here.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, WeaponTransformCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, WeaponTransformCfg> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// A stream written by a Marshal for a different value type would be read with the wrong value
    /// overload, since nothing in the stream records the value type.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, WeaponTransformCfg> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            WeaponTransformCfg value = new WeaponTransformCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// As with the other writers, an empty dictionary produces only the count 0 and no entries.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, XinMaChargeReward> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, XinMaChargeReward> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// For a count of 0, Clear is the only change to ot.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, XinMaChargeReward> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            XinMaChargeReward value = new XinMaChargeReward();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// The values are written in key order, not insertion order; for keys 2, 10 and 5 the order on
    /// the stream is 2, 5, 10.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, YaBiaoFightingConf> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, YaBiaoFightingConf> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// Each loop pass reads one key, builds a new YaBiaoFightingConf, fills it and stores it, so
    /// osize passes add osize distinct entries unless a key repeats.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, YaBiaoFightingConf> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            YaBiaoFightingConf value = new YaBiaoFightingConf();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    public COctetsStream Marshal(SortedDictionary<uint, YokeBuffEffectCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, YokeBuffEffectCfg> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// The loop counter is a uint like osize, so the comparison covers the full uint range of
    /// counts without sign conversion.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, YokeBuffEffectCfg> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            YokeBuffEffectCfg value = new YokeBuffEffectCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// Marshal(kv.Value) resolves to the YaBiaoFightingConf-free overload for YokeSkillCfg, chosen
    /// at compile time from the value's static type.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, YokeSkillCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, YokeSkillCfg> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// If the value overload throws, the key read on that pass is lost and ot holds only earlier
    /// entries, because Clear already ran.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, YokeSkillCfg> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            YokeSkillCfg value = new YokeSkillCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// The returned stream is the same object, so chaining does not copy the buffer.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, ZhengBaBonusConf> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, ZhengBaBonusConf> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// The reader does not check that osize matches how much data remains; the value overloads are
    /// what read past the end if the count is too large.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, ZhengBaBonusConf> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            ZhengBaBonusConf value = new ZhengBaBonusConf();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// As in every map writer here, the count is pushed before any entry, so a reader learns the
    /// size before reading the first key.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, ZhengBaConf> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, ZhengBaConf> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// On return ot holds the decoded ZhengBaConf map, sorted by key, and the stream has advanced
    /// past it.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, ZhengBaConf> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            ZhengBaConf value = new ZhengBaConf();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// For primitive values the value goes through the byte overload of Marshal, so each entry is a
    /// uint key followed by one byte value.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, byte> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, byte> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// Here both key and value are value types, so both are read through ref overloads into locals
    /// instead of filling a created object.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, byte> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            // The initializer exists only because ref needs a definitely assigned variable; the
            // read overwrites it.
            byte value = 0;
            UnMarshal(ref key);
            UnMarshal(ref value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// Each value goes through Marshal(double). A map written as double must be read back by the
    /// double reader, because the stream carries no type tag.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, double> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, double> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// Double values are stored as read; nothing here rounds or validates them, so NaN or infinity
    /// pass through to ot unchanged.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, double> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            double value = 0;
            UnMarshal(ref key);
            UnMarshal(ref value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// Float values are written through Marshal(float), a different overload from the double map
    /// above, so the two formats are not interchangeable.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, float> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, float> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// The value local is a float, which is what selects the float overload of UnMarshal for each
    /// entry.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, float> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            float value = 0;
            UnMarshal(ref key);
            UnMarshal(ref value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// The count written here is the number of entries, not characters or bytes; each string's own
    /// encoding is left to Marshal(string).
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, string> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, string> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// Strings are read through a ref overload like the primitives, so each pass gets a fresh
    /// string rather than filling an object.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, string> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            uint key = 0;
            // The initializer only satisfies ref's definite-assignment rule; the read replaces it.
            string value = "";
            UnMarshal(ref key);
            UnMarshal(ref value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// From here keys are ulong and are written through Marshal(ulong), while the entry count still
    /// goes through PushBackCompactUint32 as in the uint-keyed methods.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ulong, AccountTeamSetting> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ulong, AccountTeamSetting> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ulong, AccountTeamSetting> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            // Declaring the key as ulong selects the ulong overload of UnMarshal; a uint local
            // would select the uint overload used by the maps above.
            ulong key = 0;
            AccountTeamSetting value = new AccountTeamSetting();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// ChallengeInfo values follow each ulong key; the layout matches the AccountTeamSetting writer
    /// apart from the value overload.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ulong, ChallengeInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ulong, ChallengeInfo> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// A stream written with uint keys cannot be read here, since the key overload decides how many
    /// bytes each key takes.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<ulong, ChallengeInfo> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            ulong key = 0;
            ChallengeInfo value = new ChallengeInfo();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// The entry count is taken from ot.Count at the start; the foreach then fails if ot is changed
    /// while it is being written.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ulong, ClientGuildRecord> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ulong, ClientGuildRecord> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ulong, ClientGuildRecord> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            ulong key = 0;
            ClientGuildRecord value = new ClientGuildRecord();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// Ascending ulong key order means the stream order follows numeric key value, with 0 first.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ulong, EliteRankAccountInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ulong, EliteRankAccountInfo> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ulong, EliteRankAccountInfo> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            ulong key = 0;
            EliteRankAccountInfo value = new EliteRankAccountInfo();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// Each value is a whole list, written by the Marshal overload for List&lt;uint&gt;, so the
    /// size of an entry varies with its list length.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ulong, List<uint>> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ulong, List<uint>> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ulong, List<uint>> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            ulong key = 0;
            // A new list per key is needed because the List<uint> overload fills the list it is
            // given. Sharing one list would give every key the same contents.
            List<uint> value = new List<uint>();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// This writer differs from the one above only in the element type; List&lt;ulong&gt; values go
    /// through their own overload.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ulong, List<ulong>> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ulong, List<ulong>> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ulong, List<ulong>> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            ulong key = 0;
            // As with the uint lists, each key receives its own List<ulong> to be filled.
            List<ulong> value = new List<ulong>();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// PlayerChampionInfo entries use the same count-then-pairs layout as every other map in this
    /// class.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ulong, PlayerChampionInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ulong, PlayerChampionInfo> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ulong, PlayerChampionInfo> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            ulong key = 0;
            PlayerChampionInfo value = new PlayerChampionInfo();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// SummonBossInvite values are written whole, after their ulong key, one entry at a time.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ulong, SummonBossInvite> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ulong, SummonBossInvite> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ulong, SummonBossInvite> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            ulong key = 0;
            SummonBossInvite value = new SummonBossInvite();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// Both parts are primitives, so an entry is a ulong key followed by a uint value, each written
    /// by its own overload.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ulong, uint> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ulong, uint> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ulong, uint> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            ulong key = 0;
            uint value = 0;
            UnMarshal(ref key);
            // The value is read by ref into a uint local, so the uint overload decides how the
            // value is decoded.
            UnMarshal(ref value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// UniformRandData values are written through their own overload after each ulong key.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ulong, UniformRandData> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ulong, UniformRandData> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ulong, UniformRandData> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            ulong key = 0;
            UniformRandData value = new UniformRandData();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// WaitStartSceneInfo values follow the same key-then-value order the reader below depends on.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ulong, WaitStartSceneInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ulong, WaitStartSceneInfo> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ulong, WaitStartSceneInfo> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            ulong key = 0;
            WaitStartSceneInfo value = new WaitStartSceneInfo();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// This writer pairs ulong keys with strings; strings are handed to Marshal(string) as they
    /// are.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ulong, string> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ulong, string> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// The reader rebuilds the map key by key, so the resulting ot is ordered by ulong key no
    /// matter how the stream was produced.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<ulong, string> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            ulong key = 0;
            string value = "";
            UnMarshal(ref key);
            UnMarshal(ref value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// Byte keys run from 0 to 255, so these maps hold at most 256 entries, yet the count still
    /// goes through PushBackCompactUint32 like the others.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<byte, BiaoChe> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<byte, BiaoChe> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<byte, BiaoChe> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            // The byte local selects the byte overload of UnMarshal, the same one the uint/byte
            // map above uses for its values.
            byte key = 0;
            BiaoChe value = new BiaoChe();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// ChatCDCfg values are written after their byte key, in key order from 0 upward.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<byte, ChatCDCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<byte, ChatCDCfg> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// ot is cleared before reading, so a ChatCDCfg map reused across messages never mixes old and
    /// new entries.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<byte, ChatCDCfg> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            byte key = 0;
            ChatCDCfg value = new ChatCDCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// DefendKaiFengConfig entries use the byte-keyed layout: the count, then one byte key and one
    /// value per entry.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<byte, DefendKaiFengConfig> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<byte, DefendKaiFengConfig> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<byte, DefendKaiFengConfig> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            byte key = 0;
            DefendKaiFengConfig value = new DefendKaiFengConfig();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// EnChouCfg values go through their own overload, so only that overload determines an entry's
    /// length after the key.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<byte, EnChouCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<byte, EnChouCfg> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<byte, EnChouCfg> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            byte key = 0;
            EnChouCfg value = new EnChouCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// The writer for EnChouHeroCfg mirrors the EnChouCfg writer above; the value overload is the
    /// only difference.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<byte, EnChouHeroCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<byte, EnChouHeroCfg> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<byte, EnChouHeroCfg> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            byte key = 0;
            EnChouHeroCfg value = new EnChouHeroCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// EnemyHeadConfig maps are written the same way, with at most 256 entries because of the byte
    /// key.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<byte, EnemyHeadConfig> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<byte, EnemyHeadConfig> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<byte, EnemyHeadConfig> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            byte key = 0;
            EnemyHeadConfig value = new EnemyHeadConfig();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// ForbidTalkCfg values follow their byte keys; an empty map writes only the count.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<byte, ForbidTalkCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<byte, ForbidTalkCfg> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<byte, ForbidTalkCfg> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            byte key = 0;
            ForbidTalkCfg value = new ForbidTalkCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// GemstoneDecomposeCfg entries are written key first, value second, matching the reader below.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<byte, GemstoneDecomposeCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<byte, GemstoneDecomposeCfg> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<byte, GemstoneDecomposeCfg> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            byte key = 0;
            GemstoneDecomposeCfg value = new GemstoneDecomposeCfg();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// GuildBossRankReward values are written after each byte key, in ascending key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<byte, GuildBossRankReward> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<byte, GuildBossRankReward> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<byte, GuildBossRankReward> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            byte key = 0;
            GuildBossRankReward value = new GuildBossRankReward();
            UnMarshal(ref key);
            UnMarshal(value);
            ot.Add(key, value);
        }
        return this;
    }
    /// <summary>
    /// Both parts are primitives: each entry is a byte key followed by an int value through
    /// Marshal(int).
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<byte, int> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<byte, int> kv in ot)
        {
            Marshal(kv.Key);
            Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// The last reader in this file follows the same pattern: clear, read the count, then read a
    /// byte key and an int value per entry.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<byte, int> ot)
    {
        ot.Clear();
        uint osize = 0;
        PopFrontCompactUint32(ref osize);
        for (uint i = 0; i < osize; ++i)
        {
            byte key = 0;
            int value = 0;
            UnMarshal(ref key);
            UnMarshal(ref value);
            // A repeated byte key in the stream makes Add throw, leaving ot with the entries read
            // before it.
            ot.Add(key, value);
        }
        return this;
    }
}
