// The game-server stand-in as a console program:
//   GameServer [port [httpPort [patchFolder]]]
// port defaults to the first server's port in {patchFolder}/StandaloneWindows/serverlist.xml, httpPort to 9180 and
// patchFolder to the patch folder beside this project. It runs until stopped (Ctrl+C).
using System;
using System.IO;
using System.Security;
using System.Threading;
using OBBENOR;

namespace GameServer
{
    public static class Program
    {
        public const int c_nDefaultHttpPort = 9180;

        public static int Main(string[] aArgs)
        {
            string strPatchDir = aArgs.Length > 2 ? aArgs[2] : DefaultPatchFolder();
            ushort wPort = aArgs.Length > 0 ? ushort.Parse(aArgs[0]) : ServerListPort(strPatchDir);
            int nHttpPort = aArgs.Length > 1 ? int.Parse(aArgs[1]) : c_nDefaultHttpPort;
            CGameServer oServer = new CGameServer();
            if (!oServer.Start(wPort, nHttpPort, strPatchDir))
            {
                return 1;
            }
            while (true)
            {
                oServer.Update();
                Thread.Sleep(1);
            }
        }

        public static string DefaultPatchFolder()
        {
            return Find(Path.Combine("stubs", "GameServer", "patch"), "patch");
        }

        // The stand-in's settings (what a new account is given, a mission's drops, the watched elite match): settings.xml
        // beside the program or in the repository's stubs/GameServer.
        public static string SettingsFile()
        {
            return Find(Path.Combine("stubs", "GameServer", "settings.xml"), "settings.xml");
        }

        // The client's shipped data, whose tables the server reads (shop goods, items, equipment).
        public static string DataFolder()
        {
            return Find(Path.Combine("001_BRAVANIA", "Data"), "Data") + "/";
        }

        // strPath in the folder of the program or the first folder above it that holds it; else strDefault.
        private static string Find(string strPath, string strDefault)
        {
            for (DirectoryInfo oDir = new DirectoryInfo(AppContext.BaseDirectory); oDir != null; oDir = oDir.Parent)
            {
                string strFound = Path.Combine(oDir.FullName, strPath);
                if (File.Exists(strFound) || Directory.Exists(strFound))
                {
                    return strFound;
                }
            }
            return strDefault;
        }

        // The port the served server list names for its first zone.
        public static ushort ServerListPort(string strPatchDir)
        {
            SecurityParser oParser = new SecurityParser();
            oParser.LoadXml(File.ReadAllText(Path.Combine(strPatchDir, "StandaloneWindows", "serverlist.xml")));
            SecurityElement oServerList = SecurityParser.FirstChildElement(oParser.ToXml(), "serverlist");
            return ushort.Parse(SecurityParser.GetAllChildElement(oServerList, "server")[0].Attribute("port"));
        }
    }
}
