/*
 * Base class for script actions: each action keeps a list of numeric parameters that callers fill
 * through GetParamList, and Execute resets a read cursor, lets the subclass read its parameters in
 * order with the DEFINE_* helpers inside _DefineParam, then runs _Execute. String parameters are
 * stored as numbers and turned into text through the string table of the runtime's variable
 * manager. A subclass reports its result by setting m_dReturn, which callers read with
 * GetReturnResult after Execute succeeds. The parameter list, cursor and result are instance
 * fields, so every execution of one instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OBBENOR
{
    public abstract class CActionBase
    {
        /// <summary>
        /// Parameter values stored as doubles. GetParamList returns this same list, so callers fill
        /// it in place before Execute reads it.
        /// </summary>
        private List<Double> m_oVecParam;
        /// 动作名
        public string m_strActionName;

        /// <summary>
        /// Result slot for subclasses. Execute never resets it, so a subclass that does not set it
        /// leaves the value from an earlier run.
        /// </summary>
        protected double m_dReturn;
        /// <summary>
        /// Index of the next parameter to read. Each successful DEFINE_* call moves it forward by
        /// one; a failed call leaves it where it was.
        /// </summary>
        private UInt32 m_dwCurParamPos;

        public abstract string GetActionName();

        public abstract CActionBase CreateCopy();

        protected abstract bool _Execute(CAiRunTimeData roAiRunTimeData);
        protected abstract bool _DefineParam(CStringTable roStringTable);

        public CActionBase()
        {
            m_oVecParam = new List<double>();
            m_dReturn = 0;
            m_dwCurParamPos = 0;
        }

        public virtual bool IsSystemAction()
        {
            return false;
        }

        /// 动作解析执行 负责解析参数，运行动作


        public bool Execute(CAiRunTimeData roAiRunTimeData)
        {
            // Rewinding to 0 makes every run read parameters from the start. Without it, a second
            // Execute would begin past the earlier reads and fail the count check.
            m_dwCurParamPos = 0;

            // Parameters are read before the action body runs; if any is missing, _Execute is
            // skipped and false is returned.
            if (!this._DefineParam(roAiRunTimeData.GetVariableMgr().GetStringTable()))
            {
                return false;
            }

            return this._Execute(roAiRunTimeData);
        }

        /// 获得参数列表


        public List<double> GetParamList()
        {
            return m_oVecParam;
        }

        public double GetReturnResult()
        {
            return m_dReturn;
        }

        /// 参数列表定义


        protected bool DEFINE_STRING_PARAM(out String Variable, CStringTable roStringTable)
        {
            Variable = "";

            // The check fails when no parameter is left at the cursor. For example, with 2
            // parameters and the cursor at 2, 2 < 3 holds, so the method returns false and leaves
            // Variable as "".
            if (this.GetParamList().Count < m_dwCurParamPos + 1)
            {
                return false;
            }
            else
            {
                // The stored double is cast to UInt32 to index the string table; the fraction is
                // dropped, so 3.0 looks up entry 3.
                Variable = roStringTable.GetString((UInt32)this.GetParamList()[(int)(m_dwCurParamPos++)]);
                return true;
            }
        }

        protected bool DEFINE_NUMBER_PARAM(out Byte Variable)
        {
            Variable = 0;

            if (this.GetParamList().Count < m_dwCurParamPos + 1)
            {
                return false;
            }
            else
            {
                // A cast from double drops the fraction, so 7.9 becomes 7.
                Variable = (Byte)(this.GetParamList()[(int)(m_dwCurParamPos++)]);
                return true;
            }
        }

        protected bool DEFINE_NUMBER_PARAM(out SByte Variable)
        {
            Variable = 0;

            if (this.GetParamList().Count < m_dwCurParamPos + 1)
            {
                return false;
            }
            else
            {
                Variable = (SByte)(this.GetParamList()[(int)(m_dwCurParamPos++)]);
                return true;
            }
        }

        protected bool DEFINE_NUMBER_PARAM(out Boolean Variable)
        {
            Variable = false;

            if (this.GetParamList().Count < m_dwCurParamPos + 1)
            {
                return false;
            }
            else
            {
                // Only an exact 0 gives false. Any other value, such as -1 or 0.5, gives true.
                Variable = this.GetParamList()[(int)(m_dwCurParamPos++)] == 0 ? false : true;
                return true;
            }
        }

        protected bool DEFINE_NUMBER_PARAM(out UInt16 Variable)
        {
            Variable = 0;

            if (this.GetParamList().Count < m_dwCurParamPos + 1)
            {
                return false;
            }
            else
            {
                Variable = (UInt16)(this.GetParamList()[(int)(m_dwCurParamPos++)]);
                return true;
            }
        }

        protected bool DEFINE_NUMBER_PARAM(out Int16 Variable)
        {
            Variable = 0;

            if (this.GetParamList().Count < m_dwCurParamPos + 1)
            {
                return false;
            }
            else
            {
                Variable = (Int16)(this.GetParamList()[(int)(m_dwCurParamPos++)]);
                return true;
            }
        }

        protected bool DEFINE_NUMBER_PARAM(out Int32 Variable)
        {
            Variable = 0;

            if (this.GetParamList().Count < m_dwCurParamPos + 1)
            {
                return false;
            }
            else
            {
                // The fraction is dropped toward zero, so -2.7 becomes -2.
                Variable = (Int32)(this.GetParamList()[(int)(m_dwCurParamPos++)]);
                return true;
            }
        }

        protected bool DEFINE_NUMBER_PARAM(out UInt32 Variable)
        {
            Variable = 0;

            if (this.GetParamList().Count < m_dwCurParamPos + 1)
            {
                return false;
            }
            else
            {
                Variable = (UInt32)(this.GetParamList()[(int)(m_dwCurParamPos++)]);
                return true;
            }
        }

        protected bool DEFINE_NUMBER_PARAM(out Int64 Variable)
        {
            Variable = 0;

            if (this.GetParamList().Count < m_dwCurParamPos + 1)
            {
                return false;
            }
            else
            {
                Variable = (Int64)(this.GetParamList()[(int)(m_dwCurParamPos++)]);
                return true;
            }
        }
        
        protected bool DEFINE_NUMBER_PARAM(out UInt64 Variable)
        {
            Variable = 0;

            if (this.GetParamList().Count < m_dwCurParamPos + 1)
            {
                return false;
            }
            else
            {
                Variable = (UInt64)(this.GetParamList()[(int)(m_dwCurParamPos++)]);
                return true;
            }
        }

        protected bool DEFINE_NUMBER_PARAM(out float Variable)
        {
            Variable = 0;

            if (this.GetParamList().Count < m_dwCurParamPos + 1)
            {
                return false;
            }
            else
            {
                // Narrowing to float can lose digits that the stored double holds.
                Variable = (float)((double)this.GetParamList()[(int)(m_dwCurParamPos++)]);
                return true;
            }
        }

        protected bool DEFINE_NUMBER_PARAM(out double Variable)
        {
            Variable = 0;

            if (this.GetParamList().Count < m_dwCurParamPos + 1)
            {
                return false;
            }
            else
            {
                Variable = (double)this.GetParamList()[(int)(m_dwCurParamPos++)];
                return true;
            }
        }
    }
}
