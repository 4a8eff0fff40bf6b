/*
 * Runs the game core singleton outside the client on the shipped tables, which are unpacked into a
 * fresh persistent data folder. TestCoreCallBack serves the core's file reads from that folder and
 * records events and value changes, and LogLines captures the core's log. Tests call Write before
 * Init to change a table, then Init, Login and EnterScene in that order. Each of these feeds the
 * core what the client or server would, and Step advances the tick. Dispose unregisters the log,
 * drops the singleton's core and deletes the folders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GameCore;
using OBBENOR;
using Xunit;

namespace Game.Tests.Core
{
    // The core is one process-wide singleton, so its tests run one at a time.
    [CollectionDefinition("Core", DisableParallelization = true)]
    public class CoreCollection { }

    // The client's side of the core: files from a folder, a Lua host that has loaded its tables, events kept.
    public class TestCoreCallBack : ICoreCallBack
    {
        /// <summary>
        /// The Data folder, which CoreWorld sets. File paths are resolved against it.
        /// </summary>
        public string m_strRoot;
        public List<CEvent> m_oEvents = new List<CEvent>();
        /// <summary>
        /// One entry per value change, in the form "type:value:delta".
        /// </summary>
        public List<string> m_oValues = new List<string>();
        /// <summary>
        /// A missing file reads as an empty string, not as an error.
        /// </summary>
        public string ReadFile(string strPath) { string f = Path.Combine(m_strRoot, strPath); return File.Exists(f) ? File.ReadAllText(f) : string.Empty; }
        /// <summary>
        /// Pushes the whole file into the stream, or returns false when the file is missing.
        /// </summary>
        public bool ReadOctetsFile(string strPath, IOctetsStream os)
        {
            string f = Path.Combine(m_strRoot, strPath);
            if (!File.Exists(f)) { return false; }
            byte[] a = File.ReadAllBytes(f);
            os.PushBack(a, (uint)a.Length);
            return true;
        }
        /// <summary>
        /// Returns null for a missing file; CloseFile accepts that null.
        /// </summary>
        public FileStream OpenFile(string strPath) { string f = Path.Combine(m_strRoot, strPath); return File.Exists(f) ? File.OpenRead(f) : null; }
        /// <summary>
        /// Seeks to the absolute offset on every call, so reads don't rely on where the stream was
        /// left.
        /// </summary>
        public int ReadFile(FileStream oFile, int nOffset, byte[] aBuf, int nFrom, int nLen) { oFile.Seek(nOffset, SeekOrigin.Begin); return oFile.Read(aBuf, nFrom, nLen); }
        public void CloseFile(FileStream oFile) { oFile?.Close(); }
        public bool SetLuaGlobalVariable(string strName, object val) { return true; }
        /// <summary>
        /// Only LoadAllTable answers, with true, so table loading counts as successful. Every other
        /// Lua call returns null.
        /// </summary>
        public object[] CallLuaFunction(string strFuncName, params object[] oArgs) { return strFuncName == "LoadAllTable" ? new object[] { true } : null; }
        public object[] CallLuaFunctionByHandle(object oFunc, params object[] oArgs) { return null; }
        public bool DoLuaFile(string strLuaFile) { return true; }
        public object[] DoLuaString(string strLua) { return null; }
        /// <summary>
        /// The core sees no Lua functions at all.
        /// </summary>
        public bool IsLuaFunctionExists(string name) { return false; }
        public void OnConnect(uint a, ulong b) { }
        public void OnClose(uint a, ulong b) { }
        public void OnSessionConnect(uint a, ulong b) { }
        public void OnSessionClose(uint a, ulong b) { }
        public void OnLogout(LogoutInfo o) { }
        public void OnLoginAccount(ECliRetCode r, AccountInfo a, uint t) { }
        public void OnGetChargeSn(string s) { }
        public void OnEnterScene(ulong a, ushort b) { }
        public void OnAfterEnterScene(ulong a, ushort b) { }
        public void OnLeaveScene(ulong a, ushort b, ulong c) { }
        public void OnStartScene(ulong a, ushort b) { }
        public void OnGMCmdAck(EGMMessageType t, string m, bool r, string s) { }
        public void OnPrintDebugMessage(string s) { }
        public void OnValuesChange(EAccountValuesType t, ulong v, int d) { m_oValues.Add(t + ":" + v + ":" + d); }
        public void OnReplyAccountBriefInfoList(List<AccountBriefInfo> l) { }
        public void OnReqAccountBriefInfoListTimerout() { }
        /// <summary>
        /// Every event the core raises is kept for asserts.
        /// </summary>
        public void HandleEvent(CEvent e) { m_oEvents.Add(e); }
        public void OnWaitReplyTimeout() { }
        public void OnLongWaitReplyTimeout() { }
        public void OnRecvPtc() { }
        public void ShowTip(string f, float t, params object[] a) { }
        public void BeginSample(string n) { }
        public void EndSample() { }
    }

    public class LogLines : ILogActor
    {
        public List<string> m_oLines = new List<string>();
        /// <summary>
        /// Keeps each line the core logs. Returning true reports the line as handled.
        /// </summary>
        public override bool Log(string strLogText) { m_oLines.Add(strLogText); return true; }
    }

    // The core on the shipped data (001_BRAVANIA/Data) as a new install has it: the tables AutoPatch.CheckTable unpacks
    // from the app's Tables.zip at the first start. It is started as the client starts it, and steps into a scene.
    public sealed class CoreWorld : IDisposable
    {
        /// <summary>
        /// A persistent data path made under the folder found for 001_BRAVANIA. It is deleted again
        /// in Dispose.
        /// </summary>
        private readonly string m_strPdp = ClientHost.CClientHost.MakePersistentDataPath(ClientHost.CClientHost.FindFolder("001_BRAVANIA"));
        public string m_strRoot;
        public TestCoreCallBack m_oCallBack = new TestCoreCallBack();
        public LogLines m_oLog = new LogLines();
        /// <summary>
        /// The core's starting tick. Step adds 33 per frame.
        /// </summary>
        public uint m_dwTick = 1000;
        /// <summary>
        /// Read from the singleton each time, so after Dispose it is null until a new core is made.
        /// </summary>
        public CCore Core { get { return CSingletonCore.Instance().Core; } }

        public CoreWorld()
        {
            m_strRoot = Path.Combine(m_strPdp, "Data");
            // Unpacks the table zip that ships in the app folder's Resources, stored with a .bytes
            // extension, into Data. Its Tables folder then holds the shipped tables.
            System.IO.Compression.ZipFile.ExtractToDirectory(Path.Combine(ClientHost.CClientHost.AppFolder(m_strPdp), "Resources", BRAVANIA.AutoPatch.c_TableZip + ".bytes"), m_strRoot);
            m_oCallBack.m_strRoot = m_strRoot;
            // Registered here and removed in Dispose, so each test sees only its own log lines.
            CLogProcessor.Instance().RegisterLogActor(m_oLog);
        }

        public void Write(string strPath, string strContent)
        {
            // Paths are relative to Data/Tables. The core reads the table at Init, so Write has to
            // come first.
            string f = Path.Combine(m_strRoot, "Tables", strPath);
            Directory.CreateDirectory(Path.GetDirectoryName(f));
            File.WriteAllText(f, strContent);
        }

        // As Client.StartCore: the table manager in tab form, then the core's init stepped to its end.
        public void Init()
        {
            CTableMgr oTableMgr = new CTableMgr();
            Assert.True(oTableMgr.Init("", m_oCallBack, false, "and", true));
            // Init returns an enumerator. Draining it here runs the whole init in one go, where
            // the client spreads it over frames.
            IEnumerator it = CSingletonCore.Instance().Init(oTableMgr, "", m_oCallBack, m_dwTick, true, false);
            while (it.MoveNext()) { }
        }

        public void Step(int nFrames)
        {
            for (int i = 0; i < nFrames; i++)
            {
                // For example, five frames from tick 1000 end at 1165.
                m_dwTick += 33;
                CSingletonCore.Instance().ProcessMsg(m_dwTick, false);
            }
        }

        // As the client does after its login request went out: the account object, then the server's answer.
        public void Login()
        {
            // The account object has to exist before the login answer is processed.
            Core.m_oAccount = new CAccount(Core, m_oCallBack);
            AccountInfo oInfo = new AccountInfo();
            // Account 7 at level 10 with 100 gold and one skill point. Heroes 1001 and 1002 are
            // each level 5 with star 1 and skill group 1 at level 1, the state that CoreTests'
            // level-up checks start from.
            oInfo.m_qwAccountID = 7;
            oInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel = 10;
            oInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold = 100;
            oInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wSkillPoint = 1;
            foreach (uint dwHero in new uint[] { 1001, 1002 })
            {
                HeroInfo oHero = new HeroInfo { m_dwTemplateID = dwHero, m_wLevel = 5, m_wStarLevel = 1 };
                oHero.m_oSkillLevel.Add(new global::SkillInfo { m_wSkillGroupID = 1, m_wSkillLevel = 1 });
                oInfo.m_oAccountSummary.m_oHeroList[dwHero] = oHero;
            }
            PtcR2CAck_Login oAck = new PtcR2CAck_Login();
            oAck.m_oLoginRes.m_eCliRetCode = ECliRetCode.ECRC_SUCCESS;
            oAck.m_oLoginRes.m_oAccountInfo = oInfo;
            oAck.Process(Core, 0);
        }

        // The server's enter-scene notice, the client's walkable ground, then the after-enter and start notices.
        public void EnterScene(ushort wMapID = 101, params HeroInfo[] aEnemy)
        {
            PtcR2CNtf_EnterScene oEnter = new PtcR2CNtf_EnterScene();
            oEnter.m_qwSceneID = 1;
            oEnter.m_wMapID = wMapID;
            // The enemy account is 8, and any enemy heroes passed in go with it.
            oEnter.m_oNtfEnterSceneInfo.m_qwEnemyAccountID = 8;
            oEnter.m_oNtfEnterSceneInfo.m_oEnemyHeros.AddRange(aEnemy);
            // Heroes 1001 and 1002 are the ones taken onto the field.
            oEnter.m_oNtfEnterSceneInfo.m_oVecHeroID.Add(1001);
            oEnter.m_oNtfEnterSceneInfo.m_oVecHeroID.Add(1002);
            oEnter.Process(Core, 0);
            // An 80 by 80 grid of walkable cells.
            bool[,] aGround = new bool[80, 80];
            for (int x = 0; x < 80; x++) { for (int y = 0; y < 80; y++) { aGround[x, y] = true; } }
            Core.Scene.SetMapData(aGround, 4, 0, 0, 0);
            // Reuses the enter notice's scene info, so both notices describe the same heroes and
            // enemy.
            new PtcG2CNtf_AfterEnterScene { m_qwSceneID = 1, m_wMapID = wMapID, m_oNtfEnterSceneInfo = oEnter.m_oNtfEnterSceneInfo }.Process(Core, 0);
            new PtcG2CNtf_StartScene().Process(Core, 0);
            // Five frames let the core settle after the start notice.
            Step(5);
        }

        public void Dispose()
        {
            CLogProcessor.Instance().UnRegisterLogActor(m_oLog);
            // Clearing the core makes the next test build a fresh one.
            CSingletonCore.Instance().Core = null;
            foreach (string strFolder in new[] { m_strPdp, ClientHost.CClientHost.AppFolder(m_strPdp) })
            {
                // A folder that can't be deleted is skipped, and the test still passes.
                try { Directory.Delete(strFolder, true); } catch (IOException) { }
            }
        }
    }
}
