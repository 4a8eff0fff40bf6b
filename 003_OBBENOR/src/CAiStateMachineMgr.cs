/*
 * Loads a tab-separated list of AI state machines and keeps them in a sorted dictionary keyed by
 * name, which GetAiStateMachine searches. Init reads each row's AiMachineName and Path, builds a
 * CAiStateMachine with the shared managers, and loads it from a path relative to the list file's
 * own directory. Rows with an empty name are skipped. A row with a missing path, a failed load or
 * a duplicate name stops Init with false, and the machines added before that row stay in the map.
 * UnInit empties the map.
 */
using System;
using System.Collections.Generic;

// 类
namespace OBBENOR
{
    // State Machine Manager
    internal class CAiStateMachineMgr
    {
        // 构造函数
        public CAiStateMachineMgr()
        {
        }

        // 析构
        public void UnInit()
        {
            this.m_oMapAiStateMachine.Clear();
        }

		// 初始化
		public bool Init(string strAiListFileName, CActionMgr pActionMgr, CConditionMgr pConditionMgr, IFileReader pFileReader, COperatorProcessor pOperatorProcessor)
        {
            // 取得AiListFileName的路径,通过掐头去尾得到
            string strPath;
            // The base directory is everything before the last '/'. For "ai/list.txt" it is "ai",
            // so a row path "a.txt" becomes "ai/a.txt". A name with no '/' fails Init at once, and
            // backslashes are not treated as separators.
            int nFlag = strAiListFileName.LastIndexOf('/');
            if (nFlag < 0)
            {
                return false;
            }

            strPath = strAiListFileName.Substring(0, nFlag);
            this.m_pFileReader = pFileReader;

            // 读取文件并保存在内存中
            string pFileContent = this.m_pFileReader.ReadFile(strAiListFileName);

            // 加载TXT文件
            TxtTabFile oTxtTableFile = new TxtTabFile(false);
            if (!oTxtTableFile.LoadContent(pFileContent))
            {
                CLogProcessor.Instance().LOG_CRI("Init Load tab file :{0} Fail!\n", strAiListFileName);
                return false;
            }
            // A list with no rows counts as a failure rather than giving an empty manager.
            if (oTxtTableFile.GetRowCount() < 1)
            {
                CLogProcessor.Instance().LOG_CRI("'{0}' is empty", strAiListFileName);
                return false;
            }
            // 顺次加载所有的状态机
            for (int i = 0; i < oTxtTableFile.GetRowCount(); ++i)
            {
                string szAiMachineName = "";
                // A row with no name is skipped silently, but a named row without a Path fails the
                // whole Init.
                if (!oTxtTableFile.GetUtf16String(i, "AiMachineName", "", out szAiMachineName) || szAiMachineName == "")
                {
                    continue;
                }

                string szPath = "";
                if (!oTxtTableFile.GetUtf16String(i, "Path", "", out szPath) || "" == szPath)
                {
                    // Row numbers in these logs are 1-based (i + 1), so the first data row is
                    // reported as Row:1.
                    CLogProcessor.Instance().LOG_CRI("path is null, Row:{0}\n", i + 1);
                    return false;
                }

                CAiStateMachine pAiStateMachine = new CAiStateMachine(szAiMachineName, pActionMgr, pConditionMgr, pFileReader, pOperatorProcessor);
                szPath = strPath + @"/" + szPath;
                if (!pAiStateMachine.Load(szPath))
                {
                    CLogProcessor.Instance().LOG_CRI("load file {0} error, Row:{1}\n", szPath, i + 1);
                    return false;
                }
                // The duplicate name check runs only after the machine has already loaded its
                // file.
                if (!this._AddAiStateMachine(pAiStateMachine))
                {
                    CLogProcessor.Instance().LOG_CRI("has the same StateMachineName:{0}, Row:{1}\n",
                        pAiStateMachine.GetName(),
                        i + 1);

                    return false;
                }
            }

            oTxtTableFile = null;
            return true;
        }

        // 通过名字取得状态机
        public CAiStateMachine GetAiStateMachine(string rstrAiStateMachineName)
        {
            CAiStateMachine pAiStateMachine = null;
            // An unknown name returns null, so callers must check the result.
            if (!this.m_oMapAiStateMachine.TryGetValue(rstrAiStateMachineName, out pAiStateMachine))
            {
                return null;
            }
            return pAiStateMachine;
        }

        // 文件操作器
        private IFileReader m_pFileReader;

        // 状态机
        private SortedDictionary<string, CAiStateMachine> m_oMapAiStateMachine = new SortedDictionary<string, CAiStateMachine>();

        // 添加状态机
        private bool _AddAiStateMachine(CAiStateMachine pAiStateMachine)
        {
            if (this.m_oMapAiStateMachine.ContainsKey(pAiStateMachine.GetName()))
            {
                return false;
            }
            this.m_oMapAiStateMachine[pAiStateMachine.GetName()] = pAiStateMachine;
            return true;
        }
    }
}
