/*
 * Loads buff definitions from a tab-separated table into a map keyed by a 16-bit ID, then reads a
 * compiled script file and executes it once in a shared template Runtime. Build works separately
 * and offline. It turns the rows of BuffEffect.txt and then YokeBuffEffect.txt into script source,
 * with one CreateBuff call per run of rows sharing an ID. It puts SkillFunction.txt in front,
 * tokenizes the result into bytes and passes text and bytes to the supplied writers. CallFunction
 * and ExecFunction run one script function against a wrapper's runtime, with CurrentBuff set to
 * that wrapper for the duration of the call. Build looks IDs up in buffMap, so the buff table must
 * already be loaded for any group to be written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GameCore;
using OBBENOR;
using core.script;
using core.script.function;
using core.script.statement;

namespace core.buff
{
    public class BuffManager
    {
        /// <summary>
        /// Every path below is derived from the folder passed to Init, so all of them are null
        /// until Init has run.
        /// </summary>
        string tablePath;
        string skillFunctionFile;
        string buffFile;
        string buffEffectFile;
        string yokeBuffEffectFile;
        string buffScriptFile;
        string buffBinaryFile;

        private CCore core;

        ScriptParser Parser { get; set; }
        /// <summary>
        /// Template runtime that the loaded script is executed in; each BuffWrapper clones it when
        /// created.
        /// </summary>
        public Runtime Runtime { get; private set; }
        /// <summary>
        /// GetBuff truncates its int argument to this ushort key.
        /// </summary>
        Dictionary<ushort, Buff> buffMap = new Dictionary<ushort, Buff>();
        /// <summary>
        /// The wrapper whose script is executing; it is swapped in around each call and the
        /// previous value is put back, so nested calls see the innermost buff.
        /// </summary>
        public IBuffWrapper CurrentBuff { get; private set; }

        /// <summary>
        /// One stream is shared by LoadBuffScript and BuildBinary, and both clear it first, so
        /// their results are only valid until the next call of either.
        /// </summary>
        private COctetsStream os = new COctetsStream();
        /// <summary>
        /// UTF-8 without a byte order mark, used when the generated script text is written out.
        /// </summary>
        private Encoding utf8 = new UTF8Encoding(false);

        public BuffManager(CCore core)
        {
            this.core = core;
        }

        public bool Init(string path)
        {
            tablePath = path;
            buffFile = Path.Combine(path, "Buff.txt");
            buffEffectFile = Path.Combine(path, "BuffEffect.txt");
            yokeBuffEffectFile = Path.Combine(path, "YokeBuffEffect.txt");
            skillFunctionFile = Path.Combine(path, "SkillFunction.txt");
            buffScriptFile = Path.Combine(path, "BuffScript.txt");
            buffBinaryFile = Path.Combine(path, "BuffBinary.bytes");
            return Reload();
        }

        public void UnInit()
        {
        }

        /// <summary>
        /// The &amp;&amp; short-circuits: if the table load reports any error, the script is not
        /// loaded and Parser and Runtime keep whatever they held before.
        /// </summary>
        public bool Reload()
        {
            buffMap.Clear();
            return LoadBuffTable() && LoadBuffEffect();
        }

        public Buff GetBuff(int id)
        {
            // For example, 65537 becomes key 1.
            ushort sid = (ushort)id;

            Buff buff = null;
            buffMap.TryGetValue(sid, out buff);
            return buff;
        }

        /// <summary>
        /// Outside the simulator, an exception is logged with the buff ID and default(T) is
        /// returned; in the simulator, it propagates to the caller.
        /// </summary>
        public T CallFunction<T>(IBuffWrapper bw, IFunction function, params object[] parameters)
        {
            T r = default(T);
            IBuffWrapper bwOld = CurrentBuff;
            CurrentBuff = bw;
            if (CSingletonCore.Instance().IsSimulator == true)
            {
                r = Parser.CallFunction<T>(function, bw.Runtime, parameters);
                CurrentBuff = bwOld;
            }
            else
            {
                try
                {
                    r = Parser.CallFunction<T>(function, bw.Runtime, parameters);
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("Something wrong in buff script (id: {0}): {1}\r\n{2}", CurrentBuff.Buff.ID, e.ToString(), e.StackTrace);
                }
                finally
                {
                    CurrentBuff = bwOld;
                }
            }
            return r;
        }

        /// <summary>
        /// Same as CallFunction but discards any result; the error handling differs between the
        /// simulator and elsewhere in the same way.
        /// </summary>
        public void ExecFunction(IBuffWrapper bw, IFunction function)
        {
            IBuffWrapper bwOld = CurrentBuff;
            CurrentBuff = bw;
            if (CSingletonCore.Instance().IsSimulator == true)
            {
                function.Execute(bw.Runtime);
            }
            else
            {
                try
                {
                    function.Execute(bw.Runtime);
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("Something wrong in buff script (id: {0}): {1}\r\n{2}", CurrentBuff.Buff.ID, e.ToString(), e.StackTrace);
                }
            }
            CurrentBuff = bwOld;
        }

        bool LoadBuffTable()
        {
            string content = this.core.ReadFile(buffFile);
            TxtTabFile buffTable = new TxtTabFile(false);
            if (!buffTable.LoadContent(content))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", buffFile);
                return false;
            }

            int errorCount = 0;
            for (int r = 0; r < buffTable.GetRowCount(); ++r)
            {
                Buff buff = new Buff();

                ushort sValue = 0;
                // A missing, zero or duplicate ID is counted as an error, but the row is still
                // stored: a duplicate replaces the earlier entry and zero goes under key 0, while
                // Reload reports failure.
                if (!buffTable.GetValue(r, "ID", sValue, out sValue)
                    || sValue == 0
                    || buffMap.ContainsKey(sValue))
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid buff id {0} at line {1}", sValue, (r + 3));
                    ++errorCount;
                }

                // Type defaults to 1 when the cell gives no value.
                uint type = 1;
                if (!buffTable.GetValue(r, "Type", type, out type))
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid buff type {0} at line {1}", sValue, (r + 3));
                    ++errorCount;
                }

                string skillTypeStr = "";
                buffTable.GetUtf16String(r, "SkillType", "", out skillTypeStr);
                if (skillTypeStr.Length == 0)
                {
                    skillTypeStr = "ESKILL_TYPE_UNKNOWN";
                }
                // Enum.Parse throws for a name that is not in ESkillType, and nothing in this
                // method catches it.
                ESkillType skillType = (ESkillType)Enum.Parse(typeof(ESkillType), skillTypeStr);

                string name = "";
                buffTable.GetUtf16StringWithoutEmpty(r, "BuffName", "", out name);
                // The name and Desc are trimmed; Desc0, LevelupDesc and ChainEffectDesc are kept
                // as read.
                name = name.Trim();

                string desc = "";
                buffTable.GetUtf16String(r, "Desc0", "", out desc);

                string levelupDesc = "";
                buffTable.GetUtf16String(r, "LevelupDesc", "", out levelupDesc);

                string desc2 = "";
                buffTable.GetUtf16StringWithoutEmpty(r, "Desc", "", out desc2);
                desc2 = desc2.Trim();

                int iconId = 0;
                buffTable.GetValue(r, "IconID", iconId, out iconId);

                int fxId = 0;
                buffTable.GetValue(r, "FxID", fxId, out fxId);

                string chainEffectDesc = "";
                buffTable.GetUtf16String(r, "ChainEffectDesc", "", out chainEffectDesc);

                string strSpecialEffectIDs = "";
                buffTable.GetUtf16String(r, "SpecialEffectID", "", out strSpecialEffectIDs);
                // The IDs are separated by '|'. Unlike the other checks, a failure here ends the
                // load at once, and the buffs already added stay in the map.
                if (false == StringUtility.ToArray(strSpecialEffectIDs, '|', buff.SpecialEffectIDs))
                {
                    CLogProcessor.Instance().LOG_CRI("SkillTable::Load, Column name 'SpecialEffectID' is error in Row {0}!", (r + 3));
                    return false;
                }
                
                buff.ID = sValue;
                buff.Type = type;
                buff.IconID = iconId;
                buff.FxID = fxId;
                buff.BuffName = name;
                buff.Desc = desc2;
                buff.Desc0 = desc;
                buff.SkillType = skillType;
                buff.ChainEffectDesc = chainEffectDesc;
                buff.LevelupDesc = levelupDesc;

                buffMap[sValue] = buff;
            }

            return errorCount == 0;
        }

        /// <summary>
        /// A new parser and runtime are made on each load, so definitions from an earlier load do
        /// not remain.
        /// </summary>
        bool LoadBuffEffect()
        {
            Parser = new SkillScriptParser(core);
            Runtime = new Runtime();
            Runtime.Parser = Parser;

            return LoadBuffScript();
        }

        /// <summary>
        /// The parsed chunk is executed in the template runtime, which is where the buffs'
        /// CreateBuff definitions are registered; a null chunk or any exception makes the load
        /// fail.
        /// </summary>
        bool LoadBuffScript()
        {
            os.Clear();
            core.ReadOctetsFile(buffBinaryFile, os);
            try
            {
                IStatement chunk = Parser.Parse(os);
                if (chunk != null)
                {
                    chunk.Execute(Runtime);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                CLogProcessor.Instance().LOG_CRI("Load {0} fail: \n{1}\n{2}", buffBinaryFile, e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Replaces Parser and Runtime with new ones and does not execute anything in them, so
        /// Runtime stays empty until Reload runs; the script is regenerated on every call.
        /// </summary>
        public void Build(Action<string, byte[]> binaryWriter, Action<string, string, Encoding> textWriter)
        {
            Parser = new SkillScriptParser(core);
            Runtime = new Runtime();
            Runtime.Parser = Parser;

            bool updated = true;
            if (CSingletonCore.Instance().IsSimulator == true)
            {
                // update all buff script file every startup.
                updated = true;
            }

            if (updated == true)
            {
                string script = BuildScript();

                if (textWriter != null)
                {
                    // Because script is reassigned, the full-width comma replacement also reaches
                    // the compiled binary, but only when a textWriter is supplied.
                    script = script.Replace("，", ",");
                    textWriter(buffScriptFile, script, utf8);
                }

                StringBuilder s_builder = new StringBuilder();
                // SkillFunction.txt is read straight from disk rather than through core.ReadFile,
                // and its text goes first so its definitions come before the buff definitions.
                s_builder.Append(File.ReadAllText(skillFunctionFile));

                s_builder.Append(script);

                byte[] b = BuildBinary(s_builder.ToString());

                if (binaryWriter != null)
                {
                    binaryWriter(buffBinaryFile, b);
                }
            }
        }

        byte[] BuildBinary(string script)
        {
            os.Clear();
            this.Parser.Tokenize(script, os);
            // Only the first Size() bytes of the stream's buffer are copied into the result.
            return os.Data().Take((int)os.Size()).ToArray();
        }

        /// <summary>
        /// Both tables share the same group state, so if the last BuffEffect row and the first
        /// YokeBuffEffect row have the same ID, they merge into one buff; either table failing to
        /// load yields "".
        /// </summary>
        string BuildScript()
        {
            string content = CSingletonCore.Instance().Core.ReadFile(buffEffectFile);
            TxtTabFile buffEffect = new TxtTabFile(false);
            if (!buffEffect.LoadContent(content))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", buffEffectFile);
                return "";
            }

            int errorCount = 0;
            ushort lastID = 0;
            // uint.MaxValue is the default duration text, and BuffWrapper treats a duration of
            // uint.MaxValue as having no life timer.
            string duration = uint.MaxValue.ToString();
            Buff buff = null;
            StringBuilder buffBuilder = new StringBuilder();
            StringBuilder buffScript = new StringBuilder();

            for (int r = 0; r < buffEffect.GetRowCount(); ++r)
            {
                BuildEffect(buffEffect, ref errorCount, ref lastID, ref duration, ref buff,
                    buffBuilder, buffScript, r);
            }

            content = CSingletonCore.Instance().Core.ReadFile(yokeBuffEffectFile);
            TxtTabFile yokeBuffEffect = new TxtTabFile(false);
            if (!yokeBuffEffect.LoadContent(content))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", yokeBuffEffectFile);
                return "";
            }

            for (int r = 0; r < yokeBuffEffect.GetRowCount(); ++r)
            {
                BuildEffect(yokeBuffEffect, ref errorCount, ref lastID, ref duration, ref buff,
                    buffBuilder, buffScript, r);
            }

            // BuildEffect writes a group out only when the next ID starts, so the last group is
            // written out here.
            if (lastID != 0 && buff != null)
            {
                buffScript.AppendLine("    }");
                // Produces CreateBuff(id, duration function, action function); for ID 12 with
                // Duration 5000 the second argument returns 5000.
                buffBuilder.AppendFormat("CreateBuff({0}, {1}, {2});\n\n",
                    buff.ID,
                    string.Format("\r\n    <>(var $buff, var $caster, var $target)\r\n    {{\r\n        return {0};\r\n    }}", duration),
                    buffScript.ToString());
            }

            return buffBuilder.ToString();
        }

        /// <summary>
        /// Processes row i. The ref parameters carry group state between calls: lastID is the
        /// current group's ID, buff is its Buff, duration is its duration text and buffScript is
        /// its action body.
        /// </summary>
        void BuildEffect(TxtTabFile table,
            ref int errorCount,
            ref ushort lastID,
            ref string duration,
            ref Buff buff,
            StringBuilder buffBuilder,
            StringBuilder buffScript,
            int i)
        {
            // lastID is passed as the fallback for the ID column.
            ushort id = lastID;
            table.GetValue(i, "ID", id, out id);
            if (id == 0)
            {
                CLogProcessor.Instance().LOG_CRI("Invalid buff id {0} at line {1}", id, (i + 3));
                ++errorCount;
            }

            // When a new nonzero ID starts, the previous group is written out if its Buff was
            // found, the duration is reset, and a new action body is opened.
            if (id != 0 && id != lastID)
            {
                if (lastID != 0)
                {
                    if (buff != null)
                    {
                        buffScript.AppendLine("    }");
                        buffBuilder.AppendFormat("CreateBuff({0}, {1}, {2});\n\n",
                            buff.ID,
                            string.Format("\r\n    <>(var $buff, var $caster, var $target)\r\n    {{\r\n        return {0};\r\n    }}", duration),
                            buffScript.ToString());
                    }

                    duration = uint.MaxValue.ToString();
                }

                buffScript.Length = 0;
                buffScript.AppendLine("\n    <>(var $buff, var $caster, var $target)\n    {");
            }
            string strTrigger = "";
            table.GetUtf16StringWithoutEmpty(i, "Trigger", "", out strTrigger);
            strTrigger = strTrigger.Trim();

            uint interval = 0;
            table.GetValue(i, "TriggerInterval", interval, out interval);

            int triggerCount = -1;
            table.GetValue(i, "TriggerCount", triggerCount, out triggerCount);

            // The literal text "null" stands for a script null when there is no condition.
            string condition = "null";
            table.GetUtf16StringWithoutEmpty(i, "Condition", condition, out condition);
            condition = condition.Trim();
			
			string conditionFunc = condition;
			if (condition != "null")
			{
				// A present condition is wrapped in a closure over $buff, $caster and $target that
				// takes $data and returns the expression.
				conditionFunc = string.Format("\r\n            <$buff, $caster, $target>(var $data)\r\n            {{ \r\n                return {0}; \r\n            }}", conditionFunc);
			}

            bool replace = false;
            table.GetBoolean(i, "Replace", replace, out replace);

            int stackLimit = -1;
            table.GetValue(i, "StackLimit", stackLimit, out stackLimit);
            // Replace forces the stack limit to 0 whatever StackLimit says.
            if (replace == true)
                stackLimit = 0;

            // The current duration is the fallback, so any row of a group may set it; the last
            // value set applies to the whole CreateBuff.
            table.GetUtf16StringWithoutEmpty(i, "Duration", duration, out duration);

            string timerInterval = "";
            table.GetUtf16String(i, "Interval", "", out timerInterval);

            int timerTriggerCount = -1;
            table.GetInt32(i, "Count", timerTriggerCount, out timerTriggerCount);

            string effect = "";
            table.GetUtf16StringWithoutEmpty(i, "Effect", "", out effect);
            effect = effect.Trim();

            // A semicolon is added if missing, e.g. "AddHp(10)" becomes "AddHp(10);".
            if (effect != "" && effect.EndsWith(";") == false)
                effect += ";";

            if (effect != "")
            {
                if (strTrigger != "")
                {
                    // For a CreateTimerTrigger, a TriggerInterval under 33 is an error unless
                    // TriggerCount is 1: interval 20 with count -1 is flagged, while with count 1
                    // it passes.
                    if ((strTrigger.IndexOf("CreateTimerTrigger") >= 0) && interval < 33 && triggerCount != 1)
                    {
                        CLogProcessor.Instance().LOG_CRI("Buff {0,5}, Line {1,5}: TriggerInterval {2} is too small", id, i + 3, interval);
                        errorCount = errorCount + 1;
                    }
                    if (timerInterval != "")
                    {
                        int iRequestEF = 0;
                        // Only numeric Interval text is range-checked; for example "10" with Count
                        // -1 is flagged, while non-numeric text is passed through unchecked.
                        if(int.TryParse(timerInterval, out iRequestEF) && iRequestEF >= 0 && iRequestEF < 33 && timerTriggerCount != 1)
                        {
                            CLogProcessor.Instance().LOG_CRI("Buff {0,5}, Line {1,5}: Interval {2} is too small", id, i + 3, timerInterval);
                            errorCount = errorCount + 1;
                        }
                        // The row is still emitted after this error and only errorCount rises.
                        if (strTrigger.StartsWith("CreateTimerTrigger"))
                        {
                            CLogProcessor.Instance().LOG_CRI("Buff {0,5}, Line {1,5}: TimerTrigger should not have Interval value", id, i + 3);
                            errorCount = errorCount + 1;
                        }
                        // With an Interval, the trigger callback creates a timer, and the effect
                        // runs inside that timer.
                        buffScript.AppendFormat("        CreateTrigger($buff, {0}, {1}, {2}, {3}, {4}, \r\n            <$buff, $caster, $target>(var $trigger, var $data)\r\n            {{\r\n                CreateTimer({5}, {6}, <$buff, $caster, $target, $trigger, $data>()\r\n                {{\r\n                    {7}\r\n                }});\r\n            }});\r\n\r\n",
                            strTrigger,
                            triggerCount,
                            interval,
                            stackLimit,
                            conditionFunc,
                            timerInterval,
                            timerTriggerCount,
                            effect);
                    }
                    else
                    {
                        buffScript.AppendFormat("        CreateTrigger($buff, {0}, {1}, {2}, {3}, {4},\r\n            <$buff, $caster, $target>(var $trigger, var $data)\r\n            {{\r\n                {5}\r\n            }});\r\n\r\n",
                             strTrigger,
                             triggerCount,
                             interval,
                             stackLimit,
                             conditionFunc,
                             effect);
                    }
                }
                else
                {
                    // Without a trigger, the condition becomes an inline if around the effect,
                    // which runs directly in the action body or inside a timer.
                    if (timerInterval != "")
                    {
                        if (condition != "null")
                            effect = string.Format("if ({0})\r\n            {{\r\n                {1}\r\n            }} ", condition, effect);
                        buffScript.AppendFormat("        CreateTimer({0}, {1}, <$buff, $caster, $target>()\r\n        {{\r\n            {2}\r\n        }});\r\n\r\n",
                            timerInterval,
                            timerTriggerCount,
                            effect);
                    }
                    else
                    {
                        if (condition != "null")
                            effect = string.Format("if ({0})\r\n        {{\r\n            {1}\r\n        }}", condition, effect);
                        buffScript.AppendFormat("        {0}\n", effect);
                    }
                }
            }

            // Each new group looks up its buff; buff is null when the ID is not in the table, and
            // that group is not written out.
            if (id != 0 && id != lastID)
            {
                // This runs after the flush above, so the flush used the previous group's buff; on
                // a miss, TryGetValue leaves buff null.
                bool exist = buffMap.TryGetValue(id, out buff);
                if (!exist)
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid buff id {0} at line {1}", id, (i + 3));
                }
            }

            lastID = id;
        }
    }
}
