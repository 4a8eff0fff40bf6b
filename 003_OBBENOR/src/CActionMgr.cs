/*
 * Keeps a registry of action instances keyed by the name that each one reports from GetActionName.
 * Init registers the built-in actions in a fixed order and returns false at the first one that
 * RegisterAction rejects, which happens only when its name is already taken. GetAction returns the
 * registered instance itself, or null when the name is unknown.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR
{
    public class CActionMgr
    {
        /// <summary>
        /// Name-to-action map. Keys are unique, and the map stays sorted by the default string
        /// comparer.
        /// </summary>
        private SortedDictionary<string, CActionBase> m_oMapAction;

        public CActionMgr()
        {
            m_oMapAction = new SortedDictionary<string, CActionBase>();
        }

        /// <summary>
        /// Registration stops at the first failure, so the actions after a rejected one are never
        /// added.
        /// </summary>
        public bool Init()
        {
            /// 系统行为


            if (!this.RegisterAction(new CFireEventAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CGetTickCountAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CLuaAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CStopPollAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CStartPollAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CBreakAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CRandAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CReturnAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CContinueAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CSwitchStateAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CAsyncRandSleepAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CSyncRandSleepAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CAsyncWaitAction()))
            {
                return false;
            }

            if (!this.RegisterAction(new CSyncWaitAction()))
            {
                return false;
            }

            if(!this.RegisterAction(new CPrintAction()))
            {
                return false;
            }

            return true;
        }

        public bool RegisterAction(CActionBase pActionBase)
        {
            // On a duplicate name the method logs a critical message and returns false, and the
            // instance registered first stays in place.
            if (m_oMapAction.ContainsKey(pActionBase.GetActionName()))
            {
                CLogProcessor.Instance().LOG_CRI("the Action name:{0} is the same!\n", pActionBase.GetActionName());
                return false;
            }

            m_oMapAction[pActionBase.GetActionName()] = pActionBase;
            // The name is copied into the action itself, so code that holds only the instance can
            // read it without the registry.
            pActionBase.m_strActionName = pActionBase.GetActionName();

            return true;
        }

        /// @brief 根据名字获得动作指针


        /// @param [in]    rstrActionName:动作名字
        /// @return CAiActionBase* : 动作指针，如果原来没有则返回NULL

        public CActionBase GetAction(string rstrActionName)
        {
            CActionBase pActionBase = null;

            // When the name is unknown, the method returns null and the caller must check for it.
            if(!m_oMapAction.TryGetValue(rstrActionName,out pActionBase))
            {
                return null;
            }

            return pActionBase;
        }
    }
}
