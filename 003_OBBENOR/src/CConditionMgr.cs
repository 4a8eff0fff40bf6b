/*
 * Registry that maps condition names to registered CConditionBase instances. Init registers the
 * built-in CEmptyCondtion. Other conditions are added through RegisterCondition, which logs a name
 * that is already present and rejects it. GetCondition returns the registered instance itself, or
 * null for an unknown name.
 */
using System.Collections.Generic;

// 类
namespace OBBENOR
{
    // 条件管理器
    public class CConditionMgr
    {
        // 构造函数
        public CConditionMgr()
        {
        }

        // 初始化
        public bool Init()
        {
            // 注册内部的条件
            this.RegisterCondition(new CEmptyCondtion());
            return true;
        }

        // 注册条件
        public bool RegisterCondition(CConditionBase pConditionBase)
        {
            if (this.m_oMapCondition.ContainsKey(pConditionBase.GetConditionName()))
            {
                CLogProcessor.Instance().LOG_CRI("the condition name:{0} is the same!\n", pConditionBase.GetConditionName());
                return false;
            }

            // The name is cached on the instance at registration, so it matches the key it is
            // stored under.
            pConditionBase.m_strConditionName = pConditionBase.GetConditionName();
            this.m_oMapCondition[pConditionBase.GetConditionName()] = pConditionBase;
            return true;
        }

        // 依据条件名字查找条件
        public CConditionBase GetCondition(string rstrConditionName)
        {
            CConditionBase pBase = null;
            if (!this.m_oMapCondition.TryGetValue(rstrConditionName, out pBase))
            {
                return null;
            }
            return pBase;
        }

        private SortedDictionary<string, CConditionBase> m_oMapCondition = new SortedDictionary<string, CConditionBase>();
    }
}
