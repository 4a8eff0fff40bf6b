// The host's part of the client's start, which the Unity engine does for the game: the player's data folder
// (Application.persistentDataPath) is a writable copy of the shipped data, the platform is set, the scene's objects
// are made (the UI root tagged UIRoot with its UIRoot component and the children UIAttach, "Panel - HUD" and the UI
// camera "Camera" tagged UICamera with its Camera, NGUI's UICamera and the blur effect), blank prefabs get what their
// art holds and the code needs (the loading screen's SceneFadeTransition, the HUD's two HUDTexts, the zone picker's
// account row), GameManager is added to an object, and frames are run.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using BRAVANIA;
using GameCore;
using GameServer;
using OBBENOR;
using UnityEngine;

namespace ClientHost
{
    public class CClientHost
    {
        private const int c_nFrameMsec = 15;
        private CGameServer m_oServer;

        // oServer, when given, is run on the frame thread, after each frame.
        public CClientHost(CGameServer oServer)
        {
            m_oServer = oServer;
        }

        public void Start(string strPersistentDataPath, string strPatchUrl)
        {
            Application.persistentDataPath = strPersistentDataPath;
            Application.dataPath = Directory.CreateDirectory(AppFolder(strPersistentDataPath)).FullName;
            Application.platform = RuntimePlatform.WindowsEditor;
            // The device has run this version before (else AutoPatch clears the data as for a new install), in debug mode
            // (the client then logs).
            PlayerPrefs.SetString("AppVersion", Client.Version);
            PlayerPrefs.SetInt("IsDebugMode", 1);
            // The code's patch URLs are placeholders: the patch server of this machine.
            AutoPatch.c_officialURLs = new string[] { strPatchUrl };

            GameObject oUIRoot = new GameObject("UI Root");
            oUIRoot.tag = "UIRoot";
            oUIRoot.AddComponent<UIRoot>();
            new GameObject("UIAttach").transform.parent = oUIRoot.transform;
            new GameObject("Panel - HUD").transform.parent = oUIRoot.transform;
            GameObject oUICamera = new GameObject("Camera");
            oUICamera.tag = "UICamera";
            oUICamera.transform.parent = oUIRoot.transform;
            oUICamera.AddComponent<Camera>();
            oUICamera.AddComponent<UICamera>();
            oUICamera.AddComponent<BlurEffect>();
            // The loading screen's prefab carries its transition (art is not shipped: the blank prefab gets it).
            Resources.Load<GameObject>("UI/Standalone/UI_Loading_Fade").AddComponent<SceneFadeTransition>();
            // So do the role HUD's floating texts (normal, then critical) and the zone picker's rows to copy: the
            // account page's and the zone pages'.
            GameObject oHudText = Resources.Load<GameObject>("UI/Battle/UI_HUD").transform.Find("Text").gameObject;
            oHudText.AddComponent<HUDText>();
            oHudText.AddComponent<HUDText>();
            Transform oServicer = Resources.Load<GameObject>("UI/UI_Servicer").transform;
            oServicer.Find("Servicer_Team/Scroll View/Grid").GetChild(0);
            oServicer.Find("Servicer/Grid").GetChild(0);
            GameObject oGame = new GameObject("GameManager");
            oGame.AddComponent<GameManager>();
            Log("GameManager started: Client {0}, PlatformManager {1}", oGame.GetComponent<Client>() != null, oGame.GetComponent<PlatformManager>() != null);
        }

        public bool IsLoggedIn
        {
            get
            {
                CCore oCore = CSingletonCore.Instance().Core;
                return oCore != null && oCore.Account != null && oCore.Account.AccountInfo != null && oCore.Account.GetAccountID() != 0;
            }
        }

        // Runs frames in real time until the client is logged in (or bDone holds), the game quits or fMaxSeconds pass.
        public bool Run(float fMaxSeconds, Func<bool> bDone = null)
        {
            Func<bool> fDone = bDone ?? (() => IsLoggedIn);
            Stopwatch oWatch = Stopwatch.StartNew();
            double dLast = 0;
            while (!fDone() && !Application.quitRequested && oWatch.Elapsed.TotalSeconds < fMaxSeconds)
            {
                Thread.Sleep(c_nFrameMsec);
                double dNow = oWatch.Elapsed.TotalSeconds;
                Engine.Step((float)(dNow - dLast));
                dLast = dNow;
                if (m_oServer != null)
                {
                    m_oServer.Update();
                }
            }
            return fDone();
        }

        // Ends the game as the engine does on quit: every object is destroyed (the client closes its session); the
        // persistent data folder and the app's folder go with it.
        public void Stop()
        {
            Engine.Reset();
            if (m_oServer != null)
            {
                m_oServer.Update();
            }
            Directory.Delete(Application.persistentDataPath, true);
            Directory.Delete(Application.dataPath, true);
        }

        public static void Log(string strFormat, params object[] aArgs)
        {
            Console.WriteLine("[ClientHost] " + string.Format(strFormat, aArgs));
        }

        // The folder above the program or the working folder that holds strName (the repository's 001_BRAVANIA,
        // stubs/GameServer/patch).
        public static string FindFolder(string strName)
        {
            foreach (string strStart in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo oDir = new DirectoryInfo(strStart); oDir != null; oDir = oDir.Parent)
                {
                    string strFolder = Path.Combine(oDir.FullName, strName);
                    if (Directory.Exists(strFolder))
                    {
                        return strFolder;
                    }
                }
            }
            throw new DirectoryNotFoundException(strName);
        }

