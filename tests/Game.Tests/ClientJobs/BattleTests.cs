using System.Linq;
using BRAVANIA;
using core.unit;
using GameCore;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    [Collection("Core")]
    public class BattleTests
    {
        // As the Lua flow: the map is set and the battle entered when the core enters the scene, the battle UI once
        // the units are in.
        private static void EnterBattle(JobWorld w)
        {
            // The game's Lua (not shipped) draws the portraits the battle UI asks it for.
            LuaScriptMgr.Instance.DoString("import('BRAVANIA', 'BRAVANIA')\n"
                + "function gSetHeroInfo2(attach, info, grey, hideStar, fixed) return Client.UIProxy:SetHeroInfo(attach, info, grey, hideStar, false, false, false) end");
            CoreCallBack.Instance.OnEnterSceneDelegate = wMapID => { PVEState.Instance.CurrentMap = wMapID; PVEState.Instance.Enter(); };
            CoreCallBack.Instance.OnAfterEnterSceneDelegate = wMapID =>
                PVEState.Instance.InitUI(BRAVANIA.Client.UIProxy.AttachtUI("UI/Battle/UI_Battle"), null);
            w.World.EnterScene();
            w.Frames(5, true);
        }

        [Fact]
        public void B8_PVEState_makes_Roles_for_the_units_and_the_attack_button_casts()
        {
            using (JobWorld w = new JobWorld())
            {
                EnterBattle(w);
                Role hero = UserControl.Instance.CurrentHero;
                Assert.NotNull(hero);
                Assert.Same(w.World.Core.Account.CurHero, hero.CoreUnit);
                Assert.All(w.World.Core.Scene.GetAllUnits(), u => Assert.IsType<Role>(u.ClientRole));
                IAttributes npc = (IAttributes)w.World.Core.Scene.GetAllUnits().Single(u => u.UnitType == EUnitType.EUT_NPC)
                    .GetComponent(EUnitComponentType.Attribute);
                int hp = npc[EAttribute.ATTR_HP];

                // A unit takes no orders for its first 900 ms (wall clock) in the scene.
                System.Threading.Thread.Sleep(950);
                UICamera.Notify(PVEState.Instance.GetSkillButton().GetAttackButtonUI(), "OnPress", true);
                w.Frames(10, true);

                Assert.Equal(hp - 100, npc[EAttribute.ATTR_HP]);
                Assert.Null(Engine.LastException);
            }
        }
    }
}
