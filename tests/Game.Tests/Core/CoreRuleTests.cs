/*
 * Tests core rules on a CoreWorld loaded from the shipped tables: changing heroes and their cool
 * down, a script reading each unit's selected target, the message dispatcher re-adding a handler,
 * doors that block cells, the room waves file and a script error from a token stream. The world
 * tests edit their data before Init, then call Init, Login and EnterScene in that order, since
 * each step needs the one before.
 */
using GameCore;
using core.unit;
using Xunit;

namespace Game.Tests.Core
{
    [Collection("Core")]
    public class CoreRuleTests
    {
        [Fact]
        public void Changing_hero_swaps_the_field_and_keeps_the_cool_down()
        {
            using (CoreWorld w = new CoreWorld())
            {
                // A minute's cool down, where the shipped global table has none.
                System.IO.File.AppendAllText(System.IO.Path.Combine(w.m_strRoot, "Tables/global.txt"), "c\tChangeHeroColdTime\t60000\n");
                // Init reads the tables, including the line appended above, so the edit has to
                // come first.
                w.Init();
                w.Login();
                w.EnterScene();
                CAccount pAccount = w.Core.Account;
                CUnit pFirst = pAccount.CurHero;
                Assert.Equal(2, pAccount.BattleHeros.Count);
                // An id of 9999 is refused outright; 1001 is the hero already on the field and
                // gets Wait.
                Assert.Equal(EChangeHeroResult.Fail, pAccount.ChangeHero(9999, false, false));
                Assert.Equal(EChangeHeroResult.Wait, pAccount.ChangeHero(1001, false, false));

                Assert.Equal(EChangeHeroResult.Success, pAccount.ChangeHero(1002, false, false));
                CUnit pSecond = pAccount.CurHero;
                Assert.Equal(1002u, pSecond.RoleItem.ID);
                // The hero taken off the field has no scene, while the new one is the unit the
                // scene finds under its id.
                Assert.Null(pFirst.Scene);
                Assert.Same(pSecond, w.Core.Scene.GetUnit(pSecond.UnitID));
                Assert.Equal(5f, pSecond.Position.Coordinate.m_fX);
                Assert.True(pAccount.IsChangeByPlayer);
                // 1001 just left the field and waits out its minute.
                Assert.Equal(EChangeHeroResult.Again, pAccount.ChangeHero(1001, true, false));
                Assert.True(pAccount.GetChangeHeroRemainRate(1001) < 1.0f);
                Assert.Equal(EChangeHeroResult.Success, pAccount.ChangeHero(1001, true, true));
            }
        }

        [Fact]
        public void C6_A_script_gets_each_units_own_selected_target()
        {
            using (CoreWorld w = new CoreWorld())
            {
                w.Init();
                w.Login();
                // The hero enters on auto-play, an AI that gives no selected target.
                w.Core.SetAiState(EMapType.EMT_CAMPAIGN, EAutoPlayState.EAPS_WITHSKILL, null, true);
                w.EnterScene();
                CUnit pHero = w.Core.Account.CurHero;
                CUnit pNpc = w.Core.Scene.GetAllBattleNpc()[0];
                // Only the NPC's AI has a target, so the same script gives the hero for the NPC
                // and null for the hero.
                pNpc.UnitAiMgr.NpcAiCtrl.TargetUnitID = pHero.UnitID;
                global::core.script.SkillScriptParser oParser = new global::core.script.SkillScriptParser(null);
                global::core.script.Runtime oRuntime = new global::core.script.Runtime();
                // The runtime needs its parser before Execute; running the top level registers
                // Selected for CallFunction.
                oRuntime.Parser = oParser;
                oParser.Parse("function Selected(var $u) { return GetSelectedUnit($u); }").Execute(oRuntime);
                Assert.Same(pHero, oParser.CallFunction<CUnit>("Selected", oRuntime, pNpc));
                Assert.Null(oParser.CallFunction<CUnit>("Selected", oRuntime, pHero));
            }
        }

