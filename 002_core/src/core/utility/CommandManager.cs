/*
 * A console command registry built by reflection when the type is first used. Execute splits the
 * command name from its arguments and looks the name up case-insensitively. It tokenises the
 * arguments with quote-aware splitting and converts each token to the target parameter's type with
 * GetArg. It then invokes the static method. The return value reports success unless the command
 * itself returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using GameCore;
using OBBENOR;
using core.unit;
using core.utility.Commands;
using core.item;

namespace core.utility
{
    public class CommandManager
    {
        /// <summary>
        /// Add throws on a duplicate key, so two registered methods or command classes with the
        /// same name (compared case-insensitively, overloads included) make the static constructor
        /// throw.
        /// </summary>
        static readonly Dictionary<string, MethodInfo> allCmds = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Registration order is as follows. First come this class's own public static methods,
        /// except Execute. Then each type in core.utility.Commands follows, sorted by name. A type
        /// with an Execute method is registered under its class name; otherwise each of its public
        /// static methods is registered under its method name. Buff, for example, has no Execute,
        /// so AddBuff and RemoveBuff become commands.
        /// </summary>
        static CommandManager()
        {
            // add default parser
            Type type = typeof(CommandManager);
            _AddMethods(type);
            // add commands classes first, then default parser
            IEnumerable<Type> commands = from t in Assembly.GetExecutingAssembly().GetTypes()
                                         where string.Equals(t.Namespace, "core.utility.Commands", StringComparison.Ordinal)
                                         orderby t.Name
                                         select t;
            MethodInfo method;
            foreach (var cmd in commands)
            {
                method = cmd.GetMethod("Execute");
                if (method != null)
                {
                    allCmds.Add(cmd.Name, method);
                }
                else
                {
                    _AddMethods(cmd);
                }
            }
        }

        /// <summary>
        /// Only methods declared public and static are taken. Any method named Execute is skipped,
        /// which keeps Execute itself out of the table.
        /// </summary>
        static void _AddMethods(Type type)
        {
            MethodInfo[] methods = type.GetMethods(BindingFlags.Public | BindingFlags.Static);
            foreach (var method in methods)
            {
                if (method.Name == "Execute") continue;
                allCmds.Add(method.Name, method);
            }
        }

        /// <summary>
        /// (修改版)分析参数，懒得再对参数类型进行分析了。
        /// 1.略去命名参数（懒）
        /// 2. 引号和空格的问题。解析的过程中，当两个双引号之间出现空格，将不被认为是参数之间的分隔符。比如:
        /// SCR "abc def", 'abc def1','abc def2'
        /// 其中双引号之间会被看成一个参数，而两个单引号将被看成另外两个参数
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        static string[] ParseArgs(string cmd)
        {
            char[] charCmd = cmd.ToCharArray(); //要处理的字符数组

            bool quotedSingle = false, quotedDouble = false; //两个引号
            //通过扫描，改变字符
            for (int index = 0; index != charCmd.Length; ++index)
            {
                if (charCmd[index] == '"' && !quotedSingle)
                {
                    quotedDouble = !quotedDouble;
                    charCmd[index] = '\n';
                }

                if (charCmd[index] == '\'' && !quotedDouble)
                {
                    quotedSingle = !quotedSingle;
                    charCmd[index] = '\n';
                }

                if (!quotedSingle && !quotedDouble)
                {
                    if (Char.IsWhiteSpace(charCmd[index]))
                    {
                        charCmd[index] = '\n';
                    }
                }
            }

            return new string(charCmd).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 将string转换成相应类型的参数
        /// </summary>
        /// <param name="arg">输入的参数</param>
        /// <param name="type">目标类型</param>
        /// <returns></returns>
        static object GetArg(string arg, Type type)
        {
            object res = null;
            // 数组一次解析，全部返回
            if (type.IsArray)
            {
                Type eleType = type.GetElementType();
                string[] sArgs = ParseArgs(arg);
                Array array = Array.CreateInstance(eleType, sArgs.Length);
                for (int index = 0; index != sArgs.Length; ++index)
                {
                    array.SetValue(GetArg(sArgs[index], eleType), index);
                }
                res = array;
            }
            // unity script 数组是 List 类型
            else if (type.GetInterfaces().Any(gt => gt.IsGenericType && gt.GetGenericTypeDefinition() == typeof(IList<>)))
            {
                Type eleType = type.GetGenericArguments()[0];
                string[] sArgs = ParseArgs(arg);
                // The list type must have a parameterless constructor for Activator to create it.
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(type);
                for (int index = 0; index != sArgs.Length; ++index)
                {
                    list.Add(GetArg(sArgs[index], eleType));
                }
                res = list;
            }
            else if (type == typeof(bool))
            {
                try
                {
                    res = Convert.ChangeType(arg, type);
                }
                catch
                {
                    // This runs when the text is not "true" or "false": a nonzero integer becomes
                    // true, while zero or anything unparsable becomes false. For example, "2" →
                    // true and "abc" → false.
                    int i = 0;
                    if (int.TryParse(arg, out i))
                    {
                        res = i == 0 ? false : true;
                    }
                    else
                    {
                        res = false;            // 解析失败，设置成默认false
                    }
                }
            }
            else if (type.IsEnum)
            {
                // Enum names are matched case-insensitively, and numeric strings are accepted too.
                res = Enum.Parse(type, arg, true);
            }
            else
            {
                // Anything else goes through Convert.ChangeType. A failed conversion throws, and
                // Execute catches it.
                res = Convert.ChangeType(arg, type);
            }
            return res;
        }

        /// <summary>
        /// Returns false for empty input, an unknown name, a missing required argument or a failed
        /// conversion. For example, "SetAttr hp 100" gives the name SetAttr and the arguments "hp
        /// 100", which become ("hp", 100).
        /// </summary>
        public static bool Execute(string cmd)
        {
            // do nothing
            if (string.IsNullOrEmpty(cmd)) return false;

            string name = cmd, args = "";

            // separate the first part from the arguments, splited by whitespace.
            int index = cmd.IndexOf(' ');
            // Only the first space separates the name. A leading space gives index 0, so the whole
            // string is used as the name and lookup fails.
            if (index > 0)
            {
                name = cmd.Substring(0, index);
                args = cmd.Substring(index + 1).Trim();
            }
            MethodInfo method;

            if (allCmds.TryGetValue(name, out method))
            {
                object res;
                ParameterInfo[] pa = method.GetParameters();

                // single string argumment
                if (pa.Length == 1 && pa[0].ParameterType == typeof(string))
                {
                    // call it directly
                    res = method.Invoke(null, new object[] { args });
                    return method.ReturnType != typeof(bool) || (bool)res;
                }

                string[] uArgs = ParseArgs(args);


                List<object> pObjs = new List<object>();
                try
                {
                    // Tokens beyond the parameter count are ignored.
                    for (int iUArg = 0; iUArg != pa.Length; ++iUArg)
                    {
                        if (iUArg < uArgs.Length)
                        {
                            pObjs.Add(GetArg(uArgs[iUArg], pa[iUArg].ParameterType));
                        }
                        else if (pa[iUArg].IsOptional)
                        {
                            pObjs.Add(pa[iUArg].DefaultValue);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("Exception: {0}", e.Message);
                    return false;
                }

                // call it directly
                res = method.Invoke(null, pObjs.ToArray());
                return method.ReturnType != typeof(bool) || (bool)res;
            }
            return false;
        }

        /// <summary>
        /// Logs every command whose name, category or description contains the filter, ignoring
        /// case; an empty filter lists all of them. Each entry looks like AddBuff(UInt16 buffID,
        /// UInt16 level = 1, …), followed by a tab and the description.
        /// </summary>
        [DescriptionAttribute("显示帮助消息，支持模糊查找")]
        public static void Help(string name = "")
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine().AppendLine();
            foreach (var item in allCmds)
            {
                var category = item.Value.GetCustomAttributes(typeof(CategoryAttribute), false).FirstOrDefault();
                var description = item.Value.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault();
                // support fuzzy search
                if (name == "" ||
                    item.Key.IndexOf(name, StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                    (category != null && (category as CategoryAttribute).Category.IndexOf(name, StringComparison.InvariantCultureIgnoreCase) >= 0) ||
                    (description != null && (description as DescriptionAttribute).Description.IndexOf(name, StringComparison.InvariantCultureIgnoreCase) >= 0)
                    )
                {
                    builder.Append(item.Key).Append("(");
                    var parameters = item.Value.GetParameters();
                    builder.Append(string.Join(", ", parameters.ToList().ConvertAll(p => p.ParameterType.Name + " " + p.Name + (p.IsOptional ? " = " + p.DefaultValue.ToString() : "")).ToArray()));
                    builder.Append(")");
                    if (description != null)
                    {
                        builder.AppendFormat("\t{0}", (description as DescriptionAttribute).Description);
                    }
                    builder.AppendLine();
                }
            }
            CLogProcessor.Instance().LOG_CRI("{0}", builder.ToString());
        }

        /// <summary>
        /// Starts the cooldown group of the skill with this id on the current hero. An unknown id
        /// does nothing. The hero must carry a CoolDownList component, because the cast result is
        /// used directly.
        /// </summary>
        public static void StartCD(ushort id)
        {
            CUnit unit = CSingletonCore.Instance().Core.Account.CurHero;
            var skl = unit.Core.SkillManager.Find(id);
            if (skl != null)
            {
                core.skill.CoolDownList list = unit.GetComponent(EUnitComponentType.CoolDownList) as core.skill.CoolDownList;
                list.StartCoolDown(skl.CoolDownID, 0, 0);
            }
        }
        public static void CDLeft(ushort id)
        {
            CUnit unit = CSingletonCore.Instance().Core.Account.CurHero;
            core.skill.LearnedSkill list = unit.GetComponent(EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill;
            
        }
        public static void GetAttr(string name)
        {
            // The name maps to an enum member by prefix and upper-casing, so "hp" → ATTR_HP. An
            // unknown name throws from Enum.Parse.
            EAttribute type = (EAttribute)Enum.Parse(typeof(EAttribute), "ATTR_" + name.ToUpper());
            CUnit unit = CSingletonCore.Instance().Core.Account.CurHero;
            IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
        }

        /// <summary>
        /// Takes two parameters, so its arguments are tokenised and converted; the name is mapped
        /// like GetAttr and the value written through the attribute indexer. Here an Enum.Parse
        /// failure happens inside the invoked command, outside the Execute conversion catch.
        /// </summary>
        public static void SetAttr(string name, int value)
        {
            EAttribute type = (EAttribute)Enum.Parse(typeof(EAttribute), "ATTR_" + name.ToUpper());
            CUnit unit = CSingletonCore.Instance().Core.Account.CurHero;
            IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            int old = attr[type];
            attr[type] = value;
        }

        public static void DrawFestivalLottery(uint drawTimes)
        {
            COctetsStream os = new COctetsStream();
            // The payload is only drawTimes, packed as a single UINT32 and sent by RPC name.
            os.MarshalUINT32(drawTimes);
            CSingletonCore.Instance().Core.CallLuaRpc(791, 100, "RpcC2GReq_DrawFestivalLottery", os);
        }

        public static void SwitchFestivalLotteryTheme(int theme)
        {
            SwichFestivalLotteryThemeArg arg = new SwichFestivalLotteryThemeArg();
            arg.m_nTheme = theme;
            // Sends the theme as a typed RPC argument object instead of a raw stream.
            CSingletonCore.Instance().Core.CallRpc(1338, arg);
        }

        public static void GetFestivalLotteryRank()
        {
            COctetsStream os = new COctetsStream();
            // Sends the request with an empty payload.
            CSingletonCore.Instance().Core.CallLuaRpc(803, 100, "RpcC2MReq_GetFestivalLotteryRank", os);
        }

        public static void DecomposeGemstone(uint guid)
        {
            Gemstone.DecomposeGemstone(guid);
        }

        public static void LockGemstone(uint guid)
        {
            Gemstone.Lock(guid);
        }
    }
}
