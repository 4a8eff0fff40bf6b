using System;
using System.Linq;
using GameCore;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    [Collection("Start")]
    public class DevelopTests
    {
        [Fact]
        public void C7_B14_A_hero_learns_a_bought_kungfu_in_each_slot_and_goes_up_a_kungfu_level()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                Func<uint> fAttack = () => BRAVANIA.Player.Instance.GetHeroAttributes(1001).Single(a => a.attrIndex == EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK).extraValue;
                uint nAttack = fAttack();
                // A slot whose kungfu the bag doesn't hold can't be learned; six of the kungfu are bought from shop 4.
                w.Lua(StartWorld.LuaUI + "notOwned = acc.HeroDevelop:CanLearnKungfu(1001, 1)\nacc.ShopBag:SendShopBuyGoodsReq(4, 4, 0, 1)", "notOwned");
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
                // Kungfu level 2 reaches suit.txt's first row: the hero's suit goes to it and its attack (KungfuGrowExtra.txt)
                // counts; the client's check allows no second.
                w.Lua("suit = acc.HeroDevelop:CanSuitNotice(1001)\nacc.HeroDevelop:LevelupSuitReq(1001)", "suit");
                Assert.Equal(true, w.Global("suit"));
                Assert.True(w.FramesUntil(() => w.Core.Account.HeroDevelop.GetCurrentSuitLevel(1001) == 1));
                Assert.Equal(nAttack + 100 + 30, fAttack());
                Assert.Equal(false, w.Lua("suit = nil\nsuit = acc.HeroDevelop:CanSuitNotice(1001)", "suit"));
            }
        }

        [Fact]
        public void C7_A_hero_enchants_its_kungfu_slots_with_bought_material_and_sublimates()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                // No slot enchanted: no sublimate, its refusal shown as the tip; the enchant material is bought from shop 4.
                w.Lua(StartWorld.LuaUI + "unenchanted = acc.HeroDevelop:CanSublimate(1001, true)\nacc.HeroDevelop:DoSublimate(1001)\nacc.ShopBag:SendShopBuyGoodsReq(4, 5, 1, 1)", "unenchanted");
                Assert.Equal(ECliRetCode.ECRC_ENCHANT_CAN_NOT_SUBLIMATE, w.Global("unenchanted"));
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(39997) == 18));
                Assert.Equal(BRAVANIA.MultiLang.GetText("ECRC_ENCHANT_CAN_NOT_SUBLIMATE"), ClientJobs.JobWorld.Label(BRAVANIA.Client.Instance.UIAttach, "UI_TextTip(Clone)/Info/Text"));
                // Each slot is fed three (10 each): white's 10 and green's 20, so each is green.
                w.Lua("local List = luanet.import_type('System.Type').GetType('System.Collections.Generic.List`1[[ItemChangeInfo, Core]]')\n"
                    + "for pos = 1, 6 do\nlocal items = luanet.import_type('System.Activator').CreateInstance(List)\nlocal m = luanet.import_type('ItemChangeInfo')()\n"
                    + "m.m_dwItemID = 39997\nm.m_wItemDelta = 3\nitems:Add(m)\n"
                    + "local slot = luanet.enum(EKungfuPos, pos)\nif acc.HeroDevelop:CanEnchant(1001, slot) == ECliRetCode.ECRC_SUCCESS then acc.HeroDevelop:DoEnchant(1001, slot, items) end\nend");
                HeroDevelop oDevelop = BRAVANIA.Player.Instance.GetHeroDevelop();
                Assert.True(w.FramesUntil(() => Enumerable.Range(1, 6).All(p => oDevelop.CalcEnchantLevel(1001, (EKungfuPos)p) == EQuality.QUALITY_GREEN)));
                Assert.Equal(0u, BRAVANIA.Player.Instance.GetItemCount(39997));
                // Green's attack shows on the slot's enchant attributes.
                Assert.Equal(1 + 2, oDevelop.GetEnchantAttrList(1001, EKungfuPos.KUNGFU_POS1).Single().Value);
                // The sublimate to green needs the hero at level 5 (its level); it is paid in yuan bao.
                w.Lua("sublimated = acc.HeroDevelop:DoSublimate(1001)", "sublimated");
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetHeroInfo(1001).m_wSublimateLevel == (ushort)EQuality.QUALITY_GREEN));
                Assert.True(w.FramesUntil(() => w.Core.Account.GetYuanBao() == 2000 - 100));
                w.Lua("done = acc.HeroDevelop:CanSublimate(1001, true)", "done");
                Assert.Equal(ECliRetCode.ECRC_ENCHANT_FINISH_ALL_SUBLIMATE, w.Global("done"));
            }
        }

        [Fact]
        public void C7_A_hero_takes_bought_air_into_its_meridians_as_far_as_its_level_opens_them_and_the_air_left_into_its_collaterals_and_the_account_buys_a_neidan()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                Func<uint> fAttack = () => BRAVANIA.Player.Instance.GetHeroAttributes(1001).Single(a => a.attrIndex == EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK).extraValue;
                uint nAttack = fAttack();
                w.Lua(StartWorld.LuaUI + "meridian = {}\nMessageHandler.Instance:RegisterLuaHandler(MessageType.MeridianUp, function(m) meridian[#meridian + 1] = m.Code end)\n"
                    + "noAir = acc.HeroDevelop:CanMeridianUp(1)\nacc.ShopBag:SendShopBuyGoodsReq(4, 6, 2, 1)", "noAir");
                Assert.Equal(ECliRetCode.ECRC_MERIDIAN_AIR_NOT_ENOUGH, w.Global("noAir"));
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(1100) == 6));
                // One air into the first acupoint (two air: attack 10 at 5 an air) gives half its attack.
                w.Lua("acc.HeroDevelop:DoMeridian(1001, 1)");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("meridian")).Values.Count == 1));
                Assert.Equal(nAttack + 5, fAttack());
                // Five more are asked for: three fill the first meridian, the second opens at hero level 20.
                w.Lua("acc.HeroDevelop:DoMeridian(1001, 5)");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("meridian")).Values.Count == 2));
                Assert.Equal(nAttack + 20, fAttack());
                Assert.Equal(2u, BRAVANIA.Player.Instance.GetItemCount(1100));
                w.Lua("acc.HeroDevelop:DoMeridian(1001, 1)");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("meridian")).Values.Count == 3));
                Assert.Equal(new object[] { ECliRetCode.ECRC_MERIDIAN_AIR_SUCCESS, ECliRetCode.ECRC_MERIDIAN_SUCCESS, ECliRetCode.ECRC_MERIDIAN_LOW_HERO_LEVEL },
                    ((NLua.LuaTable)w.Global("meridian")).Values.Cast<object>());
                Assert.Equal(4, BRAVANIA.Player.Instance.GetHeroInfo(1001).m_nMeridianAir);
                // The first neidan (common/neidangenarate.txt) is bought for 1000 gold; there is no second to buy.
                ulong qwGold = w.Core.Account.GetGold();
                w.Lua("Neidan = acc.HeroDevelop.Neidan\ncanBuy = Neidan:CanBuyNeidan()\nNeidan:BuyNeidan(1)", "canBuy");
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Global("canBuy"));
                Assert.True(w.FramesUntil(() => w.Core.Account.AccountInfo.m_oAccountSummary.m_oNeidanStore.Count == 1 && w.Core.Account.GetGold() == qwGold - 1000));
                Assert.Equal(ECliRetCode.ECRC_NEIDAN_GOT_MAX, w.Lua("full = Neidan:CanBuyNeidan()", "full"));
                // The two air left become two collaterals items (global.txt); with its first meridian full, 1001's collaterals
                // stage (collaterals.txt) takes one a time up to its two, its attack counting; a third is refused.
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Lua("exchanged = acc.HeroDevelop:DoCollateralsExchange(2)", "exchanged"));
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(5101) == 2 && BRAVANIA.Player.Instance.GetItemCount(1100) == 0));
                Func<uint> fCost = () => BRAVANIA.Player.Instance.GetHeroInfo(1001).m_oCollateralsInfo.m_dwCurrentCost;
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Lua("up = acc.HeroDevelop:DoCollateralsUp(1001)", "up"));
                Assert.True(w.FramesUntil(() => fCost() == 1));
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Lua("up = nil\nup = acc.HeroDevelop:DoCollateralsUp(1001)", "up"));
                Assert.True(w.FramesUntil(() => fCost() == 2));
                Assert.Equal((nAttack + 20 + 10, 0u), (fAttack(), BRAVANIA.Player.Instance.GetItemCount(5101)));
                Assert.Equal(ECliRetCode.ECRC_COLLATERALS_CANNOT_UP, w.Lua("up = nil\nup = acc.HeroDevelop:DoCollateralsUp(1001)", "up"));
            }
        }

        [Fact]
        public void C7_A_hero_s_friendship_goes_up_a_level_its_fashion_and_weapon_are_made_and_held_a_called_hero_yokes_with_it_and_gains_a_star_and_the_weapon_breaks_through_is_godcast_decomposed_and_after_two_won_missions_levelled_up_as_medicine_levels_the_called_hero()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                Func<uint> fAttack = () => BRAVANIA.Player.Instance.GetHeroAttributes(1001).Single(a => a.attrIndex == EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK).extraValue;
                uint nAttack = fAttack();
                w.Lua(StartWorld.LuaUI + "Friendship = luanet.import_type('core.unit.develop.CFriendship')\n"
                    + "promoted = Friendship.CanPromoteFriendship(1001, 1002) and Friendship.PromoteFriendship(1001, 1002)", "promoted");
                Assert.Equal(true, w.Global("promoted"));
                Assert.True(w.FramesUntil(() => core.unit.develop.CFriendship.GetFriendshipLevel(1001, 1002) == 1));
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetGold() == 10000 - 100));
                // The friendship's attack a level counts in the hero's attributes; the next level is above the shen level.
                Assert.Equal(nAttack + 7, fAttack());
                w.Lua("again = Friendship.CanPromoteFriendship(1001, 1002)", "again");
                Assert.Equal(false, w.Global("again"));
                // Fashion 1 (item/Fashion.txt) comes into 1001's wardrobe for item/FashionCompound.txt's 5001 (bought) and
                // 500 gold; its attack (item/AttributePackage.txt) counts; a second star (no row) isn't asked for; worn, the
                // stand-in holds it through the hero's next update (below).
                w.Lua("acc.ShopBag:SendShopBuyGoodsReq(3, 1, 0, 1)");
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(5001) == 1));
                w.Lua("Wardrobe = luanet.import_type('core.item.Wardrobe')\ncompounded = Wardrobe.Compound(1)", "compounded");
                Assert.True(w.FramesUntil(() => core.item.Wardrobe.GetFashionInfo(1) != null));
                Assert.Equal((nAttack + 7 + 15, 9300ul), (fAttack(), BRAVANIA.Player.Instance.GetGold()));
                Assert.Equal((false, true), (w.Lua("again = Wardrobe.Compound(1)", "again"), w.Lua("worn = Wardrobe.PutOn(1)", "worn")));
                // Weapon 1 can't be held before it comes into the account's store (item/WeaponCompound.txt) for 500 gold, at
                // godcast level 1 with its red dot; held on 1001, the stand-in keeps it there too.
                w.Lua("Weapons = luanet.import_type('core.item.WeaponMgr')\nunforged = Weapons.Equip(1001, 1)\nforged = Weapons.Compound(1)", "forged");
                Assert.True(w.FramesUntil(() => core.item.WeaponMgr.GetWeaponInfo(1) != null && core.item.WeaponMgr.GetWeaponInfo(1).m_oGodcastInfo.m_dwLevel == 1));
                Assert.True(core.item.WeaponMgr.CanGodcastNotice(1));
                Assert.Equal((false, true, 8800ul), (w.Global("unforged"), w.Lua("held = Weapons.Equip(1001, 1)", "held"), BRAVANIA.Player.Instance.GetGold()));
                // Role 2 is called for ten of its fragments (shop 4's goods 7) and HeroEvolution.txt's 1000 gold.
                w.Lua("called = {}\nPlayer.Instance:RegisterLuaHandler(MessageType.HeroCalling, function(m) called[#called + 1] = m.Code end)\n"
                    + "unheld = acc.HeroDevelop:CanHeroCalling(2)\nacc.ShopBag:SendShopBuyGoodsReq(4, 7, 3, 1)", "unheld");
                Assert.Equal(ECliRetCode.ECRC_HERO_NOT_ENOUGH_SOUL, w.Global("unheld"));
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(5003) == 10));
                w.Lua("if acc.HeroDevelop:CanHeroCalling(2) == ECliRetCode.ECRC_SUCCESS then acc.HeroDevelop:HeroCalling(2) end");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("called")).Values.Count == 1));
                Assert.Equal(new object[] { ECliRetCode.ECRC_SUCCESS }, ((NLua.LuaTable)w.Global("called")).Values.Cast<object>());
                Assert.Equal((1, 0u, 7700ul), (BRAVANIA.Player.Instance.GetHeroInfo(2).m_wStarLevel, BRAVANIA.Player.Instance.GetItemCount(5003), BRAVANIA.Player.Instance.GetGold()));
                // 1001's yoke with the called hero (YokeSkillSet.txt) goes up to its star for HeroEvolution.txt's 100 gold,
                // the hero's update keeping its fashion and its weapon, hidden; the client's check allows no second.
                // The yoke's level counts YokeBuffEffect.txt's attack of its yoke skill.
                uint dwUnyoked = fAttack();
                w.Lua("Weapons.HideWeapon(1001)\nyoke = acc.HeroDevelop:CanYokeSkillNotice(1001)\nacc.HeroDevelop:LearnYokeSkill(1001, 2)", "yoke");
                Assert.Equal(true, w.Global("yoke"));
                Assert.True(w.FramesUntil(() => w.Core.Account.HeroDevelop.GetYokeLevel(1001, 2) == 1));
                Assert.Equal(dwUnyoked + 6, fAttack());
                HeroInfo oYoked = BRAVANIA.Player.Instance.GetHeroInfo(1001);
                Assert.Equal((7600ul, 1u, 1u, true), (BRAVANIA.Player.Instance.GetGold(), oYoked.m_dwFashionID, oYoked.m_dwWeaponID, oYoked.m_bHideWeapon));
                Assert.Equal(false, w.Lua("yoke = nil\nyoke = acc.HeroDevelop:CanYokeSkillNotice(1001)", "yoke"));
                // The client's check allows weapon 1 no level past the account's level 1; waiting at its breakthrough star 1
                // (item/WeaponBreakThrough.txt), it breaks through to star 3 for 300 gold.
                Assert.False(core.item.WeaponMgr.CanLevelNotice(1));
                w.Lua("Weapons.BreakThrough(1)");
                Assert.True(w.FramesUntil(() => core.item.WeaponMgr.GetWeaponInfo(1).m_wBreakThroughStar == 3 && BRAVANIA.Player.Instance.GetGold() == 7300));
                // Its godcast goes from level 1 to 2 for item/godcastlevel.txt's 200 gold; with no row for level 2 the client's
                // check allows no second.
                w.Lua("Weapons.Godcast(1)");
                Assert.True(w.FramesUntil(() => core.item.WeaponMgr.GetWeaponInfo(1).m_oGodcastInfo.m_dwLevel == 2 && BRAVANIA.Player.Instance.GetGold() == 7100 && !core.item.WeaponMgr.CanGodcastNotice(1)));
                // A weapon not held can't be decomposed; weapon 1's preview gives back what its breakthrough and godcast cost, and
                // its decompose gives it for global.txt's 50 yuan bao, the weapon back at level 1, star 1, godcast 1 and
                // breakthrough star 1 (a second preview gives nothing back).
                w.Lua("parts = {}\nMessageHandler.Instance:RegisterLuaRpcHandler(1123, function(id, arg, res) parts[#parts + 1] = res.m_llGold end)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(1120, function(id, arg, res) parts[#parts + 1] = res.m_eResult end)\n"
                    + "Weapons.Decompose(2)\nWeapons.GetDecomposeItems(1)\nWeapons.Decompose(1)\nWeapons.GetDecomposeItems(1)");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("parts")).Values.Count == 4));
                Assert.Equal(new object[] { ECliRetCode.ECRC_WEAPON_NO_WEAPON, 500L, ECliRetCode.ECRC_SUCCESS, 0L }, ((NLua.LuaTable)w.Global("parts")).Values.Cast<object>());
                WeaponInfo oWeapon = core.item.WeaponMgr.GetWeaponInfo(1);
                Assert.Equal((1, 1, 1u, 1), (oWeapon.m_wLevel, oWeapon.m_wStarCount, oWeapon.m_oGodcastInfo.m_dwLevel, oWeapon.m_wBreakThroughStar));
                Assert.Equal((7600ul, 2000ul - 50), (BRAVANIA.Player.Instance.GetGold(), w.Core.Account.GetYuanBao()));
                // Role 2's second star comes for HeroEvolution.txt's 20 fragments (shop 4's goods 7, twice) and 5000 gold.
                w.Lua("acc.ShopBag:SendShopBuyGoodsReq(4, 7, 3, 2)");
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(5003) == 20));
                w.Lua("starred = acc.HeroDevelop:CanHeroEvolution(2)\nacc.HeroDevelop:HeroEvolution(2)", "starred");
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Global("starred"));
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetHeroInfo(2).m_wStarLevel == 2));
                Assert.Equal((0u, 7600ul - 200 - 5000), (BRAVANIA.Player.Instance.GetItemCount(5003), BRAVANIA.Player.Instance.GetGold()));
                // Two won missions (the battle UI's auto mode fights them) take the account to level 2 with 4 medicines (5001).
                for (int i = 0; i < 2; i++)
                {
                    // A test that ends in a battle leaves PVEState its skill buttons: the mission's are new ones.
                    BRAVANIA.SkillButton oLast = BRAVANIA.PVEState.Instance.GetSkillButton();
                    w.Lua("local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\nheroes:Add(1002)\nCoreProxy.GetGameCore():GetCampaign():StartMission(101, heroes)");
                    Assert.True(w.Host.Run(20f, () => BRAVANIA.PVEState.Instance.GetSkillButton() != null && BRAVANIA.PVEState.Instance.GetSkillButton() != oLast && GameObject.Find("UI_Loading_Fade(Clone)") == null));
                    // The story clicked away, the mode button is clicked until the hero's auto-play AI runs.
                    GameObject oAuto = BRAVANIA.PVEState.Instance.GetSkillButton().GetAttackButtonUI().transform.parent.parent.parent.parent.Find("Auto_bn01").gameObject;
                    bool bAuto = false;
                    Assert.True(w.Host.Run(60f, () =>
                    {
                        GameObject oStory = GameObject.Find("UI_Story(Clone)");
                        if (oStory != null)
                        {
                            UICamera.Notify(oStory.transform.Find("ClickableArea").gameObject, "OnClick", null);
                        }
                        else if (w.Core.Account.CurHero != null && !(bAuto = bAuto || w.Core.GetCurAiState() == EAutoPlayState.EAPS_WITHSKILL && w.Core.Account.CurHero.UnitAiMgr.AiType == EAiType.EAT_AUTOPLAY))
                        {
                            UICamera.Notify(oAuto, "OnClick", null);
                        }
                        return BRAVANIA.PveFinishUI.Instance != null && ClientJobs.JobWorld.Label(BRAVANIA.PveFinishUI.Instance.gameObject, "Loot_Item/Loot/Grid/Gold/number_have") == "300";
                    }));
                    w.Leave();
                }
                Assert.Equal((2, 4u), (w.Core.Account.GetLevel(), BRAVANIA.Player.Instance.GetItemCount(5001)));
                // The called hero 2 (level 1) takes three for HeroGrow.txt's 100 and 200: level 2, no further than the account's;
                // five are refused.
                w.Lua("medicine = {}\nPlayer.Instance:RegisterLuaHandler(MessageType.HeroLevelup, function(m) medicine[#medicine + 1] = m.Code end)\n"
                    + "acc.HeroDevelop:HeroLevelup(2, 5001, 5, false)\nacc.HeroDevelop:HeroLevelup(2, 5001, 3, false)");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("medicine")).Values.Count == 2 && BRAVANIA.Player.Instance.GetHeroInfo(2).m_wLevel == 2));
                Assert.Equal(new object[] { ECliRetCode.ECRC_EXP_MEDICINE_NOT_ENOUGH, ECliRetCode.ECRC_SUCCESS }, ((NLua.LuaTable)w.Global("medicine")).Values.Cast<object>());
                Assert.Equal((200u, 1u), (BRAVANIA.Player.Instance.GetHeroInfo(2).m_dwHeroExp, BRAVANIA.Player.Instance.GetItemCount(5001)));
                // The account's level 2 lets weapon 1 up to level 2 for item/WeaponLevel.txt's 100 gold.
                ulong qwGold = BRAVANIA.Player.Instance.GetGold();
                Assert.Equal(true, w.Lua("levelled = Weapons.CanLevelNotice(1) and Weapons.Levelup(1)", "levelled"));
                Assert.True(w.FramesUntil(() => core.item.WeaponMgr.GetWeaponInfo(1).m_wLevel == 2 && BRAVANIA.Player.Instance.GetGold() == qwGold - 100));
            }
        }

        [Fact]
        public void C7_Two_acupoints_are_unlocked_and_a_held_gem_inlaid_shows_on_the_hero_an_unheld_one_is_refused()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                Func<uint> fAttack = () => BRAVANIA.Player.Instance.GetHeroAttributes(1001).Single(a => a.attrIndex == EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK).extraValue;
                uint nAttack = fAttack();
                Func<HeroInfo> fHero = () => w.Core.Account.GetRawSingleHero(1001);
                w.Lua(StartWorld.LuaUI + "Acupoint = luanet.import_type('core.unit.develop.CAcupoint')\ninlaid = {}\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(1296, function(id, arg, res) inlaid[#inlaid + 1] = res.m_eResult end)\n"
                    + "can = acc.HeroDevelop:CanQimenUnlock(1001)\nunlocked = Acupoint.Unlock(1001)", "unlocked");
                Assert.Equal((true, true), ((bool)w.Global("can"), (bool)w.Global("unlocked")));
                Assert.True(w.FramesUntil(() => fHero().m_oAcupointInfo.Count == 1));
                w.Lua("Acupoint.Unlock(1001)");
                Assert.True(w.FramesUntil(() => fHero().m_oAcupointInfo.Count == 2));
                // AcupointUnlock.txt has rows for two: the UI's unlock greys.
                Assert.Equal("false", w.Lua("can = tostring(acc.HeroDevelop:CanQimenUnlock(1001))", "can"));
                // The account's gem 1 goes into the acupoint its index names (the second); a gem it doesn't hold is refused.
                w.Lua("Acupoint.Inlay(1001, 99)\nAcupoint.Inlay(1001, 1)");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("inlaid")).Values.Count == 2));
                Assert.Equal(new object[] { ECliRetCode.ECRC_GEMSTONE_NOT_FOUND, ECliRetCode.ECRC_SUCCESS }, ((NLua.LuaTable)w.Global("inlaid")).Values.Cast<object>());
                Assert.Equal(1u, core.unit.develop.CAcupoint.GetInlaidGemstone(1001, 1).m_dwGUID);
                Assert.Equal(nAttack + 8, fAttack());
                // The inlaid gem can't go into a second hero; extracted, it is free and goes in again.
                w.Lua("Acupoint.Inlay(1002, 1)");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("inlaid")).Values.Count == 3));
                Assert.Equal(ECliRetCode.ECRC_GEMSTONE_LOCKED, ((NLua.LuaTable)w.Global("inlaid")).Values.Cast<object>().Last());
                w.Lua("Acupoint.Extract(1001, 1)\nAcupoint.Inlay(1001, 1)");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("inlaid")).Values.Count == 4));
                Assert.Equal((ECliRetCode.ECRC_SUCCESS, nAttack + 8), (((NLua.LuaTable)w.Global("inlaid")).Values.Cast<object>().Last(), fAttack()));
                // Acupoint 0 goes up to AcupointLevel's top, level 2, for its 100 gold; a level past it is refused.
                ulong qwGold = w.Core.Account.GetGold();
                w.Lua("up = {}\nMessageHandler.Instance:RegisterLuaRpcHandler(1288, function(id, arg, res) up[#up + 1] = res.m_eResult end)\nAcupoint.LevelUp(1001, 0)");
                Assert.True(w.FramesUntil(() => fHero().m_oAcupointInfo[0].m_wLevel == 2));
                w.Lua("Acupoint.LevelUp(1001, 0)");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("up")).Values.Count == 2));
                Assert.Equal(new object[] { ECliRetCode.ECRC_SUCCESS, ECliRetCode.ECRC_ACUPOINT_LEVEL_FULL }, ((NLua.LuaTable)w.Global("up")).Values.Cast<object>());
                Assert.Equal((qwGold - 100, (ushort)2), (w.Core.Account.GetGold(), fHero().m_oAcupointInfo[0].m_wLevel));
            }
        }
    }
}
