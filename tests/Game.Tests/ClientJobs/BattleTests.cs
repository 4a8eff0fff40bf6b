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
        [Fact]
        public void B8_PVEState_makes_Roles_for_the_units_and_the_attack_button_casts()
        {
            using (JobWorld w = new JobWorld())
            {
                w.EnterBattle();
                Role hero = UserControl.Instance.CurrentHero;
                Assert.NotNull(hero);
                Assert.Same(w.World.Core.Account.CurHero, hero.CoreUnit);
                Assert.All(w.World.Core.Scene.GetAllUnits(), u => Assert.IsType<Role>(u.ClientRole));
                IAttributes npc = (IAttributes)w.World.Core.Scene.GetAllUnits().Single(u => u.UnitType == EUnitType.EUT_NPC)
                    .GetComponent(EUnitComponentType.Attribute);
                int hp = npc[EAttribute.ATTR_HP];

                System.Collections.Generic.List<EMoveState> oOperations = new System.Collections.Generic.List<EMoveState>();
                w.World.Core.MessageDispatcher.AddHandler(global::core.message.MessageType.PlayerOperate, m => oOperations.Add(((PlayerOperateMessage)m).MoveState));
                // A unit takes no orders for its first 900 ms (wall clock) in the scene.
                System.Threading.Thread.Sleep(950);
                UICamera.Notify(PVEState.Instance.GetSkillButton().GetAttackButtonUI(), "OnPress", true);
                w.Frames(10, true);

                Assert.Equal(hp - 100, npc[EAttribute.ATTR_HP]);
                // The player's cast is an operation the auto-attack AI hears of.
                Assert.Equal(new[] { EMoveState.CastSkill }, oOperations);
                Assert.Null(Engine.LastException);
            }
        }

        [Fact]
        public void B8_The_hero_bar_shows_its_tolerance_segments()
        {
            using (JobWorld w = new JobWorld(d => d.Write("Role.txt", "c\r\nID\tUnitType\tNpcType\tHP\tFactionID\tRegularSkill\tStarLevel\tTolerance1\tTolerance2\r\n"
                + "1001\tEUT_HERO\tENT_INVALID_NPC\t1000\t1\t101\t1\t40\t60\r\n1002\tEUT_HERO\tENT_INVALID_NPC\t800\t1\t101\t1\t0\t0\r\n")))
            {
                w.EnterBattle();
                // Fences 0, 40 and 100: the mark between the two segments stands at 0.4 of the bar.
                Assert.Equal(0.4f, GameObject.Find("Head_L(Clone)").transform.Find("Player_Info/Player_DP/PR03/pr_bg").GetComponent<UIProgressBar>().value);
                Assert.Null(Engine.LastException);
            }
        }

        [Fact]
        public void B8_A_boss_is_among_the_enemies_the_battle_reads()
        {
            using (JobWorld w = new JobWorld(d => d.Write("Role.txt",
                System.IO.File.ReadAllText(System.IO.Path.Combine(d.m_strRoot, "Tables/Role.txt")).Replace("ENT_NORMAL_NPC", "ENT_BOSS"))))
            {
                w.EnterBattle();
                CUnit boss = w.World.Core.Scene.GetAllUnits().Single(u => u.NpcType == ENpcType.ENT_BOSS);
                // The arrows to off-screen enemies, the collisions and the drops read NPCList.
                Assert.Equal(new[] { boss.ClientRole }, PVEState.Instance.NPCList);
            }
        }
    }
}
