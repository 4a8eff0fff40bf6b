/*
 * Writes sorted dictionaries keyed by enums, int or ushort into the octet stream and reads them
 * back, with overloads for each dictionary type. Each writer pushes the entry count through
 * PushBackCompactUint32, then walks the dictionary in ascending key order and writes each key
 * followed by its value. Each reader clears the target, pops the count with PopFrontCompactUint32,
 * then reads that many key-value pairs in the same key-then-value order and adds them. Enum keys
 * and List<uint> values go through overloads of this class, while int and ushort keys and the
 * other values go to the base class. Every method returns this so calls can be chained.
 */
using System;
using System.Collections.Generic;

public partial class COctetsStream
{
    // SortedDictionary<EAttribute, TowersBuffConf>
    public COctetsStream UnMarshal(SortedDictionary<EAttribute, TowersBuffConf> ot)
    {
        // Existing entries are thrown away, so the result holds only what the stream carries; a
        // null ot fails here with NullReferenceException before anything is read.
        ot.Clear();
        // c must be assigned because it is passed by ref; after the pop it holds the entry count
        // that the matching writer put first.
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        // A count of zero skips the loop and leaves ot empty; otherwise exactly c key-value pairs
        // are taken from the front of the stream.
        for (uint i = 0; i < c; i++)
        {
            // ATTR_LEVEL is only the starting value that C# requires before k can be passed by
            // ref; the stored key is whatever the enum overload leaves in k.
            EAttribute k = EAttribute.ATTR_LEVEL;
            // A new value object is built for each entry, so no two keys end up sharing one
            // instance.
            TowersBuffConf v = new TowersBuffConf();
            // The key is read before the value, the same order the writers use, which keeps each
            // pair aligned with the bytes that were written.
            UnMarshal(ref k);
            base.UnMarshal(v);
            // Add throws ArgumentException if the stream yields the same key twice, and ot then
            // keeps the entries added before that point.
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EAttribute, uint>
    public COctetsStream Marshal(SortedDictionary<EAttribute, uint> ot)
    {
        // Count is never negative, so the cast to uint keeps its value; it goes first so the
        // reader knows how many pairs follow.
        base.PushBackCompactUint32((uint)ot.Count);
        // SortedDictionary enumerates in ascending key order, so equal contents give the same byte
        // sequence whatever order the entries were inserted in.
        foreach (KeyValuePair<EAttribute, uint> kv in ot)
        {
            // Marshal without base picks this class's overload for the enum key, while the uint
            // value goes to the base class.
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        // Returning this lets a caller chain more Marshal calls on the same stream.
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EAttribute, uint> ot)
    {
        // The reader replaces rather than merges: any attributes present before the call are gone
        // after it.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            EAttribute k = EAttribute.ATTR_LEVEL;
            // A uint value needs no object; default(uint) is zero and only serves as the starting
            // value for the ref read.
            uint v = default(uint);
            UnMarshal(ref k);
            base.UnMarshal(ref v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EChatChannel, uint>
    public COctetsStream Marshal(SortedDictionary<EChatChannel, uint> ot)
    {
        // For a map with two channels the stream receives the count 2, then the lower-sorted
        // channel and its uint, then the other channel and its uint.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EChatChannel, uint> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EChatChannel, uint> ot)
    {
        // Clearing first means a map that held three channels before the call holds only the
        // decoded entries afterwards.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // CC_WORLD is only the initial value needed for the ref read of the key.
            EChatChannel k = EChatChannel.CC_WORLD;
            uint v = default(uint);
            UnMarshal(ref k);
            base.UnMarshal(ref v);
            // Because ot is a SortedDictionary, entries end up in key order whatever order they
            // arrive in.
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EEliteMatchResultType, EliteMatchMailCfg>
    public COctetsStream Marshal(SortedDictionary<EEliteMatchResultType, EliteMatchMailCfg> ot)
    {
        // The count goes first so that the reader can size its loop before any pair is read.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EEliteMatchResultType, EliteMatchMailCfg> kv in ot)
        {
            // Enum key through this class, then the config object through the base class, the same
            // pair layout as the other writers.
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EEliteMatchResultType, EliteMatchMailCfg> ot)
    {
        // Clearing keeps stale results from an earlier read out of the decoded map.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // NoPlayer is only the starting value the ref argument needs.
            EEliteMatchResultType k = EEliteMatchResultType.NoPlayer;
            EliteMatchMailCfg v = new EliteMatchMailCfg();
            UnMarshal(ref k);
            // v is passed without ref, so the variable still names the instance created above when
            // it is added to ot.
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EEliteMatchType, EliteMatchRankReward>
    public COctetsStream Marshal(SortedDictionary<EEliteMatchType, EliteMatchRankReward> ot)
    {
        // Pairs are written in ascending EEliteMatchType order, one reward object after each key.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EEliteMatchType, EliteMatchRankReward> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EEliteMatchType, EliteMatchRankReward> ot)
    {
        // Previous rewards are discarded before decoding.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // Group1 is only the starting value for the ref read of the key.
            EEliteMatchType k = EEliteMatchType.Group1;
            // A fresh reward object per entry keeps each group's reward separate.
            EliteMatchRankReward v = new EliteMatchRankReward();
            UnMarshal(ref k);
            base.UnMarshal(v);
            // A repeated group key in the stream makes Add throw.
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EEliteMatchType, EliteMatchRewardCfg>
    public COctetsStream Marshal(SortedDictionary<EEliteMatchType, EliteMatchRewardCfg> ot)
    {
        // The count is written before any pair, as every reader expects.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EEliteMatchType, EliteMatchRewardCfg> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    /// <summary>
    /// Reads back the layout written by the overload just above.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<EEliteMatchType, EliteMatchRewardCfg> ot)
    {
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // Group1 is only the starting value required for passing k by ref.
            EEliteMatchType k = EEliteMatchType.Group1;
            EliteMatchRewardCfg v = new EliteMatchRewardCfg();
            UnMarshal(ref k);
            // The value is read only after its key, matching the writer's key-then-value order.
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EEliteMatchType, uint>
    public COctetsStream Marshal(SortedDictionary<EEliteMatchType, uint> ot)
    {
        // Same layout as other enum-keyed maps, with a plain uint value per key.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EEliteMatchType, uint> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EEliteMatchType, uint> ot)
    {
        // Any entries already in ot are removed first.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            EEliteMatchType k = EEliteMatchType.Group1;
            // Zero is only the starting value; the stored number comes from the base uint read.
            uint v = default(uint);
            UnMarshal(ref k);
            base.UnMarshal(ref v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EEquipPart, EquipData>
    public COctetsStream Marshal(SortedDictionary<EEquipPart, EquipData> ot)
    {
        // Equipment entries go out in ascending EEquipPart order.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EEquipPart, EquipData> kv in ot)
        {
            // The enum key goes to this class's overload; the EquipData object goes to the base
            // class.
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EEquipPart, EquipData> ot)
    {
        // The target is emptied so that only the decoded parts remain.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // EQUIP_PART_NONE is only the starting value for the ref read.
            EEquipPart k = EEquipPart.EQUIP_PART_NONE;
            // Each part gets its own EquipData instance.
            EquipData v = new EquipData();
            UnMarshal(ref k);
            base.UnMarshal(v);
            // If the stream repeats a part, Add throws and the decode stops there.
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EGuildConstructType, GuildConstructConfig>
    public COctetsStream Marshal(SortedDictionary<EGuildConstructType, GuildConstructConfig> ot)
    {
        // Count first, then each construct type followed by its config.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EGuildConstructType, GuildConstructConfig> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EGuildConstructType, GuildConstructConfig> ot)
    {
        // Old configs are cleared before decoding.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // ECCT_NORMAL is only the initial value needed to pass k by ref.
            EGuildConstructType k = EGuildConstructType.ECCT_NORMAL;
            GuildConstructConfig v = new GuildConstructConfig();
            UnMarshal(ref k);
            // v is handed over without ref, so the instance built just above is the one stored in
            // ot.
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EGuildConstructType, uint>
    public COctetsStream Marshal(SortedDictionary<EGuildConstructType, uint> ot)
    {
        // Each construct type is followed by a single uint.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EGuildConstructType, uint> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EGuildConstructType, uint> ot)
    {
        // Decoding replaces the whole content of ot.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // ECCT_NORMAL is only the starting value for the key read.
            EGuildConstructType k = EGuildConstructType.ECCT_NORMAL;
            uint v = default(uint);
            UnMarshal(ref k);
            base.UnMarshal(ref v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EItemType, ItemTypeDBData>
    public COctetsStream Marshal(SortedDictionary<EItemType, ItemTypeDBData> ot)
    {
        // Item types are written in ascending key order, each followed by its data object.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EItemType, ItemTypeDBData> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EItemType, ItemTypeDBData> ot)
    {
        // Any item types already present are dropped first.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // ITEMTYPE_NONE is only the starting value for the ref argument.
            EItemType k = EItemType.ITEMTYPE_NONE;
            // A new data object is made for every item type.
            ItemTypeDBData v = new ItemTypeDBData();
            UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EKungfuPos, uint>
    public COctetsStream Marshal(SortedDictionary<EKungfuPos, uint> ot)
    {
        // Count, then each position with its uint value.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EKungfuPos, uint> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EKungfuPos, uint> ot)
    {
        // The target is cleared before the read.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // KUNGFU_POS_NONE is only the starting value for the ref read.
            EKungfuPos k = EKungfuPos.KUNGFU_POS_NONE;
            uint v = default(uint);
            UnMarshal(ref k);
            base.UnMarshal(ref v);
            // A repeated position in the stream makes Add throw.
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EMapType, MapLogicCfg>
    public COctetsStream Marshal(SortedDictionary<EMapType, MapLogicCfg> ot)
    {
        // Map types go out in ascending order, each with its MapLogicCfg.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EMapType, MapLogicCfg> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EMapType, MapLogicCfg> ot)
    {
        // Existing map configs are discarded.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // EMT_HOME is only the starting value needed for the ref read.
            EMapType k = EMapType.EMT_HOME;
            // Each map type gets its own config instance.
            MapLogicCfg v = new MapLogicCfg();
            UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EMapType, TianTiHeroAttrCfg>
    public COctetsStream Marshal(SortedDictionary<EMapType, TianTiHeroAttrCfg> ot)
    {
        // Same layout as the MapLogicCfg map, with a different value type after each key.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EMapType, TianTiHeroAttrCfg> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EMapType, TianTiHeroAttrCfg> ot)
    {
        // Previous entries are removed before decoding.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            EMapType k = EMapType.EMT_HOME;
            // A fresh config per map type keeps entries independent.
            TianTiHeroAttrCfg v = new TianTiHeroAttrCfg();
            UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EMapType, uint>
    public COctetsStream Marshal(SortedDictionary<EMapType, uint> ot)
    {
        // Each map type is followed by a uint value.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EMapType, uint> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EMapType, uint> ot)
    {
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            EMapType k = EMapType.EMT_HOME;
            // Zero is only the starting value for the ref read of the value.
            uint v = default(uint);
            UnMarshal(ref k);
            base.UnMarshal(ref v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EMapType, byte>
    public COctetsStream Marshal(SortedDictionary<EMapType, byte> ot)
    {
        // Each map type is followed by a single byte value through the base byte overload.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EMapType, byte> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EMapType, byte> ot)
    {
        // The target is cleared first.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            EMapType k = EMapType.EMT_HOME;
            // default(byte) is zero and only serves as the ref argument's starting value.
            byte v = default(byte);
            UnMarshal(ref k);
            base.UnMarshal(ref v);
            // The byte value is read after the key, matching the writer.
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EOpenFeature, OpenFeatureCfg>
    public COctetsStream Marshal(SortedDictionary<EOpenFeature, OpenFeatureCfg> ot)
    {
        // Features go out in ascending EOpenFeature order, each with its config object.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EOpenFeature, OpenFeatureCfg> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EOpenFeature, OpenFeatureCfg> ot)
    {
        // Previously loaded feature configs are dropped.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // FEATURE_MERIDIAN is only the starting value for the ref read.
            EOpenFeature k = EOpenFeature.FEATURE_MERIDIAN;
            // A new config object is made for every feature.
            OpenFeatureCfg v = new OpenFeatureCfg();
            UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EOpenFeature, uint>
    public COctetsStream Marshal(SortedDictionary<EOpenFeature, uint> ot)
    {
        // Each feature is followed by one uint.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EOpenFeature, uint> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EOpenFeature, uint> ot)
    {
        // Decoding replaces the whole content of ot.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // FEATURE_MERIDIAN is only the starting value needed to pass k by ref.
            EOpenFeature k = EOpenFeature.FEATURE_MERIDIAN;
            uint v = default(uint);
            UnMarshal(ref k);
            base.UnMarshal(ref v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EQuality, AllEquip>
    public COctetsStream Marshal(SortedDictionary<EQuality, AllEquip> ot)
    {
        // Qualities are written in ascending order, each followed by an AllEquip object.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EQuality, AllEquip> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EQuality, AllEquip> ot)
    {
        // Any qualities already present are removed first.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // QUALITY_NONE is only the starting value for the key read.
            EQuality k = EQuality.QUALITY_NONE;
            // Each quality gets its own AllEquip instance.
            AllEquip v = new AllEquip();
            UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EQuality, List<uint>>
    public COctetsStream Marshal(SortedDictionary<EQuality, List<uint>> ot)
    {
        // Count first, then each quality followed by its whole list.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EQuality, List<uint>> kv in ot)
        {
            Marshal(kv.Key);
            // The List<uint> value goes through this class's list overload rather than the base
            // class, unlike the object values elsewhere.
            Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EQuality, List<uint>> ot)
    {
        // Old quality lists are dropped before decoding.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            EQuality k = EQuality.QUALITY_NONE;
            // A new list per key keeps the lists independent, so changing one quality's list does
            // not touch another's.
            List<uint> v = new List<uint>();
            UnMarshal(ref k);
            // This class's list overload is called on the empty list created above, after the key
            // has been read.
            UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<ERankType, RankInfo>
    public COctetsStream Marshal(SortedDictionary<ERankType, RankInfo> ot)
    {
        // Rank types are written in ascending order, each followed by its RankInfo.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ERankType, RankInfo> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ERankType, RankInfo> ot)
    {
        // The target is cleared first.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // ERT_RANK_NONE is only the starting value for the ref read.
            ERankType k = ERankType.ERT_RANK_NONE;
            // Each rank type gets its own RankInfo instance.
            RankInfo v = new RankInfo();
            UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EUnitType, RestrictionCfg>
    public COctetsStream Marshal(SortedDictionary<EUnitType, RestrictionCfg> ot)
    {
        // Unit types go out in ascending order, each with a RestrictionCfg.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EUnitType, RestrictionCfg> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EUnitType, RestrictionCfg> ot)
    {
        // Existing restrictions are discarded.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // EUT_INVALID is only the starting value needed for passing k by ref.
            EUnitType k = EUnitType.EUT_INVALID;
            RestrictionCfg v = new RestrictionCfg();
            UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<EUnitType, uint>
    public COctetsStream Marshal(SortedDictionary<EUnitType, uint> ot)
    {
        // Each unit type is followed by one uint.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EUnitType, uint> kv in ot)
        {
            Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<EUnitType, uint> ot)
    {
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // EUT_INVALID is only the initial value for the key read.
            EUnitType k = EUnitType.EUT_INVALID;
            uint v = default(uint);
            UnMarshal(ref k);
            base.UnMarshal(ref v);
            // A repeated unit type in the stream makes Add throw.
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<int, AcupointUnlock>
    public COctetsStream Marshal(SortedDictionary<int, AcupointUnlock> ot)
    {
        // From here on keys are plain numbers, so the key also goes to a base-class overload.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<int, AcupointUnlock> kv in ot)
        {
            // The int key uses the base int overload, then the unlock object follows it.
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<int, AcupointUnlock> ot)
    {
        // The target is cleared before the read.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // k starts at 0 only because a ref argument must be assigned first.
            int k = 0;
            // Each key gets its own AcupointUnlock instance.
            AcupointUnlock v = new AcupointUnlock();
            base.UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<int, EliteMatchMailCfg>
    public COctetsStream Marshal(SortedDictionary<int, EliteMatchMailCfg> ot)
    {
        // Same mail config value as the enum-keyed map above, here keyed by int.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<int, EliteMatchMailCfg> kv in ot)
        {
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<int, EliteMatchMailCfg> ot)
    {
        // Previous entries are removed first.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            int k = 0;
            // A fresh config object per key keeps entries separate.
            EliteMatchMailCfg v = new EliteMatchMailCfg();
            base.UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<int, GemstoneCfg>
    public COctetsStream Marshal(SortedDictionary<int, GemstoneCfg> ot)
    {
        // Count, then each int key with its GemstoneCfg in ascending key order.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<int, GemstoneCfg> kv in ot)
        {
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<int, GemstoneCfg> ot)
    {
        // Existing gemstone configs are dropped.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            int k = 0;
            // A new config object is built for every key.
            GemstoneCfg v = new GemstoneCfg();
            base.UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<int, GemstoneHeroCfg>
    public COctetsStream Marshal(SortedDictionary<int, GemstoneHeroCfg> ot)
    {
        // Each int key is followed by its GemstoneHeroCfg.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<int, GemstoneHeroCfg> kv in ot)
        {
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<int, GemstoneHeroCfg> ot)
    {
        // The target is cleared before decoding.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            int k = 0;
            // Each key gets its own config instance.
            GemstoneHeroCfg v = new GemstoneHeroCfg();
            base.UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<int, int>
    public COctetsStream Marshal(SortedDictionary<int, int> ot)
    {
        // For {3: 10, 1: 20} the stream receives count 2, then 1 and 20, then 3 and 10, because
        // enumeration follows sorted key order.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<int, int> kv in ot)
        {
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<int, int> ot)
    {
        // Any entries already in ot are discarded.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            int k = 0;
            int v = 0;
            base.UnMarshal(ref k);
            base.UnMarshal(ref v);
            // Reading the example above back rebuilds {1: 20, 3: 10}; a repeated key would make
            // Add throw.
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<int, NeidanRefineCostCfg>
    public COctetsStream Marshal(SortedDictionary<int, NeidanRefineCostCfg> ot)
    {
        // Each int key is followed by its NeidanRefineCostCfg.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<int, NeidanRefineCostCfg> kv in ot)
        {
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<int, NeidanRefineCostCfg> ot)
    {
        // The target is cleared first.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            int k = 0;
            // A new cost config object is made for every key.
            NeidanRefineCostCfg v = new NeidanRefineCostCfg();
            base.UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<int, TaoHua>
    public COctetsStream Marshal(SortedDictionary<int, TaoHua> ot)
    {
        // Each int key is followed by its TaoHua object.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<int, TaoHua> kv in ot)
        {
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<int, TaoHua> ot)
    {
        // Previous entries are removed before decoding.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            int k = 0;
            // Each key gets its own TaoHua instance.
            TaoHua v = new TaoHua();
            base.UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<int, TaoHuaDrop>
    public COctetsStream Marshal(SortedDictionary<int, TaoHuaDrop> ot)
    {
        // Each int key is followed by its TaoHuaDrop object.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<int, TaoHuaDrop> kv in ot)
        {
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<int, TaoHuaDrop> ot)
    {
        // Old entries are cleared before the read.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            int k = 0;
            // A new drop object is created per key.
            TaoHuaDrop v = new TaoHuaDrop();
            base.UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<int, TaoHuaFightingGrade>
    public COctetsStream Marshal(SortedDictionary<int, TaoHuaFightingGrade> ot)
    {
        // Each int key is followed by its TaoHuaFightingGrade object.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<int, TaoHuaFightingGrade> kv in ot)
        {
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<int, TaoHuaFightingGrade> ot)
    {
        // The target is cleared first.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            int k = 0;
            // Each key gets its own grade instance.
            TaoHuaFightingGrade v = new TaoHuaFightingGrade();
            base.UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<int, uint>
    public COctetsStream Marshal(SortedDictionary<int, uint> ot)
    {
        // int keys paired with uint values, both written by base-class overloads.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<int, uint> kv in ot)
        {
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<int, uint> ot)
    {
        // Existing entries are discarded.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            int k = 0;
            // Both k and v start at 0 only to satisfy the ref rule.
            uint v = 0;
            base.UnMarshal(ref k);
            base.UnMarshal(ref v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<ushort, ActivityConf>
    public COctetsStream Marshal(SortedDictionary<ushort, ActivityConf> ot)
    {
        // Keys here are ushort; the overload is chosen by key type on both sides, so a map written
        // here must be read with the ushort-keyed reader.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ushort, ActivityConf> kv in ot)
        {
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ushort, ActivityConf> ot)
    {
        // The target is cleared before decoding.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            // k starts at 0 only because it is passed by ref.
            ushort k = 0;
            // Each key gets its own ActivityConf instance.
            ActivityConf v = new ActivityConf();
            base.UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<ushort, AttrChange>
    public COctetsStream Marshal(SortedDictionary<ushort, AttrChange> ot)
    {
        // Each ushort key is followed by its AttrChange object.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ushort, AttrChange> kv in ot)
        {
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ushort, AttrChange> ot)
    {
        // Previous attribute changes are dropped.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            ushort k = 0;
            // A new AttrChange is built for every key.
            AttrChange v = new AttrChange();
            base.UnMarshal(ref k);
            base.UnMarshal(v);
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<ushort, BattleDropInfo>
    public COctetsStream Marshal(SortedDictionary<ushort, BattleDropInfo> ot)
    {
        // Each ushort key is followed by its BattleDropInfo object.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ushort, BattleDropInfo> kv in ot)
        {
            base.Marshal(kv.Key);
            base.Marshal(kv.Value);
        }
        return this;
    }
    public COctetsStream UnMarshal(SortedDictionary<ushort, BattleDropInfo> ot)
    {
        // The target is cleared first.
        ot.Clear();
        uint c = 0;
        base.PopFrontCompactUint32(ref c);
        for (uint i = 0; i < c; i++)
        {
            ushort k = 0;
            // Each key gets its own BattleDropInfo instance.
            BattleDropInfo v = new BattleDropInfo();
            base.UnMarshal(ref k);
            base.UnMarshal(v);
            // A repeated key in the stream makes Add throw.
            ot.Add(k, v);
        }
        return this;
    }

    // SortedDictionary<ushort, BattleFieldHeroReviveCfg>
    public COctetsStream Marshal(SortedDictionary<ushort, BattleFieldHeroReviveCfg> ot)
    {
        // Count first, then each ushort key with its revive config in ascending key order.
        base.PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ushort, BattleFieldHeroReviveCfg> kv in ot)
        {
            base.Marshal(kv.Key);
            // The config object follows its key through the base-class overload.
            base.Marshal(kv.Value);
        }
        return this;
    }
}