        // The app's folder beside the player's data folder.
        public static string AppFolder(string strPersistentDataPath)
        {
            return strPersistentDataPath + "-app";
        }

        // A new install's persistent data folder: Data and Lua copied from the shipped client (001_BRAVANIA), without the
        // tables. They come in the app package as the game's build packs them: the shipped tables, with the binary forms
        // the client reads written beside their text, zipped as the Resources text asset Tables.zip, which
        // AutoPatch.CheckTable unpacks into the data folder at the first start.
        public static string MakePersistentDataPath(string strShippedFolder)
        {
            string strPath = Path.Combine(Path.GetTempPath(), "ClientHost-" + Guid.NewGuid().ToString("N"));
            CopyFolder(Path.Combine(strShippedFolder, "Data"), Path.Combine(strPath, "Data"));
            CopyFolder(Path.Combine(strShippedFolder, "Lua"), Path.Combine(strPath, "Lua"));
            string strPackage = strPath + "-package";
            Directory.CreateDirectory(strPackage);
            Directory.Move(Path.Combine(strPath, "Data", "Tables"), Path.Combine(strPackage, "Tables"));
            int nCount = WriteBinaryData(strPackage + "/");
            string strZip = Path.Combine(AppFolder(strPath), "Resources", AutoPatch.c_TableZip + ".bytes");
            Directory.CreateDirectory(Path.GetDirectoryName(strZip));
            ZipFile.CreateFromDirectory(Path.Combine(strPackage, "Tables"), strZip, CompressionLevel.Optimal, true);
            // The client's strings are read before that unpack: the package holds them as a Resources text asset too.
            string strStrings = Path.Combine(Path.GetDirectoryName(strZip), "Tables", "String.bytes");
            Directory.CreateDirectory(Path.GetDirectoryName(strStrings));
            File.Copy(Path.Combine(strPackage, "Tables", "String.txt"), strStrings);
            Directory.Delete(strPackage, true);
            Log("persistent data in {0}, a new install: {1} core tables written in octets form, packed in {2}", strPath, nCount, strZip);
            return strPath;
        }

        private static void CopyFolder(string strFrom, string strTo)
        {
            foreach (string strFile in Directory.GetFiles(strFrom, "*", SearchOption.AllDirectories))
            {
                string strTarget = Path.Combine(strTo, Path.GetRelativePath(strFrom, strFile));
                Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
                File.Copy(strFile, strTarget);
            }
        }

        // The shipped tables and scripts are plain text. The client reads the core tables in octets form (<name>.txt.bytes),
        // written by each table's own CreateOctetsFile; the skill table packed as SkillManager.SaveSkillTable writes it;
        // and the skill functions, the per-skill scripts and the buff effects as the script parser's tokens.
        private static int WriteBinaryData(string strDataFolder)
        {
            CTableMgr oTableMgr = new CTableMgr();
            oTableMgr.Init(strDataFolder, new CTextFileReader(), false, "ios", true);
            int nCount = 0;
            foreach (PropertyInfo oProperty in typeof(CTableMgr).GetProperties())
            {
                MethodInfo oGetFileName = oProperty.PropertyType.GetMethod("GetFileName", Type.EmptyTypes);
                MethodInfo oCreateOctetsFile = oProperty.PropertyType.GetMethod("CreateOctetsFile", Type.EmptyTypes);
                object oTable = oProperty.GetValue(oTableMgr);
                if (oGetFileName != null && oCreateOctetsFile != null && oTable != null && File.Exists((string)oGetFileName.Invoke(oTable, null)))
                {
                    nCount += (bool)oCreateOctetsFile.Invoke(oTable, null) ? 1 : 0;
                }
            }

            string strTables = strDataFolder + "Tables/";
            byte[] aSkillKey = (byte[])typeof(core.common.skill.SkillManager).GetField("key", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(new core.common.skill.SkillManager(null));
            COctetsStream os = new COctetsStream();
            os.Marshalstring(File.ReadAllText(strTables + "Skill.txt"));
            Directory.CreateDirectory(strTables + "skill");
            File.WriteAllBytes(strTables + "skill/Skill.z.bytes", core.utility.Extensions.EncryptedString(os, aSkillKey));

            // As SkillManager.Build saves them: the skill functions with the globals the per-skill scripts assign, and
            // each skill's script (the text form it writes, skill/NNNNN.zero.txt) as skill/NNNNN.z.bytes.
            string strSkillFunction = File.ReadAllText(strTables + "SkillFunction.txt");
            WriteTokens(strSkillFunction + "global var $lastArea;\nglobal var $lastTargetCount;\n", strTables + "skill/SkillFunction.z.bytes");
            foreach (string strSkill in Directory.GetFiles(strTables + "skill", "*.zero.txt"))
            {
                WriteTokens(File.ReadAllText(strSkill), strSkill.Replace(".zero.txt", ".z.bytes"));
            }
            WriteTokens(strSkillFunction + File.ReadAllText(strTables + "BuffScript.txt"), strTables + "BuffBinary.bytes");
            return nCount;
        }

        private static void WriteTokens(string strScript, string strFile)
        {
            COctetsStream os = new COctetsStream();
            new core.script.SkillScriptParser(null).Tokenize(strScript, os);
            byte[] aData = new byte[os.Size()];
            Array.Copy(os.Data(), aData, aData.Length);
            File.WriteAllBytes(strFile, aData);
        }
    }
}
