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
            for (DirectoryInfo oDir = new DirectoryInfo(AppContext.BaseDirectory); oDir != null; oDir = oDir.Parent)
            {
                string strFolder = Path.Combine(oDir.FullName, "stubs", "GameServer", "patch");
                if (Directory.Exists(strFolder))
                {
                    return strFolder;
                }
            }
            return "patch";
        }

        // The stand-in's settings (what a new account is given, a mission's drops, the watched elite match): settings.xml
        // beside the program or in the repository's stubs/GameServer.
        public static string SettingsFile()
        {
            for (DirectoryInfo oDir = new DirectoryInfo(AppContext.BaseDirectory); oDir != null; oDir = oDir.Parent)
            {
                string strFile = Path.Combine(oDir.FullName, "stubs", "GameServer", "settings.xml");
                if (File.Exists(strFile))
                {
                    return strFile;
                }
            }
            return "settings.xml";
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
