/*
 * Abstract base for conditions. A derived class reads its arguments in order from m_oVecParam
 * through the DEFINE_* helpers inside _DefineParam, then evaluates them against the unit in
 * _Check. The list is filled from outside; CConditionStatement marshals values into it through
 * GetParamList. Check resets the read cursor before each evaluation, so arguments are read again
 * on every call. String arguments are stored as numbers and used as indices into the variable
 * manager's CStringTable. Check returns false when there is no variable manager or when a needed
 * argument is missing.
 */
using System;
using System.Collections.Generic;

// 类
namespace OBBENOR
{
    // 条件基类
    public abstract class CConditionBase
    {
        // 构造函数
        public CConditionBase()
        {
            this.m_dwCurParamPos = 0;
            this.m_dReturn = 0;
        }

        // 返回条件的名字
        public string m_strConditionName;
        /// <summary>
        /// This name is the key CConditionMgr registers the condition under; at registration it is
        /// also copied into m_strConditionName.
        /// </summary>
        public abstract string GetConditionName();

        // 是否是事件
        public virtual bool IsEvent()
        {
            // By default a condition is not an event; derived classes may override this.
            return false;
        }

        //创建副本
        public abstract CConditionBase CreateCopy();

        // 检测
        public bool Check(CAiRunTimeData roAiRunTimeData)
        {
            if (roAiRunTimeData.GetVariableMgr() == null)
            {
                return false;
            }

            // The cursor must be reset here. Without it, a second Check would start past the end
            // of the list, and every DEFINE_* call would fail.
            this.m_dwCurParamPos = 0;
            // 保存所需参数
            if (!this._DefineParam(roAiRunTimeData.GetVariableMgr().GetStringTable()))
            {
                return false;
            }

            return this._Check(roAiRunTimeData.GetAiUnit());
        }

        // 检测
        protected abstract bool _Check(IAiUnit pAiUnit);
        // 保存所需参数
        protected abstract bool _DefineParam(CStringTable roStringTable);

        // 将参数赋值
        protected bool DEFINE_STRING_PARAM(out string Variable, CStringTable roStringTable)
        {
            Variable = "";
            // Reading position p needs Count >= p + 1. With 2 parameters, a third read returns
            // false, and Variable keeps its default "".
            if (this.GetParamList().Count < this.m_dwCurParamPos + 1)
            {
                return false;
            }
            // The stored double is cast to uint to give the string table index, so 3.0 selects
            // entry 3. The cursor moves forward only after a successful read.
            Variable = (roStringTable.GetString((uint)this.GetParamList()[(int)(this.m_dwCurParamPos++)]));
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out byte Variable)
        {
            Variable = 0;
            if (this.GetParamList().Count < this.m_dwCurParamPos + 1)
            {
                return false;
            }
            // These conversions are C# explicit casts, which truncate toward zero, so 2.7 becomes
            // 2. No range check is made against the target type.
            Variable = (byte)(this.GetParamList()[(int)(this.m_dwCurParamPos++)]);
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out sbyte Variable)
        {
            Variable = 0;
            if (this.GetParamList().Count < this.m_dwCurParamPos + 1)
            {
                return false;
            }
            Variable = (sbyte)(this.GetParamList()[(int)(this.m_dwCurParamPos++)]);
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out bool Variable)
        {
            Variable = false;
            if (this.GetParamList().Count < this.m_dwCurParamPos + 1)
            {
                return false;
            }

            // Any nonzero value, including 0.5, reads as true.
            Variable = ((this.GetParamList()[(int)(this.m_dwCurParamPos++)] == 0) ? false : true);
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out ushort Variable)
        {
            Variable = 0;
            if (this.GetParamList().Count < this.m_dwCurParamPos + 1)
            {
                return false;
            }
            Variable = (ushort)(this.GetParamList()[(int)(this.m_dwCurParamPos++)]);
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out short Variable)
        {
            Variable = 0;
            if (this.GetParamList().Count < this.m_dwCurParamPos + 1)
            {
                return false;
            }
            Variable = (short)(this.GetParamList()[(int)(this.m_dwCurParamPos++)]);
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out int Variable)
        {
            Variable = 0;
            if (this.GetParamList().Count < this.m_dwCurParamPos + 1)
            {
                return false;
            }
            Variable = (int)(this.GetParamList()[(int)(this.m_dwCurParamPos++)]);
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out uint Variable)
        {
            Variable = 0;
            if (this.GetParamList().Count < this.m_dwCurParamPos + 1)
            {
                return false;
            }
            Variable = (uint)(this.GetParamList()[(int)(this.m_dwCurParamPos++)]);
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out long Variable)
        {
            Variable = 0;
            if (this.GetParamList().Count < this.m_dwCurParamPos + 1)
            {
                return false;
            }
            Variable = (long)(this.GetParamList()[(int)(this.m_dwCurParamPos++)]);
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out ulong Variable)
        {
            Variable = 0;
            if (this.GetParamList().Count < this.m_dwCurParamPos + 1)
            {
                return false;
            }
            Variable = (ulong)(this.GetParamList()[(int)(this.m_dwCurParamPos++)]);
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out float Variable)
        {
            Variable = 0;
            if (this.GetParamList().Count < this.m_dwCurParamPos + 1)
            {
                return false;
            }
            Variable = (float)(this.GetParamList()[(int)(this.m_dwCurParamPos++)]);
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out double Variable)
        {
            Variable = 0;
            if (this.GetParamList().Count < this.m_dwCurParamPos + 1)
            {
                return false;
            }
            Variable = (double)(this.GetParamList()[(int)(this.m_dwCurParamPos++)]);
            return true;
        }

        public List<double> GetParamList()
        {
            return this.m_oVecParam;
        }

        protected List<double> m_oVecParam = new List<double>();

        /// <summary>
        /// Index of the next parameter to read. Check resets it to 0, and each successful DEFINE_*
        /// call moves it forward by one.
        /// </summary>
        protected uint m_dwCurParamPos;

        public double GetReturnResult()
        {
            return this.m_dReturn;
        }

        /// <summary>
        /// This class only sets it to 0. Derived conditions may store a numeric result in it, which
        /// GetReturnResult then exposes.
        /// </summary>
        protected double m_dReturn;
    }
}
