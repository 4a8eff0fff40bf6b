/*
 * Checks how the player's hero data reaches the UI: lookups on Player, the equipment list from
 * HeroDevelopProxy, and the head widget that UIProxy.SetHeroInfo builds from a HeroInfo.
 */
using System.Collections.Generic;
using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    [Collection("Core")]
    public class HeroDataTests
    {
        [Fact]
        public void B14_Player_HeroDevelopProxy_and_UIProxy_give_the_UI_the_accounts_heroes()
        {
            using (JobWorld w = new JobWorld())
            {
                // 1002 is an owned hero. The test later edits this object in place and reads it
                // back through the proxies.
                HeroInfo oHero = Player.Instance.GetHeroInfo(1002);
                // A role the account lacks is drawn as a level 1 placeholder; no role at all, nothing.
                Assert.Equal(1, Player.Instance.GetHeroInfo(2001, true).m_wLevel);
                Assert.Null(Player.Instance.GetHeroInfo(2001));
                Assert.Null(Player.Instance.GetHeroInfo(3001, true));
                // The home team, empty on the account, is filled from the owned heroes.
                Assert.Equal(new uint[] { 1001, 1002 }, Player.Instance.GetHomeHeroIDList());

                // Puts one weapon into the hero's own equipment map.
                oHero.m_oEquipInfo[EEquipPart.EQUIP_PART_WEAPON] = new EquipData { m_dwEquipID = 9, m_wEquipLevel = 3 };
                List<KeyValuePair<EEquipPart, EquipData>> oEquips = HeroDevelopProxy.GetEquipData(1002);
                Assert.Equal(9u, Assert.Single(oEquips).Value.m_dwEquipID);
                // Clearing the returned list leaves the hero's map with its single entry, so the
                // list is a separate collection and not the map itself.
                oEquips.Clear();
                Assert.Single(oHero.m_oEquipInfo);

                oHero.m_wStarLevel = 3;
                GameObject oHead = BRAVANIA.Client.UIProxy.SetHeroInfo(new GameObject("slot"), oHero, false, false, false, false, false);
                // The head shows the hero's level as label text.
                Assert.Equal("5", JobWorld.Label(oHead, "Lv/Number"));
                Transform oStars = oHead.transform.Find("Star");
                // With star level 3, exactly three children of Star are active.
                Assert.Equal(3, System.Linq.Enumerable.Count(System.Linq.Enumerable.Range(0, oStars.childCount), i => oStars.GetChild(i).gameObject.activeSelf));
                // No exception reached the engine while the UI was built.
                Assert.Null(Engine.LastException);
            }
        }
    }
}
