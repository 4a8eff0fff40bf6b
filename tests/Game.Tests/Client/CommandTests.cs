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
                ClientKit.Start(patch.Url);
                CommandManager commands = CommandManager.Instance;
                LuaScriptMgr lua = new LuaScriptMgr();
                lua.DoString("import('BRAVANIA', 'BRAVANIA')\n" +
                             "function SetDelay(frames) TutorialManager.Instance.clickDelayFrame = tonumber(frames) * 2 end");

                Assert.True(commands.ParseCommand("lua call SetDelay 7"));
                Assert.Equal(14, TutorialManager.Instance.clickDelayFrame);
                lua.Destroy();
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

                Assert.False(commands.ParseCommand("nosuchcommand 1"));
                Assert.False(commands.ParseCommand("guide only_name"));
                Assert.False(commands.ParseCommand("tutorial delay"));
            }
        }
    }
}
