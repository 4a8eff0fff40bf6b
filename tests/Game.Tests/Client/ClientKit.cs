using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BRAVANIA;
using ClientHost;
using UnityEngine;
using Xunit;

namespace Game.Tests.Client
{
    // The host's part of the start (examples/ClientHost) on an empty data folder with an empty main.lua, and a
    // small file server on 127.0.0.1 standing in for the patch server.
    public static class ClientKit
    {
        public static string Boot(string patchUrl)
        {
            Engine.Reset();
            string pdp = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(pdp, "Lua"));
            File.WriteAllText(Path.Combine(pdp, "Lua", "main.lua"), "");
            // The last client's OnDestroy switched the downloader off, as on quitting.
            HttpDownload.Instance.Enable = true;
            new CClientHost(null).Start(pdp, patchUrl);
            return pdp;
        }

        // Boots and runs frames until the patch is over and the Lua flow has started.
        public static string Start(string patchUrl)
        {
            string pdp = Boot(patchUrl);
            Assert.True(RunUntil(() => LuaScriptMgr.Instance != null && CommandManager.Instance != null && TutorialManager.Instance != null));
            return pdp;
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // Runs frames until the condition holds (the downloads run on their own thread).
        public static bool RunUntil(Func<bool> done, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                Engine.Step(1f / 30f);
                Thread.Sleep(5);
            }
            return done();
        }

        public static void WriteTable(string pdp, string name, params string[] lines)
        {
            string path = Path.Combine(pdp, "Data", name + ".txt");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Join("\r\n", lines));
        }
    }

    // Serves Files by path; "bytes=N-" ranges are answered with 206 and the rest of the file.
    public sealed class LocalHttp : IDisposable
    {
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly List<string> Ranges = new List<string>();
        public readonly List<string> Requests = new List<string>();
        public readonly string Url;
        private readonly HttpListener m_listener;

        public LocalHttp()
        {
            // A probed port can be taken before it is bound (by another program's connection): then another.
            for (int i = 0; m_listener == null; i++)
            {
                HttpListener listener = new HttpListener();
                Url = string.Format("http://127.0.0.1:{0}/", ClientKit.FreePort());
                listener.Prefixes.Add(Url);
                try
                {
                    listener.Start();
                    m_listener = listener;
                }
                catch (HttpListenerException) when (i < 4)
                {
                }
            }
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = m_listener.GetContext(); } catch (Exception) { return; }
                byte[] data;
                string range = ctx.Request.Headers["Range"];
                lock (Files)
                {
                    Files.TryGetValue(ctx.Request.Url.AbsolutePath, out data);
                    Requests.Add(ctx.Request.Url.AbsolutePath);
                    if (range != null) Ranges.Add(range);
                }
                if (data == null)
                {
                    ctx.Response.StatusCode = 404;
                    ctx.Response.Close();
                    continue;
                }
                int from = 0;
                if (range != null && range.StartsWith("bytes="))
                {
                    from = int.Parse(range.Substring(6).TrimEnd('-'));
                    ctx.Response.StatusCode = 206;
                }
                ctx.Response.ContentLength64 = data.Length - from;
                ctx.Response.OutputStream.Write(data, from, data.Length - from);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            m_listener.Close();
        }
    }
}
