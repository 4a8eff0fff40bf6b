/*
 * Adds paired Marshal and UnMarshal overloads to COctetsStream for lists of record types and
 * primitive values, and for two tables keyed by EAttribute. CData classes call stream overloads
 * like these from their own Marshal and UnMarshal. Each overload hands every element to the base
 * stream, so the element's type, not this code, decides how it is encoded. Writing appends to the
 * stream and reading takes from its front, so values must be read back in exactly the order and
 * types they were written. Every overload returns this, so calls chain in the same order on both
 * sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

    public partial class COctetsStream : IOctetsStream
    {

        #region 容器基本方法
        /// <summary>
        /// Every list overload below writes the same frame: a compact uint32 element count, then
        /// each element in list order through the base stream's Marshal for that element type. The
        /// matching UnMarshal overload must read exactly this layout, so a change to one side of a
        /// pair has to be made on the other side too, or every field after it in the message is
        /// misread.
        /// </summary>
        public COctetsStream Marshal(List<PK3V3RankAccountData> ot)
        {
            // The count is cast from int to uint, so it is never negative on the wire. An empty
            // list writes just the count of zero and no elements, and reads back as an empty list.
            base.PushBackCompactUint32((uint)ot.Count);
            // The count is already in the stream when this loop starts. If the list is changed
            // while the foreach runs, the enumerator throws InvalidOperationException, and the
            // stream is left holding a count with fewer elements after it.
            foreach (PK3V3RankAccountData data in ot)
            {
                base.Marshal(data);
            }
            // Returning the stream lets a caller chain writes, for example
            // os.Marshal(a).Marshal(b), which the reader must undo with UnMarshal for a and then
            // for b.
            return this;
        }

        /// <summary>
        /// Every list UnMarshal overload fills the list the caller passes in rather than returning
        /// a new one. The caller must pass a non-null list, and whatever it held before is
        /// discarded.
        /// </summary>
        public COctetsStream UnMarshal(List<PK3V3RankAccountData> ot)
        {
            // The list is cleared before reading, so the result holds only what this message
            // carried and never accumulates entries from an earlier decode into the same list.
            ot.Clear();
            uint size = 0;
            // The count is read before any element, matching the order the Marshal overload wrote
            // them. The loop then runs exactly that many times and takes nothing else from the
            // stream.
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                // A fresh instance is created for each element because the list keeps a reference
                // to it. Reusing one instance across iterations would leave every entry in the
                // list pointing at the last element read.
                PK3V3RankAccountData data = new PK3V3RankAccountData();
                // The element type decides how many bytes this call consumes. Its own field order
                // must match what its Marshal wrote, or every element after it is read from the
                // wrong offset.
                base.UnMarshal(data);
                ot.Add(data);
            }
            // If an element's UnMarshal throws, the list keeps the elements already added, because
            // the Clear at the top has already run.
            return this;
        }

        public COctetsStream Marshal(List<PK3V3SeasonInfo> ot)
        {
            // ot.Count is read once, before any element is written. A null list throws
            // NullReferenceException here, so nothing reaches the stream.
            base.PushBackCompactUint32((uint)ot.Count);
            // foreach walks the list from index 0 upward, which is the same order the reader fills
            // it.
            foreach (PK3V3SeasonInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<PK3V3SeasonInfo> ot)
        {
            // A null list throws NullReferenceException at this Clear, before
            // PopFrontCompactUint32, so no bytes are taken from the stream.
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            // The loop bound comes only from the popped count. The list's earlier size plays no
            // part, because the list was just cleared.
            for (uint i = 0; i < size; i++)
            {
                PK3V3SeasonInfo data = new PK3V3SeasonInfo();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<PlayerEliminationRank> ot)
        {
            // Worked example: a list of three entries writes the count 3, then elements 0, 1 and 2
            // in turn, each through base.Marshal.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (PlayerEliminationRank data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<PlayerEliminationRank> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            // Continuing the example, a count of 3 runs the loop with i = 0, 1 and 2, so the
            // entries come back at the same indexes.
            for (uint i = 0; i < size; i++)
            {
                PlayerEliminationRank data = new PlayerEliminationRank();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<PlayerMatchRecord> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            // Elements are written in index order and never reordered, so any ordering the caller
            // relies on survives the round trip.
            foreach (PlayerMatchRecord data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<PlayerMatchRecord> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                // Each new instance starts from its parameterless constructor, so any field its
                // UnMarshal does not set keeps that constructor's value.
                PlayerMatchRecord data = new PlayerMatchRecord();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<PurifyStructCfg> ot)
        {
            // The list is only read here: marshaling adds, removes or replaces no element.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (PurifyStructCfg data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<PurifyStructCfg> ot)
        {
            // List.Clear keeps the list's capacity, so decoding repeatedly into the same list
            // reuses its storage once it has grown.
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                PurifyStructCfg data = new PurifyStructCfg();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<RandData> ot)
        {
            // A list that holds the same object twice writes it twice. The reader gets two
            // separate instances back, not one shared object.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (RandData data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<RandData> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            // Both size and i are uint, so the comparison does not mix signs. i stops at size,
            // which is at most uint.MaxValue, so it never wraps.
            for (uint i = 0; i < size; i++)
            {
                RandData data = new RandData();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<RankAccountData> ot)
        {
            // The count is the only framing: nothing marks where one element ends and the next
            // begins. Each element's own Marshal must therefore write exactly what its UnMarshal
            // reads.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (RankAccountData data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<RankAccountData> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            // The list is not pre-sized from the count. Add grows it as elements arrive, so a
            // large count causes several reallocations.
            for (uint i = 0; i < size; i++)
            {
                RankAccountData data = new RankAccountData();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<RankInfo> ot)
        {
            // Calling this twice on one stream writes two complete frames back to back, and the
            // reader needs two UnMarshal calls to consume them.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (RankInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<RankInfo> ot)
        {
            // The list is cleared in place rather than replaced, so any other code holding a
            // reference to this same list sees the new contents.
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                RankInfo data = new RankInfo();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<RedPacketRankItem> ot)
        {
            // The count is cast to uint to match the uint32 that PopFrontCompactUint32 reads back,
            // so both sides agree on the count's type.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (RedPacketRankItem data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<RedPacketRankItem> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                // The decoded list holds as many entries as the count says, in wire order, even if
                // some of them are equal. Nothing here removes duplicates.
                RedPacketRankItem data = new RedPacketRankItem();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<RestrictionDetail> ot)
        {
            // Worked example: a list of one entry writes the count 1 and then that entry, and the
            // reader's loop then runs exactly once.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (RestrictionDetail data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<RestrictionDetail> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                RestrictionDetail data = new RestrictionDetail();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<RobberBriefInfo> ot)
        {
            // Each element goes through base.Marshal, so a change to how RobberBriefInfo encodes
            // itself changes this list's bytes with no edit here.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (RobberBriefInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<RobberBriefInfo> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                // The new object is added only after base.UnMarshal returns, so a read that throws
                // never leaves a half-filled element in the list.
                RobberBriefInfo data = new RobberBriefInfo();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<RoleQueueData> ot)
        {
            // The stream is returned, not a byte count. A caller learns how much was written only
            // from the stream itself.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (RoleQueueData data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<RoleQueueData> ot)
        {
            ot.Clear();
            uint size = 0;
            // Reading leaves the stream just past the last element, ready for whatever field the
            // caller reads next.
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                RoleQueueData data = new RoleQueueData();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<RoleQueueInfo> ot)
        {
            // RoleQueueInfo and RoleQueueData lists use the same framing, so only the element
            // encoding tells their bytes apart. Reading one with the other's overload is not
            // detected here.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (RoleQueueInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<RoleQueueInfo> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                RoleQueueInfo data = new RoleQueueInfo();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<ShopGoodsData> ot)
        {
            // Worked example: two entries give the count 2, then entry 0's bytes, then entry 1's.
            // Swapping them in the list swaps them on the wire.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (ShopGoodsData data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<ShopGoodsData> ot)
        {
            // The list the caller passes in is the one that gets filled. Passing a new
            // List<ShopGoodsData>() each time gives a list used by that call alone.
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                ShopGoodsData data = new ShopGoodsData();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<SimpleWeaponInfo> ot)
        {
            // The list is not copied before it is iterated, so no other thread may change it
            // during this call.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SimpleWeaponInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SimpleWeaponInfo> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                // Every iteration allocates one SimpleWeaponInfo, so a count of N means N
                // allocations, one per entry.
                SimpleWeaponInfo data = new SimpleWeaponInfo();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<SkillCharge> ot)
        {
            // The Skill lists from here through SkillInfo all use this exact frame. Only each
            // element type's own encoding differs.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SkillCharge data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SkillCharge> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                SkillCharge data = new SkillCharge();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<SkillDown> ot)
        {
            // The element overload is chosen at compile time from SkillDown, the declared element
            // type of the list.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SkillDown data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SkillDown> ot)
        {
            // This overload fills the list it was given and returns the stream, not a list.
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                SkillDown data = new SkillDown();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<SkillFloat> ot)
        {
            // Worked example: a list of four SkillFloat entries makes one count write of 4 and
            // then four element writes, five base calls in all.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SkillFloat data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SkillFloat> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                SkillFloat data = new SkillFloat();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<SkillForward> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SkillForward data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SkillForward> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                SkillForward data = new SkillForward();
                base.UnMarshal(data);
                ot.Add(data);
            }
            // Decoding consumes exactly one count and size elements. Anything after them is left
            // for the next read.
            return this;
        }

        public COctetsStream Marshal(List<SkillHeal> ot)
        {
            // Writing an unchanged list into two streams gives two frames with the same count and
            // the elements in the same order.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SkillHeal data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SkillHeal> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                SkillHeal data = new SkillHeal();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<SkillHit> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SkillHit data in ot)
            {
                // Each element is written whole before the next begins, so elements are never
                // interleaved.
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SkillHit> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                SkillHit data = new SkillHit();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<SkillHurt> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SkillHurt data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SkillHurt> ot)
        {
            ot.Clear();
            uint size = 0;
            // The count is popped from the front of the stream, so the stream must be positioned
            // exactly at this list's frame when this is called.
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                SkillHurt data = new SkillHurt();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<SkillInfo> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SkillInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SkillInfo> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                SkillInfo data = new SkillInfo();
                base.UnMarshal(data);
                // The new object is appended at the end, so its final index equals the loop
                // counter i.
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<SpendYuanBaoRecord> ot)
        {
            // Elements are marshaled in the list's order at the moment of the call. Later changes
            // to the list do not affect bytes already written.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SpendYuanBaoRecord data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SpendYuanBaoRecord> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                SpendYuanBaoRecord data = new SpendYuanBaoRecord();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<StarBaoBoxInfo> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (StarBaoBoxInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<StarBaoBoxInfo> ot)
        {
            ot.Clear();
            uint size = 0;
            // size starts at 0 and is set by the ref read. Only the popped value controls the
            // loop.
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                StarBaoBoxInfo data = new StarBaoBoxInfo();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<SublimateLevelNode> ot)
        {
            // Nothing here sorts or filters entries, so the reader sees exactly the list's
            // contents in list order.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SublimateLevelNode data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SublimateLevelNode> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                SublimateLevelNode data = new SublimateLevelNode();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<SummonBossRecomend> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SummonBossRecomend data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SummonBossRecomend> ot)
        {
            // After this call the list's length equals the popped count, unless an element read
            // throws partway.
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                SummonBossRecomend data = new SummonBossRecomend();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<SystemMsg> ot)
        {
            // Worked example: a list of 10 entries writes the count 10 followed by ten element
            // writes. The compact form decides how many bytes the count takes.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (SystemMsg data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<SystemMsg> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                // The number of SystemMsg objects built equals the count read, so the count drives
                // allocation as well as the loop.
                SystemMsg data = new SystemMsg();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<TaoHuaEnemyInfo> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (TaoHuaEnemyInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<TaoHuaEnemyInfo> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                TaoHuaEnemyInfo data = new TaoHuaEnemyInfo();
                base.UnMarshal(data);
                // Entries are appended rather than inserted, so they keep the order the writer
                // used.
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<TeamApplyInfo> ot)
        {
            // A list holding a subclass of TeamApplyInfo still goes through the base overload
            // chosen for TeamApplyInfo.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (TeamApplyInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<TeamApplyInfo> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                TeamApplyInfo data = new TeamApplyInfo();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<TeamData> ot)
        {
            // Worked example: a list of two TeamData records writes the count 2, then the first
            // record's full bytes, then the second's.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (TeamData data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<TeamData> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                TeamData data = new TeamData();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<TeamMemberData> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (TeamMemberData data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<TeamMemberData> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                TeamMemberData data = new TeamMemberData();
                // base.UnMarshal fills the object in place, and the same reference in data is
                // added on the next line.
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<TeamMemberParticalData> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (TeamMemberParticalData data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<TeamMemberParticalData> ot)
        {
            ot.Clear();
            uint size = 0;
            // Only one compact count is read per list, however many elements follow it.
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                TeamMemberParticalData data = new TeamMemberParticalData();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<TianTiRankAccountData> ot)
        {
            // Each rank-data type has its own overload, so the compiler picks the writer from the
            // list's element type. Nothing written here records which element type was used.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (TianTiRankAccountData data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<TianTiRankAccountData> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                TianTiRankAccountData data = new TianTiRankAccountData();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<TianTiSeasonInfo> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (TianTiSeasonInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<TianTiSeasonInfo> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                TianTiSeasonInfo data = new TianTiSeasonInfo();
                // The read happens before Add, so the list never holds an unread default instance.
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<TowersBuffValueInfo> ot)
        {
            // Worked example: a list of five entries writes the count 5, then entries 0 to 4 in
            // order.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (TowersBuffValueInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<TowersBuffValueInfo> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                TowersBuffValueInfo data = new TowersBuffValueInfo();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<TransformInfo> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (TransformInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<TransformInfo> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                // Each TransformInfo is created with new and its parameterless constructor, like
                // every other record element, so the type must keep such a constructor.
                TransformInfo data = new TransformInfo();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        /// <summary>
        /// The value-type lists use the same frame as the record lists: a compact count, then each
        /// value written by the base Marshal overload for its exact type. The element type picks
        /// the overload, so changing List&lt;ushort&gt; to List&lt;uint&gt; on only one side
        /// changes how many bytes each element takes and breaks decoding.
        /// </summary>
        public COctetsStream Marshal(List<ushort> ot)
        {
            // Worked example: {1, 2} writes the compact count 2, then the ushort 1 and the ushort
            // 2, each through base.Marshal(ushort).
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (ushort data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<ushort> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                // Value types are read through a ref parameter into a local, and that local is
                // then added to the list. The starting value of zero is overwritten by the read.
                ushort data = 0;
                base.UnMarshal(ref data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<uint> ot)
        {
            // The count uses the compact form, while each uint element goes through
            // base.Marshal(uint), so the count and the elements need not share an encoding.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (uint data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<uint> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                uint data = 0;
                base.UnMarshal(ref data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<ulong> ot)
        {
            // Each element is a full ulong. Worked example: {7, 8, 9} writes the count 3 and then
            // three ulong writes.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (ulong data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<ulong> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                ulong data = 0;
                base.UnMarshal(ref data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<UnitInfo> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (UnitInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<UnitInfo> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                // Worked example: a count of 0 creates no UnitInfo at all, and a count of 2
                // creates exactly two.
                UnitInfo data = new UnitInfo();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<WarPlayerInfo> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (WarPlayerInfo data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<WarPlayerInfo> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                WarPlayerInfo data = new WarPlayerInfo();
                // Each WarPlayerInfo is read completely before the next is created, matching the
                // one-after-another order of the writer.
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        public COctetsStream Marshal(List<YokeBuffEffect> ot)
        {
            // Worked example: three effects write the count 3 and then the three records. A reader
            // using List<YokeBuffEffect> gets them back at indexes 0, 1 and 2.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (YokeBuffEffect data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<YokeBuffEffect> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                YokeBuffEffect data = new YokeBuffEffect();
                base.UnMarshal(data);
                ot.Add(data);
            }
            return this;
        }

        /// <summary>
        /// Each bool goes through the base Marshal for bool, one call per element, so the element
        /// count alone does not give the list's size in bytes.
        /// </summary>
        public COctetsStream Marshal(List<bool> ot)
        {
            // Worked example: {true, false, true} gives the count 3 and then three separate bool
            // writes.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (bool data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<bool> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                bool data = false;
                base.UnMarshal(ref data);
                ot.Add(data);
            }
            return this;
        }

        /// <summary>
        /// Bytes are written one at a time after the count, not as a single block, and
        /// UnMarshal(List&lt;byte&gt;) reads them back the same way.
        /// </summary>
        public COctetsStream Marshal(List<byte> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (byte data in ot)
            {
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<byte> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                byte data = 0;
                base.UnMarshal(ref data);
                // The list is rebuilt byte by byte with Add, so it grows as it reads rather than
                // being sized from the count.
                ot.Add(data);
            }
            return this;
        }

        /// <summary>
        /// Each string is written by the base Marshal for string, after the list's element count.
        /// UnMarshal(List&lt;string&gt;) reads each one back with the matching base read.
        /// </summary>
        public COctetsStream Marshal(List<string> ot)
        {
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (string data in ot)
            {
                // Each string's own framing comes from base.Marshal(string). This method adds only
                // the element count.
                base.Marshal(data);
            }
            return this;
        }

        public COctetsStream UnMarshal(List<string> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; i++)
            {
                // The empty-string start value is only an initial value for the ref read, and that
                // read replaces it.
                string data = "";
                base.UnMarshal(ref data);
                ot.Add(data);
            }
            return this;
        }

        /// <summary>
        /// An attribute-keyed table is written as a compact pair count followed by key-then-value
        /// pairs. A SortedDictionary enumerates in ascending key order, so the same table always
        /// produces the same bytes.
        /// </summary>
        public COctetsStream Marshal(SortedDictionary<EAttribute, int> ot)
        {
            // Worked example: a table with attributes A and B, where A sorts first, holding 5 and
            // -2, writes the count 2, then A, 5, B, -2.
            base.PushBackCompactUint32((uint)ot.Count);
            // Ascending order follows the table's own comparer. With the default comparer, that is
            // the enum's underlying numeric value.
            foreach (KeyValuePair<EAttribute, int> data in ot)
            {
                // The key goes through this class's Marshal overload for EAttribute, not the base
                // one, so the way an attribute is encoded is decided in that overload. The int
                // value then goes through the base Marshal.
                Marshal(data.Key);
                base.Marshal(data.Value);
            }
            return this;
        }

        /// <summary>
        /// Pairs are read in the same order they were written, key first and then value, and each
        /// pair is added to the caller's table after it has been cleared.
        /// </summary>
        public COctetsStream UnMarshal(SortedDictionary<EAttribute, int> ot)
        {
            ot.Clear();
            uint size = 0;
            base.PopFrontCompactUint32(ref size);
            // The order of pairs on the wire does not decide the final order, because the
            // SortedDictionary places each key by its comparer as it is added.
            for (uint i = 0; i < size; i++)
            {
                // ATTR_LEVEL is only the starting value for the ref read and is always overwritten
                // before use.
                EAttribute data = EAttribute.ATTR_LEVEL;
                int value = 0;
                // The key is read through this class's UnMarshal for EAttribute, mirroring the
                // Marshal overload used when writing the key.
                UnMarshal(ref data);
                base.UnMarshal(ref value);
                // SortedDictionary.Add throws ArgumentException if the key is already present. A
                // stream that carries the same attribute twice therefore stops decoding partway,
                // leaving the table partly filled and the stream positioned mid-message.
                ot.Add(data, value);
            }
            return this;
        }

        /// <summary>
        /// This table uses the same pair layout as the int-valued table: the key goes through this
        /// class's EAttribute overload, and the TowersBuffConf value through the base Marshal.
        /// </summary>
        public COctetsStream Marshal(SortedDictionary<EAttribute, TowersBuffConf> ot)
        {
            // Worked example: an empty table writes only the count 0. A table with two attributes
            // writes 2 and then key, config, key, config.
            base.PushBackCompactUint32((uint)ot.Count);
            foreach (KeyValuePair<EAttribute, TowersBuffConf> data in ot)
            {
                // Both attribute tables share this key encoding, so a change to the EAttribute
                // overload changes the bytes of both.
                Marshal(data.Key);
                base.Marshal(data.Value);
            }
            return this;
        }
        #endregion
    }
