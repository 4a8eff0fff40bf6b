/*
 * Serializes and restores SortedDictionary maps keyed by uint, for a range of configuration, data
 * and enum value types, as part of the COctetsStream partial class. Each Marshal overload writes
 * the entry count through PushBackCompactUint32, then writes each key followed by its value,
 * passing each piece to the Marshal overload for its type. The matching UnMarshal overload empties
 * the target map, reads the count with PopFrontCompactUint32, and reads that many key and value
 * pairs back in the same order. Because both directions walk the same layout, a reader must call
 * UnMarshal overloads in the same sequence, with the same value types, as the writer called
 * Marshal. Every method returns this, so calls can be chained on one stream.
 */
using System;
using System.Collections.Generic;
using OBBENOR;//需要自定义枚举类型的话请按C++端的定义添加资源引用

public partial class COctetsStream : IOctetsStream
{
    /// <summary>
    /// Writes the map as a compact count followed by key and value pairs. For {3: a, 7: b} the
    /// stream receives 2, 3, the encoding of a, 7, and the encoding of b. A null map throws
    /// NullReferenceException on ot.Count before anything is written.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, CollateralsCfg> ot)
    {
        // Count is an int that is never negative, so the cast to uint keeps its value. An empty
        // map writes only this count of 0 and no entries.
        PushBackCompactUint32((uint)ot.Count);
        // SortedDictionary enumerates in ascending key order, so the bytes written depend only on
        // the contents and not on insertion order. A map filled with key 7 and then key 3 still
        // writes key 3 first.
        foreach (KeyValuePair<uint, CollateralsCfg> item in ot)
        {
            // The key goes before the value in every entry, and UnMarshal reads them in that
            // order. Swapping these two calls here would shift every field the reader decodes.
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        // Returning the stream itself lets a caller chain writes, as in
        // stream.Marshal(a).Marshal(b).
        return this;
    }
    /// <summary>
    /// Replaces the contents of ot with the entries read from the stream. The caller supplies the
    /// map and keeps hold of it after the call.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, CollateralsCfg> ot)
    {
        // Clearing first means old entries never mix with decoded ones. If a read or Add throws
        // partway, ot keeps only the entries decoded before the failure.
        ot.Clear();
        uint len = 0;
        // The count must be read before any entry, mirroring the PushBackCompactUint32 call that
        // opens Marshal.
        PopFrontCompactUint32(ref len);
        // With a count of 0 the body never runs and ot is left empty.
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            // A new value object is created for each entry because the dictionary stores the
            // reference. Reusing one instance would make every key share the last decoded value.
            CollateralsCfg vlaVal = new CollateralsCfg() ;
            // The key is read through ref into a uint, matching the uint Marshal overload used
            // when writing.
            this.UnMarshal(ref keyVal);
            // Class-typed values are passed without ref and filled in place by the UnMarshal
            // overload for CollateralsCfg.
            this.UnMarshal(vlaVal);
            // SortedDictionary.Add throws ArgumentException if a key appears twice in the stream,
            // so a duplicate stops decoding rather than overwriting. Marshal writes from a map, so
            // its keys are already unique.
            ot.Add(keyVal, vlaVal) ;
        }
        // Returns the stream so reads can be chained in the same order as the writes.
        return this;
    }
    /// <summary>
    /// Writes a CollateralsDataCfg map in the same layout. This method adds no tag naming the value
    /// type, so the reader must choose the CollateralsDataCfg overload itself.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, CollateralsDataCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, CollateralsDataCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads a CollateralsDataCfg map, and any entries ot held before the call are discarded.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, CollateralsDataCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            // Each iteration gets its own CollateralsDataCfg, so the stored entries stay distinct
            // objects.
            CollateralsDataCfg vlaVal = new CollateralsDataCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// For an empty CrazyOpenBoxCfg map, only the compact count 0 goes onto the stream.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, CrazyOpenBoxCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, CrazyOpenBoxCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads exactly as many CrazyOpenBoxCfg entries as the leading count states, so the stream
    /// must carry that many entries after it.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, CrazyOpenBoxCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            CrazyOpenBoxCfg vlaVal = new CrazyOpenBoxCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes CrazyOpenBoxDailyRankRewardCfg entries in ascending key order, each key immediately
    /// followed by the encoding of its value.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, CrazyOpenBoxDailyRankRewardCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, CrazyOpenBoxDailyRankRewardCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// A count of 0 leaves ot empty after the clear, even if it held CrazyOpenBoxDailyRankRewardCfg
    /// entries before.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, CrazyOpenBoxDailyRankRewardCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            CrazyOpenBoxDailyRankRewardCfg vlaVal = new CrazyOpenBoxDailyRankRewardCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// CrazyOpenBoxData maps use the shared layout of a count, then a key and a value per entry.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, CrazyOpenBoxData> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, CrazyOpenBoxData> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Decoding into ot replaces its earlier contents, so existing CrazyOpenBoxData entries are not
    /// merged with the stream's entries.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, CrazyOpenBoxData> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            CrazyOpenBoxData vlaVal = new CrazyOpenBoxData() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Returns this stream, so the CrazyOpenBoxGlobalRewardCfg map can be written as one link in a
    /// chain of Marshal calls.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, CrazyOpenBoxGlobalRewardCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, CrazyOpenBoxGlobalRewardCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// A duplicate key in the stream makes Add throw, leaving ot with the
    /// CrazyOpenBoxGlobalRewardCfg entries decoded up to that point.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, CrazyOpenBoxGlobalRewardCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            CrazyOpenBoxGlobalRewardCfg vlaVal = new CrazyOpenBoxGlobalRewardCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// For the map {1: x}, this writes count 1, then key 1, then x through the CrazyOpenBoxTimeCfg
    /// overload.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, CrazyOpenBoxTimeCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, CrazyOpenBoxTimeCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Mirrors the CrazyOpenBoxTimeCfg writer step for step, so the two must change together if the
    /// layout changes.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, CrazyOpenBoxTimeCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            CrazyOpenBoxTimeCfg vlaVal = new CrazyOpenBoxTimeCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes DPSUnitInfo maps sorted by key, with each key before its value.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, DPSUnitInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, DPSUnitInfo> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<uint, DPSUnitInfo> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            // A fresh DPSUnitInfo per entry keeps each stored value separate from the others.
            DPSUnitInfo vlaVal = new DPSUnitInfo() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// For DailyPayRewardCfg maps, the entry count is written once up front, so the reader knows
    /// how many pairs follow without any end marker.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, DailyPayRewardCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, DailyPayRewardCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Loops exactly len times, reading one uint key and one DailyPayRewardCfg per pass.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, DailyPayRewardCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            DailyPayRewardCfg vlaVal = new DailyPayRewardCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes DailyPayRewardData entries in ascending key order through the value type's own
    /// Marshal overload.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, DailyPayRewardData> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, DailyPayRewardData> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<uint, DailyPayRewardData> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            // The object created here becomes the stored value, because UnMarshal fills it in
            // place rather than returning a new one.
            DailyPayRewardData vlaVal = new DailyPayRewardData() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes a DianJinCfg map in the same count-then-pairs layout as every other overload in this
    /// class.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, DianJinCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, DianJinCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Clears ot, then rebuilds it from the stream, one DianJinCfg per key.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, DianJinCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            DianJinCfg vlaVal = new DianJinCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// DianJinLevel maps are written in ascending key order, whatever order the entries were added
    /// in.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, DianJinLevel> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, DianJinLevel> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reading must happen at the same stream position where the matching DianJinLevel map was
    /// written, since the count is taken from the next bytes.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, DianJinLevel> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            DianJinLevel vlaVal = new DianJinLevel() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// For this enum-valued map, each value goes through the Marshal overload for EAttribute rather
    /// than the class overloads used for the configuration maps above.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, EAttribute> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, EAttribute> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Enum values are value types, so unlike the class-valued readers this one passes the value by
    /// ref as well as the key.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, EAttribute> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            // C# requires a ref argument to be definitely assigned, so the local starts as
            // ATTR_LEVEL before it is passed by ref.
            EAttribute vlaVal = EAttribute.ATTR_LEVEL;
            this.UnMarshal(ref keyVal);
            // An enum is copied on assignment, so passing it by ref is what lets the decoded value
            // reach vlaVal.
            this.UnMarshal(ref vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes EEliteMatchType values through the enum overload, with keys in ascending order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, EEliteMatchType> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, EEliteMatchType> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<uint, EEliteMatchType> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            // The same definite-assignment rule applies here, and Group1 is the value the local
            // starts with.
            EEliteMatchType vlaVal = EEliteMatchType.Group1;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(ref vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes EGuildConstructType values, each following its uint key.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, EGuildConstructType> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, EGuildConstructType> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<uint, EGuildConstructType> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            // Starts the local at ECCT_NORMAL so it can be passed by ref.
            EGuildConstructType vlaVal = EGuildConstructType.ECCT_NORMAL;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(ref vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// EHeroStatus maps use the same layout as the other enum-valued maps.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, EHeroStatus> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, EHeroStatus> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<uint, EHeroStatus> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            EHeroStatus vlaVal = EHeroStatus.EHS_NORMAL;
            this.UnMarshal(ref keyVal);
            // The ref read writes the decoded status straight into vlaVal before it is added under
            // keyVal.
            this.UnMarshal(ref vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes EMapType values, with the count first and then each key and value in key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, EMapType> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, EMapType> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<uint, EMapType> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            // EMT_HOME only gives the local a definite value before the ref call.
            EMapType vlaVal = EMapType.EMT_HOME;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(ref vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes EOpenFeature values, using the shared enum-valued layout.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, EOpenFeature> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, EOpenFeature> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<uint, EOpenFeature> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            // FEATURE_MERIDIAN is assigned here only to satisfy the definite-assignment rule for
            // ref arguments.
            EOpenFeature vlaVal = EOpenFeature.FEATURE_MERIDIAN;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(ref vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes an EUnitType map. This is the last enum-valued overload in the file.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, EUnitType> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, EUnitType> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<uint, EUnitType> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            // The local starts at EUT_INVALID before the ref read sets it.
            EUnitType vlaVal = EUnitType.EUT_INVALID;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(ref vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Class-valued maps resume here, so EliteMatchCfg entries are passed without ref and filled in
    /// place, like the configuration maps before the enum section.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, EliteMatchCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, EliteMatchCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// A fresh EliteMatchCfg is allocated for every decoded entry.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, EliteMatchCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            EliteMatchCfg vlaVal = new EliteMatchCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes EquipCfg entries, sorted by key.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, EquipCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, EquipCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Discards any existing EquipCfg entries in ot, then decodes the count and the pairs.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, EquipCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            EquipCfg vlaVal = new EquipCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes a FashionCfg map using the shared layout, and returns the stream for chaining.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, FashionCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, FashionCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// The count read first bounds the loop, and each pass adds one FashionCfg under its key.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, FashionCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            FashionCfg vlaVal = new FashionCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes FashionDefaultCfg entries, each key followed by its value.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, FashionDefaultCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, FashionDefaultCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads FashionDefaultCfg entries back in the order they were written.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, FashionDefaultCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            FashionDefaultCfg vlaVal = new FashionDefaultCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes FashionInfo entries in ascending key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, FashionInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, FashionInfo> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<uint, FashionInfo> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            // A new FashionInfo for each key keeps stored values from aliasing one another.
            FashionInfo vlaVal = new FashionInfo() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes FestivalItemCfg entries through the count-then-pairs layout.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, FestivalItemCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, FestivalItemCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads FestivalItemCfg entries, and a repeated key makes Add throw.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, FestivalItemCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            FestivalItemCfg vlaVal = new FestivalItemCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes FestivalTask entries, each key before its value.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, FestivalTask> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, FestivalTask> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Replaces the contents of ot with the FestivalTask entries found in the stream.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, FestivalTask> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            FestivalTask vlaVal = new FestivalTask() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes FirstChargeReward entries in key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, FirstChargeReward> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, FirstChargeReward> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads FirstChargeReward entries, creating one object per key.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, FirstChargeReward> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            FirstChargeReward vlaVal = new FirstChargeReward() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes FriendshipCfg entries using the shared layout.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, FriendshipCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, FriendshipCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads FriendshipCfg entries, leaving ot empty when the count is 0.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, FriendshipCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            FriendshipCfg vlaVal = new FriendshipCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes GambleCfg entries, sorted by key.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, GambleCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, GambleCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads GambleCfg entries in the same order they were written.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, GambleCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            GambleCfg vlaVal = new GambleCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes GemstoneData entries, with each key followed by the value's encoding.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, GemstoneData> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, GemstoneData> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Rebuilds ot from the stream, with a separate GemstoneData for each key.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, GemstoneData> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            GemstoneData vlaVal = new GemstoneData() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes GemstoneHeroTagCfg entries in ascending key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, GemstoneHeroTagCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, GemstoneHeroTagCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads GemstoneHeroTagCfg entries after clearing ot.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, GemstoneHeroTagCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            GemstoneHeroTagCfg vlaVal = new GemstoneHeroTagCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes GemstoneIndexCfg entries using the count-then-pairs layout.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, GemstoneIndexCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, GemstoneIndexCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads GemstoneIndexCfg entries, and a duplicate key throws from Add.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, GemstoneIndexCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            GemstoneIndexCfg vlaVal = new GemstoneIndexCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes GlobalCampCfg entries, sorted by key.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, GlobalCampCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, GlobalCampCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads GlobalCampCfg entries into the emptied map.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, GlobalCampCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            GlobalCampCfg vlaVal = new GlobalCampCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes GlobalPK2V2Cfg entries, each key before its value.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, GlobalPK2V2Cfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, GlobalPK2V2Cfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads GlobalPK2V2Cfg entries, creating a fresh object per key.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, GlobalPK2V2Cfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            GlobalPK2V2Cfg vlaVal = new GlobalPK2V2Cfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes GodblessItem entries in key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, GodblessItem> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, GodblessItem> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads GodblessItem entries, bounded by the leading compact count.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, GodblessItem> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            GodblessItem vlaVal = new GodblessItem() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
    /// <summary>
    /// Writes GodcastAttrCfg entries using the shared layout. This pair closes the set of
    /// uint-keyed map overloads in this file.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, GodcastAttrCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, GodcastAttrCfg> item in ot)
        {
            this.Marshal(item.Key);
            this.Marshal(item.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads GodcastAttrCfg entries, mirroring the writer above.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, GodcastAttrCfg> ot)
    {
        ot.Clear();
        uint len = 0;
        PopFrontCompactUint32(ref len);
        for (uint i = 0; i < len; ++i)
        {
            uint keyVal = 0;
            GodcastAttrCfg vlaVal = new GodcastAttrCfg() ;
            this.UnMarshal(ref keyVal);
            this.UnMarshal(vlaVal);
            ot.Add(keyVal, vlaVal) ;
        }
        return this;
    }
}
