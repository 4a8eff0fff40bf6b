/*
 * Base class for timer callbacks: each instance creates its own CTimerStub, the getters read the
 * trigger count, remaining count, interval and wait state from that stub, and subclasses put their
 * timed work in OnTimer. The stub field is internal, so other code in the assembly can update it.
 */
using System;

namespace OBBENOR
{
    public abstract class CTimer
    {
        internal CTimerStub m_pTimerStub;

        /// @brief 当到事件


        /// @param void
        /// @return void
        public abstract void OnTimer();

        public CTimer()
        {
            m_pTimerStub = new CTimerStub();
        }

        /// @brief 获得触发的次数


        public UInt32 GetTriggerCount()
        {
            return m_pTimerStub.m_dwTriggerCount;
        }

        /// @brief 获得剩余的触发次数


        public UInt32 GetRemainCount()
        {
            return m_pTimerStub.m_dwRemainCount;
        }

        /// @brief 获得触发的间隔时间


        public UInt32 GetIntervalTime()
        {
            return m_pTimerStub.m_dwIntervalMsec;
        }

        /// @brief 是否在等待中


        public bool HasWait()
        {
            return m_pTimerStub.HasWait();
        }
    }
}
