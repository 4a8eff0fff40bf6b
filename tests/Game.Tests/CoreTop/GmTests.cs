/*
 * Checks that GM commands reach the core's GM processor and run, along three paths:
 * CCore.SendGMCmd and direct Execute calls on a CoreWorld with a scene, a command sent through a
 * CoreLink that puts a request on the link, and a command typed into the console that the game's
 * Lua opens. Each test installs a new CGmProcessor and calls Init before its first command. Hp and
 * ConsoleMessage are read-only probes that the assertions use to see what a command changed.
 */
using System.Reflection;
using Game.Tests.ClientJobs;
using Game.Tests.Core;
using Game.Tests.CoreJobs;
using GameCore;
using core.unit;
using UnityEngine;
using Xunit;

namespace Game.Tests.CoreTop
{
    [Collection("Core")]
    public class GmTests
    {
        /// <summary>
        /// Indexes the unit's attribute component by ATTR_HP, so it needs the unit to have an
        /// attribute component that implements IAttributes.
        /// </summary>
        private static int Hp(CUnit pUnit)
        {
            return ((IAttributes)pUnit.GetComponent(EUnitComponentType.Attribute))[EAttribute.ATTR_HP];
        }

        [Fact]
        public void C9_A_GM_command_parses_its_arguments_and_runs()
        {
            using (CoreWorld w = new CoreWorld())
            {
                w.Init();
                // Login and EnterScene must come first, because CurHero comes from the account and
                // SetHP looks its unit up in the scene.
                w.Login();
                w.EnterScene();
                // As CCore.Init does for the full client.
                w.Core.m_oGmProcessor = new CGmProcessor();
                Assert.True(w.Core.m_oGmProcessor.Init());

                CUnit pHero = w.Core.Account.CurHero;
                // The asserts expect SetHP's last argument of 50 to leave HP at half the maximum;
                // for example, a max HP of 1001 gives 500 under integer division.
                int nHalf = ((IAttributes)pHero.GetComponent(EUnitComponentType.Attribute))[EAttribute.ATTR_MAX_HP] / 2;
                w.Core.SendGMCmd("SetHP " + pHero.UnitID + " 50");
                Assert.Equal(nHalf, Hp(pHero));

                // A unit that is not in the scene changes nothing.
                string strRes;
                // Unit 999 isn't in the scene, so Execute returns false and HP keeps the value the
                // earlier SetHP wrote.
                Assert.False(w.Core.GmProcessor.Execute(w.Core, "SetHP 999 20", out strRes));
                Assert.Equal(nHalf, Hp(pHero));

                // The timer info answers with the running timers.
                Assert.True(w.Core.GmProcessor.Execute(w.Core, "TimerInfo", out strRes));
                // The timer report names each running timer by its field name.
                Assert.Contains("m_oAckSendDataTimer", strRes);

                // ShowAttr answers with the unit's attributes.
                Assert.True(w.Core.GmProcessor.Execute(w.Core, "ShowAttr " + pHero.UnitID, out strRes));
                // The trailing newline ends the match at the value, so an expected 500 can't match
                // a line showing 5000.
                Assert.Contains("ATTR_HP:" + nHalf + "\n", strRes);
            }
        }

        [Fact]
        public void C9_The_guild_apply_list_command_asks_for_the_guilds_open_to_apply_to()
        {
            using (CoreLink l = new CoreLink())
            {
                CorePeer oPeer = l.LogIn();
                l.w.Core.m_oGmProcessor = new CGmProcessor();
                Assert.True(l.w.Core.m_oGmProcessor.Init());
                // Over a live link, this command produces a request to the server, and the peer
                // reads that request off the link.
                l.w.Core.SendGMCmd("GetGuildListForApply");
                oPeer.Recv<GetGuildListForApplyArg>(l.w);
            }
        }

        private static string ConsoleMessage()
        {
            // Reads the private m_message field of the StatisticManager singleton by reflection;
            // if the field were renamed, GetField would return null and GetValue would throw.
            return (string)typeof(StatisticManager).GetField("m_message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(StatisticManager.Instance);
        }

        [Fact]
        public void B17_A_command_typed_into_the_GM_console_runs_and_the_answers_show()
        {
            using (JobWorld w = new JobWorld(null, true))
            {
                w.World.Core.m_oGmProcessor = new CGmProcessor();
                Assert.True(w.World.Core.m_oGmProcessor.Init());
                // The game's Lua opens the console; the user types a command and presses Return.
                LuaScriptMgr.Instance.DoString("import('BRAVANIA', 'BRAVANIA')\nStatisticManager.Instance.ShowGM = true");
                Engine.Type("ReloadBuff");
                // The frame after typing lets the console take in the text before Return is
                // pressed, and the frame after Return lets it act on the key.
                w.Frames(1);
                Engine.PressKey(KeyCode.Return);
                w.Frames(1);
                // Only the prefix is pinned: the command name followed by a space.
                Assert.StartsWith("ReloadBuff ", ConsoleMessage());

                // The server's answer to a command it ran.
                w.Peer.Send(new PtcX2CAck_GMMessage { m_strMessage = "AddItem 1", m_bResult = true, m_strReturnInfo = "done" });
                // The console shows the server's answer as "<command>: <return info>", which here
                // is "AddItem 1: done"; FramesUntil is used because the answer arrives through the
                // peer.
                Assert.True(w.FramesUntil(() => ConsoleMessage() == "AddItem 1: done"));
            }
        }
    }
}
