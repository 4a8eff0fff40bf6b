/*
 * Appends text forms of lists and enum-keyed sorted dictionaries to this builder. Every method
 * writes the same frame and returns this, so calls can be chained. A list becomes "[", its Count,
 * "](", its elements separated by commas, then ")". Dictionaries use the same frame but wrap each
 * entry as "{", key text, ",", value, "}". Each piece is handed to another Marshal overload, so
 * how an element looks is decided by C# overload resolution on its static type. Nested lists call
 * back into the list overloads below, which puts complete frames inside the outer frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public partial class CStringBuilder
{
    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<HoleCfg> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The element count is written before any element. The argument must not be null: "[" has
        // already been appended when reading Count on null throws NullReferenceException, so a
        // half-written frame would stay in the builder.
        Marshal(ot.Count);
        Marshal("](");

        // __count only decides whether a separator goes before the current element. It is never
        // written out.
        int __count = 0;
        foreach (var __ot in ot)
        {
            // The post-increment compares the old value. The first element (old value 0) gets no
            // leading comma and every later one does. With three elements the test sees 0, 1 and
            // 2, so exactly two commas are written and none trails.
            if (0 != __count++)
                Marshal(",");

            // This binds to the HoleCfg overload. Whatever that overload writes sits between the
            // separators.
            Marshal(__ot);
        }

        // The frame is closed even when the list is empty. An empty list yields "[", 0, "](" and
        // then ")" with nothing between, which is still a complete frame.
        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<HuBiaoEvent> ot)
    {
        /****** curly ******/
        Marshal("[");
        // Count is read once here, and the loop then walks the same list. If the element overload
        // modified the list, List's enumerator would throw InvalidOperationException, so the
        // prefix cannot silently disagree with the body.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each HuBiaoEvent goes to its own overload, which is chosen at compile time from the
            // static element type.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<int> ot)
    {
        /****** curly ******/
        Marshal("[");
        // For an int list {5, 9} the pieces are "[", 2, "](", 5, ",", 9, ")" in that order.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // The count and the elements both pass through the int overload, so they are formatted
            // the same way.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<ItemChangeInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            Marshal(__ot);
        }

        // The nested List<List<ItemChangeInfo>> method further down reaches this overload for each
        // inner list, so this frame is what appears inside the outer one.
        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<LevelItems> ot)
    {
        /****** curly ******/
        Marshal("[");
        // A list with one LevelItems writes "[", 1, "](", the element, ")". No comma appears,
        // because the only test sees 0.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Elements come out in index order, because List enumeration runs from index 0 upward.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<List<ItemChangeInfo>> ot)
    {
        /****** curly ******/
        Marshal("[");
        // Count here is the number of inner lists, not the total number of items across them.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // __ot is itself a List<ItemChangeInfo>, so this call nests a complete frame per inner
            // list. With one empty inner list and one two-item inner list, the output is "[", 2,
            // "](", the empty inner frame, ",", the two-item inner frame, then ")". A null inner
            // list throws inside that overload when it reads Count.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<List<uint>> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The outer count is the number of inner lists. Each inner list carries its own count in
        // its own frame.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // This recurses into the List<uint> overload further down. If an inner list is null,
            // the outer separator and the inner "[" have already been written when the exception
            // is raised.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<LotteryHistory> ot)
    {
        /****** curly ******/
        Marshal("[");
        // Because the count comes first, the prefix and the comma-separated items agree: n
        // elements produce n-1 commas between "](" and ")".
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // If the LotteryHistory overload throws, nothing here catches it. The builder keeps
            // everything appended so far, without the closing ")".
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<MeridianStructCfgNode> ot)
    {
        /****** curly ******/
        Marshal("[");
        // Writing starts with "[" before the list is touched, so the frame opener is in the
        // builder even if this Count read fails.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // A null entry is still passed to the element overload. This loop neither skips nor
            // checks nulls.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<MissionDetail> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The same count-then-elements shape is used for MissionDetail lists.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each MissionDetail is written through its own overload between the separators.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<MongoliaRewardsConfig> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The count is the list's Count at the moment of the call.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each MongoliaRewardsConfig is rendered by its own overload. Any nesting inside that
            // output belongs to the element, not to this frame.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<MonthSignData> ot)
    {
        /****** curly ******/
        Marshal("[");
        // For two MonthSignData entries the pieces are "[", 2, "](", first, ",", second, ")".
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            Marshal(__ot);
        }

        // The closing ")" is the last thing written before the builder is returned for chaining.
        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<NDHoleData> ot)
    {
        /****** curly ******/
        Marshal("[");
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each NDHoleData goes to its overload, and the separator was already decided by the
            // test above.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<NDVeinData> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The count prefix for NDVeinData lists works the same way as for every other list
        // overload here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each NDVeinData element is handed to its overload in list order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<NeidanData> ot)
    {
        /****** curly ******/
        Marshal("[");
        // An empty NeidanData list produces only the count and the three delimiters.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each NeidanData entry is written through its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<OnlineRewardsCfg> ot)
    {
        /****** curly ******/
        Marshal("[");
        // Both the count and the elements for OnlineRewardsCfg are written inside one frame.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each OnlineRewardsCfg is written in index order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<PK2V2Hero> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for PK2V2Hero lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each PK2V2Hero is handed to its overload. A null element reaches that overload
            // unchanged.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<PK3V3RankAccountData> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The PK3V3RankAccountData count is written before the elements.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each entry is written in list order, so the output follows the list's current
            // ordering.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<PK3V3SeasonInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // PK3V3SeasonInfo lists get the same frame.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each PK3V3SeasonInfo goes to its own overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<PlayerEliminationRank> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The count of PlayerEliminationRank entries is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each entry goes through its overload in index order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<PlayerMatchRecord> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for PlayerMatchRecord lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each PlayerMatchRecord is written between commas.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<PurifyStructCfg> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The count for PurifyStructCfg lists is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            Marshal(__ot);
        }

        // The closing ")" follows the last element directly, with no trailing comma.
        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<RandData> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The count of RandData entries is written before the elements.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each RandData is handed to its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<RankAccountData> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for RankAccountData lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each RankAccountData is written in list order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<RankInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The RankInfo count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each RankInfo goes through its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<RedPacketRankItem> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for RedPacketRankItem lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            Marshal(__ot);
        }

        // The frame is closed whether or not any element was written.
        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<RestrictionDetail> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The RestrictionDetail count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each RestrictionDetail is written through its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<RobberBriefInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for RobberBriefInfo lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each RobberBriefInfo goes through its overload in index order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<RoleQueueData> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The RoleQueueData count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each RoleQueueData is written between separators.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<RoleQueueInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for RoleQueueInfo lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each RoleQueueInfo goes to its own overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<ShopGoodsData> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The ShopGoodsData count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each ShopGoodsData goes through its overload in list order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SimpleWeaponInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for SimpleWeaponInfo lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each SimpleWeaponInfo is handed to its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SkillCharge> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The SkillCharge count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each SkillCharge is written through its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SkillDown> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for SkillDown lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each SkillDown is written in index order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SkillFloat> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The SkillFloat count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each SkillFloat goes through its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SkillForward> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for SkillForward lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each SkillForward is written between commas.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SkillHeal> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The SkillHeal count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each SkillHeal goes to its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SkillHit> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for SkillHit lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each SkillHit is written in list order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SkillHurt> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The SkillHurt count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each SkillHurt goes through its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SkillInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for SkillInfo lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each SkillInfo is handed to its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SpendYuanBaoRecord> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The SpendYuanBaoRecord count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each record is written in index order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<StarBaoBoxInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for StarBaoBoxInfo lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each StarBaoBoxInfo goes through its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SublimateLevelNode> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The SublimateLevelNode count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each SublimateLevelNode is written between separators.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SummonBossRecomend> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for SummonBossRecomend lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each entry is handed to the SummonBossRecomend overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<SystemMsg> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The SystemMsg count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each SystemMsg goes through its overload in list order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<TaoHuaEnemyInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for TaoHuaEnemyInfo lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each TaoHuaEnemyInfo is written through its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<TeamApplyInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The TeamApplyInfo count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each TeamApplyInfo is written in index order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<TeamData> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for TeamData lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each TeamData goes to its overload. Anything nested inside it is written there.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<TeamMemberData> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The TeamMemberData count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each TeamMemberData is written between commas.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<TeamMemberParticalData> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for TeamMemberParticalData lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each element goes to the TeamMemberParticalData overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<TianTiRankAccountData> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The TianTiRankAccountData count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each entry goes through its overload in list order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<TianTiSeasonInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for TianTiSeasonInfo lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each TianTiSeasonInfo is handed to its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<TowersBuffValueInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The TowersBuffValueInfo count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each TowersBuffValueInfo is written through its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<TransformInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for TransformInfo lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each TransformInfo is written in index order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<ushort> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The count is an int even though the elements are ushort, so the prefix and the elements
        // may take different overloads.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each ushort goes to whichever overload C# resolution picks for that static type.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<uint> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The List<List<uint>> method above uses this overload for each of its inner lists.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each uint element is written through the uint-typed path, separate from the int
            // count.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<ulong> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The count stays an int no matter how large the ulong elements are.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // The values are passed as ulong, so nothing here narrows them. How the digits are
            // written depends on that overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<UnitInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for UnitInfo lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each UnitInfo goes through its overload.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<WarPlayerInfo> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The WarPlayerInfo count is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each WarPlayerInfo is written between separators.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<YokeBuffEffect> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for YokeBuffEffect lists starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each YokeBuffEffect is handed to its overload in list order.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<bool> ot)
    {
        /****** curly ******/
        Marshal("[");
        // A bool list gets the same frame, and its count is written as an int.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Each bool goes to the overload chosen for bool, and that overload decides how it is
            // spelled in the output.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<byte> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The count is the number of bytes, written before any of them.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // Bytes are written one at a time with commas between them, not as a block. A list of
            // n bytes costs n element calls plus n-1 separator calls.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(List<string> ot)
    {
        /****** curly ******/
        Marshal("[");
        // A string list gets the same frame. The count is the number of strings, not their total
        // length.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            // String elements go through the same Marshal(string) overload that writes the "[",
            // "](", "," and ")" delimiters. Whatever that overload does with those characters
            // inside an element is what ends up in the output.
            Marshal(__ot);
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(SortedDictionary<EAttribute, int> ot)
    {
        /****** curly ******/
        Marshal("[");
        // Count is the number of key-value pairs. SortedDictionary enumerates entries in ascending
        // key order using the default comparer, which compares enum keys by their underlying
        // numeric value, so the output order does not depend on insertion order.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            // This comma separates whole entries. The comma inside each pair is written separately
            // below.
            if (0 != __count++)
                Marshal(",");

            // Braces wrap each pair. Two entries give "{", key, ",", value, "}", ",", "{", key,
            // ",", value, "}" inside the frame.
            Marshal("{");
            // Enum ToString yields the member name for a defined value and the numeric text for an
            // undefined one. That text then goes through the string overload, not a numeric one.
            Marshal(__ot.Key.ToString());
            Marshal(",");
            // The int value takes the int overload, the same one used for the count.
            Marshal(__ot.Value);
            Marshal("}");
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(SortedDictionary<EAttribute, TowersBuffConf> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for attribute-to-TowersBuffConf maps starts here, counting pairs.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            Marshal("{");
            // The key is written by name through ToString, in ascending numeric key order.
            Marshal(__ot.Key.ToString());
            Marshal(",");
            // The value is a TowersBuffConf passed to its own overload. A null value reaches that
            // overload unchanged.
            Marshal(__ot.Value);
            Marshal("}");
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(SortedDictionary<EAttribute, uint> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The count of attribute-to-uint pairs is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            Marshal("{");
            Marshal(__ot.Key.ToString());
            Marshal(",");
            // Each uint value is written after the key text and the inner comma.
            Marshal(__ot.Value);
            Marshal("}");
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(SortedDictionary<EChatChannel, uint> ot)
    {
        /****** curly ******/
        Marshal("[");
        // Chat-channel keys get the same frame. The count is the number of channels present.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            Marshal("{");
            // Each channel key is written as enum text. Adding or renaming enum members changes
            // this output.
            Marshal(__ot.Key.ToString());
            Marshal(",");
            // Each uint value follows its key inside the braces.
            Marshal(__ot.Value);
            Marshal("}");
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(SortedDictionary<EEliteMatchResultType, EliteMatchMailCfg> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The count of result-type entries is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            Marshal("{");
            // Each result-type key is turned into text before being written, so its numeric value
            // only appears if it has no defined name.
            Marshal(__ot.Key.ToString());
            Marshal(",");
            // Each EliteMatchMailCfg value goes through its own overload inside the braces.
            Marshal(__ot.Value);
            Marshal("}");
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(SortedDictionary<EEliteMatchType, EliteMatchRankReward> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The frame for match-type to EliteMatchRankReward maps starts here.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            Marshal("{");
            Marshal(__ot.Key.ToString());
            Marshal(",");
            // Each EliteMatchRankReward is rendered by its overload between the inner comma and
            // the closing brace.
            Marshal(__ot.Value);
            Marshal("}");
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(SortedDictionary<EEliteMatchType, EliteMatchRewardCfg> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The count of EliteMatchRewardCfg entries is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            Marshal("{");
            Marshal(__ot.Key.ToString());
            Marshal(",");
            // Each EliteMatchRewardCfg value is written through its overload.
            Marshal(__ot.Value);
            Marshal("}");
        }

        Marshal(")");
        /****** curly ******/
        return this;
    }

    //------------------------------------------------------------------------
    public CStringBuilder Marshal(SortedDictionary<EEliteMatchType, uint> ot)
    {
        /****** curly ******/
        Marshal("[");
        // The count of match-type to uint entries is written first.
        Marshal(ot.Count);
        Marshal("](");

        int __count = 0;
        foreach (var __ot in ot)
        {
            if (0 != __count++)
                Marshal(",");

            Marshal("{");
            Marshal(__ot.Key.ToString());
            Marshal(",");
            // Each uint value follows its key's text inside the braces.
            Marshal(__ot.Value);
            Marshal("}");
        }

        // The frame is closed even for an empty map, which yields "[", 0, "](" and ")".
        Marshal(")");
        /****** curly ******/
        return this;
    }


}
