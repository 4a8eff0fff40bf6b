/*
 * Serializes and deserializes generic lists of many game message and config types on this octet
 * stream, with one Marshal/UnMarshal pair per element type, and every pair is built the same way.
 * Marshal pushes the list's Count with PushBackCompactUint32, then passes each element in index
 * order to the base type's element overload. UnMarshal empties the target list, pops the count
 * with PopFrontCompactUint32, then creates, fills and appends that many fresh elements. Every
 * method returns this, so calls can be chained. These methods write nothing but the count and the
 * elements, so a reader must call the same overloads in the same order as the writer. The two
 * nested-list overloads call this class's own list overloads instead of the base, so each inner
 * list is written with its own count.
 */
using System;

public partial class COctetsStream : OBBENOR.IOctetsStream
{
    /// <summary>
    /// Writes the element count first, then each FriendDamage in index order, and an empty list
    /// produces only the count zero. A null list throws at ot.Count before anything is pushed, so
    /// the stream is left untouched in that case.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<FriendDamage> ot)
    {
        // The cast cannot lose anything because List.Count is never negative. For example, three
        // entries push the count 3 ahead of them, and UnMarshal reads that value back to size its
        // loop.
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(FriendDamage e in ot)
        {
            // Each element goes through the base type's FriendDamage overload. The List enumerator
            // throws if the list is changed while this loop runs, so the count already written
            // always matches the number of elements that follow.
            base.Marshal(e);
        }
        // Returning this lets a caller chain writes such as s.Marshal(a).Marshal(b), and the
        // reader must mirror that order exactly.
        return this;
    }
    /// <summary>
    /// Reads back what the matching Marshal wrote: a count, then that many FriendDamage entries,
    /// appended in the order they were written.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<FriendDamage> ot)
    {
        // Clearing first drops anything the caller left in the list, so the result holds only
        // decoded entries, and the caller keeps the same list object.
        ot.Clear();
        // Initialized to zero because a ref argument must be definitely assigned before the call.
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        // The index is UInt32 so it compares directly with the count. A count of zero skips the
        // loop and leaves the list empty.
        for(UInt32 i = 0; i < count; i++)
        {
            // A new instance is created on each pass instead of one object being refilled for
            // every entry.
            FriendDamage e = new FriendDamage();
            base.UnMarshal(e);
            // Each entry is appended only after it has been read. If a read throws partway, the
            // list holds just the entries completed before that point.
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Two FriendshipsCfg entries become the count 2 followed by the two element encodings, first
    /// index first.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<FriendshipsCfg> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(FriendshipsCfg e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<FriendshipsCfg> ot)
    {
        // Clear must come before the reads. Otherwise decoded entries would be appended after
        // stale ones, and the list would hold more entries than the stream said.
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            FriendshipsCfg e = new FriendshipsCfg();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Only the count tells a reader where a GMInfo list ends. Because foreach walks the same list
    /// that was counted, the two always agree.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GMInfo> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GMInfo e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Stops after exactly count entries, so the bytes that follow stay in the stream for the next
    /// UnMarshal call in the sequence.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<GMInfo> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GMInfo e = new GMInfo();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// The count is the list's size at the moment of the call, and the loop writes that same set of
    /// GemstoneAttrBoundCfg entries.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GemstoneAttrBoundCfg> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GemstoneAttrBoundCfg e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<GemstoneAttrBoundCfg> ot)
    {
        // If the list already held five entries and the stream gives a count of 2, the list ends
        // with exactly two entries, not seven, because of this Clear.
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GemstoneAttrBoundCfg e = new GemstoneAttrBoundCfg();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// An empty GemstoneData list writes only the count 0, and the paired UnMarshal then returns an
    /// empty list.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GemstoneData> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GemstoneData e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<GemstoneData> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            // Element types used here need a parameterless constructor that is accessible from
            // this class, because of this new() call.
            GemstoneData e = new GemstoneData();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Because this is returned, a GemstoneHeroSuitCfg list can sit between other writes in one
    /// chained statement, and the reader must use this overload at the same point.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GemstoneHeroSuitCfg> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GemstoneHeroSuitCfg e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Returns this even when the count is zero, so a chained read continues with the next value.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<GemstoneHeroSuitCfg> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GemstoneHeroSuitCfg e = new GemstoneHeroSuitCfg();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// For GodblessItem lists: the count is pushed before any element is written, so a reader knows
    /// the size before decoding the first entry.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GodblessItem> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GodblessItem e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Decoded GodblessItem entries keep their written order: the entry written first ends up at
    /// index 0.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<GodblessItem> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GodblessItem e = new GodblessItem();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// GodblessWeaponAndItem lists are only read here, never modified.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GodblessWeaponAndItem> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GodblessWeaponAndItem e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<GodblessWeaponAndItem> ot)
    {
        // Emptying the list first makes the call idempotent for the caller: decoding the same
        // bytes twice into one list gives the same contents.
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GodblessWeaponAndItem e = new GodblessWeaponAndItem();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Four GodcastAttrLine entries give the count 4 and then four element encodings back to back.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GodcastAttrLine> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GodcastAttrLine e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<GodcastAttrLine> ot)
    {
        // The loop trusts the popped count, so a count that does not match what was written shifts
        // every later read in the stream.
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GodcastAttrLine e = new GodcastAttrLine();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// GrabInfo entries are handed to the base overload one at a time in list order.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GrabInfo> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GrabInfo e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// The rebuilt list has count entries unless a read throws partway.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<GrabInfo> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GrabInfo e = new GrabInfo();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// The count goes first so UnMarshal can run a counted loop instead of searching for an end
    /// marker.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GroupBriefInfo> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GroupBriefInfo e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<GroupBriefInfo> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            // A fresh GroupBriefInfo for every slot keeps each appended entry a separate
            // construction.
            GroupBriefInfo e = new GroupBriefInfo();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Marshal and UnMarshal for GroupMemberDetail must stay paired: changing the layout of one
    /// without the other breaks every read that follows in the stream.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GroupMemberDetail> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GroupMemberDetail e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<GroupMemberDetail> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GroupMemberDetail e = new GroupMemberDetail();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// GuildApplierData lists follow the same count-then-elements layout.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GuildApplierData> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GuildApplierData e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<GuildApplierData> ot)
    {
        // The caller's list is reused and cleared here, not replaced, so any other references to
        // it see the decoded entries.
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GuildApplierData e = new GuildApplierData();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// A zero-entry GuildBossRankItem list still writes its count, so the reader's position in the
    /// stream stays aligned.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GuildBossRankItem> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GuildBossRankItem e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// With a popped count of 1, exactly one GuildBossRankItem is read and appended.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<GuildBossRankItem> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GuildBossRankItem e = new GuildBossRankItem();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Writes the count, then each GuildBossTopRankItem by index, and returns this so calls can be
    /// chained.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GuildBossTopRankItem> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GuildBossTopRankItem e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<GuildBossTopRankItem> ot)
    {
        // Any GuildBossTopRankItem entries held before the call are discarded.
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GuildBossTopRankItem e = new GuildBossTopRankItem();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// GuildFightingInfo entries go out in index order, and UnMarshal appends them, so the order
    /// survives a round trip.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GuildFightingInfo> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GuildFightingInfo e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<GuildFightingInfo> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            // Each decoded GuildFightingInfo is a new object created on this pass of the loop.
            GuildFightingInfo e = new GuildFightingInfo();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Counted layout for GuildForApplyData: the count is followed by that many element encodings.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GuildForApplyData> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GuildForApplyData e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Reads the count, then that many GuildForApplyData entries, into the cleared list.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<GuildForApplyData> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GuildForApplyData e = new GuildForApplyData();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// The list passed in must not be null, because ot.Count is read first.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GuildMemberClientData> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GuildMemberClientData e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// An empty encoded list, with count 0, leaves ot empty after the Clear.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<GuildMemberClientData> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GuildMemberClientData e = new GuildMemberClientData();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Three GuildMsg entries give the count 3, then three element encodings in index order.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GuildMsg> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GuildMsg e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Appending happens after each element is read, so a failure during the third of three reads
    /// leaves two entries in the list.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<GuildMsg> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GuildMsg e = new GuildMsg();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// GuildWarHistory lists are written count first, then elements.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GuildWarHistory> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GuildWarHistory e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Must be called at the same point in the read sequence where the writer called the matching
    /// Marshal.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<GuildWarHistory> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GuildWarHistory e = new GuildWarHistory();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// The cast to UInt32 keeps the count unsigned, which matches the UInt32 that UnMarshal pops.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<GuildWarRankItem> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(GuildWarRankItem e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<GuildWarRankItem> ot)
    {
        // Clears before reading so the GuildWarRankItem result reflects only the stream.
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            GuildWarRankItem e = new GuildWarRankItem();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// HeroInfo entries are each written by the base overload, in list order.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<HeroInfo> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(HeroInfo e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<HeroInfo> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            // A new HeroInfo is constructed for each of the count entries.
            HeroInfo e = new HeroInfo();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Empty HeroLevelInfo lists cost only the count value in the stream.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<HeroLevelInfo> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(HeroLevelInfo e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Returns after count reads and leaves any later bytes in the stream for the next call.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<HeroLevelInfo> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            HeroLevelInfo e = new HeroLevelInfo();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// HeroQueueData lists use the count-then-elements layout, and the returned this allows
    /// chaining.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<HeroQueueData> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(HeroQueueData e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<HeroQueueData> ot)
    {
        // Stale HeroQueueData entries are removed before decoding starts.
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            HeroQueueData e = new HeroQueueData();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Two HeroRankInfo entries encode as the count 2, then entry 0, then entry 1.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<HeroRankInfo> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(HeroRankInfo e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Rebuilds the HeroRankInfo list in the order it was written.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<HeroRankInfo> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            HeroRankInfo e = new HeroRankInfo();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// HeroTeamInfo lists are counted first so the reader can size its loop.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<HeroTeamInfo> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(HeroTeamInfo e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// With count 0 the loop body never runs, and the result is an empty list.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<HeroTeamInfo> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            HeroTeamInfo e = new HeroTeamInfo();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// HistoryRankInfo entries are passed to the base overload in index order.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<HistoryRankInfo> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(HistoryRankInfo e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// The popped count decides how many HistoryRankInfo entries are read.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<HistoryRankInfo> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            HistoryRankInfo e = new HistoryRankInfo();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// HistoryRankRewardInfo lists are written count first, then elements.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<HistoryRankRewardInfo> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(HistoryRankRewardInfo e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<HistoryRankRewardInfo> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            // A fresh instance for each slot, appended only after its read.
            HistoryRankRewardInfo e = new HistoryRankRewardInfo();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// HitBack lists follow the same counted layout, and the returned this allows chaining.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<HitBack> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(HitBack e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Clears, reads the count, then reads that many HitBack entries.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<HitBack> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            HitBack e = new HitBack();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Five HitFly entries encode as the count 5 followed by five element encodings.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<HitFly> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(HitFly e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Existing HitFly entries are discarded before the new ones are appended.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<HitFly> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            HitFly e = new HitFly();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// HoleCfg lists are written count first, then elements in list order.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<HoleCfg> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(HoleCfg e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Decoded HoleCfg entries keep their written order.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<HoleCfg> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            HoleCfg e = new HoleCfg();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// A null HuBiaoEvent list throws at Count before anything is pushed.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<HuBiaoEvent> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(HuBiaoEvent e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Reads count HuBiaoEvent entries into the cleared list.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<HuBiaoEvent> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            HuBiaoEvent e = new HuBiaoEvent();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// The elements are ints passed by value to the base int overload. With ot = {7, -1}, the
    /// stream gets the count 2, then 7, then -1.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<int> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(int e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<int> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            // An int cannot be filled through a plain argument, so each value is read into this
            // zeroed local through ref and then copied into the list. The zero only satisfies
            // definite assignment.
            int e = 0;
            base.UnMarshal(ref e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// This overload writes one inner ItemChangeInfo list, and the nested overload below reuses it
    /// for each inner list.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<ItemChangeInfo> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(ItemChangeInfo e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// The nested overload relies on this Clear and this counted read when it decodes each inner
    /// list.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<ItemChangeInfo> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            ItemChangeInfo e = new ItemChangeInfo();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// LevelItems lists are written count first, then elements.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<LevelItems> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(LevelItems e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Clears, then reads count LevelItems entries in order.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<LevelItems> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            LevelItems e = new LevelItems();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Each inner list is written by this class's List&lt;ItemChangeInfo&gt; overload, which puts
    /// its own count before its entries. For example, {{a, b}, {}} becomes 2, 2, a, b, 0.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<System.Collections.Generic.List<ItemChangeInfo>> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(System.Collections.Generic.List<ItemChangeInfo> e in ot)
        {
            // With no base. prefix, overload resolution picks a list overload rather than an
            // element overload.
            Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<System.Collections.Generic.List<ItemChangeInfo>> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            // A fresh inner list is required on each pass because the inner UnMarshal clears its
            // argument first. Reusing one list would leave every outer slot pointing at the same,
            // last-decoded list.
            System.Collections.Generic.List<ItemChangeInfo> e = new System.Collections.Generic.List<ItemChangeInfo>();
            UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// The same nesting as the ItemChangeInfo case, but with UInt32 inner lists. An outer list of
    /// three lists writes the count 3, then the three inner encodings in order.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<System.Collections.Generic.List<UInt32>> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(System.Collections.Generic.List<UInt32> e in ot)
        {
            Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<System.Collections.Generic.List<UInt32>> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            // A new List<UInt32> for each slot keeps the decoded inner lists separate objects.
            // Each one is filled by the list overload chosen here before it is appended.
            System.Collections.Generic.List<UInt32> e = new System.Collections.Generic.List<UInt32>();
            UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// LotteryHistory lists are written count first, then elements in index order.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<LotteryHistory> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(LotteryHistory e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Reads back count LotteryHistory entries into the cleared list.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<LotteryHistory> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            LotteryHistory e = new LotteryHistory();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// MeridianStructCfgNode entries are passed one at a time to the base overload.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<MeridianStructCfgNode> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(MeridianStructCfgNode e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// The caller keeps its list object, and its contents are replaced by the decoded nodes.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<MeridianStructCfgNode> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            MeridianStructCfgNode e = new MeridianStructCfgNode();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// MissionDetail lists use the counted layout, and an empty list writes only 0.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<MissionDetail> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(MissionDetail e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    public COctetsStream UnMarshal(System.Collections.Generic.List<MissionDetail> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            // A new MissionDetail is created for each slot and appended after it is read.
            MissionDetail e = new MissionDetail();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// MongoliaRewardsConfig lists are written count first.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<MongoliaRewardsConfig> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(MongoliaRewardsConfig e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Returns this so a chained read moves on to the next value.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<MongoliaRewardsConfig> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            MongoliaRewardsConfig e = new MongoliaRewardsConfig();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Writes the count of MonthSignData entries, then each entry in order.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<MonthSignData> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(MonthSignData e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Appends count decoded MonthSignData entries after clearing.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<MonthSignData> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            MonthSignData e = new MonthSignData();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// NDHoleData lists follow the counted layout.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<NDHoleData> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(NDHoleData e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Decoding stops after exactly count NDHoleData entries.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<NDHoleData> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            NDHoleData e = new NDHoleData();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// NDVeinData entries go to the base overload in index order.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<NDVeinData> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(NDVeinData e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// The result holds only the NDVeinData entries read from the stream.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<NDVeinData> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            NDVeinData e = new NDVeinData();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// NeidanData lists are written count first, and the returned this allows chaining.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<NeidanData> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(NeidanData e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Clears, pops the count, then reads that many NeidanData entries.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<NeidanData> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            NeidanData e = new NeidanData();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// OnlineRewardsCfg lists are written the same way: the count, then the elements.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<OnlineRewardsCfg> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(OnlineRewardsCfg e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// A read that throws partway leaves the OnlineRewardsCfg entries decoded so far.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<OnlineRewardsCfg> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            OnlineRewardsCfg e = new OnlineRewardsCfg();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
    /// <summary>
    /// Two PK2V2Hero entries give the count 2, then both encodings in list order.
    /// </summary>
    public COctetsStream Marshal(System.Collections.Generic.List<PK2V2Hero> ot)
    {
        base.PushBackCompactUint32((UInt32)ot.Count);
        foreach(PK2V2Hero e in ot)
        {
            base.Marshal(e);
        }
        return this;
    }
    /// <summary>
    /// Rebuilds the PK2V2Hero list from the stream, preserving the written order.
    /// </summary>
    public COctetsStream UnMarshal(System.Collections.Generic.List<PK2V2Hero> ot)
    {
        ot.Clear();
        UInt32 count = 0;
        base.PopFrontCompactUint32(ref count);
        for(UInt32 i = 0; i < count; i++)
        {
            PK2V2Hero e = new PK2V2Hero();
            base.UnMarshal(e);
            ot.Add(e);
        }
        return this;
    }
}
