using System.Linq;
using GameCore;
using OBBENOR;
using core.skill;
using core.unit;
using Xunit;

namespace Game.Tests.Core
{
    [Collection("Core")]
    public class CoreTests
    {
        private class CountTimer : CTimer
        {
            public int m_nCount;
            public override void OnTimer() { m_nCount++; }
        }

        private static int Hp(CUnit pUnit)
        {
            return ((IAttributes)pUnit.GetComponent(EUnitComponentType.Attribute))[EAttribute.ATTR_HP];
        }

        [Fact]
        public void C3_Core_init_completes_on_written_tables_and_ProcessMsg_advances_time()
        {
            using (CoreWorld w = new CoreWorld())
            {
                w.Init();
                Assert.Equal("", string.Join("\n", w.m_oLog.m_oLines));
                Assert.NotNull(w.Core.ChapterMgr);
                Assert.Equal("127.0.0.1", w.Core.ServerCfgMgr.GetServerCfg(1).m_strIP);

                CountTimer oTimer = new CountTimer();
                w.Core.TimerMgr.SetTimer(oTimer, "count", 100, 1);
                CSingletonCore.Instance().ProcessMsg(1050, false);
                Assert.Equal(1050u, w.Core.FrameBeginTime);
                Assert.Equal(0, oTimer.m_nCount);
                CSingletonCore.Instance().ProcessMsg(1100, false);
                Assert.Equal(1, oTimer.m_nCount);
            }
        }

        [Fact]
        public void Init_stops_at_a_required_table_that_is_missing()
        {
            using (CoreWorld w = new CoreWorld())
            {
                System.IO.File.Delete(System.IO.Path.Combine(w.m_strRoot, "Tables/vipgrowth.txt"));
                w.Init();
                Assert.Contains(w.m_oLog.m_oLines, l => l.Contains("VipGrowthTable Init Fail"));
                Assert.Null(w.Core.ChapterMgr);
            }
        }

        [Fact]
        public void C5_Entering_a_scene_creates_its_units_a_unit_moves_and_a_skill_cast_damages_a_target()
        {
            using (CoreWorld w = new CoreWorld())
            {
                w.WriteScene();
                w.Init();
                w.Login();
                w.EnterScene();

                CScene pScene = w.Core.Scene;
                CUnit pHero = w.Core.Account.CurHero;
                Assert.Equal(100, (int)pScene.MapID);
                Assert.Same(pHero, pScene.GetUnit(pHero.UnitID));
                Assert.Equal(1001u, pHero.RoleItem.ID);
                CUnit pNpc = pScene.GetAllUnits().Single(u => u.UnitType == EUnitType.EUT_NPC);
                Assert.Equal(2001u, pNpc.RoleItem.ID);
                Assert.Equal(EBattleRelation.BATTLE_RELATION_OPPOSITE, pHero.GetRelation(pNpc));

                FloatVector3 oDest = new FloatVector3 { m_fX = 6, m_fZ = 5 };
                Assert.NotEqual(0u, w.Core.PathMgr.RequestMove(pHero, pHero.Position.Coordinate, oDest, EMoveState.MOVE_STATE_WALK, false));
                w.Step(1);
                Assert.Equal(EMoveState.MOVE_STATE_WALK, pHero.GetMoveState());
                Assert.Contains(w.m_oCallBack.m_oEvents.OfType<CMoveToEvent>(), e => e.Entity == pHero && e.DstPos.m_fX == 6);

                LearnedSkill pSkill = (LearnedSkill)pHero.GetComponent(EUnitComponentType.LearnedSkill);
                Assert.NotNull(pSkill.CastSkill(101));
                w.Step(30);
                Assert.Equal(400, Hp(pNpc));
                Assert.Equal(1000, Hp(pHero));
            }
        }

        [Fact]
        public void C10_An_npc_ai_runs_an_action_CAiRegisterMgr_registered()
        {
            using (CoreWorld w = new CoreWorld())
            {
                w.WriteScene();
                w.Init();
                w.Login();
                w.EnterScene();

                CUnit pNpc = w.Core.Scene.GetAllUnits().Single(u => u.UnitType == EUnitType.EUT_NPC);
                Assert.Equal(EAiType.EAT_NPC, pNpc.UnitAiMgr.AiType);
                // npccommonai's init runs MoveTo(9, 5).
                Assert.Equal(EMoveState.MOVE_STATE_WALK, pNpc.GetMoveState());
                Assert.Contains(w.m_oCallBack.m_oEvents.OfType<CMoveToEvent>(), e => e.Entity == pNpc && e.DstPos.m_fX == 9 && e.DstPos.m_fZ == 5);
            }
        }

        [Fact]
        public void C7_Skill_level_up_needs_gold_and_a_hero_above_the_skill()
        {
            using (CoreWorld w = new CoreWorld())
            {
                w.WriteScene();
                w.Init();
                w.Login();
                HeroDevelop pDevelop = w.Core.Account.HeroDevelop;
                Assert.Equal(ECliRetCode.ECRC_SUCCESS, pDevelop.CanSkillLevelup(1001, 1));
                Assert.Equal(ECliRetCode.ECRC_SKILL_NOT_EXIST, pDevelop.CanSkillLevelup(1001, 2));

                // The server's answer to a level-up: gold spent, then the hero with its skill raised.
                new PtcG2CNtf_GoldChange { m_qwCurGold = 30, m_nGoldDelta = -70 }.Process(w.Core, 0);
                Assert.Equal(30ul, w.Core.Account.GetGold());
                Assert.Contains("VALUESTYPE_GOLD:30:-70", w.m_oCallBack.m_oValues);
                Assert.Equal(ECliRetCode.ECRC_NOT_ENOUGH_GOLD, pDevelop.CanSkillLevelup(1001, 1));

                HeroInfo oHero = (HeroInfo)w.Core.Account.GetRawSingleHero(1001).Clone();
                oHero.m_oSkillLevel[0].m_wSkillLevel = 5;
                new PtcG2CNtf_UpdateHero { m_oHeroInfo = oHero }.Process(w.Core, 0);
                Assert.Equal(5, (int)w.Core.Account.GetSingleHero(1001).m_oSkillLevel[0].m_wSkillLevel);
                Assert.Equal(ECliRetCode.ECRC_HERO_LEVEL_NOT_ENOUGH, pDevelop.CanSkillLevelup(1001, 1));
            }
        }

        [Fact]
        public void C6_A_skill_script_the_parser_tokenized_is_parsed_and_run()
        {
            string strCode = "var $base := 3;\nfunction Hit(var $a, var $b) { if ($a > $b) { return $a * $base; } return $b - $a; }\n";
            COctetsStream os = new COctetsStream();
            Assert.True(new global::core.script.ScriptParser().Tokenize(strCode, os));

            global::core.script.SkillScriptParser oParser = new global::core.script.SkillScriptParser(null);
            global::core.script.Runtime oRuntime = new global::core.script.Runtime();
            oRuntime.Parser = oParser;
            oParser.Parse(os).Execute(oRuntime);
            Assert.Equal(12.0, oParser.CallFunction<double>("Hit", oRuntime, 4.0, 2.0));
            Assert.Equal(3.0, oParser.CallFunction<double>("Hit", oRuntime, 2.0, 5.0));
        }
    }
}
