using System;
using System.IO;
using BRAVANIA;
using Game.Tests.Client;
using Game.Tests.Core;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    // The client booted on the engine stand-in (offline patch) beside a core started from a test data folder and
    // logged in; the core reports to the client's own CoreCallBack, as Client.StartCore sets it up.
    public sealed class JobWorld : IDisposable
    {
        public readonly LocalHttp Patch = new LocalHttp();
        public readonly CoreWorld World = new CoreWorld();
        public readonly string Pdp;

        public JobWorld(bool bScene = true)
        {
            Pdp = ClientKit.Boot(Patch.Url);
            Assert.True(ClientKit.RunUntil(() => LuaScriptMgr.Instance != null && TutorialManager.Instance != null));
            // The test steps the core itself (Frames), so the client's Update only pumps its network part.
            BRAVANIA.Client.Instance.DisableCore = true;
            // The client reads the core's files from {persistentDataPath}/Data.
            Directory.CreateSymbolicLink(Path.Combine(Pdp, "Data"), World.m_strRoot);
            if (bScene)
            {
                World.WriteScene();
            }
            World.Init();
            World.Login();
            World.Core.m_oClientCallBack = CoreCallBack.Instance;
            MessageHandler.Instance.Init(World.Core);
        }

        // One frame of the client and of the core; the battle state is updated as the Lua flow does each frame.
        public void Frames(int nFrames, bool bBattle = false)
        {
            for (int i = 0; i < nFrames; i++)
            {
                Engine.Step(1f / 30f);
                World.Step(1);
                if (bBattle)
                {
                    PVEState.Instance.Update();
                }
            }
        }

        public void Dispose()
        {
            Engine.Reset();
            World.Dispose();
            Patch.Dispose();
        }
    }
}
