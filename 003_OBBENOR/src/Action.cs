/*
 * Defines the built-in system actions a script can call: stop or start a named poll, fire a named
 * event, switch to a named state, and produce a random number. Each class derives from CActionBase
 * and reports its script name through GetActionName. In _DefineParam it reads its arguments with
 * the base class helpers and stores them in fields. _Execute later passes those fields to the
 * CAiRunTimeData it receives. CreateCopy returns a fresh instance of the same class whose
 * parameter fields keep their defaults until _DefineParam fills them.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// Takes one string parameter, the poll name, and returns whatever CAiRunTimeData.StopPoll
    /// reports.
    /// </summary>
    class CStopPollAction : CActionBase
    {
        protected string m_strPollName;

        public CStopPollAction()
        {
        }

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "StopPoll";
        }

        public override CActionBase CreateCopy()
        {
            return new CStopPollAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            return roAiRunTimeData.StopPoll( m_strPollName );
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            // A failed read makes the whole definition return false, so the caller learns the
            // parameters did not parse.
            if( !this.DEFINE_STRING_PARAM( out m_strPollName, roStringTable ) )
                return false;

            return true;
        }
    }

    /// <summary>
    /// Takes two parameters, a poll name and an interval, and returns the result of
    /// CAiRunTimeData.StartPoll.
    /// </summary>
    class CStartPollAction : CActionBase
    {
        protected string m_strPollName;
        protected uint m_dwIntervalTime;

        public CStartPollAction()
        {
        }

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "StartPoll";
        }

        public override CActionBase CreateCopy()
        {
            return new CStartPollAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            // The interval is passed through unchanged as a uint, and StartPoll decides what unit
            // it is in.
            return roAiRunTimeData.StartPoll( m_strPollName, m_dwIntervalTime );
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            if( !this.DEFINE_STRING_PARAM( out m_strPollName, roStringTable ) )
                return false;

            // The helpers are called name first, then interval, so the arguments are read in that
            // order.
            if( !this.DEFINE_NUMBER_PARAM( out m_dwIntervalTime ) )
                return false;

            return true;
        }
    }

    class CFireEventAction : CActionBase
    {
        protected string m_strEventName;

        public CFireEventAction()
        {
        }

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "FireEvent";
        }

        public override CActionBase CreateCopy()
        {
            return new CFireEventAction();
        }

        /// <summary>
        /// Always reports success, because nothing from FireEvent is used for the result.
        /// </summary>
        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            roAiRunTimeData.FireEvent( m_strEventName );
            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            if( !this.DEFINE_STRING_PARAM( out m_strEventName, roStringTable ) )
                return false;

            return true;
        }
    }

    class CSwitchStateAction : CActionBase
    {
        protected string m_strToState;

        public CSwitchStateAction()
        {
        }

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "SwitchState";
        }

        public override CActionBase CreateCopy()
        {
            return new CSwitchStateAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            // The trimmed name is written back to the field, so SwitchState never sees surrounding
            // whitespace, and later runs start from the already trimmed value.
            m_strToState = m_strToState.Trim();
            bool bRet = roAiRunTimeData.SwitchState( m_strToState );
            // The control statement type is set after the switch attempt, even when SwitchState
            // returned false.
            roAiRunTimeData.SetCtrlStatementType( ECtrlStatementType.ECST_SWITCHSTATE );
            return bRet;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            if( !this.DEFINE_STRING_PARAM( out m_strToState, roStringTable ) )
                return false;

            return true;
        }
    }

    /// <summary>
    /// Takes two number parameters as bounds and leaves its random result in m_dReturn rather than
    /// in the bool return.
    /// </summary>
    class CRandAction : CActionBase
    {
        protected uint m_dwMinValue;
        protected uint m_dwMaxValue;
        /// <summary>
        /// Each instance owns its own Random, and a copy made by CreateCopy gets a new one.
        /// </summary>
        private Random m_oRandom = new Random();

        public CRandAction()
        {
        }

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "Rand";
        }

        public override CActionBase CreateCopy()
        {
            return new CRandAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            // Swapping keeps the lower bound passed to Random.Next from exceeding the upper one,
            // which would make Next throw. The swap is stored in the fields, so they stay ordered
            // on later runs.
            if( m_dwMaxValue < m_dwMinValue )
            {
                uint TmpValue = m_dwMaxValue;
                m_dwMaxValue = m_dwMinValue;
                m_dwMinValue = TmpValue;
            }

            // Random.Next excludes the upper bound: bounds 1 and 5 give 1, 2, 3 or 4, and equal
            // bounds such as 3 and 3 give 3.
            uint dwRandValue = (uint)m_oRandom.Next( (int)m_dwMinValue, (int)m_dwMaxValue );

            m_dReturn = dwRandValue;

            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            // The minimum is read before the maximum. Because _Execute swaps the values if needed,
            // either order still produces a valid range.
            if( !this.DEFINE_NUMBER_PARAM( out m_dwMinValue ) )
                return false;

            if( !this.DEFINE_NUMBER_PARAM( out m_dwMaxValue ) )
                return false;

            return true;
        }
    }
}
