using System.Linq;
using Game.Tests.Core;
using GameCore;
using core.unit;
using Xunit;

namespace Game.Tests.CoreTop
{
    [Collection("Core")]
    public class GmTests
    {
        private static int Hp(CUnit pUnit)
        {
            return ((IAttributes)pUnit.GetComponent(EUnitComponentType.Attribute))[EAttribute.ATTR_HP];
        }

        [Fact]
        public void C9_A_GM_command_parses_its_arguments_and_runs()
        {
            using (CoreWorld w = new CoreWorld())
            {
                w.WriteScene();
                w.Init();
                w.Login();
                w.EnterScene();
                // As CCore.Init does for the full client.
                w.Core.m_oGmProcessor = new CGmProcessor();
                Assert.True(w.Core.m_oGmProcessor.Init());

                CUnit pNpc = w.Core.Scene.GetAllUnits().Single(u => u.UnitType == EUnitType.EUT_NPC);
                w.Core.SendGMCmd("SetHP " + pNpc.UnitID + " 50");
                Assert.Equal(250, Hp(pNpc));

                // A unit that is not in the scene changes nothing.
                string strRes;
                Assert.False(w.Core.GmProcessor.Execute(w.Core, "SetHP 999 20", out strRes));
                Assert.Equal(250, Hp(pNpc));
            }
        }
    }
}
