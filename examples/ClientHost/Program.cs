// The client's start:
//   ClientHost              runs the game-server stand-in (stubs/GameServer) beside the client, on the port the shipped
//                           serverlist.xml names and the patch port 9180, and logs in
//   ClientHost --no-server  the same without the stand-in: the client finds no patch and no game server
// It stops once the client is logged in, or after 20 seconds, and exits 0 (1 when the stand-in ran and no login came).
using System;
using System.IO;
using GameServer;

namespace ClientHost
{
    public static class Program
    {
        public static int Main(string[] aArgs)
        {
            bool bServer = Array.IndexOf(aArgs, "--no-server") < 0;
            string strPatchFolder = CClientHost.FindFolder(Path.Combine("stubs", "GameServer", "patch"));
            CGameServer oServer = null;
            if (bServer)
            {
                oServer = new CGameServer();
                oServer.Start(GameServer.Program.ServerListPort(strPatchFolder), GameServer.Program.c_nDefaultHttpPort, strPatchFolder);
            }
            CClientHost oHost = new CClientHost(oServer);
            oHost.Start(CClientHost.MakePersistentDataPath(CClientHost.FindFolder("001_BRAVANIA")), string.Format("http://127.0.0.1:{0}/", GameServer.Program.c_nDefaultHttpPort));
            bool bLoggedIn = oHost.Run(20f);
            CClientHost.Log(bLoggedIn ? "logged in" : "not logged in");
            oHost.Stop();
            if (oServer != null)
            {
                oServer.Stop();
            }
            return bLoggedIn || !bServer ? 0 : 1;
        }
    }
}
