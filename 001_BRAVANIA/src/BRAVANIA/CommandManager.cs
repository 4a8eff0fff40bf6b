/*
 * In-game debug command console: a line is split on spaces, the first word picks a handler, and
 * the remaining words are passed to it as arguments. Init uses reflection to register each public
 * method declared on this class whose name starts with "On". Each is keyed by the rest of its name
 * in lower case, so OnRankList answers to "ranklist". Handlers act on singletons such as
 * StoryPlayer, TutorialManager, the Lua script manager and the game core, often by sending GM
 * command strings. Each handler returns whether the command was accepted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace BRAVANIA
{
    //游戏内指令管理器
    public class CommandManager : MonoBehaviour
    {
        public static CommandManager Instance;
        
        #region 内部数据结构
        /// <summary>
        /// Every public On* method declared here must match this signature, or the CreateDelegate
        /// call in Init throws.
        /// </summary>
        private delegate bool CommandCallback(string[] parameters);
        #endregion

        #region 成员变量
        /// <summary>
        /// Keys are lower-case command names mapped to handlers bound to this instance.
        /// </summary>
        private Dictionary<string, CommandCallback> commandCallbackDict = new Dictionary<string, CommandCallback>();        //命令注册表
        #endregion

        void Awake()
        {
            Instance = this;
            // Registration happens once, in Awake. Calling Init again would throw, because
            // Dictionary.Add rejects keys that are already present.
            Init();
        }
        void OnDestroy()
        {
            Instance = null;
        }

        //初始化
        public bool Init()
        {
            Type t = GetType();
            MethodInfo[] methodList = t.GetMethods();
            foreach (var methodInfo in methodList)
            {
                // Inherited methods and names without the "On" prefix are skipped. Awake and
                // OnDestroy are private, so GetMethods does not return them.
                if (methodInfo.DeclaringType != t || !methodInfo.Name.StartsWith("On")) continue;
                // Strips the "On" prefix and lower-cases the rest. Two methods whose names differ
                // only in case would collide here.
                commandCallbackDict.Add(methodInfo.Name.Substring(2).ToLower(), (CommandCallback)Delegate.CreateDelegate(typeof(CommandCallback), this, methodInfo));
            }
            return true;
        }

        //运行指定命令:命令以空格分隔
        public bool ParseCommand(string command)
        {
            // Consecutive spaces produce empty elements. For example, "story  a" gives {"story",
            // "", "a"}.
            string[] parameters = command.Split(new char[] { ' ' });
            if (parameters.Length == 0)
            {
                return false;
            }

            // Only the command word is lower-cased, and the arguments keep their case.
            command = parameters[0].ToLower();
            CommandCallback callback;
            if (!commandCallbackDict.TryGetValue(command, out callback)) 
            {
                return false;
            }
            // Handlers receive null, not an empty array, when only the command word was typed, so
            // each one checks for null before indexing.
            string[] subParameters = null;
            if (parameters.Length > 1)
            {
                subParameters = new string[parameters.Length - 1];
                Array.Copy(parameters, 1, subParameters, 0, subParameters.Length);
            }
            // The handler's result is returned unchanged, and unknown commands give false.
            return callback(subParameters);
        }

        //剧情指令格式: story 剧情ID
        //剧情指令格式: story reload 剧情ID
        //剧情指令格式: story stop
        public bool OnStory(string[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            // Keywords are matched without regard to case. Any other first argument is treated as
            // a story ID and passed on with its case intact.
            switch (parameters[0].ToLower())
            {
                case "reload":
                    {
                        StoryPlayer.Instance.Stop();
                        return StoryPlayer.Instance.ReloadStoryFile();
                    }
                case "stop":
                    {
                        StoryPlayer.Instance.Stop();
                        return true;
                    }
                default:
                    {
                        return StoryPlayer.Instance.Play(parameters[0], true);
                    }
            }
        }

        //代码指令格式: lua reload 代码文件路径
        //代码指令格式: lua call 函数名 参数
        //代码指令格式: lua dostring 代码
        public bool OnLua(string[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            switch (parameters[0].ToLower())
            {
                case "reload":
                    {
                        if (parameters.Length < 2)
                        {
                            return false;
                        }
                        Client.Instance.ReloadLua(parameters[1]);
                        return true;
                    }
                case "call":
                    {
                        if (parameters.Length < 2)
                        {
                            return false;
                        }
                        var func = LuaScriptMgr.Instance.GetLuaFunction(parameters[1]);
                        // Drops "call" and the function name, so "lua call Foo 1 2" passes the
                        // strings "1" and "2".
                        var args = parameters.ToList<string>();
                        args.RemoveAt(0);
                        args.RemoveAt(0);
                        func.Call(args.ToArray());
                        return true;
                    }
                case "dostring":
                    {
                        if (parameters.Length < 2)
                        {
                            return false;
                        }
                        var sb = new StringBuilder();
                        // Parts are joined with single spaces to rebuild the Lua code.
                        for (int i = 1; i < parameters.Length; i++)
                        {
                            // Empty elements left by repeated spaces are rejoined too. For
                            // example, {"a", "", "b"} becomes "a  b", so the original spacing
                            // survives.
                            if (i > 1) sb.Append(' ');
                            sb.Append(parameters[i]);
                        }
                        LuaScriptMgr.Instance.DoString(sb.ToString());
                        return true;
                    }
                default:
                    return false;
            }
        }

        //UI指令格式: ui 名字
        public bool OnUI(string[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            // Opens the menu named by the first argument through the Lua SetCurrentMenu function.
            LuaScriptMgr.Instance.GetLuaFunction("SetCurrentMenu").Call(parameters[0], true);
            return false;
        }

        //RanKList指令格式: 排行榜
        public bool OnRankList(string[] parameters)
        { 
            // The RankList menu opens whatever arguments are given.
            LuaScriptMgr.Instance.GetLuaFunction("SetCurrentMenu").Call("RankList", true);
            if (parameters == null)
            {
                return true;
            }
            return false;
        }

        //2V2显示全部卡牌指令格式: lyuku xxoo
        //2V2取消显示全部卡牌指令格式: lyuku ooxx
        public bool OnLyuku(string[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            switch (parameters[0].ToLower())
            {
                case "xxoo":
                    {
                        // Sets the 2V2 processor flag that forces every card to be shown. "ooxx"
                        // clears it again.
                        GameCore.CSingletonCore.Instance().Core.PK2V2Processor.forceShowAllCard = true;
                        return true;
                    }
                case "ooxx":
                    {
                        GameCore.CSingletonCore.Instance().Core.PK2V2Processor.forceShowAllCard = false;
                        return true;
                    }
                default:
                    return false;
            }
        }

        //引导指令格式: tutorial reload
        //引导指令格式: tutorial enable
        //引导指令格式: tutorial disable
        //引导指令格式: tutorial delay 帧数
        public bool OnTutorial(string[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            switch (parameters[0].ToLower())
            {
                case "reload":
                    {
                        // Both reload arguments are passed only when both are present. "tutorial
                        // reload a" passes two empty strings.
                        TutorialManager.Instance.Reload(parameters.Length >= 3 ? parameters[1] : string.Empty, parameters.Length >= 3 ? parameters[2] : string.Empty);
                        return true;
                    }
                case "enable":
                    {
                        TutorialManager.Instance.Enable(true, true);
                        return true;
                    }
                case "disable":
                    {
                        TutorialManager.Instance.Enable(false, true);
                        return true;
                    }
                case "delay":
                    {
                        if (parameters.Length < 2)
                        {
                            return false;
                        }
                        // int.Parse throws a FormatException on a non-numeric argument.
                        TutorialManager.Instance.clickDelayFrame = int.Parse(parameters[1]);
                        return true;
                    }
                default:
                    return false;
            }
        }
        // 强制修改引导状态
        public bool OnGuide(string[] parameters)
        {
            if (parameters == null || parameters.Length <= 1)
            {
                return false;
            }
            // The guide name comes first and the action second. "enable" passes false and
            // "disable" passes true to SetGuideStatus.
            switch (parameters[1].ToLower())
            {
                case "enable":
                    {
                        TutorialManager.Instance.SetGuideStatus(parameters[0], false);
                        return true;
                    }
                case "disable":
                    {
                        TutorialManager.Instance.SetGuideStatus(parameters[0], true);
                        return true;
                    }
                default:
                    return false;
            }
        }

        //日志指令格式: log hide
        //日志指令格式: log on [日志级别]
        //日志指令格式: log off
        public bool OnLog(string[] parameters)
        {
			if (parameters == null) {
				return false;
			}
			switch (parameters[0].ToLower()) {
				case "hide":
					((Client)Client.Instance).gameObject.SendMessage("ClearException");
					return true;
				case "on":
				{
                    // With no level given, logging is set to 14. uint.Parse throws on negative or
                    // non-numeric text.
                    Logger.ModifyLogLevel(parameters.Length >= 2 ? uint.Parse(parameters[1]) : 14u);
					return true;
				}   
				case "off":
				{
					// Level 0 is passed to turn logging off.
					Logger.ModifyLogLevel(0);
					return true;
				}
				default:
					return false;
			}
        }

        //账户指令格式: account 账户
        public bool OnAccount(string[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            LuaScriptMgr.Instance.GetLuaFunction("SetAccount").Call(parameters[0]);
            return true;
        }

		//切换账户
		public bool OnReturnToLogin(string[] parameters) {
            // Restores normal time scale and re-enables the core before closing the session.
            // Arguments are ignored.
            Time.timeScale = 1.0f;
			Client.Instance.DisableCore = false;
            GameCore.CSingletonCore.Instance().Core.CloseSession();
			return true;
		}

        //延时指令格式: delaytime 时间
        public bool OnDelayTime(string[] parameters)
        {
            // Accepts "delaytime" and any arguments without doing anything.
            return true;
        }

        //清理缓存:
        public bool OnUnloadUnusedAssets(string[] parameters)
        {
            // Asks Unity to unload assets that nothing references any longer.
            Resources.UnloadUnusedAssets();
            return true;
        }

        //垃圾清除:
        public bool OnGC(string[] parameters)
        {
            // Forces a full managed garbage collection.
            GC.Collect();
            return true;
        } 

        //允许使用异步贴图加载机制, param==0 表示禁止
        public bool OnEnableTextureAsync(string[] parameters)
        {
            // Requires one integer argument. Values above 0 enable asynchronous texture loading,
            // and 0 or below disable it.
            Client.UIProxy.EnableTextureAsync(int.Parse(parameters[0]) > 0 ? true : false);
            return true;
        }

        //开启所有英雄状态
        public bool OnAddAllHero(string[] parameters)
        {
            // The hero list is refreshed before it is read, so it reflects the current roster.
            Player.Instance.RefreshUncalledHeroData(EHeroType.EHERO_TYPE_END);
            List<KeyValuePair<GameCore.RoleItem, KeyValuePair<uint, uint>>> list = Player.Instance.GetUncalledHeroList(false);
            foreach (KeyValuePair<GameCore.RoleItem, KeyValuePair<uint, uint>> each in list)
            {
                // Sends one GM "AddHero" command per hero in the uncalled list, with no check of
                // the replies.
                GameCore.CSingletonCore.Instance().Core.SendGMCmd(string.Format("AddHero {0}", each.Key.ID));
            }
            return true;
        }

        // 切换地图
        public bool OnEnterScene(string[] parameters)
        {
            // The map ID is parsed as UInt16, so values above 65535 throw an OverflowException.
            MapCfg map = GameCore.CSingletonCore.Instance().Core.MapTableMgr.GetMap(UInt16.Parse(parameters[0]));
            if (null != map)
            {
                EMapType type = map.MapType;
                // Only online-arena maps trigger a command, sending the GM string "openpk 2".
                // Other or unknown maps do nothing, but the command still returns true.
                if (type == EMapType.EMT_ONLINE_ARENA)
                {
                    GameCore.CSingletonCore.Instance().Core.SendGMCmd("openpk 2");
                }
            }

            return true;
        }

        // 2V2选取指令
        public bool OnPK2V2C(string[] parameters)
        {
            // The player's account ID fills one of four seats in the ban-pick command, and the
            // other seats get the numbers 1, 2 and 3.
            string accountID = GameCore.CSingletonCore.Instance().Core.Account.GetAccountID().ToString();  

            // 默认选取1号位置卡牌，并从左至右排布
            if (parameters == null)
            {
                GameCore.CSingletonCore.Instance().Core.SendGMCmd(string.Format("PK2V2BanPick {0} 1 2 3", accountID));
                return true;
            }

            // The argument picks the seat. For example, "pk2v2c 3" sends "PK2V2BanPick 1 2 <id>
            // 3", while no argument acts like "1".
            switch (parameters[0].ToLower())
            {
                case "1":
                    GameCore.CSingletonCore.Instance().Core.SendGMCmd(string.Format("PK2V2BanPick {0} 1 2 3", accountID));
                    break;
                case "2":
                    GameCore.CSingletonCore.Instance().Core.SendGMCmd(string.Format("PK2V2BanPick 1 {0} 2 3", accountID));
                    break;
                case "3":
                    GameCore.CSingletonCore.Instance().Core.SendGMCmd(string.Format("PK2V2BanPick 1 2 {0} 3", accountID));
                    break;
                case "4":
                    GameCore.CSingletonCore.Instance().Core.SendGMCmd(string.Format("PK2V2BanPick 1 2 3 {0}", accountID));
                    break;
                default:
                    return false;
            }

            return true;
        }
        
    }
}
