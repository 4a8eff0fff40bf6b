/*
 * Loads skill definitions and builds their per-skill action scripts. Init sets the file paths and
 * calls Reload, which reads the encrypted Skill.z.bytes table into Skill objects keyed by ID, then
 * creates a fresh parser and runtime and runs the precompiled SkillFunction script. Build turns
 * the SkillEffect tab table into script text: one CreateSkill call per section, where a section is
 * a run of rows with the same skill and start frame. It writes that text as text and tokenized
 * binary files for each skill, and can execute it straight away. LoadSkill later runs a single
 * skill's binary script and closes its timeline with CheckSection. One octet stream is shared as
 * scratch space by every reader and writer in the class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using OBBENOR;
using GameCore;
using core.script.statement;
using core.skill;
using core.area;
using core.utility;

namespace core.common.skill
{
    /// <summary>
    /// 技能管理器
    /// </summary>
    public class SkillManager
    {
        public enum ScriptType
        {
            Table,
            Text,
            Binary,
            Auto
        }

        /// <summary>
        /// Milliseconds per table frame. Every frame count read from either table is multiplied by
        /// this, so a Duration of 30 frames becomes 990 ms.
        /// </summary>
        public const uint FrameTime = 33; // skip 33ms

        /// <summary>
        /// Each per-skill script file is named after the skill id written as five digits plus one
        /// of these extensions. For example, skill 42 gives 00042.z.bytes (tokenized) and
        /// 00042.zero.txt (text).
        /// </summary>
        private const string binaryExt = ".z.bytes";
        private const string textExt = ".zero.txt";
        GameCore.CCore core;

        /// <summary>
        /// Filled only by LoadSkillTable and emptied by Reload. The effect builder indexes it
        /// directly, so every skill referenced by the effect table must first be loaded here.
        /// </summary>
        private Dictionary<ushort, Skill> skills = new Dictionary<ushort, Skill>();

        private string tablePath;
        private string scriptPath;
        private string serverScriptPath;
        string skillFunctionFile;
        string skillFunctionBinaryFile;

        private string skillTableFile;
        private string skillTableBinaryFile;

        private string skillEffectTableFile;

        private string skillScriptFile;

        /// <summary>
        /// Shared scratch buffer. Every method that uses it calls Clear first, so its contents are
        /// only valid until the next load or save call.
        /// </summary>
        COctetsStream os = new COctetsStream();
        /// <summary>
        /// UTF-8 without a byte-order mark. It is passed to the text writer for every generated
        /// script file.
        /// </summary>
        System.Text.Encoding utf8 = new UTF8Encoding(false);

        /// <summary>
        /// Single-entry lookup cache for Find. Reload resets it so a stale Skill object is never
        /// returned after the dictionary is rebuilt.
        /// </summary>
        private Skill lastFindSkill = null;
        /// <summary>
        /// The same key decrypts the table in LoadBinarySkillFile and encrypts it in
        /// SaveSkillTable, so the two stay readable by each other.
        /// </summary>
        private byte[] key;

        /// <summary>
        /// Both properties are replaced together by LoadSkillEffect and by Build, and
        /// Runtime.Parser is pointed at the new parser. Scripts loaded afterwards execute against
        /// this Runtime.
        /// </summary>
        public core.script.ScriptParser Parser { get; private set; }
        public core.script.Runtime Runtime { get; private set; }

        /// <summary>
        /// Column indexes looked up at the start of each BuildScript run. EndSection and EndSkill
        /// read idIndex and frameIndex through FastGetValue, so those helpers rely on BuildScript
        /// having set them for the same table.
        /// </summary>
        int idIndex;
        int frameIndex;
        int controlIndex;
        int conditionIndex;
        int damageIndex;

        public SkillManager(GameCore.CCore core)
        {
            this.core = core;
            key = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00 };
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public bool Init(string path)
        {
            // path is joined by plain concatenation below, so it needs a trailing separator. For
            // example, "Data/" gives a scriptPath of "Data/skill", while "Data" would give
            // "Dataskill".
            tablePath = path;

            scriptPath = tablePath + "skill";
            // The server copies live two directory levels above path, under ServerResource/skill.
            // The skill table binary and per-skill client files live under scriptPath.
            serverScriptPath = Path.Combine(path, "../../ServerResource/skill/");
            skillFunctionFile = Path.Combine(path, "SkillFunction.txt");
            skillTableFile = Path.Combine(path, "Skill.txt");
            skillTableBinaryFile = Path.Combine(scriptPath, "Skill.z.bytes");
            skillEffectTableFile = Path.Combine(path, "SkillEffect.txt");
            skillFunctionBinaryFile = Path.Combine(serverScriptPath, "SkillFunction.z.bytes");
            skillScriptFile = Path.GetFullPath(Path.Combine(path, "../../ServerResource/SkillScript.txt"));
            // Init returns whatever Reload returns, so a failure to load the table makes Init fail
            // too.
            return Reload();
        }

        /// <summary>
        /// 重新加载
        /// </summary>
        /// <returns></returns>
        public bool Reload()
        {
            // Clearing first matters because LoadSkillTable counts an id already present in the
            // dictionary as a duplicate error. Without this, a second Reload would fail on every
            // row.
            skills.Clear();
            lastFindSkill = null;
            // The && short-circuits: when the table fails to load, LoadSkillEffect is skipped and
            // the previous Parser and Runtime stay in place.
            return LoadSkillFile() && LoadSkillEffect();
        }

        /// <summary>
        /// 重新加载
        /// </summary>
        /// <returns></returns>
        public bool Reload(ushort id)
        {
            return false;
        }

        /// <summary>
        /// 查找技能
        /// </summary>
        /// <param name="id">技能ID</param>
        /// <returns>如果找到则返回指定技能,否则返回null</returns>
        public Skill Find(ushort id)
        {
            // One-entry cache for repeated lookups of the same id. Reload clears skills and
            // this field together.
            if (lastFindSkill != null && lastFindSkill.ID == id)
            {
                // Returns null for unknown ids. The cache is refreshed only on a dictionary hit,
                // so a miss leaves the previous cached skill in place.
                return lastFindSkill;
            }

            if (skills.ContainsKey(id))
            {
                lastFindSkill = skills[id];
                return lastFindSkill;
            }

            return null;
        }

        /// <summary>
        /// 加载技能
        /// </summary>
        /// <param name="id">技能ID</param>
        /// <returns></returns>
        public bool LoadSkill(ushort id)
        {
            // Id 0 is never a valid skill; LoadSkillTable also reports it as an error.
            if (id == 0)
            {
                return false;
            }

            string ext = binaryExt;
            // For id 42 this builds "<scriptPath>/00042.z.bytes", the client binary written by
            // SaveSkill.
            string file = string.Format("{0}/{1}{2}", scriptPath, id.ToString("D5"), ext);

            var statement = LoadSkillScript(file);

            // Runs even when the script failed to load, so a skill still gets its closing section
            // at Duration.
            CheckSection(id);
            return statement != null;
        }

        private void CheckSection(ushort id)
        {
            var skill = Find(id);

            if (skill != null)
            {
                // Appends an action-less section at Duration when the skill has no sections or its
                // last section starts before Duration. For example, with Duration 990 ms and the
                // last section at 660 ms, a section at 990 is added. If the last section already
                // starts at 990, nothing is added, so repeated calls do not stack extra sections.
                if (skill.SectionCount == 0 || skill.Duration > skill.GetSection(skill.SectionCount - 1).StartTime)
                {
                    SkillSection section = new SkillSection();
                    section.StartTime = skill.Duration;
                    section.Action = null;

                    skill.AddSection(section);
                }
            }
        }

        /// <summary>
        /// 卸载技能
        /// </summary>
        /// <param name="id">技能ID</param>
        /// <returns></returns>
        public void UnloadSkill(ushort id)
        {
            var skill = Find(id);

            if (skill != null)
            {
                // Only the script sections are dropped; the Skill entry and its table fields stay
                // in the dictionary, and LoadSkill can rebuild the sections later.
                skill.ClearSections();
            }
        }

        /// <summary>
        /// 卸载所有技能
        /// </summary>
        /// <returns></returns>
        public void UnloadAllSkills()
        {
            // Clears the sections of every loaded skill but keeps the table data. Reload is the
            // path that rebuilds the dictionary itself.
            foreach (Skill s in skills.Values)
            {
                s.ClearSections();
            }
        }

        /// <summary>
        /// 加载技能表
        /// </summary>
        /// <returns></returns>
        private bool LoadSkillFile()
        {
            // The table is read only in its encrypted binary form.
            return LoadBinarySkillFile();
        }

        private bool LoadBinarySkillFile()
        {
            // Reads Skill.z.bytes into the shared stream and decrypts it with key into
            // tab-separated text. If the file cannot be read, false is returned with no log line
            // from here; a table parse failure is logged as critical.
            os.Clear();
            if (!core.ReadOctetsFile(skillTableBinaryFile, os))
            {
                return false;
            }

            string content = os.DecryptedBinary(key);
            if (!LoadSkillTable(content))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", skillTableBinaryFile);
                return false;
            }

            return true;
        }

        private bool LoadSkillTable(string content)
        {
            // An empty decrypt result counts as failure, which makes Reload return false.
            if (content == null || content == "")
            {
                return false;
            }

            TxtTabFile tab = new TxtTabFile(false);
            if (!tab.LoadContent(content))
            {
                return false;
            }

            int errors = 0;
            // Rows with errors are still turned into Skill objects. Errors are only counted, and
            // the method reports failure after the whole table has been processed, so every bad
            // row shows up in the log in one pass.
            for (int i = 0; i < tab.GetRowCount(); i++)
            {
                ushort id;
                if (!tab.GetValue<ushort>(i, "ID", 0, out id))
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid skill id {0} at line {1}", id, i + 3);
                    errors++;
                }

                if (id == 0)
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid skill id {0} at line {1}", id, i + 3);
                    errors++;
                }

                if (skills.ContainsKey(id))
                {
                    CLogProcessor.Instance().LOG_CRI("Duplicate skill id {0} at line {1}", id, i + 3);
                    errors++;
                }

                uint dur = 0;
                // For an unsigned value, dur <= 0 only catches 0; a missing or unparsable Duration
                // is reported the same way.
                if (!tab.GetValue<uint>(i, "Duration", dur, out dur) || dur <= 0)
                {
                    CLogProcessor.Instance().LOG_CRI("Skill {0} Duration <= 0 at line {1}", id, i + 3);
                    errors++;
                }

                // adjust frame to millisecond
                dur = dur * SkillManager.FrameTime;

                // The Skill is created with the duration already converted to milliseconds.
                Skill skill = new Skill(id, dur);

                bool exclusive = true;
                // Each reader is handed the preset local as its fallback and writes the result
                // back into that same local. The values set just above therefore act as the column
                // defaults, for example Exclusive true and ShowCastSlider false.
                tab.GetBoolean(i, "Exclusive", exclusive, out exclusive);
                skill.Exclusive = exclusive;

                uint castTime = 0;
                tab.GetUInt32(i, "CastTime", castTime, out castTime);
                // CastTime is stored in milliseconds: 10 frames becomes 330.
                skill.CastTime = castTime * SkillManager.FrameTime;

                bool showCastSlider = false;
                tab.GetBoolean(i, "ShowCastSlider", showCastSlider, out showCastSlider);
                skill.ShowCastSlider = showCastSlider;

                uint sp = 0;
                tab.GetUInt32(i, "SP", sp, out sp);
                skill.SP = sp;

                uint maxSP = 0;
                // sp is passed as the fallback, so a missing MaxSP cell makes MaxSP equal SP and
                // the check below passes. An explicit MaxSP smaller than SP is counted as an
                // error.
                tab.GetUInt32(i, "MaxSP", sp, out maxSP);
                skill.MaxSP = maxSP;
                if (maxSP < sp)
                {
                    CLogProcessor.Instance().LOG_CRI("MaxSP < SP in skill {0}", id);
                    errors++;
                }

                string desc0 = "";
                tab.GetUtf16String(i, "Desc0", desc0, out desc0);
                skill.Desc0 = desc0;

                bool canGetSP = true;
                tab.GetBoolean(i, "CanGetSP", canGetSP, out canGetSP);
                skill.CanGetSP = canGetSP;

                // cool down
                int coolDown = 0;
                // The skill's CoolDown is assigned only for positive values, but the registration
                // further down passes the parsed value either way.
                if (tab.GetValue<int>(i, "CoolDown", coolDown, out coolDown) && coolDown > 0)
                {
                    skill.CoolDown = coolDown;
                }
                int minCoolDown = 0;
                // MinCoolDown is assigned whenever it parses, including zero.
                if (tab.GetValue<int>(i, "MinCoolDown", minCoolDown, out minCoolDown))
                {
                    skill.MinCoolDown = minCoolDown;
                }
                // A minimum cooldown above the cooldown is reported as an error.
                if (minCoolDown > coolDown)
                {
                    CLogProcessor.Instance().LOG_CRI("MinCoolDown > CoolDown in skill {0}", id);
                    errors++;
                }


                // register skill cool down id
                skill.CoolDownID = core.CoolDownManager.Register(CoolDownType.Skill, id, coolDown, minCoolDown, false, false);

                int sharedCoolDownID = 0;
                tab.GetValue<int>(i, "SharedCoolDownID", sharedCoolDownID, out sharedCoolDownID);

                int sharedCoolDownTime = 0;
                tab.GetValue<int>(i, "SharedCoolDownTime", sharedCoolDownTime, out sharedCoolDownTime);
                // A shared cooldown needs both a non-zero group id and a positive time. The
                // existing registration for that group is reused when there is one, so several
                // skills naming the same group share one entry, and the time registered is the one
                // from the first skill that created it.
                if (sharedCoolDownID != 0 && sharedCoolDownTime > 0)
                {
                    skill.SharedCoolDown = sharedCoolDownTime;
                    skill.SharedCoolDownID = core.CoolDownManager.GetCoolDownID(CoolDownType.Shared, sharedCoolDownID);
                    if (core.CoolDownManager.GetCoolDownInfo(skill.SharedCoolDownID) == null)
                    {
                        skill.SharedCoolDownID = core.CoolDownManager.Register(CoolDownType.Shared, sharedCoolDownID, sharedCoolDownTime, 0, false, false);
                    }
                }

                int initCoolDown = 0;
                tab.GetValue<int>(i, "InitCoolDown", initCoolDown, out initCoolDown);
                skill.InitCoolDown = initCoolDown;


                bool movable = false;
                tab.GetBoolean(i, "Movable", movable, out movable);
                skill.Movable = movable;

                // 能否被打断
                bool interruptible = true;
                tab.GetBoolean(i, "Interruptible", interruptible, out interruptible);
                skill.Interruptible = interruptible;

                bool autoSteering = true;
                tab.GetBoolean(i, "AutoSteering", autoSteering, out autoSteering);
                skill.AutoSteering = autoSteering;

                bool isRegular = false;
                tab.GetBoolean(i, "IsRegular", isRegular, out isRegular);
                skill.IsRegular = isRegular;

                // 是否需要学习才能使用
                bool needToLearn = true;
                tab.GetBoolean(i, "NeedToLearn", needToLearn, out needToLearn);
                skill.NeedToLearn = needToLearn;

                // 能否被X属性加速
                bool canBeAccelerated = true;
                tab.GetBoolean(i, "CanBeAccelerated", canBeAccelerated, out canBeAccelerated);
                skill.CanBeAccelerated = canBeAccelerated;

                // 能否跳跃前摇
                bool canJumpBefore = false;
                tab.GetBoolean(i, "CanJumpBefore", canJumpBefore, out canJumpBefore);
                skill.CanJumpBefore = canJumpBefore;

                // 能否跳跃后摇
                bool canJumpAfter = false;
                tab.GetBoolean(i, "CanJumpAfter", canJumpAfter, out canJumpAfter);
                skill.CanJumpAfter = canJumpAfter;

                // 是否需要检查目标状态
                bool checkStatus = true;
                tab.GetBoolean(i, "CheckStatus", checkStatus, out checkStatus);
                skill.CheckStatus = checkStatus;

                // 是否自动击退
                bool autoHitBack = true;
                tab.GetBoolean(i, "AutoHitBack", autoHitBack, out autoHitBack);
                skill.AutoHitBack = autoHitBack;

                // AI 最大使用距离
                float aiDistance = 0.0f;
                tab.GetFloat(i, "AiDistance", aiDistance, out aiDistance);
                skill.AiDistance = aiDistance;

                // 技能图标
                int skillIconID = 1;
                tab.GetInt32(i, "SkillIconID", skillIconID, out skillIconID);
                skill.IconID = skillIconID;

                // 技能名称
                string name = "";
                tab.GetUtf16String(i, "Name", name, out name);
                skill.SkillName = name;

                // 技能描述
                string desc = "";
                tab.GetUtf16String(i, "Dec", desc, out desc);
                skill.Des = desc;

                // 技能升级描述
                string levelupDesc = "";
                tab.GetUtf16String(i, "LevelupDesc", levelupDesc, out levelupDesc);
                skill.LevelupDesc = levelupDesc;

                // 技能特效
                int presentationID = 0;
                tab.GetInt32(i, "PresentationID", presentationID, out presentationID);
                skill.PresentationID = presentationID;

                // 技能X特效
                int presentationID2 = 0;
                tab.GetValue<int>(i, "PresentationID2", presentationID2, out presentationID2);
                skill.PresentationID2 = presentationID2;

                // 技能镜头
                int cameraFx = 0;
                tab.GetInt32(i, "CameraFx", cameraFx, out cameraFx);
                skill.CameraFx = cameraFx;

                // 区域类型
                string areaType = "";
                tab.GetUtf16String(i, "AreaType", areaType, out areaType);
                skill.AreaType = areaType;

                // 区域参数1
                float areaParam1 = 0.0f;
                tab.GetFloat(i, "AreaParam1", areaParam1, out areaParam1);
                skill.AreaParam1 = areaParam1;

                // 区域参数2
                areaParam1 = 0.0f;
                tab.GetFloat(i, "AreaParam2", areaParam1, out areaParam1);
                skill.AreaParam2 = areaParam1;

                // 区域参数3
                areaParam1 = 0.0f;
                tab.GetFloat(i, "AreaParam3", areaParam1, out areaParam1);
                skill.AreaParam3 = areaParam1;

                // 施放中可以翻滚
                bool canRoll = false;
                tab.GetBoolean(i, "CanRoll", canRoll, out canRoll);
                skill.CanRoll = canRoll;

                // 是否一直瞄准目标
                bool alwaysAim = false;
                tab.GetBoolean(i, "AlwaysAim", alwaysAim, out alwaysAim);
                skill.AlwaysAim = alwaysAim;

                // 是否完全信任客户端
                bool trustClient = false;
                tab.GetBoolean(i, "TrustClient", trustClient, out trustClient);
                skill.TrustClient = trustClient;

                // 是否可以施放过程中转向
                bool canChangeForward = true;
                tab.GetBoolean(i, "CanChangeForward", canChangeForward, out canChangeForward);
                skill.CanChangeForward = canChangeForward;

                // 是否可以被翻滚打断读条
                bool interruptByRoll = false;
                tab.GetBoolean(i, "InterruptByRoll", interruptByRoll, out interruptByRoll);
                skill.InterruptByRoll = interruptByRoll;

                // 是否进入CD后显示倒计时
                bool showCD = false;
                tab.GetBoolean(i, "ShowCD", showCD, out showCD);
                skill.ShowCD = showCD;

                // 使用技能检测频率限制
                int castLimits = 0;
                tab.GetValue<int>(i, "CastLimits", castLimits, out castLimits);
                skill.CastLimits = castLimits;

                // 是否开启客户端移动检测
                bool checkMoveState = true;

                tab.GetBoolean(i, "CheckMoveState", checkMoveState, out checkMoveState);
                skill.CheckMoveState = checkMoveState;

                // 是否开启静身检测
                bool checkSilence = true;
                tab.GetBoolean(i, "CheckSilence", checkSilence, out checkSilence);
                skill.CheckSilence = checkSilence;

                // skill type
                string unitType = "ESKILL_TYPE_UNKNOWN";
                // An empty SkillType cell maps to ESKILL_TYPE_UNKNOWN. Any other text must be the
                // exact name of an ESkillType member, or Enum.Parse throws ArgumentException.
                tab.GetUtf16String(i, "SkillType", unitType, out unitType);
                if (unitType.Length == 0)
                {
                    unitType = "ESKILL_TYPE_UNKNOWN";
                }
                skill.SkillType = (ESkillType)Enum.Parse(typeof(ESkillType), unitType);

                // The skill is stored before the list columns are parsed, and those columns then
                // fill the lists on the stored object. A duplicate id overwrites the earlier entry
                // after its error has been counted.
                skills[id] = skill;

                string SpecialEffectIDs = "";
                tab.GetUtf16String(i, "SpecialEffectID", "", out SpecialEffectIDs);

                // SpecialEffectID, and BuffID below, are '|'-separated lists, so "101|102" yields
                // two entries. A malformed list counts an error, but the skill stays registered.
                if (!StringUtility.ToArray(SpecialEffectIDs, '|', skill.SpecialEffectIDs))
                {
                    CLogProcessor.Instance().LOG_CRI("SkillTable::Load, Column name 'SpecialEffectID' is error in Row {0}!", i + 3);
                    errors++;
                }

                string strBuffIDs = "";
                tab.GetUtf16String(i, "ChainEffectDesc", "", out strBuffIDs);
                skill.ChainEffectDesc = strBuffIDs;

                // The same local is reused for BuffID after ChainEffectDesc has been stored.
                tab.GetUtf16String(i, "BuffID", "", out strBuffIDs);
#pragma warning disable 219
                if (!StringUtility.ToArray(strBuffIDs, '|', skill.BuffIDs))
                {
                    CLogProcessor.Instance().LOG_CRI("SkillTable::Load, Column name 'strBuffIDs' is error in Row {0}!", i + 3);
                    errors++;
                }
#pragma warning restore 219

                ushort activatedBuffID = 0;
                tab.GetValue<ushort>(i, "ActivatedBuffID", activatedBuffID, out activatedBuffID);
                // For skills that report Activable, BuildScript emits code that adds this buff on
                // cast, or removes it if the caster already has it.
                skill.ActivatedBuffID = activatedBuffID;
            }

            // True only when no row produced an error.
            return errors == 0;
        }

        /// <summary>
        /// 加载技能效果表
        /// </summary>
        /// <returns></returns>
        private bool LoadSkillEffect()
        {
            // A new parser and runtime replace the previous ones before SkillFunction runs, so old
            // definitions do not carry over.
            Parser = new core.script.SkillScriptParser(core);
            Runtime = new core.script.Runtime();
            Runtime.Parser = Parser;

            // Its result is not used, so LoadSkillEffect returns true even when
            // SkillFunction.z.bytes fails to load; that failure shows only in the log written by
            // LoadSkillScript.
            LoadSkillFunction();
            return true;
        }

        private void BuildThread()
        {
            // The server script directory must exist before Build writes the server-side copies
            // into it.
            Directory.CreateDirectory(serverScriptPath);
            Build(File.WriteAllBytes, File.WriteAllText);
            // Runs SkillFunction again into the Runtime that Build just created.
            LoadSkillFunction();
        }

        /// <summary>
        /// Regenerates all skill scripts from the effect table. binaryWriter receives the tokenized
        /// bytes and textWriter receives the readable text; either may be null to skip that output.
        /// Always returns true.
        /// </summary>
        public bool Build(Action<string, byte[]> binaryWriter, Action<string, string, System.Text.Encoding> textWriter = null)
        {
            Parser = new core.script.SkillScriptParser(core);
            Runtime = new core.script.Runtime();
            Runtime.Parser = Parser;

            bool regenerate = true;
            if (!regenerate)
            {
                FileInfo skillEffectInfo = new FileInfo(skillEffectTableFile);
                FileInfo binaryInfo = new FileInfo(skillFunctionBinaryFile);
                FileInfo textInfo = new FileInfo(skillFunctionFile);
                if (binaryInfo.LastWriteTime < skillEffectInfo.LastWriteTime ||
                    binaryInfo.LastWriteTime < textInfo.LastWriteTime)
                {
                    regenerate = true;
                }
            }

            if (regenerate)
            {
                // BuildScript also writes each skill's own files through SaveSkill as it reaches
                // the last row of that skill.
                string script = BuildScript(binaryWriter, textWriter);

                if (textWriter != null)
                {
                    // The whole generated script, every skill together, is written as one text
                    // file at skillScriptFile.
                    textWriter(skillScriptFile, script, utf8);
                }

                StringBuilder skillScript = new StringBuilder();
                // SkillFunction.txt goes first so its helper functions and definitions come before
                // the generated CreateSkill calls when the combined text is parsed.
                skillScript.Append(File.ReadAllText(skillFunctionFile));
                skillScript.Append(script);

                if (binaryWriter != null)
                {
                    SaveSkillFunction(binaryWriter);
                }

                // In the simulator the files are still written, but the combined script is not
                // parsed or executed here.
                if (!CSingletonCore.Instance().IsSimulator)
                {
                    var statement = Parser.Parse(skillScript.ToString());
                    if (statement != null)
                    {
                        statement.Execute(Runtime);

                        // After the script has run, every loaded skill gets its closing section at
                        // Duration through CheckSection.
                        foreach (KeyValuePair<ushort, Skill> pair in skills)
                        {
                            CheckSection(pair.Key);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Walks the effect table row by row. Consecutive rows with the same SkillID and StartFrame
        /// form one section, and each section becomes one CreateSkill call. Each row adds fragments
        /// to three script parts: begin (runs once), target (runs per target found) and end.
        /// Returns the concatenated script, or "" on an empty or unreadable table or any error that
        /// aborts the build.
        /// </summary>
        private string BuildScript(Action<string, byte[]> binaryWriter, Action<string, string, System.Text.Encoding> textWriter)
        {
            StringBuilder functions = new StringBuilder();
            StringBuilder sripts = new StringBuilder();

            string content = GameCore.CSingletonCore.Instance().Core.ReadFile(skillEffectTableFile);
            if (content == null || content == "")
            {
                return "";
            }

            TxtTabFile tab = new TxtTabFile(false);
            if (!tab.LoadContent(content))
            {
                return "";
            }

            // lastSkillID and lastDuration hold the previous row's values. They serve as
            // fallbacks, so a blank SkillID or StartFrame cell continues the previous row's skill
            // or frame.
            ushort lastSkillID = 0;
            uint lastDuration = uint.MaxValue;
            SkillSection currSection = null;
            StringBuilder targetScript = new StringBuilder();
            StringBuilder beginScript = new StringBuilder();
            StringBuilder endScript = new StringBuilder();
            StringBuilder livingScript = new StringBuilder();
            StringBuilder beginLivingScript = new StringBuilder();
            StringBuilder endLivingScript = new StringBuilder();
            uint repeatInterval = 0;
            uint repeatCount = 0;
            string select = "DefaultSelectCondition";
            string sort = "null";
            EAreaType firstAreaType = EAreaType.LastArea;
            int errors = 0;

            // The globals are declared once at the top. Each section stores its area and target
            // count into them, so a later LastArea section can reuse them.
            sripts.AppendLine("global var $lastArea;");
            sripts.AppendLine("global var $lastTargetCount;");
            sripts.AppendLine();

            idIndex = tab.GetFieldNameToIndex("SkillID");
            frameIndex = tab.GetFieldNameToIndex("StartFrame");
            controlIndex = tab.GetFieldNameToIndex("IsControlOpen");
            conditionIndex = tab.GetFieldNameToIndex("Condition");
            damageIndex = tab.GetFieldNameToIndex("Damage");

            bool startNewSkill = true;
            bool startNewSection = true;
            bool hasAttack = false;
            bool hasHitback = false;
            string targetCount = "100";
            int resultIndex = 0;
            // Each row's own fragments go into the *Living builders. Those are merged into the
            // section-level builders at the end of the row and then cleared.
            for (int row = 0; row < tab.GetRowCount(); row++)
            {
                ushort skillID = 0;
                // A blank SkillID cell falls back to the previous row's id, so a skill's rows only
                // need the id on their first row.
                tab.GetValue<ushort>(row, "SkillID", lastSkillID, out skillID);
                if (skillID == 0)
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid SkillID value: {0} at line {1}", skillID, row + 3);
                    errors++;
                }

                // lastDuration is reset here so that a blank StartFrame on a skill's first row
                // falls back to uint.MaxValue and is rejected below, not inherited from the
                // previous skill.
                if (startNewSkill)
                {
                    lastDuration = uint.MaxValue;
                    targetScript.Length = 0;
                    beginScript.Length = 0;
                    endScript.Length = 0;
                    repeatInterval = 0;
                    repeatCount = 0;
                    select = "DefaultSelectCondition";
                    sort = "null";
                    firstAreaType = EAreaType.LastArea;
                }
                // The Dictionary indexer throws KeyNotFoundException when the effect table names a
                // skill absent from the skill table.
                Skill currSkill = skills[skillID];

                uint duration = uint.MaxValue;
                tab.GetValue<uint>(row, "StartFrame", lastDuration, out duration);

                // uint.MaxValue marks a missing start frame. The whole build stops and returns "",
                // so no further skills are generated.
                if (duration == uint.MaxValue)
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid StartFrame value: {0} for skill {1} at line {2}", (int)duration, currSkill.ID, row + 3);
                    errors++;
                    return "";
                }
                // Frame 10 gives a section start of 330 ms.
                uint offsetTime = duration * SkillManager.FrameTime;

                // add section at 0 for skill action
                if (startNewSkill && offsetTime != 0)
                {
                    // When a skill's first section starts after frame 0, an extra section at 0 ms
                    // carries the SP cost, the cooldown start and the activation-buff toggle, so
                    // these happen at cast time. It has no Area and targetScript was just cleared,
                    // so FillLastDuration emits no target search for it.
                    currSection = new SkillSection();
                    currSection.StartTime = 0;

                    // consume sp
                    beginScript.AppendFormat("    ConsumeSP($caster, {0});", currSkill.ID).AppendLine();

                    // start cool down
                    beginScript.AppendFormat("    StartSkillCoolDown($caster, {0});", currSkill.ID).AppendLine();

                    // The toggle removes the activation buff if the caster has it. Otherwise it
                    // adds the buff and attaches a trigger that removes it again when the caster
                    // leaves the scene.
                    if (currSkill.Activable)
                    {
                        beginScript.AppendFormat("    if (HasBuffID($caster, {0}))",currSkill.ActivatedBuffID).AppendLine();
                        beginScript.AppendLine("    {");
                        beginScript.AppendFormat("        RemoveBuffID($caster, {0});", currSkill.ActivatedBuffID).AppendLine();
                        beginScript.AppendLine("    }");
                        beginScript.AppendLine("    else");
                        beginScript.AppendLine("    {");
                        beginScript.AppendFormat("        var $buff := AddBuff($caster, {0}, 1, GetUnitID($caster), EBuffSource.Skill, GetSkillID());", currSkill.ActivatedBuffID).AppendLine();
                        beginScript.AppendFormat(@"        CreateTrigger($buff, CreateLeavingSceneTrigger($caster), -1, 0, -1, null,
            <$buff, $caster, $caster> (var $trigger, var $data)
            {{
                RemoveBuffID($caster, {0});
            }}); ", currSkill.ActivatedBuffID).AppendLine();
                        beginScript.AppendLine("    }");
                    }

                    functions.AppendLine(FillLastDuration(currSkill, currSection, beginScript.ToString(), targetScript.ToString(), endScript.ToString(), repeatInterval, repeatCount, select, sort, firstAreaType, false, false));
                }

                if (startNewSection)
                {
                    // Per-section state restarts here; resultIndex goes back to 0, so the
                    // generated variable suffixes are unique within each section's function.
                    resultIndex = 0;
                    targetScript.Length = 0;
                    beginScript.Length = 0;
                    endScript.Length = 0;
                    repeatInterval = 0;
                    repeatCount = 0;
                    select = "DefaultSelectCondition";
                    sort = "null";
                    targetCount = "100";
                    currSection = new SkillSection();
                    currSection.StartTime = offsetTime;
                    currSection.Area = new MultiAreaArg();

                    // When a section starts at frame 0, the cast-time actions go into that
                    // section's own begin script instead of a separate section.
                    if (duration == 0)
                    {
                        beginScript.AppendFormat("    ConsumeSP($caster, {0});", currSkill.ID).AppendLine();
                        beginScript.AppendFormat("    StartSkillCoolDown($caster, {0});", currSkill.ID).AppendLine();
                        if (currSkill.Activable)
                        {
                            beginScript.AppendFormat("    if (HasBuffID($caster, {0}))", currSkill.ActivatedBuffID).AppendLine();
                            beginScript.AppendLine("    {");
                            beginScript.AppendFormat("        RemoveBuffID($caster, {0});", currSkill.ActivatedBuffID).AppendLine();
                            beginScript.AppendLine("    }");
                            beginScript.AppendLine("    else");
                            beginScript.AppendLine("    {");
                            beginScript.AppendFormat("        var $buff := AddBuff($caster, {0}, 1, GetUnitID($caster), EBuffSource.Skill, GetSkillID());", currSkill.ActivatedBuffID).AppendLine();
                            beginScript.AppendFormat(@"        CreateTrigger($buff, CreateLeavingSceneTrigger($caster), -1, 0, -1, null,
            <$buff, $caster, $caster> (var $trigger, var $data)
            {{
                RemoveBuffID($caster, {0});
            }}); ", currSkill.ActivatedBuffID).AppendLine();
                            beginScript.AppendLine("    }");
                        }
                    }
                }
                string areaType = "";
                // The "WithoutEmpty" reads keep the passed-in value when the cell is blank.
                tab.GetUtf16StringWithoutEmpty(row, "Area", areaType, out areaType);

                string param1 = String.Empty, param2 = String.Empty, param3 = String.Empty;

                tab.GetUtf16StringWithoutEmpty(row, "AreaParam1", param1, out param1);
                tab.GetUtf16StringWithoutEmpty(row, "AreaParam2", param2, out param2);
                tab.GetUtf16StringWithoutEmpty(row, "AreaParam3", param3, out param3);

                // 区域方向和中心
                string center = "GetUnitPos($caster)";
                string direction = "GetUnitDirection($caster)";
                tab.GetUtf16StringWithoutEmpty(row, "Center", center, out center);
                tab.GetUtf16StringWithoutEmpty(row, "Direction", direction, out direction);

                // targetCount is reset only when a new section starts, so a blank cell in a later
                // row of the same section keeps the earlier row's value.
                tab.GetUtf16StringWithoutEmpty(row, "TargetCount", targetCount, out targetCount);
                try
                {
                    // A literal count must not be negative; a negative number aborts the build.
                    // Text that is not a number is kept as a script expression.
                    int count = int.Parse(targetCount);
                    if (count < 0)
                    {
                        CLogProcessor.Instance().LOG_CRI("Invalid TargetCount at line {0}", row + 3);
                        errors++;
                        return "";
                    }
                }
                catch
                {
                    // TargetCount可能是表达式
                }

                // 选择和排序条件
                tab.GetUtf16StringWithoutEmpty(row, "SelectCondition", select, out select);
                // Like targetCount, the selection and sort functions carry over between rows of
                // one section until a row overrides them.
                tab.GetUtf16StringWithoutEmpty(row, "SortFunction", sort, out sort);

                EAreaType at = EAreaType.LastArea;
                if (areaType != "")
                {
                    // The Area cell must name an EAreaType member exactly, or Enum.Parse throws.
                    at = (EAreaType)Enum.Parse(typeof(EAreaType), areaType);

                    // Only LastArea and BattleRole work without a first parameter; every other
                    // type aborts the build if AreaParam1 is blank.
                    switch (at)
                    {
                        case EAreaType.LastArea:
                        case EAreaType.BattleRole:
                            break;
                        default:
                            if (param1 == string.Empty)
                            {
                                CLogProcessor.Instance().LOG_CRI("AreaParam1 cannot be empty at line {0}", row + 3);
                                errors++;
                                return "";
                            }
                            break;
                    }

                    AreaArg arg = null;

                    // Pie needs its angle in AreaParam2 and Sector needs its angle in AreaParam3;
                    // a blank value aborts the build.
                    switch (at)
                    {
                        case EAreaType.Circle:
                            {
                                arg = new CircleAreaArg(param1);
                            }
                            break;
                        case EAreaType.Pie:
                            {
                                if (param2 == string.Empty)
                                {
                                    CLogProcessor.Instance().LOG_CRI("Angle cannot be empty at line {0}", row + 3);
                                    errors++;
                                    return "";
                                }

                                arg = new PieAreaArg(param1, param2);
                            }
                            break;
                        case EAreaType.SingleUnit:
                            {
                                arg = new SingleUnitAreaArg(param1);
                            }
                            break;
                        case EAreaType.Rectangle:
                            {
                                arg = new RectangleAreaArg(param1, param2);
                            }
                            break;
                        case EAreaType.Ring:
                            {
                                arg = new RingAreaArg(param1, param2);
                            }
                            break;
                        case EAreaType.Sector:
                            {
                                if (param3 == string.Empty)
                                {
                                    CLogProcessor.Instance().LOG_CRI("Angle cannot be empty at line {0}", row + 3);
                                    errors++;
                                    return "";
                                }
                                arg = new SectorAreaArg(param1, param2, param3);
                            }
                            break;
                        case EAreaType.LastArea:
                            {
                                arg = new LastAreaArg();
                            }
                            break;
                        case EAreaType.BattleRole:
                            {
                                arg = new BattleRoleAreaArg();
                            }
                            break;
                        default:
                            break;
                    }
                    // Center, direction and count are kept as script text and inserted into the
                    // generated code later by generateAreaCode and FillLastDuration.
                    arg.CenterCode = center;
                    arg.DirectionCode = direction;
                    arg.TargetCountCode = targetCount;

                    // An equivalent area is added only once per section. LastArea is added only
                    // when the section has no other area yet.
                    if (!(currSection.Area as MultiAreaArg).HasArea(arg))
                    {
                        if (at != EAreaType.LastArea || (currSection.Area as MultiAreaArg).AreaArgs.Count == 0)
                        {
                            (currSection.Area as MultiAreaArg).AreaArgs.Add(arg);
                        }
                    }
                    // The section-wide count is whatever the latest row with an Area cell set.
                    // FillLastDuration tests this value before it emits the target search.
                    currSection.Area.TargetCountCode = targetCount;

                    if (at != EAreaType.LastArea)
                    {
                        // firstAreaType records the latest concrete area type in the skill and is
                        // reset only per skill. generateAreaCode uses it to reject a LastArea that
                        // appears before any real area.
                        firstAreaType = at;
                    }
                }

                string beginEffect = "";
                // Begin effects are copied verbatim with a ';' appended if missing, and run once
                // per section before any target search.
                if (tab.GetUtf16String(row, "BeginEffect", beginEffect, out beginEffect) && beginEffect != "")
                {
                    if (!beginEffect.EndsWith(";"))
                    {
                        beginEffect = beginEffect + ";";
                    }

                    beginLivingScript.AppendLine("    " + beginEffect);
                }

                // old forward param: add speed in begin script
                float forwardDistance = 0.0f;

                // Distances within 0.1 of zero are ignored. With a distance of 3, 5 frames and
                // default settings this emits SkillForward($caster, 3, 165,
                // GetUnitDirection($caster), false).
                if (tab.GetFloat(row, "ForwardDistance", 0.0f, out forwardDistance) && Math.Abs(forwardDistance) > 0.1)
                {
                    uint forwardDuration = 0;
                    if (tab.GetUInt32(row, "ForwardDuration", forwardDuration, out forwardDuration) && forwardDuration > 0)
                    {
                        bool forwardThrough = false;
                        tab.GetBoolean(row, "ForwardThrough", forwardThrough, out forwardThrough);

                        string forwardDirection = "GetUnitDirection($caster)";
                        tab.GetUtf16StringWithoutEmpty(row, "ForwardDirection", forwardDirection, out forwardDirection);
                        if (forwardDirection.Trim() == "")
                        {
                            forwardDirection = "GetUnitDirection($caster)";
                        }

                        beginLivingScript.AppendFormat("    SkillForward($caster, {0}, {1}, {2}, {3});\n", forwardDistance, forwardDuration * SkillManager.FrameTime, forwardDirection, forwardThrough.ToString().ToLower());
                    }
                }

                bool controlOpen = false;
                tab.GetBoolean(row, "IsControlOpen", controlOpen, out controlOpen);

                int hitPresent = 0;
                tab.GetInt32(row, "HitPresentID", hitPresent, out hitPresent);

                string damageType = "Physical";
                tab.GetUtf16StringWithoutEmpty(row, "DamageType", damageType, out damageType);

                // skill result
                string skillResult = "CalcSkillResult($caster, $target, " + controlOpen.ToString().ToLower() + ")";
                // A SkillResult cell replaces the whole default expression, which otherwise
                // depends on IsControlOpen.
                tab.GetUtf16StringWithoutEmpty(row, "SkillResult", skillResult, out skillResult);

                // Inside a Damage cell, $skillResult stands for this row's result. It is replaced
                // below by a per-row variable such as $skillResult2 or by a constant result.
                const string resultVarName = "$skillResult";
                const string damageName = "$__skillDamage";



                // Stays 0 on the damage path. The no-damage path sets it to the builder length
                // right after the opening brace, so the check at the end of the row can tell
                // whether any effect was added.
                int resultIndexTag = 0;
                bool attackCausedMiss = false;
                string damage = "";
                if (tab.GetUtf16StringWithoutEmpty(row, "Damage", damage, out damage) && damage != "")
                {

                    // The per-target code opens with BeforeAttack before any damage is worked out.
                    livingScript.AppendLine("        BeforeAttack($caster, $target);");

                    bool useVar = false;
                    ESkillResult result = ESkillResult.Success;
                    try
                    {
                        // A constant result such as "ESkillResult.Miss" is parsed from the text
                        // after the first '.'. Anything that is not an enum name is treated as an
                        // expression and stored in a numbered variable.
                        result = (ESkillResult)Enum.Parse(typeof(ESkillResult), skillResult.Substring(skillResult.IndexOf('.') + 1));
                        useVar = false;
                    }
                    catch
                    {
                        useVar = true;
                    }

                    if (useVar)
                    {
                        // For an expression result, the generated code computes it once, applies
                        // damage, and then guards the effect block that follows with a test that
                        // the result was neither Miss nor Dodge.
                        livingScript.AppendFormat("        var {0}{1} := {2};\n", resultVarName, resultIndex, skillResult);
                        livingScript.AppendFormat("        var {0}{1} := {2};\n", damageName, resultIndex, damage.Replace(resultVarName, string.Format("{0}{1}", resultVarName, resultIndex)));
                        livingScript.AppendFormat("        var $hpChanged{0} := Attack($caster, $target, {1}{0}, EDamageType.{2}, {3}, {4}{0});\n", resultIndex, damageName, damageType, hitPresent, resultVarName);
                        livingScript.AppendFormat("        if ({0}{1} != ESkillResult.Miss and {0}{1} != ESkillResult.Dodge)\n", resultVarName, resultIndex);
                    }
                    else if (result == ESkillResult.Miss || result == ESkillResult.Dodge)
                    {
                        // A constant Miss or Dodge still calls Attack, but no hit effects follow
                        // for this row.
                        livingScript.AppendFormat("        var {0}{1} := {2};\n", damageName, resultIndex, damage.Replace(resultVarName, skillResult));
                        livingScript.AppendFormat("        Attack($caster, $target, {0}{1}, EDamageType.{2}, {3}, {4});\n", damageName, resultIndex, damageType, hitPresent, skillResult);
                        attackCausedMiss = true;
                    }
                    else
                    {
                        livingScript.AppendFormat("        var {0}{1} := {2};\n", damageName, resultIndex, damage.Replace(resultVarName, skillResult));
                        livingScript.AppendFormat("        var $hpChanged{0} := Attack($caster, $target, {1}{0}, EDamageType.{2}, {3}, {4});\n", resultIndex, damageName, damageType, hitPresent, skillResult);
                    }

                    // The brace opened here belongs either to the Miss/Dodge guard written just
                    // above or, for a constant result, to a block that always runs. It is closed
                    // at the end of the row's effects.
                    if (!attackCausedMiss)
                    {
                        hasAttack = true;
                        livingScript.AppendLine("        {");
                        livingScript.AppendLine("            $__hitCount := $__hitCount + 1;");

                        if (currSkill.CanGetSP)
                        {
                            // The caster gains SP from the HP the target lost. When the caster is
                            // a hero, every other battle role gains a third of that amount. The
                            // target loses the same SP, and the caster gets extra SP when the
                            // target dies.
                            livingScript.AppendFormat(@"            var $__spChanged := GetUnitHitSP($target, -$hpChanged{0});
            if ($__spChanged > 0)
            {{
                AddSP($caster, $__spChanged);
                if(GetUnitType($caster) = EUnitType.EUT_HERO)
                {{
                    foreach(var $unit; GetBattleRoles())
                    {{
                        if($unit != $caster)
                        {{
                            AddSP($unit, $__spChanged / 3);
                        }}
                    }}
                }}
                AddAttribute($target, EAttribute.ATTR_SP, -$__spChanged);
            }}
            if (IsUnitDead($target))
            {{
                AddSP($caster, GetUnitDeadSP($target));
            }}
", resultIndex);
                        }

                        // The target recovers SP from being hit, on every damaging row whether or
                        // not the skill can grant SP to the caster.
                        livingScript.AppendFormat(@"            var $__spRecover := GetUnitBeHitSP($target, -$hpChanged{0});
            if ($__spRecover > 0)
            {{
                AddSP($target, $__spRecover);
            }}
", resultIndex);
                    }
                }
                else
                {
                    bool useVar = false;
                    ESkillResult result = ESkillResult.Success;
                    try
                    {
                        // Same result parsing as the damage path, but only the Miss/Dodge guard is
                        // emitted, with no Attack call.
                        result = (ESkillResult)Enum.Parse(typeof(ESkillResult), skillResult.Substring(skillResult.IndexOf('.') + 1));
                        useVar = false;
                    }
                    catch
                    {
                        useVar = true;
                    }

                    if (useVar)
                    {
                        livingScript.AppendFormat("        var {0}{1} := {2};", resultVarName, resultIndex, skillResult).AppendLine();
                        livingScript.AppendFormat("        if ({0}{1} != ESkillResult.Miss and {0}{1} != ESkillResult.Dodge)", resultVarName, resultIndex).AppendLine();
                        livingScript.AppendLine("        {");
                    }
                    else if (result == ESkillResult.Miss || result == ESkillResult.Dodge)
                    {
                        attackCausedMiss = true;
                    }
                    else
                    {
                        livingScript.AppendLine("        {");
                    }
                    // If nothing else is appended for this row, the builder is cleared at the end
                    // so no empty block is left behind.
                    resultIndexTag = livingScript.Length;
                }

                if (!attackCausedMiss)
                {
                    string healSelf = "";
                    if (tab.GetUtf16StringWithoutEmpty(row, "HealSelf", healSelf, out healSelf) && healSelf != "")
                    {
                        livingScript.AppendFormat("            SkillHeal($caster, $target, {0}, {1});\n", healSelf, hitPresent);
                    }

                    // reduce tolerance for target
                    string tolerance = "";
                    if (tab.GetUtf16StringWithoutEmpty(row, "ReduceTolerance", tolerance, out tolerance) && tolerance != "")
                    {
                        // Tolerance loss is scaled by the target's reduction coefficient divided
                        // by $AttrPercentBase.
                        livingScript.AppendFormat("            var $toleranceCoef := GetAttribute($target, EAttribute.ATTR_TOLERANCE_REDUCTION_COEF) / $AttrPercentBase;\n");
                        livingScript.AppendFormat("            AddAttribute($target, EAttribute.ATTR_TOLERANCE, -({0}) * $toleranceCoef);\n", tolerance);
                    }

                    // play missle effect
                    string targetEffect = "";
                    // Target effects are trimmed, given a ';' and run once per target inside the
                    // hit block.
                    if (tab.GetUtf16String(row, "TargetEffect", targetEffect, out targetEffect) && targetEffect.Trim() != "")
                    {
                        targetEffect = targetEffect.Trim();
                        if (!targetEffect.EndsWith(";"))
                        {
                            targetEffect += ";";
                        }

                        livingScript.AppendLine("            " + targetEffect);
                    }

                    bool isFlyingBack = false;
                    // Rectangle areas push targets along the area direction; every other area
                    // pushes them away from the area centre towards the target.
                    string hitDirection = at == EAreaType.Rectangle ? direction : string.Format("CalcDirection({0}, GetUnitPos($target))", center);
                    int fallDown = 0;
                    // IsDeadFly
                    if (tab.GetInt32(row, "IsDeadFly", fallDown, out fallDown) && fallDown != 0)
                    {
                        GetToleranceCondition(livingScript, fallDown, " and IsUnitDead($target)");
                        livingScript.AppendLine("                FlyingBody($caster, $target);");
                        livingScript.AppendLine("            }");
                        livingScript.AppendLine("            else");
                        isFlyingBack = true;
                    }

                    int hitFly = 0;
                    // Hitfly
                    if (tab.GetInt32(row, "IsHitFly", hitFly, out hitFly) && hitFly != 0)
                    {
                        float skyDis = 0;
                        // FlyDistance
                        if (tab.GetFloat(row, "FlyDistance", 0.0f, out skyDis) && Math.Abs(skyDis) > 0.1)
                        {
                            // The hit-fly result is sent 48 frames before the flight ends. With
                            // FlyDuration 60 frames, HitFly receives 396 ms for the send delay and
                            // 1980 ms for the total flight.
                            uint hitFlyStart = 48;//在动作播放48帧后受击飞（可调整）
                            uint skyTime = 0;
                            // FlyDuration
                            if (tab.GetUInt32(row, "FlyDuration", skyTime, out skyTime) && skyTime > 0)
                            {
                                GetToleranceCondition(livingScript, hitFly);
                                //调整发送技能受击结果的时间，确保客户端可以跟上
                                livingScript.AppendFormat("                HitFly($target, {3}, {0}, {1}, {2});\n", skyDis, (skyTime - hitFlyStart) * SkillManager.FrameTime, skyTime * SkillManager.FrameTime, hitDirection);
                                livingScript.AppendLine("            }");
                                livingScript.AppendLine("            else");
                                isFlyingBack = true;
                            }
                        }
                    }

                    int hitFloat = 0;
                    //IsHitFloat = 1, float when hit
                    if (tab.GetInt32(row, "IsHitFloat", hitFloat, out hitFloat) && hitFloat != 0)
                    {
                        uint floatTime = 0;
                        // FloatTime
                        if (tab.GetUInt32(row, "FloatDuration", floatTime, out floatTime) && floatTime > 0)
                        {
                            GetToleranceCondition(livingScript, hitFloat);
                            livingScript.AppendFormat("                SkillFloat($caster, $target, {0});\n", floatTime * SkillManager.FrameTime);
                            livingScript.AppendLine("            }");
                            livingScript.AppendLine("            else");
                            isFlyingBack = true;
                        }
                    }

                    int hitDown = 0;
                    //IsHitDown = 1, down when hit
                    if (tab.GetInt32(row, "IsHitDown", hitDown, out hitDown) && hitDown != 0)
                    {
                        uint downTime = 0;
                        // HitDown
                        if (tab.GetUInt32(row, "DownDuration", downTime, out downTime) && downTime > 0)
                        {
                            GetToleranceCondition(livingScript, hitDown);
                            livingScript.AppendFormat("                SkillDown($caster, $target, {0});\n", downTime * SkillManager.FrameTime);
                            livingScript.AppendLine("            }");
                            livingScript.AppendLine("            else");
                            isFlyingBack = true;
                        }
                    }

                    int hit = 0;
                    tab.GetInt32(row, "IsHit", hit, out hit);

                    // When a reaction chain ended with "else", the plain-hurt branch is wrapped in
                    // a block so it acts as that else.
                    if (isFlyingBack)
                    {
                        livingScript.AppendLine("            {");
                    }

                    if (hit != 0)
                    {
                        GetToleranceCondition(livingScript, hit);
                        livingScript.AppendLine("                SkillHurt($target);");
                        livingScript.AppendLine("            }");
                    }

                    if (isFlyingBack)
                    {
                        livingScript.AppendLine("            }");
                    }

                    int hitBack = 0;

                    // IsBackward
                    if (tab.GetInt32(row, "IsBackward", hitBack, out hitBack) && hitBack != 0)
                    {
                        float backDistance = 0;
                        tab.GetFloat(row, "BackwardDistance", 0.0f, out backDistance);
                        uint backDuration = 0;
                        tab.GetUInt32(row, "BackwardDuration", backDuration, out backDuration);

                        if (Math.Abs(backDistance) > 0.001 && backDuration > 0)
                        {
                            GetToleranceCondition(livingScript, hitBack);
                            livingScript.AppendFormat("                HitBack($target, {2}, {0}, {1});\n", backDistance, backDuration * SkillManager.FrameTime, hitDirection);
                            if (currSkill.AutoHitBack)
                            {
                                livingScript.AppendLine("                $__hitbackTargets := $__hitbackTargets ~ $target;");
                            }
                            livingScript.AppendLine("            }");
                            hasHitback = true;
                        }
                    }

                    float scaleTime = 0.0f;
                    // ScaleTime
                    if (tab.GetFloat(row, "ScaleTime", scaleTime, out scaleTime) && scaleTime != 0.0f)
                    {
                        float scaleTimeMs = 0.0f;
                        // ScaleTimeDuration
                        if (tab.GetFloat(row, "ScaleTimeDuration", scaleTimeMs, out scaleTimeMs) && scaleTimeMs > 0.0f)
                        {
                            // ScaleTimeDuration is read in seconds and emitted in milliseconds:
                            // 0.5 becomes 500.
                            livingScript.AppendFormat("            ScaleSkillTime($caster, {0}, {1});\n", scaleTime, ((uint)(scaleTimeMs * 1000)));
                        }
                    }

                    // Closes the row's effect block only when something was written after it was
                    // opened. Otherwise the dangling guard and brace from the no-damage path are
                    // discarded.
                    if (resultIndexTag != livingScript.Length)
                    {
                        livingScript.AppendLine("        }");
                    }
                    else
                    {
                        livingScript.Length = 0;
                    }
                }

                string endEffect = "";
                if (tab.GetUtf16String(row, "EndEffect", endEffect, out endEffect) && endEffect.Trim() != "")
                {
                    endEffect = endEffect.Trim();
                    if (!endEffect.EndsWith(";"))
                    {
                        endEffect = endEffect + ";";
                    }

                    // End effects run once after the target loop.
                    endLivingScript.AppendLine(endEffect);
                }

                ushort nextSkill = 0;
                if (tab.GetUInt16(row, "NextSkill", nextSkill, out nextSkill) && nextSkill != 0)
                {
                    // The chained skill is both cast from the end script and recorded on the
                    // section.
                    endLivingScript.AppendFormat("    CastNextSkill($caster, {0});\n", nextSkill);
                    currSection.NextSkills.Add(nextSkill);
                }
                // Repeat values fall back to the current values, so they carry over within a
                // section; they are reset per section.
                tab.GetUInt32(row, "RepeatInterval", repeatInterval, out repeatInterval);
                tab.GetUInt32(row, "RepeatCount", repeatCount, out repeatCount);



                // additional condition in in the whole sequence
                string condition = "";
                tab.GetUtf16String(row, "Condition", condition, out condition);

                if (condition != "")
                {
                    // A Condition applies only to this row. Each non-empty fragment from this row
                    // is wrapped in its own "if (condition) { ... }" before being merged, so
                    // earlier rows in the section are not affected.
                    string contition = "        if (" + condition + ")\n        {\n";

                    if (beginLivingScript.Length > 0)
                    {
                        beginLivingScript.Insert(0, contition);
                        beginLivingScript.AppendLine("        }");
                    }

                    if (livingScript.Length > 0)
                    {
                        livingScript.Insert(0, contition);
                        livingScript.AppendLine("        }");
                    }

                    if (endLivingScript.Length > 0)
                    {
                        endLivingScript.Insert(0, contition);
                        endLivingScript.AppendLine("        }");
                    }
                }

                // The row's fragments join the section's accumulated scripts in table order.
                beginScript.Append(beginLivingScript.ToString());
                targetScript.Append(livingScript.ToString());
                endScript.Append(endLivingScript.ToString());

                if (EndSection(tab, row))
                {
                    // The section's CreateSkill text is emitted once its last row has been
                    // processed; the hit and knockback flags then reset for the next section.
                    functions.AppendLine(FillLastDuration(currSkill, currSection, beginScript.ToString(), targetScript.ToString(), endScript.ToString(), repeatInterval, repeatCount, select, sort, firstAreaType, hasAttack, hasHitback));
                    startNewSection = true;
                    hasAttack = false;
                    hasHitback = false;
                }
                else
                {
                    startNewSection = false;
                }

                if (EndSkill(tab, row))
                {
                    string scriptString = functions.ToString();
                    // When the skill's last row is reached, all of its sections are written to its
                    // own files and added to the combined script.
                    SaveSkill(currSkill.ID, scriptString, binaryWriter, textWriter);
                    sripts.Append(scriptString);
                    functions.Length = 0;
                    startNewSkill = true;
                }
                else
                {
                    startNewSkill = false;
                }

                beginLivingScript.Length = 0;
                livingScript.Length = 0;
                endLivingScript.Length = 0;

                // Gives each row in a section its own variable suffix; reset when the next section
                // begins.
                resultIndex++;

                lastDuration = duration;
                lastSkillID = skillID;
            }

            return sripts.ToString();
        }

        private bool EndSection(TxtTabFile tab, int row)
        {
            // The last row always ends a section. Otherwise a section ends when the next row's
            // SkillID or StartFrame differs.
            if (row >= tab.GetRowCount() - 1)
            {
                return true;
            }

            ushort skillID = 0;
            // The next row's values fall back to the current row's, so blank cells count as
            // "same", matching how BuildScript carries values forward.
            tab.FastGetValue<ushort>(row, idIndex, skillID, out skillID);
            ushort nextSkillID = skillID;
            tab.FastGetValue<ushort>(row + 1, idIndex, nextSkillID, out nextSkillID);

            uint startFrame = 0;
            tab.FastGetValue<uint>(row, frameIndex, startFrame, out startFrame);
            uint nextStartFrame = startFrame;
            tab.FastGetValue<uint>(row + 1, frameIndex, nextStartFrame, out nextStartFrame);

            if (nextSkillID != skillID || nextStartFrame != startFrame)
            {
                return true;
            }

            return false;
        }

        private bool EndSkill(TxtTabFile tab, int row)
        {
            // The last row always ends a skill. Otherwise a skill ends when the next row names a
            // different, non-blank SkillID.
            if (row >= tab.GetRowCount() - 1)
            {
                return true;
            }

            ushort skillID = 0;
            tab.FastGetValue<ushort>(row, idIndex, skillID, out skillID);
            ushort nextSkillID = skillID;
            tab.FastGetValue<ushort>(row + 1, idIndex, nextSkillID, out nextSkillID);

            if (nextSkillID != skillID)
            {
                return true;
            }

            return false;
        }

        private static void GetToleranceCondition(StringBuilder targetScript, int tolerance, string otherCond = "")
        {
            // A threshold of 0 writes nothing; every caller passes a non-zero value.
            if (tolerance == 0)
            {
                return;
            }

            // For a threshold of 2 with the dead-fly condition this writes "if
            // (GetAttributeSegment($target, EAttribute.ATTR_TOLERANCE) < 2  and
            // IsUnitDead($target))" followed by an opening brace; the caller writes the body and
            // the closing brace.
            targetScript.AppendFormat("            if (GetAttributeSegment($target, EAttribute.ATTR_TOLERANCE) < {0} {1})\n            {{\n", tolerance, otherCond);
        }

        /// <summary>
        /// Wraps a section's three scripts into a script closure taking $caster and returns one or
        /// more CreateSkill calls. Returns "" when the skill is null or all three scripts are
        /// empty.
        /// </summary>
        private static string FillLastDuration(Skill skill, SkillSection section, string beginScript, string targetScript, string endScript, uint repeatInterval, uint repeatCount, string select, string sort, EAreaType firstAreaType, bool hasAttack, bool hasHitback)
        {
            string scriptObject = "";
            if (skill != null)
            {
                if (beginScript != "" || targetScript != "" || endScript != "")
                {
                    StringBuilder fullScript = new StringBuilder();
                    fullScript.Length = 0;
                    // The generated closure always runs the begin script first, then the target
                    // search and per-target loop, then the end script.
                    fullScript.AppendLine("<>(var $caster)\n{");
                    fullScript.Append(beginScript);

                    // targetScript is tested first, so the time-zero section, which has no Area,
                    // never reaches the Area access.
                    if (targetScript != "" && section.Area.TargetCountCode != null)
                    {
                        string area, finder;
                        // A single area uses its own constructor; several areas are combined
                        // through the MultiArea form.
                        if ((section.Area as MultiAreaArg).AreaArgs.Count == 1)
                        {
                            generateAreaCode(skill, (section.Area as MultiAreaArg).AreaArgs[0], firstAreaType, out area, out finder);
                        }
                        else
                        {
                            generateAreaCode(skill, section.Area, firstAreaType, out area, out finder);
                        }

                        fullScript.AppendFormat("    var $area := {0};", area).AppendLine();
                        // $__hitCount is declared only when some row attacked, because only attack
                        // blocks increment it.
                        if (hasAttack)
                        {
                            fullScript.AppendLine("    var $__hitCount := 0;");
                        }
                        if (skill.AutoHitBack)
                        {
                            if (hasHitback)
                            {
                                fullScript.AppendLine("    var $__hitbackTargets := [];");
                            }
                        }
                        // FindUnits receives the finder, the target count expression and the
                        // select and sort functions. The SelectCountLessFirst sort also passes
                        // RecordSelectedTargets.
                        fullScript.AppendFormat("    var $targets := FindUnits($caster, $area, {0}, {1}, {2}, {3}", finder, section.Area.TargetCountCode, select, sort);
                        if (sort == "SelectCountLessFirst")
                        {
                            fullScript.Append(", RecordSelectedTargets");
                        }
                        fullScript.AppendLine(");");
                        fullScript.AppendLine("    var $TargetCount := GetCollectionCount($targets);");
                        fullScript.AppendLine("    foreach (var $target; $targets)");
                        fullScript.AppendLine("    {");
                        fullScript.Append(targetScript);
                        fullScript.AppendLine("    }");

                        if (hasAttack)
                        {
                            // A combo hit is added once per section execution when at least one
                            // target was damaged.
                            fullScript.AppendLine(@"    if ($__hitCount > 0)
    {
        AddHitCombo($caster);
    }
");
                        }

                        if (skill.AutoHitBack)
                        {
                            // Except for bullets and traps, units overlapping the caster's radius
                            // are pushed out. The push distance is the sum of both radii minus
                            // their distance apart: caster radius 1, target radius 0.5 and
                            // distance 1.2 give 0.3.
                            fullScript.Append(@"    if (GetNpcType($caster) != ENpcType.ENT_BULLET and GetNpcType($caster) != ENpcType.ENT_TRAP)
    {
        var $cr := GetUnitRadius($caster);
        var $cp := GetUnitPos($caster);
        $targets := FindUnits($caster, CreateCircleArea($cp, $cr), CreateSceneUnitFinder($caster), 100, DefaultSelectCondition, null);
        foreach (var $target; $targets)
        {
");
                            if (hasHitback)
                            {
                                // Targets already knocked back in this section are skipped.
                                fullScript.Append(@"            if ($target in $__hitbackTargets)
            {
                continue;
            }
");
                            }

                            fullScript.Append(@"            var $tp := GetUnitPos($target);
            HitBack($target, CalcDirection($cp, $tp), $cr + GetUnitRadius($target) - CalcDistance($cp, $tp), 99);
        }
    }
");
                        }
                    }

                    fullScript.Append(endScript);
                    
                    if (targetScript != "" && section.Area.TargetCountCode != null)
                    {
                        // Saved after the end script so the next LastArea section can reuse this
                        // area and target count.
                        fullScript.AppendLine("    $lastArea := $area;");
                        fullScript.AppendLine("    $lastTargetCount := $TargetCount;");
                    }

                    fullScript.Append("}");

                    // Chained skills 1001 and 1002 become "[1001, 1002]"; no chained skills gives
                    // "[]".
                    string strNextSkills = "[" + string.Join(", ", (new List<ushort>(section.NextSkills)).ConvertAll<string>(delegate(ushort i) { return i.ToString(); }).ToArray()) + "]";

                    // A repeat needs both values positive and emits repeatCount copies of the
                    // closure. For example, a start of 330 with interval 100 and count 3 gives
                    // calls at 330, 430 and 530; the loop adds only the copies after the first.
                    if (repeatInterval > 0 && repeatCount > 0)
                    {
                        string script = fullScript.ToString();

                        StringBuilder funcString = new StringBuilder();
                        funcString.AppendLine(string.Format("CreateSkill({0}, {1}, {2}, {3});", skill.ID, section.StartTime, strNextSkills, script));
                        uint repeatTime = section.StartTime;
                        for (int i = 0; i < repeatCount - 1; i++)
                        {
                            repeatTime += repeatInterval;
                            funcString.AppendLine(string.Format("CreateSkill({0}, {1}, {2}, {3});", skill.ID, repeatTime, strNextSkills, script));
                        }
                        scriptObject = funcString.ToString();
                    }
                    else
                    {
                        scriptObject = string.Format("CreateSkill({0}, {1}, {2}, {3});\n", skill.ID, section.StartTime, strNextSkills, fullScript.ToString());
                    }
                }
            }

            return scriptObject;
        }

        /// <summary>
        /// Turns one area description into script text for the area and for the unit finder. By
        /// default units are searched in the scene; SingleUnit, BattleRole and AccountRole swap in
        /// their own finders.
        /// </summary>
        private static void generateAreaCode(Skill skill, AreaArg arg, EAreaType firstAreaType, out string area, out string finder)
        {
            area = "";
            finder = "CreateSceneUnitFinder($caster)";

            switch (arg.Type)
            {
                case EAreaType.Circle:
                    area = string.Format("CreateCircleArea({0}, {1})", arg.CenterCode, (arg as CircleAreaArg).Radius);
                    break;
                case EAreaType.Pie:
                    area = string.Format("CreatePieArea({0}, {1}, {2}, {3})", arg.CenterCode, arg.DirectionCode, (arg as PieAreaArg).Radius, (arg as PieAreaArg).Angle);
                    break;
                case EAreaType.Rectangle:
                    area = string.Format("CreateRectangleArea({0}, {1}, {2}, {3})", arg.CenterCode, arg.DirectionCode, (arg as RectangleAreaArg).Length, (arg as RectangleAreaArg).Width);
                    break;
                case EAreaType.SingleUnit:
                    area = string.Format("CreateCircleArea({0}, {1})", arg.CenterCode, (arg as SingleUnitAreaArg).Distance);
                    finder = "CreateSelectedUnitFinder($caster)";
                    break;
                case EAreaType.Ring:
                    area = string.Format("CreateRingArea({0}, {1}, {2})", arg.CenterCode, (arg as RingAreaArg).InnerRadius, (arg as RingAreaArg).OuterRadius);
                    break;
                case EAreaType.Sector:
                    area = string.Format("CreateSectorArea({0}, {1}, {2}, {3}, {4})", arg.CenterCode, arg.DirectionCode, (arg as SectorAreaArg).InnerRadius, (arg as SectorAreaArg).OuterRadius, (arg as SectorAreaArg).Angle);
                    break;
                case EAreaType.LastArea:
                    {
                        // A LastArea before any concrete area in the skill is logged and leaves
                        // area empty.
                        if (firstAreaType == EAreaType.LastArea)
                        {
                            CLogProcessor.Instance().LOG_CRI("First Area type cannot be LastArea! Skill {0}", skill.ID);
                            return;
                        }
                        area = "$lastArea";
                        break;
                    }
                case EAreaType.Universe:
                    {
                        area = "CreateUniverseArea()";
                        break;
                    }
                case EAreaType.BattleRole:
                    area = "CreateUniverseArea()";
                    finder = "CreateBattleRoleFinder()";
                    break;
                case EAreaType.AccountRole:
                    area = "CreateUniverseArea()";
                    finder = "CreateAccountRoleFinder()";
                    break;
                // Builds each contained area recursively and joins the results, so the area list
                // and finder list keep the same order.
                case EAreaType.MultiArea:
                    ArrayList areas = new ArrayList();
                    ArrayList finders = new ArrayList();
                    foreach (AreaArg a in (arg as MultiAreaArg).AreaArgs)
                    {
                        string s1, s2;
                        generateAreaCode(skill, a, firstAreaType, out s1, out s2);
                        areas.Add(s1);
                        finders.Add(s2);
                    }
                    area = "CreateMultiArea(" + string.Join(", ", (string[])areas.ToArray(typeof(string))) + ")";
                    finder = "CreateMultiUnitFinder(" + string.Join(", ", (string[])finders.ToArray(typeof(string))) + ")";
                    break;
                default:
                    break;
            }
        }

        private void SaveSkill(ushort id, string script, Action<string, byte[]> binaryWriter, Action<string, string, System.Text.Encoding> textWriter)
        {
            // Both text and binary outputs go to the client scriptPath and to serverScriptPath,
            // under the same five-digit file name.
            if (textWriter != null)
            {
                textWriter(Path.Combine(scriptPath, string.Format("{0}{1}", id.ToString("D5"), textExt)), script, utf8);
                textWriter(Path.Combine(serverScriptPath, string.Format("{0}{1}", id.ToString("D5"), textExt)), script, utf8);
            }

            if (binaryWriter != null)
            {
                os.Clear();
                // Only the first Size bytes of the stream are copied, because the stream's backing
                // buffer may be larger than the data.
                Parser.Tokenize(script, os);
                byte[] data = os.Data().Take((int)os.Size()).ToArray();

                string clientBinFile = Path.Combine(scriptPath, string.Format("{0}{1}", id.ToString("D5"), binaryExt));
                // The interned path string serves as the lock, so concurrent writes to the same
                // client file run one at a time.
                lock (string.Intern(clientBinFile))
                {
                    binaryWriter(clientBinFile, data);
                }
                binaryWriter(Path.Combine(serverScriptPath, string.Format("{0}{1}", id.ToString("D5"), binaryExt)), data);
            }
        }

        private void SaveSkillFunction(Action<string, byte[]> binaryWriter)
        {
            if (binaryWriter != null)
            {
                // Tokenizes SkillFunction.txt with the two global declarations appended, so
                // loading SkillFunction.z.bytes alone declares the globals the skill scripts use.
                os.Clear();
                StringBuilder script = new StringBuilder();
                script.Append(File.ReadAllText(skillFunctionFile));
                script.AppendLine("global var $lastArea;");
                script.AppendLine("global var $lastTargetCount;");
                Parser.Tokenize(script.ToString(), os);
                byte[] data = os.Data().Take((int)os.Size()).ToArray();

                string clientBinFile = Path.Combine(scriptPath, "SkillFunction.z.bytes");
                lock (string.Intern(clientBinFile))
                {
                    binaryWriter(clientBinFile, data);
                }
                binaryWriter(Path.Combine(serverScriptPath, "SkillFunction.z.bytes"), data);
            }
        }

        /// <summary>
        /// 保存技能表
        /// </summary>
        /// <param name="content"></param>
        public void SaveSkillTable(string content)
        {
            // Stores the table text as a marshalled string encrypted with key, at the same
            // scriptPath/Skill.z.bytes path that LoadBinarySkillFile reads, so the next Reload
            // picks it up.
            os.Clear();
            os.Marshalstring(content);
            string skillTabBinaryName = System.IO.Path.Combine(scriptPath, "Skill.z.bytes");
            System.IO.File.WriteAllBytes(skillTabBinaryName, os.EncryptedString(key));
        }

        /// <summary>
        /// 加载技能函数文件，主要为技能效果模块提供默认函数
        /// </summary>
        /// <returns></returns>
        private bool LoadSkillFunction()
        {
            os.Clear();

            string ext = binaryExt;
            // The client copy under scriptPath is the one loaded.
            string file = string.Format("{0}/SkillFunction{1}", scriptPath, ext);
            var statement = LoadSkillScript(file);

            return statement != null;
        }

        private IStatement LoadSkillScript(string filename)
        {
            IStatement statement = null;

            try
            {
                // Read or parse exceptions are logged with the file name, and null is returned.
                os.Clear();
                core.ReadOctetsFile(filename, os);
                statement = Parser.Parse(os);
            }
            catch (Exception e)
            {
                CLogProcessor.Instance().LOG_CRI("Loading file '{0}' fail: {1}", filename, e.Message);
            }

            if (statement != null)
            {
                // Only a successfully parsed script is executed, and it runs against the current
                // Runtime.
                statement.Execute(Runtime);
            }

            return statement;
        }
    }

}