        [Fact]
        public void C5_A_handler_taken_off_and_put_back_while_messages_are_handled_gets_the_next_message()
        {
            core.message.Dispatcher oDispatcher = new core.message.Dispatcher();
            int nRanks = 0;
            // Kept in a variable so RemoveHandler is given the same delegate that was added.
            core.message.MessageHandlerDelegate fRank = m => ++nRanks;
            oDispatcher.AddHandler(core.message.MessageType.GetTheFirstRank, fRank);
            // A screen refreshed on an arena message takes its handlers off and puts them back.
            oDispatcher.AddHandler(core.message.MessageType.SetArenaTeam, m =>
            {
                oDispatcher.RemoveHandler(core.message.MessageType.GetTheFirstRank, fRank);
                oDispatcher.AddHandler(core.message.MessageType.GetTheFirstRank, fRank);
            });
            // The first Update runs the arena handler, which removes and re-adds fRank; the second
            // Update must still call fRank exactly once, neither dropped nor run twice.
            oDispatcher.PostMessage(new SetArenaTeamMessage());
            oDispatcher.Update();
            oDispatcher.PostMessage(new GetTheFirstRankMessage());
            oDispatcher.Update();
            Assert.Equal(1, nRanks);
        }

        [Fact]
        public void A_closed_door_blocks_its_cells_until_opened()
        {
            using (CoreWorld w = new CoreWorld())
            {
                w.Init();
                w.Login();
                w.EnterScene();
                CScene pScene = w.Core.Scene;
                CDynamicBlockProxy pProxy = pScene.GetDynamicblockproxy();
                Assert.False(pProxy.IsOnDynamicBlock(10, 10));

                // A door at (10.5, 10.5) with these sizes blocks cells (10,10) and (9,10) but not
                // (10,12), and a path across it from y 8 to y 13 cannot be walked.
                uint dwDoor = pScene.CloseDoor(10.5, 10.5, 2, 1, 0);
                Assert.NotEqual(0u, dwDoor);
                Assert.True(pProxy.IsOnDynamicBlock(10, 10));
                Assert.True(pProxy.IsOnDynamicBlock(9, 10));
                Assert.False(pProxy.IsOnDynamicBlock(10, 12));
                Assert.False(pScene.GetNavigate().CheckAbleCross(new CGeometry2D.CPoint(10.5, 8), new CGeometry2D.CPoint(10.5, 13), true));

                // Opening returns true once; the same id then gives false.
                Assert.True(pScene.OpenDoor(dwDoor));
                Assert.False(pProxy.IsOnDynamicBlock(10, 10));
                Assert.False(pScene.OpenDoor(dwDoor));
            }
        }

        [Fact]
        public void Room_waves_read_regions_groups_and_doors()
        {
            using (CoreWorld w = new CoreWorld())
            {
                // Written under the tables folder, since it is read back as
                // "Tables/Scenes/waves.xml".
                w.Write("Scenes/waves.xml", "<waves><door id=\"3\" x=\"1\" y=\"2\" landscape=\"4\" portrait=\"1\"/>"
                    + "<region id=\"1\" nextregion=\"2\" doors=\"3\"><group><npc tid=\"2001\" x=\"1\"/><npc tid=\"2001\" x=\"2\"/></group></region>"
                    + "<region id=\"2\"><group><npc tid=\"2001\"/></group><group/></region></waves>");
                w.Init();
                RoomMapNpcWaves oWaves = RoomMapNpcWaves.Read(w.Core, "Tables/Scenes/waves.xml");
                Assert.Equal(2, oWaves.GetRoomMapRegionCount());
                // Three groups: one in region 1 and two in region 2, the empty one included; three
                // NPCs across them.
                Assert.Equal(3, oWaves.GetAllGroupCount());
                Assert.Equal(3, oWaves.GetAllNpcCount());
                // Regions is in file order, so index 1 holds region id 2.
                Assert.Same(oWaves.Regions[1], oWaves.GetRoomMapRegion(2));
                Assert.Equal(2, oWaves.GetRoomMapRegion(1).NextRegionID);
                Assert.Equal(4f, oWaves.AllDoors[3].LandScape);
                // All three NPCs share tid 2001, so the enemy list holds it once.
                Assert.Single(oWaves.EnemyRoleID);
                Assert.Null(RoomMapNpcWaves.Read(w.Core, "Tables/Scenes/none.xml"));
            }
        }

        [Fact]
        public void A_script_error_from_a_token_stream_reports_without_a_column()
        {
            OBBENOR.COctetsStream os = new OBBENOR.COctetsStream();
            // Tokenize accepts the text, but Parse of the stream throws; the message still carries
            // a "^" marker.
            Assert.True(new global::core.script.ScriptParser().Tokenize("var a := 1;", os));
            global::core.script.ScriptError e = Assert.Throws<global::core.script.ScriptError>(() => new global::core.script.ScriptParser().Parse(os));
            Assert.Contains("^", e.Message);
        }
    }
}
