using System.Linq;
using BRAVANIA;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    [Collection("Core")]
    public class SceneTests
    {
        [Fact]
        public void B7_A_scene_change_fades_out_loads_reports_its_load_rate_and_fades_in_once_the_server_starts_the_scene()
        {
            using (JobWorld w = new JobWorld(null, true))
            {
                bool bFinished = false;
                LuaFunction fFinish = a => { bFinished = true; return null; };
                // As the Lua flow: entering a scene starts the change, which waits for the server's start.
                CoreCallBack.Instance.OnEnterSceneDelegate = wMapID => SceneTransition.Transition("Scene" + wMapID, "UI/Standalone/UI_Loading_Fade", 1, null, fFinish, null, true);
                CoreCallBack.Instance.OnAfterEnterSceneDelegate = wMapID => { };
                PtcR2CNtf_EnterScene oEnter = new PtcR2CNtf_EnterScene { m_qwSceneID = 1, m_wMapID = 100 };
                oEnter.m_oNtfEnterSceneInfo.m_oVecHeroID.Add(1001);
                oEnter.Process(w.World.Core, 0);

                // Faded out (1 s) and loaded: the server hears the load is done.
                Assert.True(w.FramesUntil(() => w.Peer.m_oRecv.OfType<PtcC2GNtf_NotifySceneLoadRate>().Any(p => p.m_dwLoadRate == 100)));
                Assert.NotNull(GameObject.Find("UI_Loading_Fade(Clone)"));
                Assert.False(bFinished);

                // Every player has loaded: the server starts the scene, and the loading screen fades in (1 s) and goes.
                w.World.Core.Scene.SetMapData(new bool[80, 80], 4, 0, 0, 0);
                new PtcG2CNtf_AfterEnterScene { m_qwSceneID = 1, m_wMapID = 100, m_oNtfEnterSceneInfo = oEnter.m_oNtfEnterSceneInfo }.Process(w.World.Core, 0);
                new PtcG2CNtf_StartScene().Process(w.World.Core, 0);
                w.Frames(45);
                Assert.True(bFinished);
                Assert.Null(GameObject.Find("UI_Loading_Fade(Clone)"));
                Assert.Null(Engine.LastException);
            }
        }

        [Fact]
        public void B7_RequestEnterScene_asks_the_server_and_its_callback_hears_the_enter()
        {
            using (JobWorld w = new JobWorld(null, true))
            {
                object oEntered = null;
                Assert.True(CoreProxy.RequestEnterScene(100, (LuaFunction)(a => { oEntered = a[0]; return null; })));
                Assert.Equal(100, w.Peer.Recv<PtcC2GReq_EnterScene>(w.World).m_wMapID);

                PtcR2CNtf_EnterScene oEnter = new PtcR2CNtf_EnterScene { m_qwSceneID = 1, m_wMapID = 100 };
                oEnter.m_oNtfEnterSceneInfo.m_oVecHeroID.Add(1001);
                oEnter.Process(w.World.Core, 0);
                Assert.Equal(100.0, oEntered);
            }
        }
    }
}
