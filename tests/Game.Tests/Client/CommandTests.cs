/*
 * Drives the client's text commands through CommandManager.ParseCommand: Lua calls, Lua strings
 * and file reloads on one side, and guide and tutorial settings on the other. The checks look at
 * the state each command leaves behind, and some commands must be refused with false.
 */
using System.IO;
using BRAVANIA;
using UnityEngine;
using Xunit;

namespace Game.Tests.Client
{
    [Collection("Client")]
    public class CommandTests
    {
        [Fact]
        public void B4_LuaScriptMgr_runs_a_Lua_function_that_calls_back_into_CSharp()
        {
            using (LocalHttp patch = new LocalHttp())
            {
                string pdp = ClientKit.Start(patch.Url);
                CommandManager commands = CommandManager.Instance;
                LuaScriptMgr lua = new LuaScriptMgr();
                // tonumber lets SetDelay take its argument the way the command passes it, so the 7
                // given below must come out as 7 * 2 = 14.
                lua.DoString("import('BRAVANIA', 'BRAVANIA')\n" +
                             "function SetDelay(frames) TutorialManager.Instance.clickDelayFrame = tonumber(frames) * 2 end\n" +
                             "text = MultiLang.GetText('一朵桃花')");

                Assert.True(commands.ParseCommand("lua call SetDelay 7"));
                Assert.Equal(14, TutorialManager.Instance.clickDelayFrame);
                // A key the string table lacks comes back as it went in.
                Assert.Equal("一朵桃花", lua.lua["text"]);
                // Lua code given to dostring keeps its spaces.
                Assert.True(commands.ParseCommand("lua dostring local n = 7 shown = n * 2"));
                // Lua numbers come back to C# as double, so n * 2 with n = 7 is compared as 14d.
                Assert.Equal(14d, lua.lua["shown"]);
                lua.Destroy();

                // The client's own Lua reruns a file on each reload.
                File.WriteAllText(Path.Combine(pdp, "Lua", "reload.lua"), "reloads = (reloads or 0) + 1");
                Assert.True(commands.ParseCommand("lua reload reload.lua"));
                Assert.True(commands.ParseCommand("lua reload reload.lua"));
                // The count is 2 only if each reload runs the file again and the global stays in
                // the same state of the client's LuaMgr.
                Assert.Equal(2d, BRAVANIA.Client.Instance.LuaMgr.lua["reloads"]);
            }
        }

        [Fact]
        public void B17_client_commands_parsed_by_CommandManager_act()
        {
            using (LocalHttp patch = new LocalHttp())
            {
                ClientKit.Start(patch.Url);
                CommandManager commands = CommandManager.Instance;

                Assert.True(commands.ParseCommand("Guide first_battle disable"));
                Assert.Equal(1, PlayerPrefs.GetInt("Guide_first_battle", 0));
                Assert.True(commands.ParseCommand("tutorial delay 3"));
                Assert.Equal(3, TutorialManager.Instance.clickDelayFrame);

                // Each of these is refused: an unknown command word, a guide command with no
                // action, and a delay with no number.
                Assert.False(commands.ParseCommand("nosuchcommand 1"));
                Assert.False(commands.ParseCommand("guide only_name"));
                Assert.False(commands.ParseCommand("tutorial delay"));
            }
        }
    }
}
