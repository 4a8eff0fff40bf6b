using System;
using System.IO;
using BRAVANIA;
using Game.Tests.Client;
using Game.Tests.Core;
using Game.Tests.CoreJobs;
using UnityEngine;
using Xunit;

namespace Game.Tests.ClientJobs
{
    // The client booted on the engine stand-in (offline patch) beside a core started on the shipped data and
    // logged in; the core reports to the client's own CoreCallBack, as Client.StartCore sets it up.
    public sealed class JobWorld : IDisposable
    {
        public readonly LocalHttp Patch = new LocalHttp();
        public readonly CoreWorld World;
        public readonly string Pdp;
        // With a link: the server's end of the core's session (it holds each RPC until the test answers it).
        public CorePeer Peer;
        private CoreLink m_oLink;

        public JobWorld(Action<CoreWorld> fData = null, bool bLink = false)
        {
            Pdp = ClientKit.Start(Patch.Url);
            // The test steps the core itself (Frames), so the client's Update only pumps its network part.
            BRAVANIA.Client.Instance.DisableCore = true;
            if (bLink)
            {
                m_oLink = new CoreLink(fData);
                World = m_oLink.w;
            }
            else
            {
                World = new CoreWorld();
                if (fData != null)
                {
                    fData(World);
                }
                World.Init();
            }
            // The client reads the core's files from {persistentDataPath}/Data.
            Directory.CreateSymbolicLink(Path.Combine(Pdp, "Data"), World.m_strRoot);
            Assert.DoesNotContain(World.m_oLog.m_oLines, l => l.Contains("Init Fail"));
            if (bLink)
            {
                World.Core.m_oClientCallBack = CoreCallBack.Instance;
                Peer = m_oLink.LogIn();
            }
            else
            {
                // Logged in without a link (no zone): the client hears of the core from here on.
                World.Login();
                World.Core.m_oClientCallBack = CoreCallBack.Instance;
            }
            MessageHandler.Instance.Init(World.Core);
        }

        // One frame of the client and of the core.
        public void Frames(int nFrames)
        {
            for (int i = 0; i < nFrames; i++)
            {
                Engine.Step(1f / 30f);
                if (Peer != null)
                {
                    CorePeer.Pump(World, () => true, Peer);
                }
                else
                {
                    World.Step(1);
                }
            }
        }

        // Frames until bDone (what the server sent has come over the link) or 5 s.
        public bool FramesUntil(Func<bool> bDone)
        {
            System.Diagnostics.Stopwatch oWatch = System.Diagnostics.Stopwatch.StartNew();
            while (!bDone() && oWatch.ElapsedMilliseconds < 5000)
            {
                Frames(1);
                System.Threading.Thread.Sleep(1);
            }
            return bDone();
        }

        public static string Label(GameObject go, string strPath)
        {
            return go.transform.Find(strPath).GetComponent<UILabel>().text;
        }

        public void Dispose()
        {
            Engine.Reset();
            if (m_oLink != null)
            {
                m_oLink.Dispose();
            }
            else
            {
                World.Dispose();
            }
            Patch.Dispose();
        }
    }
}
