/*
 * Connects the core to its Lua scripts and runs script-side timers. Init stores the core,
 * publishes it to Lua as the global g_oCore, runs corelua/init, and then has Lua's LoadAllTable
 * load the data tables; it reports success only if every step succeeds. Lua timers are kept in a
 * dictionary keyed by a 64-bit id and registered with the core's TimerMgr, and each firing calls
 * the Lua function OnLuaTimer with that id. UnInit runs corelua/uninit and then clears g_oCore.
 * Init must run before any timer method, because they all use m_pCore.
 */
using System.Collections.Generic;
using OBBENOR;

namespace GameCore {
    /// <summary>
    /// A timer that fires by calling the Lua function OnLuaTimer with m_qwLuaTimerID. SetLuaTimer
    /// fills in m_pCore, and it must be set before the timer fires.
    /// </summary>
    public class CLuaTimer : CTimer {
        public ulong m_qwLuaTimerID;
        public string m_strName;

        public CCore m_pCore;

        public override void OnTimer() {
            m_pCore.CallLuaFunction("OnLuaTimer", m_qwLuaTimerID);
        }
    }

    public class LuaMgr {

        // 定时器
        public Dictionary<ulong, CLuaTimer> m_oMapLuaTimer = new Dictionary<ulong, CLuaTimer>();

        public CCore m_pCore;
   
        // Lua接口 {{{
        // 定时器
        public CLuaTimer SetLuaTimer(ulong qwLuaTimerID, string strTimerName,
            uint dwIntervalMsec, uint dwCount, uint dwOffsetMsec) {
            // Any timer already under this id is killed first, so reusing an id replaces the old
            // timer rather than leaving it running untracked.
            KillLuaTimer(qwLuaTimerID);
            CLuaTimer pTimer = new CLuaTimer();
            pTimer.m_qwLuaTimerID = qwLuaTimerID;
            pTimer.m_strName = strTimerName;
            pTimer.m_pCore = m_pCore;
            // If TimerMgr rejects the timer, it is not stored. Because the old timer was already
            // killed, the id is left with no timer.
            if (m_pCore.TimerMgr.SetTimer(pTimer, strTimerName, dwIntervalMsec, dwCount, dwOffsetMsec) == false) {
                return null;
            }
            m_oMapLuaTimer[qwLuaTimerID] = pTimer;
            return pTimer;
        }


        public bool KillLuaTimer(ulong qwLuaTimerID) {
            CLuaTimer pTimer = GetLuaTimer(qwLuaTimerID);
            if (pTimer == null) {
                return false;
            }
            // The map entry is removed before KillTimer runs, so the id is forgotten even when
            // KillTimer returns false.
            m_oMapLuaTimer.Remove(qwLuaTimerID);
            return m_pCore.TimerMgr.KillTimer(pTimer);
        }

        public CLuaTimer GetLuaTimer(ulong qwLuaTimerID) {             
            CLuaTimer pTimer =   null;
            if (m_oMapLuaTimer.TryGetValue(qwLuaTimerID, out pTimer) == false) {
                return null;
            }
            return pTimer;
        }

        // Lua接口 }}}



        // 管理器 {{{
        public void UnInit() {
            // do uninit
            if (!m_pCore.ClientCallBack.DoLuaFile("corelua/uninit")) {
                CLogProcessor.Instance().LOG_CRI("LuaMgr:Init, Load {0} Fail!", "corelua/uninit");
            }

            // uninit g_oCore
            if (!m_pCore.ClientCallBack.SetLuaGlobalVariable("g_oCore", null)) {
                CLogProcessor.Instance().LOG_CRI("LuaMgr:Init,Set Core Fail!");
            }
        }

        // 生成全量的所有二进制文件
        public bool CreateAllOctetsFile() {
            // A null or empty result from Lua counts as false. If the first value is not a bool,
            // the unboxing cast throws.
            object[] oRet = m_pCore.ClientCallBack.CallLuaFunction("CreateAllOctetsFile");
            bool bRet = false;
            if (oRet!=null&&oRet.Length>=1) {
                bRet = (bool)oRet[0];
            }
            return bRet;
        }

        public bool Init(CCore pCore, string strTableFileNameSuffix, bool bIsTabFile) {
            m_pCore = pCore;

            // Set Core
            if (!m_pCore.ClientCallBack.SetLuaGlobalVariable("g_oCore", m_pCore)) {
                CLogProcessor.Instance().LOG_CRI("LuaMgr:Init,Set Core Fail!");
                return false;
            }

            // Dofile Init Lua Code
            if (!m_pCore.ClientCallBack.DoLuaFile("corelua/init")) {
                CLogProcessor.Instance().LOG_CRI("LuaMgr:Init, Load {0} Fail!", "corelua/init");
                return false;
            }


            // 最后加载所有的Lua表格
            object[] oRet = m_pCore.ClientCallBack.CallLuaFunction("LoadAllTable", strTableFileNameSuffix, bIsTabFile);
            // Same rule as CreateAllOctetsFile: only a first return value of true counts as
            // success.
            bool bRet = false;
            if (oRet != null && oRet.Length >= 1) {
                bRet = (bool)oRet[0];
            }
            if (!bRet) {
                CLogProcessor.Instance().LOG_CRI("LuaMgr:Init, Load Lua Table Fail!");
                return false;
            }

            return true;
        }
        // 管理器 }}}
    }
}
