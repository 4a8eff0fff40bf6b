using System;
using System.Linq;
using GameCore;
using Xunit;

namespace Game.Tests.Start
{
    [Collection("Start")]
    public class developTests
    {
        [Fact]
        public void C7_B14_A_hero_learns_a_bought_kungfu_in_each_slot_and_goes_up_a_kungfu_level()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                Func<uint> fAttack = () => BRAVANIA.Player.Instance.GetHeroAttributes(1001).Single(a => a.attrIndex == EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK).extraValue;
                uint nAttack = fAttack();
                // A slot whose kungfu the bag doesn't hold can't be learned; six of the kungfu are bought from shop 3.
                w.Lua(StartWorld.LuaUI + "notOwned = acc.HeroDevelop:CanLearnKungfu(1001, 1)\nacc.ShopBag:SendShopBuyGoodsReq(3, 4, 3, 1)", "notOwned");
                Assert.Equal(ECliRetCode.ECRC_KUNGFU_NOT_OWN, w.Global("notOwned"));
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(7001) == 6));
                // The hero screen learns a slot the way it checks it first.
                w.Lua("learned = {}\nPlayer.Instance:RegisterLuaHandler(MessageType.LearnKungfu, function(m) learned[#learned + 1] = m.Code end)\n"
                    + "for pos = 1, 5 do if acc.HeroDevelop:CanLearnKungfu(1001, pos) == ECliRetCode.ECRC_SUCCESS then acc.HeroDevelop:LearnKungfu(1001, pos) end end");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("learned")).Values.Count == 5));
                // Each kungfu's attack counts in the hero's attributes; a learned slot is refused, and a level-up
                // with a slot left empty.
                Assert.Equal(nAttack + 5 * 5, fAttack());
                w.Lua("again = acc.HeroDevelop:CanLearnKungfu(1001, 1)\nearly = acc.HeroDevelop:CanKungfuLevelup(1001)", "early");
                Assert.Equal((ECliRetCode.ECRC_KUNGFU_HAS_EQUIP, ECliRetCode.ECRC_KUNGFU_CANNOT_LEVEL_UP), (w.Global("again"), w.Global("early")));
                w.Lua("acc.HeroDevelop:LearnKungfu(1001, 6)");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("learned")).Values.Count == 6));
                Assert.Equal(0u, BRAVANIA.Player.Instance.GetItemCount(7001));
                // With all six learned the kungfu goes up a level: the slots are empty again and the hero screen counts
                // the level's attack.
                w.Lua("Player.Instance:RegisterLuaHandler(MessageType.KungfuLevelup, function(m) levelled = m.Code end)\n"
                    + "if acc.HeroDevelop:CanKungfuLevelup(1001) == ECliRetCode.ECRC_SUCCESS then acc.HeroDevelop:KungfuLevelup(1001) end", "levelled");
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Global("levelled"));
                HeroInfo oHero = BRAVANIA.Player.Instance.GetHeroInfo(1001);
                Assert.Equal((2, 0), (oHero.m_wKungfuLevel, oHero.m_oKungfuInfo.Count));
                Assert.Equal(nAttack + 100, fAttack());
            }
        }
    }
}
