using System;
using System.Linq;
using Game.Tests.ClientJobs;
using GameCore;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    // The account's features from the start: after the login (the account in the home map with the stand-in's heroes),
    // Lua does what the game's Lua UI does; the stand-in answers and the project's code computes the result.
    [Collection("Start")]
    public class FeatureTests
    {
        [Fact]
        public void C7_B14_A_hero_gains_a_skill_level_and_buys_skill_points_wears_and_levels_up_bought_equipment_awakes_levels_up_and_rerolls_its_exclusive_parts_and_inherits_into_another_bought_items_and_fragments_compound_and_decompose_and_the_hero_screen_shows_the_changed_hero()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                string strLua = StartWorld.LuaUI
                    + "capped = acc.HeroDevelop:CanHeroLevelUp(1001)\n"
                    + "Player.Instance:RegisterLuaHandler(MessageType.HeroEvolution, function(c) heard.star = 1; starCode = c end)\n"
                    + "Player.Instance:RegisterLuaHandler(MessageType.SkillLevelup, function(m) heard.skill = 1; skillOf9 = acc.HeroDevelop:CanSkillLevelup(1001, 9) end)\n"
                    + "acc.HeroDevelop:HeroEvolution(1001)\n"
                    + "acc.HeroDevelop:SkillLevelup(1001, 1)\n";
                // A skill the hero lacks is refused by the client's own check.
                Assert.Equal(ECliRetCode.ECRC_SKILL_NOT_EXIST, w.Lua(strLua, "skillOf9"));
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("heard")).Values.Count == 2));

                // The hero's level 5 is past the account's: the client's check refuses the level-up; with no fragments held
                // the star is refused too (HeroEvolution.txt's NeededSoulNum).
                HeroInfo oHero = BRAVANIA.Player.Instance.GetHeroInfo(1001);
                Assert.Equal((false, ECliRetCode.ECRC_HERO_NOT_ENOUGH_SOUL), (w.Global("capped"), w.Global("starCode")));
                Assert.Equal(new int[] { 5, 1, 2 }, new int[] { oHero.m_wLevel, oHero.m_wStarLevel, oHero.m_oSkillLevel[0].m_wSkillLevel });
                // The skill level took the account's one skill point and SkillLevel.txt's 100 gold of level 1; with none left,
                // a buy refills them to global.txt's 20 for common/systembuycost.txt's 20 yuan bao.
                PlayerBasicInfo oBasic = w.Core.Account.AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo;
                Assert.True(w.FramesUntil(() => oBasic.m_wSkillPoint == 0));
                Assert.Equal(9900ul, BRAVANIA.Player.Instance.GetGold());
                w.Lua("Player.Instance:RegisterLuaHandler(MessageType.BuySkillPoint, function(m) bought = m.Code end)\nacc.HeroDevelop:BuySkillPoint()", "bought");
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Global("bought"));
                Assert.True(w.FramesUntil(() => oBasic.m_wSkillPoint == 20 && oBasic.m_wBuySkillPointTimes == 1 && w.Core.Account.GetYuanBao() == 2000 - 20));
                // An equipment bought from shop 3 with gold comes into the bag, and the hero wears it on its part; a
                // part it wears nothing on can't be levelled up.
                // The hero screen's attributes, those of the attribute table.
                Func<uint> fAttack = () => BRAVANIA.Player.Instance.GetHeroAttributes(1001).Single(a => a.attrIndex == EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK).extraValue;
                uint nAttack = fAttack();
                w.Lua("acc.ShopBag:SendShopBuyGoodsReq(3, 3, 2, 1)");
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(6001) == 1));
                w.Lua("Player.Instance:RegisterLuaHandler(MessageType.EquipRefining, Hear('equip'))\n"
                    + "local fed = luanet.import_type('System.Activator').CreateInstance(luanet.import_type('System.Type').GetType('System.Collections.Generic.SortedDictionary`2[[System.UInt32],[System.UInt32]], System.Collections'))\nfed:Add(6001, 1)\n"
                    + "armour = acc.HeroDevelop:CanEquipLevelup(1001, EEquipPart.EQUIP_PART_ARMOR)\n"
                    + "acc.HeroDevelop:EquipRefining(1001, EEquipPart.EQUIP_PART_WEAPON:GetHashCode(), fed)", "armour");
                Assert.Equal(ECliRetCode.ECRC_EQUIP_NOT_EXIST, w.Global("armour"));
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("heard"))["equip"] != null));
                System.Collections.Generic.KeyValuePair<EEquipPart, EquipData> oWorn = BRAVANIA.HeroDevelopProxy.GetEquipData(1001).Single();
                Assert.Equal((EEquipPart.EQUIP_PART_WEAPON, 6001u), (oWorn.Key, oWorn.Value.m_dwEquipID));
                // The equipment's attack counts in the hero's attributes.
                Assert.Equal(nAttack + 20, fAttack());
                Assert.Equal((0u, 9400ul), (BRAVANIA.Player.Instance.GetItemCount(6001), BRAVANIA.Player.Instance.GetGold()));
                // The worn weapon levels up: the client's check reads the next level's cost from the equipment level table.
                w.Lua("Player.Instance:RegisterLuaHandler(MessageType.EquipLevelup, function(m) levelled = m.Code end)\n"
                    + "weapon = acc.HeroDevelop:CanEquipLevelup(1001, EEquipPart.EQUIP_PART_WEAPON)\n"
                    + "acc.HeroDevelop:EquipLevelup(1001, EEquipPart.EQUIP_PART_WEAPON:GetHashCode(), true)", "levelled");
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Global("weapon"));
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Global("levelled"));
                Assert.Equal(1, BRAVANIA.HeroDevelopProxy.GetEquipData(1001).Single().Value.m_wEquipLevel);
                // The level is paid in gold at that cost.
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetGold() == 9400 - 100));
                // Each level adds the equipment's attack per level.
                Assert.Equal(nAttack + 20 + 10, fAttack());
                // The inherit screen's price (inheritlevel.txt, inheritquality.txt): the hero's level 5, white kungfu, the worn
                // equipment's level 1 and green quality and the skill's level 2.
                Assert.Equal(500 + 100 + 20 + 100 + 20, Convert.ToInt32(w.Lua("inheritCost = acc.HeroDevelop:GetInheritCost(1001)", "inheritCost")));
                // The hero screen lists the account's heroes, owned ones and those of the hero item table.
                w.Lua("all = Player.Instance:GetAllHeroIDList(EHeroType.EHERO_TYPE_END, true)", "all");
                Assert.Equal(new uint[] { 1001, 1002 }, ((System.Collections.Generic.List<uint>)w.Global("all")).OrderBy(i => i));
                // The hero's head, the next star's fragments held against those needed, and a gain's tip.
                w.Lua("local h = Player.Instance:GetHeroInfo(1001)\nhead = gSetHeroInfo2(GameObject('head'), h, false, false, false)\n"
                    + "local frag = acc.HeroDevelop:GetHeroFragmentItemID(1001)\nfragments = Client.UIProxy:AttachtUI('UI/Widget/Item', GameObject('star'))\n"
                    + "Client.UIProxy:SetItemInfoWithoutAttachPoint(fragments, CoreProxy.GetItemConf(frag), Player.Instance:GetItemCount(frag), 0, false, nil, "
                    + "core.TableMgr.HeroEvolutionTable:GetHeroEvolutionCfg(h.m_wStarLevel + 1).m_dwNeededSoulNum)\n"
                    + "Client.UIProxy:ShowGetItemTip(5001, 2)", "fragments");
                Assert.Equal("5", JobWorld.Label((GameObject)w.Global("head"), "Lv/Number"));
                Assert.Equal(BRAVANIA.MultiLang.GetTextF("[FF0000]{0}[-]/{1}", 0, 20), JobWorld.Label((GameObject)w.Global("fragments"), "Number02"));
                Assert.Equal(BRAVANIA.Client.UIProxy.GetItemString("小还丹", 2), JobWorld.Label(BRAVANIA.Client.Instance.UIAttach, "UI_TextTip(Clone)/Info/Text"));
                // Two bought 5001 and 100 gold make a 5002 (item/itemcompound.txt); the 5002 breaks into a 5001
                // (item/itemdecompose.txt).
                (ulong qwGold, uint dwMedicine) = (BRAVANIA.Player.Instance.GetGold(), BRAVANIA.Player.Instance.GetItemCount(5001));
                w.Lua("acc.ShopBag:SendShopBuyGoodsReq(3, 1, 0, 2)");
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(5001) == dwMedicine + 2));
                w.Lua("acc.ItemBag:ItemCompoundReq(5002, 0)");
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(5002) == 1));
                w.Lua("local parts = luanet.import_type('System.Activator').CreateInstance(luanet.import_type('System.Type').GetType('System.Collections.Generic.SortedDictionary`2[[System.UInt32],[System.UInt16]], System.Collections'))\n"
                    + "parts:Add(5002, 1)\nacc.ItemBag:ItemDecomposeReq(parts, nil)");
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(5002) == 0 && BRAVANIA.Player.Instance.GetItemCount(5001) == dwMedicine + 1));
                Assert.Equal((qwGold - 200 - 100, dwMedicine + 1), (BRAVANIA.Player.Instance.GetGold(), BRAVANIA.Player.Instance.GetItemCount(5001)));
                // A bought fragment of 1001 breaks into herodecompose.txt's two 5100 (global.txt's HeroDecomposeItemID).
                w.Lua("acc.ShopBag:SendShopBuyGoodsReq(3, 2, 1, 1)");
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(5002) == 1));
                Assert.Equal(2, BRAVANIA.Player.Instance.GetHeroDevelop().GetHeroFragmentExchangeValue(5002));
                w.Lua("local fragments = luanet.import_type('System.Activator').CreateInstance(luanet.import_type('System.Type').GetType('System.Collections.Generic.SortedDictionary`2[[System.UInt32],[System.UInt16]], System.Collections'))\n"
                    + "fragments:Add(5002, 1)\nacc.HeroDevelop:HeroDecompose(fragments)");
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(5100) == 2));
                Assert.Equal(0u, BRAVANIA.Player.Instance.GetItemCount(5002));
                // 1001's exclusive equipment and kungfu (heroawake.txt) come for their compounds' 5001 and 300 gold each;
                // with both, at level 5, the hero awakes.
                w.Lua("acc.ShopBag:SendShopBuyGoodsReq(3, 1, 0, 1)");
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(5001) == dwMedicine + 2));
                qwGold = BRAVANIA.Player.Instance.GetGold();
                w.Lua("canAwake = acc.HeroDevelop:CanAwakeEquip(1001) and acc.HeroDevelop:CanAwakeKungfu(1001)\nacc.HeroDevelop:AwakeEquipReq(1001)\nacc.HeroDevelop:AwakeKungfuReq(1001)", "canAwake");
                Assert.Equal(true, w.Global("canAwake"));
                Func<HeroInfo> fHero = () => w.Core.Account.GetRawSingleHero(1001);
                Assert.True(w.FramesUntil(() => fHero().m_wExclusiveEquipLevel == 1 && fHero().m_wExclusiveKungfuLevel == 1));
                w.Lua("acc.HeroDevelop:HeroAwakeReq(1001)");
                Assert.True(w.FramesUntil(() => fHero().m_bIsAwake));
                Assert.Equal((qwGold - 600, dwMedicine), (BRAVANIA.Player.Instance.GetGold(), BRAVANIA.Player.Instance.GetItemCount(5001)));
                // The awake hero's exclusive equipment and kungfu go to level 2 (exclusiveequipattr.txt, exclusivekungfu.txt)
                // for 100 gold each, their attack counting; no level 3 is shipped, so the client's check allows no further.
                uint dwAttack = fAttack();
                w.Lua("canUp = acc.HeroDevelop:CanExclusiveEquipNotice(1001) and acc.HeroDevelop:CanExclusiveKungfuNotice(1001)\n"
                    + "acc.HeroDevelop:ExclusiveEquipLevelup(1001)\nacc.HeroDevelop:ExclusiveKungfuLevelup(1001)", "canUp");
                Assert.Equal(true, w.Global("canUp"));
                Assert.True(w.FramesUntil(() => fHero().m_wExclusiveEquipLevel == 2 && fHero().m_wExclusiveKungfuLevel == 2));
                Assert.Equal((dwAttack + 20, qwGold - 800, false), (fAttack(), BRAVANIA.Player.Instance.GetGold(), w.Core.Account.HeroDevelop.CanExclusiveEquipNotice(1001)));
                // A reroll of the equipment's attack (exclusiveequip.txt, the role's ExclusiveEquipAttrNumber) for cost type 1's
                // 100 gold draws +1 to +5 or -3 to -1, kept from 0 to level 2's cap 20 (exclusiveequipattr.txt); the change adds
                // it to the hero's attack. 1002, not awake, is refused.
                dwAttack = fAttack();
                w.Lua("acc.HeroDevelop:ExclusiveEquipUpgrade(1001, 1, 1)");
                Assert.True(w.FramesUntil(() => fHero().m_oExclusiveEquipAttrChange.Count == 1));
                int nChange = fHero().m_oExclusiveEquipAttrChange[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK];
                Assert.InRange(nChange, 0, 5);
                w.Lua("acc.HeroDevelop:ExclusiveEquipChange(1001)\nacc.HeroDevelop:ExclusiveEquipUpgrade(1002, 1, 1)\nacc.ShopBag:SendShopBuyGoodsReq(3, 1, 0, 1)");
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(5001) == dwMedicine + 1));
                Assert.Equal((dwAttack + (uint)nChange, 0, qwGold - 1000), (fAttack(), fHero().m_oExclusiveEquipAttrChange.Count, BRAVANIA.Player.Instance.GetGold()));
                // An inherit of all (EHeroInheritType.ALL) from 1001 into 1002, paid in gold at GetInheritCost and global.txt's
                // InheritAwakedHeroCost, hands 1002 the equipment, skill levels and awake part (with the rerolled attack), 1001 takes 1002's; one into the
                // master itself (the inherit list leaves it out) is refused.
                qwGold = BRAVANIA.Player.Instance.GetGold() - Convert.ToUInt64(w.Lua("cost = acc.HeroDevelop:GetInheritCost(1001)", "cost")) - 200;
                w.Lua("acc.HeroDevelop:HeroInheritReq(1001, 1001, false, 2)\nacc.HeroDevelop:HeroInheritReq(1001, 1002, false, 2)");
                Func<HeroInfo> fApprentice = () => w.Core.Account.GetRawSingleHero(1002);
                Assert.True(w.FramesUntil(() => fApprentice().m_bIsAwake && !fHero().m_bIsAwake));
                Assert.Equal((qwGold, 6001u, (ushort)2, (ushort)2, nChange, 0, (ushort)1), (BRAVANIA.Player.Instance.GetGold(), fApprentice().m_oEquipInfo[EEquipPart.EQUIP_PART_WEAPON].m_dwEquipID,
                    fApprentice().m_oSkillLevel[0].m_wSkillLevel, fApprentice().m_wExclusiveEquipLevel, fApprentice().m_oExclusiveEquipAttr[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK],
                    fHero().m_oEquipInfo.Count, fHero().m_oSkillLevel[0].m_wSkillLevel));
            }
        }

        [Fact]
        public void C8_Red_dots_show_and_shop_rank_arena_mail_team_friends_guild_task_escort_and_charge_package_requests_are_answered_and_tell_Lua()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                // The red dots the home screen shows (noticetag.txt's tags), each counted up its parents to the root: the
                // unread welcome mail, the day's sign-in, no level reward below level 1; a dot on each hero, in the menu.
                Assert.Equal("110;112;34", w.Lua(StartWorld.LuaUI + "local function Dot(t, i) return core.NoticeProcessor:GetNoticeNode(ENoticeType['NOTICE_TYPE_' .. t], i or 0).NoticeValue end\n"
                    + "dots = Dot('MAIL') .. Dot('SIGN') .. Dot('LEVEL_REWARD') .. ';' .. Dot('ONE_HERO', 1001) .. Dot('ONE_HERO', 1002) .. Dot('ALL_HEROS') .. ';' .. Dot('MENU') .. Dot('ROOT')", "dots"));
                // No level goods are shipped (common/LevelGoods.txt, common/ShenLevelGoods.txt): neither goods dot shows.
                Assert.Equal("falsefalse", w.Lua("goodsDots = tostring(core.NoticeProcessor:HasLimitLevelGoodsNotice()) .. tostring(core.NoticeProcessor:HasShenLevelGoodsNotice())", "goodsDots"));
                string strLua = StartWorld.LuaUI;
                foreach (string strType in new string[] { "UpdateShopGoods", "GetRankList", "GetArenaMatchInfo", "ReadMail", "FriendListUpdate", "ApplyForGuildReturn", "CreateGuildReturn" })
                {
                    strLua += "MessageHandler.Instance:RegisterLuaHandler(MessageType." + strType + ", Hear('" + strType + "'))\n";
                }
                strLua += "acc.ShopBag:SendOpenShopReq(3)\nacc.RankMgr:GetRankListReq(ERankType.ERT_RANK_LEVEL)\nacc.RankMgr:GetTheFirstRankReq()\nacc.ArenaMgr:GetMatchInfoReq()\n"
                    + "acc.MailBag:ReadMailReq(1)\ncore.FriendProcessor:UpdateFriends()\n"
                    + "core.GuildProcessor:ApplyForGuild(40)\ncore.GuildProcessor:CreateGuild('Sword', 1, 'ad', 'notice')\n"
                    // What the server holds: no account is named 'someone', no mail 9 nor task 1 is the account's.
                    + "local function Refused(name, code) return function(m) refused = (refused or '') .. name .. m[code]:GetHashCode() .. ';' end end\n"
                    + "MessageHandler.Instance:RegisterLuaHandler(MessageType.AfterApplyForFriend, Refused('friend', 'Result'))\ncore.FriendProcessor:ApplyForFriend('someone')\n"
                    + "MessageHandler.Instance:RegisterLuaHandler(MessageType.GetMailAttachment, Refused('mail', 'Code'))\nacc.MailBag:GetMailAttachmentReq(9)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(218, function(id, arg, res) Refused('task', 'm_eErrCode')(res) end)\nacc.TaskBag:SendDrawTaskPrizeReq(1)\n"
                    // The team's leave (PtcM2CNtf_TeamMemberLeave) and the escort's start (PtcG2CAck_StartYaBiao) as the UI hears them.
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(257, function(p) heard.TeamMemberLeave = p.m_qwLeaveMemberRoleID == acc:GetAccountID() end)\ncore.RelationProcessor:LeaveTeam()\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(153, function(p) escortStarted = p.m_bSuccess end)\n"
                    + "local heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\ncore:GetYaBiao():StartYaBiao(0, 1, true, heroes)\n"
                    // Removing someone who is no friend: refused before a request.
                    + "removeRefused = not core.FriendProcessor:RemoveFriend(77)\n"
                    // The online reward claimed (the table's first is due at once): its gold and item come.
                    + "onlineRewarded = acc.OnlineRewards:GetRewards()\n"
                    + "escort = core:GetYaBiao():RequestNewJieBiao()\n"
                    // The escort's refresh (PtcG2CNtf_UpdateYaBiaoData), and the package claims of the account, which
                    // never paid: it has no first-charge package; first charge, sum charge, month card, forever card and the
                    // VIP 1 package (its VIP level is 0) are each refused with its code; the VIP 0 package is bought.
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(325, Hear('UpdateYaBiaoData'))\ncore:GetYaBiao():RequestRefreshYaBiaoData()\n"
                    + "hasChargePackage = acc:HasChargePackage()\n"
                    + "local function Claimed(p) claims = (claims or '') .. p.m_eErrCode:GetHashCode() .. ';' end\n"
                    + "for _, id in ipairs({ 537, 541, 544, 547, 535 }) do MessageHandler.Instance:RegisterLuaProtocolHandler(id, Claimed) end\n"
                    + "acc:GiveChargePackage()\nacc:GiveSumChargePackage(0)\nacc:GiveMonthCardPackage()\nacc:GiveForeverCardPackage()\nacc:BuyVipPackage(1)\nacc:BuyVipPackage(0)\n";
                YaBiaoData oEscort = w.Core.Account.AccountInfo.m_oAccountSummary.m_oYaBiaoData;
                w.Lua(strLua, "escort");
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("heard")).Values.Count == 9 && w.Global("escortStarted") != null && "219;280;283;1;215;0;".Equals(w.Global("claims"))
                    && w.Global("refused") != null && w.Global("refused").ToString().Split(';').Length == 4));
                Assert.Equal(new string[] { "friend189", "mail75", "task65" }, w.Global("refused").ToString().Split(';').Where(r => r != "").OrderBy(r => r));
                // The YaBiao processor took the refreshed data; no package is recorded as given or bought.
                Assert.NotSame(oEscort, w.Core.Account.AccountInfo.m_oAccountSummary.m_oYaBiaoData);
                Assert.Equal(false, w.Global("hasChargePackage"));
                Assert.True(w.Core.Account.CanGiveChargePackage());
                Assert.Empty(w.Core.Account.AccountInfo.m_oAccountMainData.m_oMapHasGaveSumCharge);
                Assert.True(w.Core.Account.CanBuyVipPackage(1));
                // The VIP 0 package is recorded and paid at the VIP table's price; the account stays at VIP 0.
                Assert.False(w.Core.Account.CanBuyVipPackage(0));
                Assert.Equal((2000ul - 100, 0), (w.Core.Account.GetYuanBao(), w.Core.Account.GetVipLevel()));
                Assert.Equal(true, w.Global("escortStarted"));
                Assert.Equal(true, w.Global("removeRefused"));
                // The one who left the team is the account.
                Assert.Equal(true, ((NLua.LuaTable)w.Global("heard"))["TeamMemberLeave"]);

                CAccount oAccount = w.Core.Account;
                Assert.Equal(new uint[] { 1, 2, 3 }, oAccount.ShopBag.GetShopToShow(3).Select(g => g.GoodsID).ToArray());
                // The level ranking lists the held account, first.
                Assert.Equal("tester", oAccount.RankMgr.GetRankList(ERankType.ERT_RANK_LEVEL).Single().m_strName);
                Assert.Equal(1u, oAccount.RankMgr.GetMyRank(ERankType.ERT_RANK_LEVEL));
                Assert.True(w.FramesUntil(() => oAccount.RankMgr.GetTheFirstRank().ContainsKey(ERankType.ERT_RANK_LEVEL)));
                Assert.Equal("tester", oAccount.RankMgr.GetTheFirstRank()[ERankType.ERT_RANK_LEVEL].m_strName);
                Assert.Null(oAccount.TaskBag.GetTaskByTaskID(1));
                Assert.Equal(true, w.Global("onlineRewarded"));
                Assert.True(w.FramesUntil(() => BRAVANIA.Player.Instance.GetItemCount(5001) == 1));
                Assert.Equal(10200ul, BRAVANIA.Player.Instance.GetGold());
                Assert.Null(oAccount.OnlineRewards.QueryCurrentRewards());
                Assert.Equal(1000, w.Core.GetYaBiao().GetNewJieBiaoCost());
                // The mail the account holds (the settings' welcome mail): its claim gives its gold and item, and it stays
                // listed, emptied.
                w.Lua("local mails = acc.MailBag:GetMailList()\nwelcome = mails.Count .. ':' .. mails[0].m_strMailName\nacc.MailBag:GetAllAttachmentReq()", "welcome");
                Assert.Equal("1:Welcome", w.Global("welcome"));
                Assert.True(w.FramesUntil(() => w.Global("refused").ToString().EndsWith("mail0;")));
                Assert.Equal((10300ul, 2), (BRAVANIA.Player.Instance.GetGold(), (int)BRAVANIA.Player.Instance.GetItemCount(5001)));
                Assert.Equal(0, oAccount.MailBag.GetMailList().Single().m_nGold);
            }
        }

        [Fact]
        public void B12_World_private_and_battle_team_chat_come_back_from_the_server_and_show_and_a_voice_plays()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                string strLua = StartWorld.LuaUI
                    + "MessageHandler.Instance:RegisterLuaHandler(MessageType.ChatMsgComing, function(m) shown = (shown or '') .. m.Msg.SourceName .. ':' .. m.Msg.Text .. ';' end)\n"
                    + "core.ChatProcessor:SendMessage(EChatChannel.CC_WORLD:GetHashCode(), 'hello all', nil, 0, 0)\n"
                    + "core.ChatProcessor:SendMessage(EChatChannel.CC_PRIVATE:GetHashCode(), 'psst', nil, 9, 0)\n"
                    // No such channel: nothing goes out.
                    + "core.ChatProcessor:SendMessage(999, 'lost', nil, 0, 0)\n";
                w.Lua(strLua, "shown");
                Assert.True(w.FramesUntil(() => "tester:hello all;tester:psst;".Equals(w.Global("shown"))));
                Assert.Equal(9ul, w.Core.ChatProcessor.GetMessages((int)EChatChannel.CC_PRIVATE).Single().TargetID);

                // In a battle the team's channel shows on the battle UI and plays its voice: the guard's team (a message
                // to the world channel stays out), then the friend boss's, sent to the game server.
                w.Lua("heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\n"
                    + "voice = luanet.import_type('System.Collections.Generic.List`1[System.Byte]')()\nvoice:Add(1)\nvoice:Add(2)\n"
                    + "core.GuardProcessor:SingleChallengeEnterScene(204, heroes)");
                Func<string> fShown = () => GameObject.Find("UI_Battle_Sound(Clone)") == null ? null : JobWorld.Label(GameObject.Find("UI_Battle_Sound(Clone)"), "Messenger_info/Text");
                Assert.True(w.Host.Run(15f, () => fShown() != null && GameObject.Find("UI_Loading_Fade(Clone)") == null));
                AndroidJavaObject.Calls.Clear();
                w.Lua("core.ChatProcessor:SendMessage(EChatChannel.CC_TEAM:GetHashCode(), 'on me', voice, 0, 2)\n"
                    + "core.ChatProcessor:SendMessage(EChatChannel.CC_WORLD:GetHashCode(), 'hello again', nil, 0, 0)");
                Assert.True(w.FramesUntil(() => w.Core.ChatProcessor.GetMessages((int)EChatChannel.CC_WORLD).Count == 2));
                Assert.Equal("[ffff00]tester[-][00ff00]:[-][ffffff]on me", fShown());
                Assert.Single(AndroidJavaObject.Calls, c => c.EndsWith(".PlayAudio"));
                w.Leave();
                w.Lua("CoreProxy.RequestEnterScene(205, CoreCallBack.Instance.OnEnterSceneDelegate)");
                Assert.True(w.Host.Run(15f, () => fShown() != null && GameObject.Find("UI_Loading_Fade(Clone)") == null && w.Core.Scene.MapID == 205));
                w.Lua("core.ChatProcessor:SendMessage3v3(EChatChannel.CC_SUMMON_BOSS:GetHashCode(), 'boss', voice, 0, 2)");
                Assert.True(w.FramesUntil(() => fShown() != null && fShown().EndsWith("boss")));
                Assert.Equal("[ffff00]tester[-][00ff00]:[-][ffffff]boss", fShown());
                core.chat.ChatMessage oVoice = w.Core.ChatProcessor.GetMessages((int)EChatChannel.CC_SUMMON_BOSS).Single();
                Assert.Equal(new byte[] { 1, 2 }, System.IO.File.ReadAllBytes(System.IO.Path.Combine(Application.persistentDataPath, "Voice", oVoice.SourceID + "_" + oVoice.Time)));
            }
        }

        [Fact]
        public void B13_Each_guild_map_entered_as_the_guild_UI_enters_it_brings_up_its_screen_and_the_camp_sends_a_red_packet()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                // The guild screen loads the account's guild; its camp button enters the guild camp with a hero.
                w.Lua(StartWorld.LuaUI + "heroes = luanet.import_type('System.Collections.Generic.List`1[System.UInt32]')()\nheroes:Add(1001)\n"
                    + "MessageHandler.Instance:RegisterLuaRpcHandler(848, function(id, arg, res) given = res.m_eResult end)\n"
                    + "for _, id in ipairs({740, 910, 1274}) do MessageHandler.Instance:RegisterLuaRpcHandler(id, Hear('r' .. id)) end\n"
                    + "core.GuildProcessor:UpdateMyGuild()\n");
                Assert.True(w.FramesUntil(() => w.Core.GuildProcessor.GetGuildData() != null));
                w.Lua("core.GuildProcessor:RequestEnterGuildCamp(1001)");
                // The screens on the battle UI (looked up without the blank art's making a missing one).
                T Screen<T>() => BRAVANIA.PVEState.Instance.BattleUI == null ? default(T) : BRAVANIA.PVEState.Instance.BattleUI.GetComponents<T>().FirstOrDefault();
                Func<BRAVANIA.RedPacket> fPacket = Screen<BRAVANIA.RedPacket>;
                Assert.True(w.Host.Run(15f, () => fPacket() != null && fPacket().m_packetUI != null));
                Assert.Equal(201, w.Core.Scene.MapID);
                // The camp's rank poll is answered: five questions left to answer.
                Transform oInfo = BRAVANIA.PVEState.Instance.BattleUI.transform.Find("Guild_Bonfire/InfoAP").GetChild(0);
                Assert.True(w.FramesUntil(() => JobWorld.Label(oInfo.gameObject, "UI_Guild_Bonfire_TopRank/Player/Time/Number") == "5"));

                // The camp's red packet button opens the menu, its first button the sending page; a count above the
                // amount is refused before anything is sent, then a packet is sent and its answer heard.
                UICamera.Notify(oInfo.Find("HB_bn").gameObject, "OnClick", null);
                Transform oBonus = fPacket().transform.Find("UI_Guild_Bonus_Main(Clone)/Bonus");
                UICamera.Notify(oBonus.Find("HB_Main/bn01").gameObject, "OnClick", null);
                GameObject oSend = oBonus.Find("HB_Info/FS_bn").gameObject;
                BRAVANIA.Client.UIProxy.SetInputboxText(oBonus.Find("HB_Info/Number/Inputbox").gameObject, "20");
                BRAVANIA.Client.UIProxy.SetInputboxText(oBonus.Find("HB_Info/Money/Inputbox").gameObject, "10");
                UICamera.Notify(oSend, "OnClick", null);
                Assert.Equal(BRAVANIA.MultiLang.GetText("红包金额小于红包个数"), JobWorld.Label(BRAVANIA.Client.Instance.UIAttach, "UI_TextTip(Clone)/Info/Text"));
                BRAVANIA.Client.UIProxy.SetInputboxText(oBonus.Find("HB_Info/Number/Inputbox").gameObject, "2");
                UICamera.Notify(oSend, "OnClick", null);
                Assert.True(w.FramesUntil(() => w.Global("given") != null));
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, w.Global("given"));
                Assert.Equal(BRAVANIA.MultiLang.GetText("发送成功"), JobWorld.Label(BRAVANIA.Client.Instance.UIAttach, "UI_TextTip(Clone)/Info/Text"));
                // The camp's quiz, started as the guild UI starts it: each question shows, and the hero's answer is the
                // area it stands in when the question's time is up: area 1 answers A (right: it scores), between the areas
                // nothing is sent, area 2 answers B (wrong: no score); the quiz ends after its last, counted (1/5) to (5/5).
                Transform oTips = BRAVANIA.PVEState.Instance.BattleUI.transform.Find("Guild_Bonfire/TipsAP").GetChild(0);
                Func<string, bool> fShows = strText => JobWorld.Label(oTips.gameObject, "Text/Text").EndsWith(strText);
                BRAVANIA.Role oHero = BRAVANIA.UserControl.Instance.CurrentHero;
                Func<float, float, string, bool> fWalk = (fX, fZ, strLua) =>
                {
                    w.Lua("UserControl.Instance.CurrentHero.Move:StartMoveByPoint(Vector2(" + fX + ", " + fZ + "), true)\n" + strLua);
                    return w.FramesUntil(() => Vector2.Distance(oHero.GetHorizontalPosition(), new Vector2(fX, fZ)) < 0.5f);
                };
                Assert.True(fWalk(16, 24, "MessageHandler.Instance:RegisterLuaRpcHandler(869, function(id, arg, res) answers = (answers or '') .. arg.m_strAnswer .. res.m_dwScore .. ';' end)\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(843, Hear('finished'))"));
                w.Lua("core.GuildProcessor:RequestStartAnswerQuestion()");
                Assert.True(w.FramesUntil(() => fShows("(1/5)What does the Swordsman fight with?")));
                Assert.True(w.FramesUntil(() => "A10;".Equals(w.Global("answers"))));
                Assert.True(fWalk(20, 24, ""));
                Assert.True(w.Host.Run(10f, () => fShows("Where is the quiz held?")));
                Assert.True(fWalk(24, 24, ""));
                Assert.True(w.Host.Run(10f, () => fShows("(5/5)What does a right answer give?")));
                Assert.True(w.FramesUntil(() => ((NLua.LuaTable)w.Global("heard"))["finished"] != null));
                Assert.Equal("A10;B0;B0;B0;", w.Global("answers"));
                Assert.False(w.Core.GuildProcessor.isQuestionRunning());
                // The rank poll: the account's score, and four answers given of the five it may give.
                Assert.True(w.FramesUntil(() => JobWorld.Label(oInfo.gameObject, "UI_Guild_Bonfire_TopRank/Player/Number/Number") == "10"
                    && JobWorld.Label(oInfo.gameObject, "UI_Guild_Bonfire_TopRank/Player/Time/Number") == "1"));
                // The camp's exit button leaves it for the home map.
                UICamera.Notify(oInfo.Find("Quit_bn").gameObject, "OnClick", null);
                w.Home();

                // The guild war, the guild boss, the guard and the friend's boss, each entered from the home map: each
                // screen comes up and its poll is answered (the war's report sets up its teams).
                Func<string, Func<bool>, bool> fEnter = (strEnter, bShown) =>
                {
                    w.Lua(strEnter);
                    return w.Host.Run(15f, () => BRAVANIA.PVEState.Instance.BattleUI != null && bShown());
                };
                Func<string, bool> fHeard = id => ((NLua.LuaTable)w.Global("heard"))[id] != null;
                // The war's pause button is shown only once the scene starts, which may come after the war's report.
                Assert.True(fEnter("core.GuildProcessor:ReqEnterWar(9986, heroes)", () => BRAVANIA.WarUI.Instance != null && BRAVANIA.WarUI.Instance.IsTeamInited
                    && BRAVANIA.PVEState.Instance.BattleUI.transform.Find("Center_bn/Grid/pause").gameObject.activeSelf));
                // The war's pause menu polls the war's status and shows its three maps (the account in the first); its
                // resume button closes it, its main menu button leaves the war.
                Transform oBattle = BRAVANIA.PVEState.Instance.BattleUI.transform;
                GameObject oPause = oBattle.Find("UI_pause(Clone)").gameObject;
                UICamera.Notify(oBattle.Find("Center_bn/Grid/pause").gameObject, "OnClick", null);
                Func<string, string> fMaps = strPath => string.Join(";", new string[] { "01", "02", "03" }.Select(i => JobWorld.Label(oPause, "Info/" + i + "/" + strPath)));
                Assert.True(w.FramesUntil(() => fMaps("Name/Info") == "Guild War 1;Guild War 2;Guild War 3"));
                Assert.Equal(new string[] { "0;0;0", "0;0;0", "1;0;0", "0;0;0" }, new string[] { "Red/Number", "Blue/Number", "Info/Red", "Info/Blue" }.Select(fMaps));
                UICamera.Notify(oPause.transform.Find("Return_bn").gameObject, "OnClick", null);
                Assert.False(oPause.activeSelf);
                UICamera.Notify(oBattle.Find("Center_bn/Grid/pause").gameObject, "OnClick", null);
                UICamera.Notify(oPause.transform.Find("main_bn").gameObject, "OnClick", null);
                w.Home();
                // Back in the war, its hero is the stand-in's unit: dead, its slot opens the team panel, and its revive
                // (what the slot sends once the count-down is over) names that unit: the slot refreshed, the revive
                // counted. Three (global.txt's GuildWarMaxReviveCount), the fourth refused.
                Assert.True(fEnter("core.GuildProcessor:ReqEnterWar(9986, heroes)", () => BRAVANIA.WarUI.Instance != null && BRAVANIA.WarUI.Instance.IsTeamInited
                    && w.Core.Account.BattleHeros.Single().ClientRole != null));
                CUnit oUnit = w.Core.Account.BattleHeros.Single();
                core.unit.IAttributes oHP = (core.unit.IAttributes)oUnit.GetComponent(core.unit.EUnitComponentType.Attribute);
                Transform oTeam = BRAVANIA.PVEState.Instance.BattleUI.transform.Find("UI_GuildWar_Mission_Team(Clone)");
                Func<bool> fKill = () => { oHP[EAttribute.ATTR_HP] = 0; return w.FramesUntil(() => oTeam.gameObject.activeSelf); };
                // Past the second after its death (its dead timer run), the revived hero is in the scene and controlled.
                Func<bool> fOnField = () => !oUnit.m_oDeadTimer.HasWait() && oUnit.Scene != null && oUnit.ClientRole != null
                    && BRAVANIA.UserControl.Instance.CurrentHero == oUnit.ClientRole;
                // A death doesn't end the fight: the battle UI is still up and a joystick drag (as in a mission) moves the revived hero.
                Func<bool> fDrag = () =>
                {
                    BRAVANIA.Role oRole = BRAVANIA.UserControl.Instance.CurrentHero;
                    Vector2 vFrom = oRole.GetHorizontalPosition();
                    w.Lua("Engine.PressMouse(200, 300)");
                    Assert.True(w.Host.Run(1f, () => Input.GetMouseButton(0)));
                    w.Lua("Engine.MoveMouse(400, 300)");
                    bool bMoved = w.Host.Run(5f, () => Vector2.Distance(vFrom, oRole.GetHorizontalPosition()) > 1f);
                    w.Lua("Engine.ReleaseMouse()");
                    return bMoved && BRAVANIA.PVEState.Instance.BattleUI.activeSelf;
                };
                for (int i = 0; i < 3; i++)
                {
                    Assert.True(fKill());
                    w.Lua("core.GuildProcessor:ReviveHero(1001)");
                    Assert.True(w.FramesUntil(() => !oTeam.gameObject.activeSelf && !oHP.IsDead && oTeam.Find("HeroGrid").GetChild(0).Find("HP_pr").gameObject.activeSelf && fOnField()));
                }
                Assert.True(fDrag());
                Assert.True(fKill());
                w.Lua("core.GuildProcessor:ReviveHero(1001)");
                Assert.False(w.Host.Run(1f, () => !oHP.IsDead));
                Assert.Equal(BRAVANIA.MultiLang.GetTextF("复活次数 {0}/{1}", 0, 3), JobWorld.Label(oTeam.Find("HeroGrid").GetChild(0).gameObject, "Times/Text"));
                Assert.Equal(3, w.Core.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oReviveCount[1001]);
                w.Leave();
                Assert.True(fEnter("core.GuildProcessor:RequestEnterBossMap(1, heroes)", () => BRAVANIA.PVEState.Instance.IsGuildBoss() && fHeard("r740")));
                // The boss's dead hero (once on the field) revived by its revive button, for
                // guild/GuildBossHeroRevive.txt's 10 yuan bao.
                Assert.True(w.FramesUntil(() => w.Core.Account.BattleHeros.Single().ClientRole != null));
                ulong qwYuanBao = w.Core.Account.GetYuanBao();
                oUnit = w.Core.Account.BattleHeros.Single();
                oHP = (core.unit.IAttributes)oUnit.GetComponent(core.unit.EUnitComponentType.Attribute);
                oHP[EAttribute.ATTR_HP] = 0;
                GameObject oRevive = BRAVANIA.PVEState.Instance.BattleUI.transform.Find("UI_pause02(Clone)").gameObject;
                Assert.True(w.FramesUntil(() => oHP.IsDead && oRevive.activeSelf));
                UICamera.Notify(oRevive.transform.Find("Return_bn").gameObject, "OnClick", null);
                Assert.True(w.FramesUntil(() => !oHP.IsDead && w.Core.Account.GetYuanBao() == qwYuanBao - 10
                    && w.Core.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oReviveCount[1001] == 1 && fOnField()));
                Assert.True(fDrag());
                w.Leave();
                Assert.True(fEnter("core.GuardProcessor:SingleChallengeEnterScene(204, heroes)", () => Screen<BRAVANIA.GuardUI>() != null && fHeard("r910")));
                w.Leave();
                Assert.True(fEnter("CoreProxy.RequestEnterScene(205, CoreCallBack.Instance.OnEnterSceneDelegate)", () => Screen<BRAVANIA.FriendBossDamageRankUI>() != null && fHeard("r1274")));
                Assert.Equal(205, w.Core.Scene.MapID);
                Assert.True(BRAVANIA.Client.Instance.UIAttach.transform.Find("UI_Guild_Boss_TopRank(Clone)").gameObject.activeSelf);
                w.Leave();
                Assert.Null(Engine.LastException);
            }
        }

        [Fact]
        public void C8_Dian_jin_box_rush_sign_in_seven_days_lottery_and_stamina_pay_and_give_as_their_tables_say_and_refuse_a_second_time()
        {
            using (StartWorld w = new StartWorld())
            {
                w.LogIn();
                CAccount oAccount = w.Core.Account;
                Func<string, string> fCodes = strName => (string)((NLua.LuaTable)w.Global("codes"))[strName];
                Func<(ulong, ulong, uint)> fHeld = () => (BRAVANIA.Player.Instance.GetGold(), oAccount.GetYuanBao(), BRAVANIA.Player.Instance.GetItemCount(5001));
                // Each answer's code is kept under its job's name; a request only the Lua UI sends goes as its template.
                w.Lua(StartWorld.LuaUI + "codes = {}\nfunction Code(name, field) return function(p) codes[name] = (codes[name] or '') .. p[field]:GetHashCode() .. ';' end end\n"
                    + "function Send(id, fields) local p = core:GetSendProtocolTemplate(id) for k, v in pairs(fields or {}) do p[k] = v end core:SendProtocol(p, false) end\n"
                    + "function OnRpc(id, name, field) MessageHandler.Instance:RegisterLuaRpcHandler(id, function(i, arg, res) Code(name, field)(res) end) end\n"
                    // Dian jin: one a day at VIP 0, the second refused.
                    + "MessageHandler.Instance:RegisterLuaHandler(MessageType.DianJinResult, function(m) codes.dianJin = (codes.dianJin or '') .. m.m_oDianJinRes.m_eResult:GetHashCode() .. ';' end)\n"
                    + "core.DianJinProcessor:DianJin(1)\ncore.DianJinProcessor:DianJin(1)\n");
                Assert.Equal((1u, 10u, 1000u), (w.Core.DianJinProcessor.GetMaxDianJinCount(), w.Core.DianJinProcessor.GetDianJinSpendYuanBaoCount(1), w.Core.DianJinProcessor.GetDianJinGoldCount(1)));
                Assert.True(w.FramesUntil(() => fCodes("dianJin") == "0;210;"));
                Assert.Equal((11000ul, 1990ul, 0u), fHeld());
                Assert.Equal((1u, 1), (w.Core.DianJinProcessor.GetAccountDianJinInfo().m_dwDianJinCount, w.Core.DianJinProcessor.DianJinrRecord.Count));
                // The box rush is open; one box is paid in yuan bao for its drop, ten have no row; the global reward of
                // one box opened gives its drop, that of two, which no one opened, is refused.
                w.Lua("box = core:GetCrazyOpenBox()\nboxOpen = box:IsOpen()\nOnRpc(1459, 'box', 'm_eResult')\nbox:OpenBox(1)\nbox:OpenBox(10)\n"
                    + "box:GetGlobalReward(1)\nbox:GetGlobalReward(2)\nbox:GetAccountInfo()\nbox:GetGlobalInfo()\n");
                Assert.True(w.FramesUntil(() => fCodes("box") == "0;70;" && w.Core.GetCrazyOpenBox().GetDailyCount() == 1 && w.Core.GetCrazyOpenBox().CanGetGlobalReward(1) == 2));
                Assert.Equal(true, w.Global("boxOpen"));
                Assert.Equal(ECliRetCode.ECRC_CRAZY_OPEN_BOX_GLOBAL_COUNT_NOT_ENOUGH, w.Core.GetCrazyOpenBox().LastGetGlobalResult);
                Assert.Equal((11200ul, 1970ul, 2u), fHeld());
                Assert.Equal(100, w.Core.GetCrazyOpenBox().LastOpenBoxDropInfo.m_nGold);
                // Sign-in: the month's first day's gold, and the sign's red dot goes; a second sign the same day refused.
                w.Lua("MessageHandler.Instance:RegisterLuaProtocolHandler(499, Code('sign', 'm_eErrCode'))\nSend(447)\nSend(447)\n");
                Assert.True(w.FramesUntil(() => fCodes("sign") == "0;216;" && !oAccount.CanSignNotice()));
                Assert.Equal(0, w.Core.NoticeProcessor.GetNoticeNode(ENoticeType.NOTICE_TYPE_SIGN).NoticeValue);
                Assert.Equal(1, oAccount.AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wSignCount);
                Assert.Equal((11300ul, 1970ul, 2u), fHeld());
                // The seven days: day 1's login reward once, its charge reward unpaid; day 1's package bought, day 2's has no row.
                w.Lua("MessageHandler.Instance:RegisterLuaProtocolHandler(455, Code('login', 'm_eResult'))\nMessageHandler.Instance:RegisterLuaProtocolHandler(789, Code('package', 'm_eErrCode'))\n"
                    + "Send(454, { m_wDay = 1 })\nSend(454, { m_wDay = 1 })\nSend(454, { m_wDay = 1, m_bIsCharge = true })\nSend(788, { m_wDay = 1 })\nSend(788, { m_wDay = 2 })\n"
                    // The daily tasks' first activity box: the account has no activity yet.
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(531, Code('activityBox', 'm_eErrCode'))\nacc.TaskBag:DrawBoxPrizeReq(1)\n");
                Assert.True(w.FramesUntil(() => fCodes("login") == "0;218;219;" && fCodes("package") == "0;70;" && fCodes("activityBox") == "273;" && !oAccount.CanDailyBenefitNotice(1)));
                Assert.True(w.FramesUntil(() => fHeld() == (11600ul, 1920ul, 4u)));
                Assert.False(oAccount.CanBuyPackageNotice(1));
                // The lottery: the day's free yuan bao draw (lottery.txt's FreeYuanbaoRefresh), then one paid, each for its
                // drop; ten gold draws want ten tickets.
                Assert.True(oAccount.CanYuanbaoLotteryNotice());
                w.Lua("MessageHandler.Instance:RegisterLuaHandler(MessageType.Lottery, Code('lottery', 'Code'))\nfor i = 1, 2 do Send(192, { m_eLotteryType = ELotteryType.ELT_USE_YUANBAO_ONCE }) end\n"
                    + "Send(192, { m_eLotteryType = ELotteryType.ELT_USE_GOLD_TEN })\n");
                Assert.True(w.FramesUntil(() => fCodes("lottery") == "0;0;84;" && oAccount.AccountInfo.m_oAccountMainData.m_oLottery.m_dwUseYuanbaoCount == 2));
                Assert.True(w.FramesUntil(() => fHeld() == (11800ul, 1820ul, 6u)));
                Assert.False(oAccount.CanYuanbaoLotteryNotice());
                // Stamina: a time's claim once, a buy once at VIP 0; no past day to buy back; the history answered.
                w.Lua("MessageHandler.Instance:RegisterLuaProtocolHandler(610, Code('claim', 'm_eErrCode'))\nSend(609, { m_wTimeID = 1 })\nSend(609, { m_wTimeID = 1 })\n"
                    + "OnRpc(216, 'buy', 'm_eErrCode')\ncore:CallRpc(216, core:GetSendProtocolTemplate(216), false)\ncore:CallRpc(216, core:GetSendProtocolTemplate(216), false)\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(1209, Code('rebuy', 'm_eResult'))\ncore.CReBuyMgr:BuyTiLi(1)\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(1206, Hear('history'))\ncore.CReBuyMgr:RefreshData()\n"
                    // The other requests a screen waits for: the national welfare (no row), the first charge's reward, the collection.
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(568, Code('welfare', 'm_eResult'))\nSend(566, { m_dwPeopleCount = 10 })\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(433, Hear('chargeReward'))\nSend(434)\nMessageHandler.Instance:RegisterLuaProtocolHandler(680, Hear('collection'))\nSend(727)\n"
                    // A guild war hero revived outside (a hero the account doesn't hold is not), and a guild challenge's yuan bao paid.
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(1014, Hear('revive'))\ncore.GuildProcessor:ReviveHeroOutSideWar(9)\ncore.GuildProcessor:ReviveHeroOutSideWar(1001)\n"
                    + "MessageHandler.Instance:RegisterLuaProtocolHandler(957, Code('challenge', 'm_eResult'))\ncore.GuildProcessor:ReqAddChallengeYuanBao(10)\n");
                Assert.True(w.FramesUntil(() => fCodes("claim") == "0;218;" && fCodes("buy") == "0;71;" && fCodes("rebuy") == "1;" && fCodes("welfare") == "269;"
                    && fCodes("challenge") == "0;" && ((NLua.LuaTable)w.Global("heard")).Values.Count == 4));
                // The stamina, the day's buys and the times claimed (bit 1: time 1) as the client keeps them.
                Assert.Equal((120, 1, 2), (oAccount.GetTili(), oAccount.AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wTodayBuyTiLiCount, oAccount.AccountInfo.m_oAccountMainData.m_btTimeReceive));
                Assert.Equal((11800ul, 1760ul, 6u), fHeld());
                Assert.Equal((1001u, 1), oAccount.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oReviveCount.Select(kv => (kv.Key, (int)kv.Value)).Single());
                Assert.Null(Engine.LastException);
            }
        }
    }
}
