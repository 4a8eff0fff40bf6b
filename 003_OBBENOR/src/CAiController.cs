/*
 * Front end of the AI runtime: it holds the shared managers for actions, conditions, state
 * machines and operators, builds per-AI runtime data from named state machines, and routes each
 * per-ID call to that data. The constructor registers the built-in actions and conditions and
 * ignores the results of those Init calls. Init loads the state machine list through the file
 * reader held at that moment, so SetFileReader must come first, and CreateAi looks names up in
 * what Init loaded. Each per-ID method returns false, or does nothing, when the ID is unknown.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OBBENOR
{
    public class CAiController : IAiController
    {
        private CTimerMgr m_pTimerMgr;
        /// <summary>
        /// Callbacks stored by Init and exposed through the LuaCallBack and AiCallBack properties.
        /// </summary>
        private ILuaCallBack m_pLuaCallBack;
        private IAiCallBack m_pAiCallBack;

        /// <summary>
        /// Source of new AI IDs. It starts at 1 and grows by one per CreateAi; removal does not
        /// lower it, so IDs are not handed out again until Init resets it.
        /// </summary>
        private UInt32 m_dwNextAiID;

        private IFileReader m_pFileReader;

        /// <summary>
        /// Live AIs keyed by ID. Each entry is dropped by RemoveAi, UnInit or Init.
        /// </summary>
        private SortedDictionary<UInt32, CAiRunTimeData> m_oAiRunTimeDataMgr = new SortedDictionary<UInt32, CAiRunTimeData>();
        
        private CConditionMgr m_pConditionMgr = new CConditionMgr();
        private CActionMgr m_pActionMgr = new CActionMgr();
        private CAiStateMachineMgr m_pAiStateMachineMgr = new CAiStateMachineMgr();
        private COperatorProcessor m_pOperatorProcessor = new COperatorProcessor();

        public CAiController()
        {
            m_pFileReader = null;
            m_dwNextAiID = 1;
            m_pConditionMgr.Init();
            m_pActionMgr.Init();
        }

        /// <summary>
        /// Custom actions join the same manager that the built-ins and Init use. A name that is
        /// already taken is rejected with false.
        /// </summary>
        public override bool RegisterAction(CActionBase pActionBase)
        {
            return m_pActionMgr.RegisterAction(pActionBase);
        }

        public override bool RegisterCondition(CConditionBase pConditionBase)
        {
            return m_pConditionMgr.RegisterCondition(pConditionBase);
        }

        /// <summary>
        /// Drops every AI, the state machine manager and the operator processor. The action and
        /// condition managers are kept, so custom registrations survive re-initialisation.
        /// </summary>
        public override void UnInit()
        {
            m_oAiRunTimeDataMgr.Clear();
            m_pAiStateMachineMgr = null;
            m_pOperatorProcessor = null;
        }

        public override bool Init(string strAiListFileName, CTimerMgr pTimerMgr, ILuaCallBack pLuaCallBack, IAiCallBack pAiCallBack)
        {
            // Re-initialising discards every existing AI first.
            UnInit();

            m_pAiCallBack = pAiCallBack;
            m_pLuaCallBack = pLuaCallBack;

            m_pOperatorProcessor = new COperatorProcessor();
            // The timer manager is handed to each runtime that CreateAi builds later.
            m_pTimerMgr = pTimerMgr;

            if (!m_pOperatorProcessor.Init())
            {
                return false;
            }

            m_pAiStateMachineMgr = new CAiStateMachineMgr();
            // The file reader passed here is the one set before Init. A reader set afterwards is
            // not used by this load.
            if (!m_pAiStateMachineMgr.Init(strAiListFileName, this.m_pActionMgr, this.m_pConditionMgr, this.m_pFileReader, m_pOperatorProcessor))
            {
                CLogProcessor.Instance().LOG_CRI("Init CAiStateMachineMgr Fail!\n");
                return false;
            }

            m_oAiRunTimeDataMgr.Clear();

            // IDs restart at 1 after a successful Init.
            m_dwNextAiID = 1;

            return true;
        }

        public override UInt32 CreateAi(string rstrAiName, IAiUnit pAiUnit)
        {
            CAiStateMachine pAiStateMachine = m_pAiStateMachineMgr.GetAiStateMachine(rstrAiName);

            if (null == pAiStateMachine)
            {
                // A return of 0 means the name is unknown; real IDs start at 1.
                return 0;
            }

            // The runtime receives this controller, which gives it the timer manager and
            // callbacks.
            CAiRunTimeData pAiRunTimeData = new CAiRunTimeData(this,pAiStateMachine, pAiUnit, m_pTimerMgr);

            // The post-increment hands out the current value, so the first AI gets 1 and the
            // counter moves to 2.
            UInt32 dwID = m_dwNextAiID++;
            m_oAiRunTimeDataMgr[dwID] = pAiRunTimeData;
            pAiRunTimeData.SetID(dwID);

            return dwID;
        }

        public override bool RemoveAi(UInt32 dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            // The ID is not reused, because the counter is not rolled back.
            m_oAiRunTimeDataMgr.Remove(dwID); 

            return true;
        }

        public override bool AddWatchVariable(UInt32 dwID, string rstrVaribaleName)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            return pAiRunTimeData.AddWatchVariable(rstrVaribaleName);
        }

        public override bool RemoveWatchVariable(UInt32 dwID, string rstrVaribaleName)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            return pAiRunTimeData.RemoveWatchVariable(rstrVaribaleName);
        }

        public override bool WatchVariable(UInt32 dwID, string rstrVaribaleName, out double rdValue)
        {
            // rdValue stays 0 when the ID is unknown.
            rdValue = 0;
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            return pAiRunTimeData.WatchVariable(rstrVaribaleName, out rdValue);

        }

        public override bool ModifyVariable(UInt32 dwID, string rstrVaribaleName, double dValue)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            return pAiRunTimeData.ModifyVariable(rstrVaribaleName, dValue);
        }

        public override bool PrintWatchVariable(UInt32 dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            pAiRunTimeData.PrintWatchVariable();

            return true;
        }

        public override bool AddBreakPointStatement(UInt32 dwID, UInt32 dwLineNum)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            return pAiRunTimeData.AddBreakPointStatement(dwLineNum);
        }

        public override bool RemoveBreakPointStatement(UInt32 dwID, UInt32 dwLineNum)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            return pAiRunTimeData.RemoveBreakPointStatement(dwLineNum);
        }

        public override bool ClearBreakPointStatement(UInt32 dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            pAiRunTimeData.ClearBreakPointStatement();
            return true;
        }

        public override bool Pause(UInt32 dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            return pAiRunTimeData.Pause();
        }

        public override bool Resume(UInt32 dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            return pAiRunTimeData.Resume();
        }

        public override bool Start(UInt32 dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            return pAiRunTimeData.Start();
        }

        public override bool Stop(UInt32 dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            return pAiRunTimeData.Stop();
        }

        /// <summary>
        /// An unknown ID is ignored silently, because this method has no return value.
        /// </summary>
        public override void SetIsDebug(UInt32 dwID, bool bIsDebug)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return;
            }

            pAiRunTimeData.SetIsDebug(bIsDebug);
        }

        public override bool FireEvent(UInt32 dwID, string rstrEvent)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);

            if (null == pAiRunTimeData)
            {
                return false;
            }

            return pAiRunTimeData.FireEvent(rstrEvent);
        }

        public override void SetFileReader(IFileReader pFileReader)
        {
            m_pFileReader = pFileReader;
        }

        public CTimerMgr GetTimerMgr()
        {
            return m_pTimerMgr;
        }

        public ILuaCallBack LuaCallBack
        {
            get { return m_pLuaCallBack; }    
        }

        public IAiCallBack AiCallBack
        {
            get { return m_pAiCallBack; }
        }

        /// <summary>
        /// Shared lookup for every per-ID method; it returns null for an unknown ID instead of
        /// throwing.
        /// </summary>
        private CAiRunTimeData _GetAiRunTimeData(UInt32 dwID)
        {
            if(null == m_oAiRunTimeDataMgr)
            {
                return null;
            }

            CAiRunTimeData pAiRunTimeData = null;

            if(!m_oAiRunTimeDataMgr.TryGetValue(dwID,out pAiRunTimeData))
            {
                return null;
            }

            return pAiRunTimeData ;
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();

            // Numbering counts positions in ID order, not the IDs themselves. For example, AIs
            // with IDs 2 and 5 print as "1:" and "2:".
            int nTotal = 1;
            foreach(KeyValuePair<UInt32,CAiRunTimeData> runTimeData in m_oAiRunTimeDataMgr)
            {
                // Each entry begins with a newline, so the text starts with "\n", and an empty map
                // gives an empty string.
                stringBuilder.Append("\n");
                stringBuilder.Append(nTotal.ToString() + ": ");
                stringBuilder.Append(runTimeData.Value.GetAiStateMachine().GetName());

                nTotal++;
            }

            return stringBuilder.ToString();
        }
    }
}
