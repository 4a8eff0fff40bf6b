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
        public string m_strRoot;
        public List<CEvent> m_oEvents = new List<CEvent>();
        public List<string> m_oValues = new List<string>();
        public string ReadFile(string strPath) { string f = Path.Combine(m_strRoot, strPath); return File.Exists(f) ? File.ReadAllText(f) : string.Empty; }
        public bool ReadOctetsFile(string strPath, IOctetsStream os)
        {
            string f = Path.Combine(m_strRoot, strPath);
            if (!File.Exists(f)) { return false; }
            byte[] a = File.ReadAllBytes(f);
            os.PushBack(a, (uint)a.Length);
            return true;
        }
        public FileStream OpenFile(string strPath) { string f = Path.Combine(m_strRoot, strPath); return File.Exists(f) ? File.OpenRead(f) : null; }
        public int ReadFile(FileStream oFile, int nOffset, byte[] aBuf, int nFrom, int nLen) { oFile.Seek(nOffset, SeekOrigin.Begin); return oFile.Read(aBuf, nFrom, nLen); }
        public void CloseFile(FileStream oFile) { oFile?.Close(); }
        public bool SetLuaGlobalVariable(string strName, object val) { return true; }
        public object[] CallLuaFunction(string strFuncName, params object[] oArgs) { return strFuncName == "LoadAllTable" ? new object[] { true } : null; }
        public object[] CallLuaFunctionByHandle(object oFunc, params object[] oArgs) { return null; }
        public bool DoLuaFile(string strLuaFile) { return true; }
        public object[] DoLuaString(string strLua) { return null; }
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
        public override bool Log(string strLogText) { m_oLines.Add(strLogText); return true; }
    }

    // A data folder the test writes, the core started on it as the client starts it, and the steps into a scene.
    public sealed class CoreWorld : IDisposable
    {
        // Tables CCore.Init reads and cannot do without; an empty table is enough for these.
        public static readonly string[] InitTables = {
            "battle/Faction", "AttributeGrow", "guild/constructreward", "Meridian", "collaterals", "Enchant", "QingYuanRestrictionTable",
            "item/AttributePackage", "item/WeaponAttr", "item/WeaponCompound", "item/WeaponBreakThrough", "item/FashionCompound",
            "vipgrowth", "vipshengrowth", "FriendshipEffect", "AcupointLevel", "item/GemstoneAttrLevel", "item/GemstoneSuit",
            "CampaignChapter", "queue/QueueConfig", "Role", "Map" };
        // What logging in and entering a scene read besides.
        public static readonly string[] SceneTables = {
            "NationalWelfareTable", "TowersStarsPrizeTable", "charge/rewardcharge", "common/LevelRewards", "common/activity",
            "common/noticetag", "item/Fashion", "item/WeaponModel", "item/useitem", "lottery", "shop/shop", "swordtomb",
            "task/dailytaskactivity", "task/festivaltask", "vip", "SkillLevel", "HeroEvolution", "herochain" };

        public string m_strRoot = Path.Combine(Path.GetTempPath(), "coretest-" + Guid.NewGuid().ToString("N"));
        public TestCoreCallBack m_oCallBack = new TestCoreCallBack();
        public LogLines m_oLog = new LogLines();
        public uint m_dwTick = 1000;
        public CCore Core { get { return CSingletonCore.Instance().Core; } }

        public CoreWorld()
        {
            m_oCallBack.m_strRoot = m_strRoot;
            CLogProcessor.Instance().RegisterLogActor(m_oLog);
            Write("serverlist.xml", "<root><serverlist><server name=\"local\" zoneid=\"1\" order=\"1\" ip=\"127.0.0.1\" port=\"9000\"/></serverlist></root>");
            Write("ai/ailist.txt", "c\r\nAiMachineName\tPath\r\nroomscene\troomscene.xml\r\nnpccommonai\tnpccommonai.xml\r\n");
            Write("ai/roomscene.xml", "<aimachine InitState=\"A\"><state name=\"A\"></state></aimachine>");
            Write("ai/npccommonai.xml", "<aimachine InitState=\"A\"><state name=\"A\"></state></aimachine>");
            Write("global.txt", "c\tID\t1\r\n");
            Write("FightingGradeScript.txt", "var $rate := 1;\r\n");
            WriteSkillTable("c\r\nID\tDuration\r\n101\t10\r\n");
            WriteScript("BuffBinary.bytes", "");
            WriteScript("skill/SkillFunction.z.bytes", "");
            foreach (string strTable in InitTables)
            {
                Write(strTable + ".txt", "c\r\nID\r\n");
            }
            // The login's notices read the small festival item, as the shipped table holds one.
            Write("common/festivalitem.txt", "c\r\nItemID\tPrice\r\n1\t0\r\n");
        }

        public void Write(string strPath, string strContent)
        {
            string f = Path.Combine(m_strRoot, "Tables", strPath);
            Directory.CreateDirectory(Path.GetDirectoryName(f));
            File.WriteAllText(f, strContent);
        }

        // The skill table ships LZ4-packed and RC4-sealed with the skill manager's key, as SkillManager.SaveSkillTable writes it.
        public void WriteSkillTable(string strContent)
        {
            COctetsStream os = new COctetsStream();
            os.Marshalstring(strContent);
            Write("skill/Skill.z.bytes", "");
            File.WriteAllBytes(Path.Combine(m_strRoot, "Tables/skill/Skill.z.bytes"), global::core.utility.Extensions.EncryptedString(os, new byte[5]));
        }

        // Scripts ship as the parser's token stream.
        public void WriteScript(string strPath, string strCode)
        {
            COctetsStream os = new COctetsStream();
            Assert.True(new global::core.script.ScriptParser().Tokenize(strCode, os));
            Write(strPath, "");
            File.WriteAllBytes(Path.Combine(m_strRoot, "Tables", strPath), os.Data().AsSpan(0, (int)os.Size()).ToArray());
        }

        // As Client.StartCore: the table manager in tab form, then the core's init stepped to its end.
        public void Init()
        {
            CTableMgr oTableMgr = new CTableMgr();
            Assert.True(oTableMgr.Init("", m_oCallBack, false, "and", true));
            IEnumerator it = CSingletonCore.Instance().Init(oTableMgr, "", m_oCallBack, m_dwTick, true, false);
            while (it.MoveNext()) { }
        }

        public void Step(int nFrames)
        {
            for (int i = 0; i < nFrames; i++)
            {
                m_dwTick += 33;
                CSingletonCore.Instance().ProcessMsg(m_dwTick, false);
            }
        }

        // A map 100 whose room has one NPC, a hero 1001 with skill 101 and an NPC 2001 that walks to (9, 5).
        public void WriteScene()
        {
            foreach (string strTable in SceneTables)
            {
                Write(strTable + ".txt", "c\r\nID\r\n");
            }
            Write("battle/Faction.txt", "c\r\nFactionID\tOppositeFactions\r\n1\t2\r\n2\t1\r\n");
            Write("Role.txt", "c\r\nID\tUnitType\tNpcType\tHP\tFactionID\tRegularSkill\tStarLevel\tAiCfgID\r\n"
                + "1001\tEUT_HERO\tENT_INVALID_NPC\t1000\t1\t101\t1\t0\r\n1002\tEUT_HERO\tENT_INVALID_NPC\t800\t1\t101\t1\t0\r\n"
                + "2001\tEUT_NPC\tENT_NORMAL_NPC\t500\t2\t0\t1\t1\r\n");
            Write("ai/aitable.txt", "c\r\nID\r\n1\r\n");
            Write("ai/npccommonai.xml", "<aimachine InitState=\"A\"><state name=\"A\"><init><action name=\"MoveTo(9, 5)\"/></init></state></aimachine>");
            Write("ai/roomscene.xml", "<aimachine InitState=\"A\"><state name=\"A\"><init><action name=\"CreateStaticNpc(0)\"/></init></state></aimachine>");
            Write("ai/ailist.txt", "c\r\nAiMachineName\tPath\r\nroomscene\troomscene.xml\r\nnpccommonai\tnpccommonai.xml\r\narenascene\tarenascene.xml\r\n");
            Write("ai/arenascene.xml", "<aimachine InitState=\"A\"><state name=\"A\"></state></aimachine>");
            // Map 200 is an offline arena: both teams fight at the map's hero and enemy positions.
            Write("Map.txt", "c\r\nMapID\tMapType\tNpcWavePath\tBornPosition.X\tBornPosition.Z\tHeroPosition1.X\tHeroPosition2.X\tEnemyPosition1.X\tEnemyPosition1.Z\r\n"
                + "100\tEMT_MAP_COPY\tScenes/100.xml\t5\t5\t0\t0\t0\t0\r\n200\tEMT_OFFLINE_ARENA\t\t0\t0\t3\t4\t8\t2\r\n");
            Write("MapLogic.txt", "c\r\nMapType\tIsRoomScene\tIsArenaScene\tCreateLocalHero\tCreateMultiLocalHero\r\n"
                + "EMT_MAP_COPY\t1\t0\t1\t0\r\nEMT_OFFLINE_ARENA\t0\t1\t1\t1\r\n");
            Write("Scenes/100.xml", "<waves><region id=\"1\"><staticnpc tid=\"2001\" x=\"7\" y=\"5\"/></region></waves>");
            Write("wushuang.txt", "c\r\nID\tLevelCount\r\n1\t0\r\n");
            Write("enchou.txt", "c\r\nID\tLevelCount\tWeekOpenType\r\n1\t0\t1|1|1|1|1|1|1\r\n");
            Write("taohua.txt", "c\r\nID\tDropAfterLevel\tBigDropAfterLevel\r\n1\t0|0|0|0|0|0|0|0|0|0\t0|0|0|0|0|0|0|0|0|0\r\n");
            Write("yabiao.txt", "c\r\nID\r\n1\r\n");
            Write("SkillLevel.txt", "c\r\nSkillLevel\tCostMoney\r\n1\t50\r\n");
            // Skill 101 hits every opposing unit within 10 of the caster for 100.
            WriteScript("skill/00101.z.bytes", "CreateSkill(101, 0, [], <>(var $caster) {\n"
                + "  var $units := FindUnits($caster, CreateCircleArea(GetUnitPos($caster), 10), CreateSceneUnitFinder($caster), 10,"
                + " <>(var $c, var $u) { return GetRelation($c, $u) = EBattleRelation.BATTLE_RELATION_OPPOSITE; }, null);\n"
                + "  foreach (var $u; $units) { Attack($caster, $u, 100, EDamageType.Physical, 0, ESkillResult.Success); }\n});\n");
        }

        // As the client does after its login request went out: the account object, then the server's answer.
        public void Login()
        {
            Core.m_oAccount = new CAccount(Core, m_oCallBack);
            AccountInfo oInfo = new AccountInfo();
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
        public void EnterScene(ushort wMapID = 100, params HeroInfo[] aEnemy)
        {
            PtcR2CNtf_EnterScene oEnter = new PtcR2CNtf_EnterScene();
            oEnter.m_qwSceneID = 1;
            oEnter.m_wMapID = wMapID;
            oEnter.m_oNtfEnterSceneInfo.m_qwEnemyAccountID = 8;
            oEnter.m_oNtfEnterSceneInfo.m_oEnemyHeros.AddRange(aEnemy);
            oEnter.m_oNtfEnterSceneInfo.m_oVecHeroID.Add(1001);
            oEnter.m_oNtfEnterSceneInfo.m_oVecHeroID.Add(1002);
            oEnter.Process(Core, 0);
            bool[,] aGround = new bool[80, 80];
            for (int x = 0; x < 80; x++) { for (int y = 0; y < 80; y++) { aGround[x, y] = true; } }
            Core.Scene.SetMapData(aGround, 4, 0, 0, 0);
            new PtcG2CNtf_AfterEnterScene { m_qwSceneID = 1, m_wMapID = wMapID, m_oNtfEnterSceneInfo = oEnter.m_oNtfEnterSceneInfo }.Process(Core, 0);
            new PtcG2CNtf_StartScene().Process(Core, 0);
            Step(5);
        }

        public void Dispose()
        {
            CLogProcessor.Instance().UnRegisterLogActor(m_oLog);
            CSingletonCore.Instance().Core = null;
            try { Directory.Delete(m_strRoot, true); } catch (IOException) { }
        }
    }
}
